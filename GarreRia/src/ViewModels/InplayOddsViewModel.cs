/*
 * Drives the in-play odds page. It loads a page of odds through the base page view model, builds
 * an InplayOddsModel from the returned JSON, and flattens every sport's competitions into one list
 * of GenericCompetitionViewModel rows for the view. After a successful load it starts two timers:
 * a 20-second one that pulls odds updates and merges them into the rows, and a one-second one that
 * calls UpdateEventViewModel. Sport ids gathered by Initialize are copied into each loaded model.
 * Odds and more-bets clicks arrive through the delegate interfaces, and a foreground message
 * triggers a fresh load.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using GarreRia.Services;
using GarreRia.Models;
using GarreRia.Messages;

namespace GarreRia.ViewModels
{
    public class InplayOddsViewModel : PageOddsViewModel, IGenericSportViewModelDelegate, IOddsAllMarketDelegate
    {
        #region Services
        readonly IDialogService _DialogService;
        /// <summary>
        /// MvvmCross messenger subscriptions live only as long as their token is referenced, so the
        /// token is kept in a field for the life of the view model.
        /// </summary>
        readonly MvxSubscriptionToken _Token;
        #endregion services

        public override OddsPageType PageType { get { return OddsPageType.Inplay; } }

        public override PageOddsModel OddsModel { get { return _OddsModel; } }

        /// <summary>
        /// Gives one entry per sport, in the model's sport order, and null until a model with
        /// sports has loaded; two sports with versions 5 and 7 give [5, 7].
        /// </summary>
        public override List<int> Versions {
            get {
                if (_OddsModel == null) {
                    return null;
                }

                if (_OddsModel.Sports == null) {
                    return null;
                }

                var versionList = new List<int>();
                foreach (var sport in _OddsModel.Sports) {
                    versionList.Add(sport.Version);
                }

                return versionList;
            }
        }

        #region Properties
        public IMvxCommand UpdateTimeCommand { get; set; }
        public Action ShowBettingOddsDialog { get; set; }
        public BettingViewModel BettingViewModel { get; set; }
        #endregion props

        #region Private Properties
        /// <summary>
        /// Created anew on each successful load and stopped when the view disappears or a new load
        /// begins.
        /// </summary>
        Helpers.Timer _UpdateTimer { get; set; }
        /// <summary>
        /// Assigned only after model.Initialize has run on the response; its CompetitionIds are
        /// carried into the next load's model.
        /// </summary>
        InplayOddsModel _OddsModel { get; set; }
        #endregion private props

        public InplayOddsViewModel
        (
            IMvxMessenger messenger,
            IDataService dataService,
            IDialogService dialogService,
            IDeviceService deviceService,
            INetworkResetService resetService) : base (dataService, deviceService, resetService)
        {
            DataService = dataService;
            _DialogService = dialogService;

            // Until the first successful load replaces this command, it does nothing because no
            // timer exists yet.
            UpdateTimeCommand = new MvxAsyncCommand(async () => {
                if (_UpdateTimer != null) {
                    await _UpdateTimer.StartAsync();
                }
            });

            // Only WILL_ENTER_FOREGROUND messages act; other message types are ignored in
            // OnLocationMessage.
            _Token = messenger.Subscribe<LocationMessage>(OnLocationMessage);

            // The odds-type and sort descriptions are evaluated once, here, from the values
            // current at construction.
            MenuToolItems = new List<MenuToolItemModel>
            {
                new MenuToolItemModel{
                    Name = "选择联赛",
                    Description = "显示全部",
                    ImageName = "ICSelectCompetitions",
                    ItemType = MenuToolItemModel.ItemEnum.Indicator,
                    ExecuteIndicator = new MvxCommand( ()=>{
                        // A fresh selection view model is built on every tap so it sees the
                        // current OddsModel; the chosen competitions come back through
                        // HandleSelectCompletition.
                        SelectCompletitionViewModel = new SelectCompletitionViewModel(OddsUiBetType.OddsAllMarket, OddsModel, _ResetService, HandleSelectCompletition);
                        ShowSelectCompletitionDialog?.Invoke();
                    })},
                new MenuToolItemModel{
                    Name = "选择盘口",
                    Description = _OddsType == OddsType.OddsEuro ? "欧洲盘" : "香港盘",
                    ImageName = "ICMenuSelectOddsType",
                    ItemType = MenuToolItemModel.ItemEnum.Indicator,
                    ExecuteIndicator = new MvxCommand( ()=>{
                        ShowSelectOddsTypeDialog?.Invoke();
                    })},
                new MenuToolItemModel{
                    Name = "排序规则",
                    Description = _SortOddsType == OddsSortType.OddsByCompetition ? "赛事排序" : "时间排序",
                    ImageName = "ICMenuSortByTime" ,
                    ItemType = MenuToolItemModel.ItemEnum.Indicator,
                    ExecuteIndicator = new MvxCommand( ()=>{
                        ShowSelectOddsSortTypeDialog?.Invoke();
                    })},
                new MenuToolItemModel{
                    Name = "结算推送",
                    ImageName = "ICMenuStatementNotify",
                    ItemType = MenuToolItemModel.ItemEnum.Switch},
                new MenuToolItemModel{
                    Name = "比分推送",
                    ImageName = "ICMenuScoreNotify",
                    ItemType = MenuToolItemModel.ItemEnum.Switch}
            };
        }

        #region Private Functions
        void OnLocationMessage(LocationMessage message)
        {
            if (message.MessageType == MessageEnum.WILL_ENTER_FOREGROUND) {
                LoadOddsCommand.Execute();
            }
        }

        #endregion private funcs

        /// <summary>
        /// Only the one-second event timer is stopped here.
        /// </summary>
        public override void ViewDisappeared()
        {
            base.ViewDisappeared();
            _UpdateTimer?.Stop();
        }

        #region IOddsAllMarketDelegate
        /// <summary>
        /// Clicks whose event is null or whose odds id isn't found in that event are dropped.
        /// BettingViewModel is set before the dialog callback runs so the dialog binds to the new
        /// selection.
        /// </summary>
        public void DidClickOdds(string oddsId, GenericEventModel eventModel)
        {
            Mvx.Trace("DidClickOdds");

            if (eventModel == null) return;

            if (eventModel.OddsById(oddsId) == null) return;

            BettingViewModel = new BettingViewModel(DataService, _DialogService, _ResetService, eventModel, eventModel.OddsById(oddsId), oddsId, true);

            ShowBettingOddsDialog?.Invoke();
        }

        /// <summary>
        /// Does nothing when the event has no extra bets. Otherwise the event is handed to the next
        /// page through shared DataService fields, marked as in-play and not parlay; football opens
        /// MoreBetViewModel and every other sport opens OtherMoreOddsViewModel.
        /// </summary>
        public void DidClickMoreBetOdds(GenericEventModel eventModel)
        {
            Mvx.Trace("DidClickMoreBetOdds");
            if (eventModel.MoreBetCount > 0) {
                DataService.MoreBetSportId = (int)eventModel.SportId;
                DataService.MoreBetIsInPlay = true;
                DataService.MoreBetIsInParlay = false;
                DataService.MoreBetEventModel = eventModel;

                if (eventModel.SportId == SportId.Football) {
                    ShowViewModel<MoreBetViewModel>();
                } else {
                    ShowViewModel<OtherMoreOddsViewModel>();
                }
            }

        }
        #endregion idelegate

        #region Override Functions
        /// <summary>
        /// Rebuilds the sport lists on the main thread. Entries with id 0 or below are skipped, and
        /// each kept entry adds its id and a label of name and count, so name "Tennis" with count
        /// 12 gives "Tennis 12"; the two lists stay index-aligned.
        /// </summary>
        public void Initialize(List<SportMenuInfoModel> sportInfos)
        {
            InvokeOnMainThread(()=>{
                _SportIds = new List<int>();
                _SportNames = new List<string>();
                foreach (var sportmenu in sportInfos) {
                    if ((int)sportmenu.SportId > 0) {
                        _SportIds.Add((int)sportmenu.SportId);
                        _SportNames.Add(string.Format("{0} {1}", sportmenu.SportName, sportmenu.SportCount));
                    }
                }
                // The tab may have appeared before the menu arrived; then nothing has loaded yet.
                if (_OddsModel == null)
                {
                    LoadOddsCommand.Execute();
                }
            });
        }

        /// <summary>
        /// Both timers are stopped or replaced around the load so the old event timer can't tick
        /// against a model that is being swapped.
        /// </summary>
        protected override async Task<JObject> ExecuteLoadOddsCommand()
        {
            _UpdateTimer?.Stop();
            // The base call returns null when nothing was loaded, in which case the model, rows
            // and timers are left untouched.
            var data = await base.ExecuteLoadOddsCommand();
            if (data != null) {
                // The new model records the query it came from; the competition filter is copied
                // from the previous model so a selection survives paging and refreshes.
                var model = new InplayOddsModel
                {
                    ProgrammeId = _ProgrammeId,
                    SportIds = new List<int>(_SportIds),
                    DayCountFromToday = _OddsDayCountId,
                    CompetitionIds = _OddsModel?.CompetitionIds,
                    OddsType = _OddsType,
                    SortBy = _SortOddsType,
                    PageNo = _OddsPage
                };
                model.Initialize(data);
                _OddsModel = model;

                // Rows and the 20-second update timer are set up on the main thread; the old
                // update timer is stopped before being replaced so only one keeps polling.
                InvokeOnMainThread(() => {
                    FlattenMapPageOdds(model);
                    this.UpdateOddsTimer?.Stop();
                    this.UpdateOddsTimer = new Helpers.AsyncTimer(20000, ExecuteUpdateOddsCommand);
                    this.UpdateOddsCommand = new MvxAsyncCommand(async () => {
                        await this.UpdateOddsTimer?.StartAsync();
                    });
                    this.UpdateOddsCommand.Execute();
                });

                _UpdateTimer?.Stop();
                // Restarts the one-second event timer for the new model.
                _UpdateTimer = new Helpers.Timer(1000, UpdateEventViewModel);
                UpdateTimeCommand = new MvxAsyncCommand(async () => {
                    await _UpdateTimer?.StartAsync();
                });
                UpdateTimeCommand.Execute();
            }

            // Runs even when the load failed so the view can finish its page switch; next and
            // previous callbacks receive whether data arrived.
            InvokeOnMainThread(() => {
                switch (_SwitchAction) {
                    case PageSwitchAction.ToReresh:
                        DidSwitchToRefreshPage?.Invoke();
                        break;
                    case PageSwitchAction.ToNext:
                        DidSwitchToNextPage?.Invoke(data != null);
                        break;
                    case PageSwitchAction.ToPrevious:
                        DidSwitchToPreviousPage?.Invoke(data != null);
                        break;
                    default:
                        break;
                }
            });
            // Always returns null; results reach the view through CompetitionViewModels and the
            // switch callbacks.
            return null;
        }

        /// <summary>
        /// Errors in a poll are traced and swallowed so they don't propagate out of the timer
        /// callback.
        /// </summary>
        protected override async Task<JObject> ExecuteUpdateOddsCommand()
        {
            try {
                var data = await base.ExecuteUpdateOddsCommand();
                if (data != null) {
                    InvokeOnMainThread(() => {
                        // When the returned dictionary's Fully entry is true every row is rebuilt
                        // from the model; otherwise only rows matching the sports and competitions
                        // in its Sports list are updated in place.
                        var dataDict = _OddsModel.UpdateSportsOdds(data);
                        if (dataDict != null) {
                            if ((bool)dataDict["Fully"]) {
                                FlattenMapPageOdds(_OddsModel);
                            } else {
                                FlattenMapUpdate(dataDict);
                            }
                        }
                    });
                }
            } catch (Exception ex) {
                Mvx.Trace(ex.StackTrace);
            }
            return null; 
        }

        /// <summary>
        /// Builds one row per competition across all sports, skipping null sports and sports
        /// without competitions. Football events first get their live match id from DataService.
        /// The list is assigned in one step, so on an exception the previous rows stay.
        /// </summary>
        void FlattenMapPageOdds(InplayOddsModel inplay)
        {
            try {
                var competitionViewModels = new List<GenericCompetitionViewModel>();
                foreach (var sport in inplay.Sports) {
                    if (sport == null) continue;
                    if (sport.AllCompetitions == null) continue;
                    foreach (var competition in sport.AllCompetitions) {
                        if (sport.Id == SportId.Football && competition.AllEvents != null) {
                            foreach (var eventModel in competition.AllEvents) {
                                eventModel.LiveMatchId = DataService.GetSportraderMatchId(eventModel.Id);
                            }
                        }

                        var competitionVm = new GenericCompetitionViewModel();
                        competitionVm.OddsUpdater = this;
                        competitionVm.SportModel = sport;
                        competitionVm.EventDelegate = this;
                        competitionVm.CompetitionModel = competition;
                        competitionViewModels.Add(competitionVm);
                    }
                }
                CompetitionViewModels = new MvxObservableCollection<GenericCompetitionViewModel>(competitionViewModels);
            } catch (Exception ex) {
                Mvx.Trace((ex.InnerException ?? ex).StackTrace);
            }

        }

        /// <summary>
        /// Updates existing rows only: competitions in the update without a matching row aren't
        /// added, and rows missing from the update aren't removed.
        /// </summary>
        void FlattenMapUpdate(Dictionary<string, object> dataDict)
        {
            var sports = (List<GenericSportModel>)dataDict["Sports"];
            foreach (var sport in sports) {
                if (sport.AllCompetitions == null) continue;

                foreach (var competition in sport.AllCompetitions) {
                    if (sport.Id == SportId.Football && competition.AllEvents != null) {
                        foreach (var eventModel in competition.AllEvents) {
                            eventModel.LiveMatchId = DataService.GetSportraderMatchId(eventModel.Id);
                        }
                    }

                    // A row matches when both its sport id and competition id equal the update's;
                    // every matching row gets the new models.
                    foreach (var vm in _CompetitionViewModels) {
                        if (sport.Id == vm.SportModel.Id && competition.Id == vm.CompetitionModel.Id) {
                            vm.SportModel = sport;
                            vm.UpdateCompetitionModel(competition);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reconciles rows with an update. With rows A and B for sport 1 and an update listing B
        /// and C, B is updated, C is added and A is removed. Adds and removals are collected and
        /// applied after the loops because changing the collection while it is enumerated would
        /// throw.
        /// </summary>
        void FlattenMapUpdateInRange(Dictionary<string, object> dataDict)
        {
            var addList = new List<GenericCompetitionViewModel>();
            var removeList = new List<GenericCompetitionViewModel>();
            var sports = (List<GenericSportModel>)dataDict["Sports"];
            foreach (var modelSport in sports) {
                // A sport with no competition list loses all of its rows.
                if (modelSport.AllCompetitions == null) {
                    foreach (var sport in _CompetitionViewModels) {
                        if (modelSport.Id == sport.SportModel.Id) {
                            removeList.Add(sport);
                        }
                    }
                    continue;
                }

                foreach (var competition in modelSport.AllCompetitions) {
                    bool isExsit = false;
                    foreach (var sport in _CompetitionViewModels) {
                        if (modelSport.Id == sport.SportModel.Id && competition.Id == sport.CompetitionModel.Id) {
                            isExsit = true;
                            sport.SportModel = modelSport;
                            sport.UpdateCompetitionModel(competition);
                        }
                    }
                    if (isExsit == false) {
                        var competitionVm = new GenericCompetitionViewModel();
                        competitionVm.OddsUpdater = this;
                        competitionVm.SportModel = modelSport;
                        competitionVm.EventDelegate = this;
                        competitionVm.CompetitionModel = competition;
                        addList.Add(competitionVm);
                    }
                }

                // Any row of this sport whose competition no longer appears in the update is
                // marked for removal.
                foreach (var sport in _CompetitionViewModels) {
                    if (modelSport.Id == sport.SportModel.Id) {
                        var isExsit = false;
                        foreach (var competition in modelSport.AllCompetitions) {
                            if (sport.CompetitionModel.Id == competition.Id) {
                                isExsit = true;
                                break;
                            }
                        }

                        if (!isExsit) {
                            removeList.Add(sport);
                        }
                    }
                }
            }

            // Removals go before additions, and new rows are appended at the end rather than
            // placed in sport order.
            _CompetitionViewModels.RemoveItems(removeList);
            _CompetitionViewModels.AddRange(addList);
        }
        #endregion Override

        #region IGenericSportViewModelDelegate
        /// <summary>
        /// Chooses the event row type by sport: football gets InplayFootBallEventViewModel and
        /// other sports get InplayOtherEventViewModel. Both are marked in-play and use this
        /// instance for odds updates and market clicks. HasScore is true only in the football
        /// branch, since the else branch is reached only for other sports.
        /// </summary>
        GenericEventViewModel IGenericSportViewModelDelegate.SportViewModel(GenericSportModel sport, GenericEventModel eventModel)
        {
            if (sport.Id == SportId.Football) return new InplayFootBallEventViewModel()
            {
                IsInPlay = true,
                HasScore = sport.Id == SportId.Football,
                OddsUpdater = this,
                MarkertDelegate = this,
                EventModel = eventModel
            };
            else return new InplayOtherEventViewModel()
            {
                IsInPlay = true,
                HasScore = sport.Id == SportId.Football,
                OddsUpdater = this,
                MarkertDelegate = this,
                EventModel = eventModel
            };
        }
        #endregion iSportViewModelDelegate
    }
}
