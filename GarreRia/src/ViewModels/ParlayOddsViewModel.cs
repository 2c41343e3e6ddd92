/*
 * Shows parlay odds for one sport at a time and merges periodic updates into the same set of
 * competition view models. UpdateItems selects the first sport from the menu only once, and
 * choosing a different sport clears the league filter and reloads. Each load builds a
 * ParlayOddsModel from the current filter fields and turns it into one view model per competition
 * on the main thread. When competitions exist, a 60-second timer starts to fetch updates. Each
 * update changes existing competitions in place, adds new ones and removes those that have gone.
 * The page-switch callbacks always run after a load.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using MvvmCross.Plugins.Messenger;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Newtonsoft.Json.Linq;

using GarreRia.Models;
using GarreRia.Helpers;

namespace GarreRia.ViewModels
{
    public class ParlayOddsViewModel : PageOddsViewModel, IGenericSportViewModelDelegate
    {
        /// <summary>
        /// The sport currently highlighted in the menu. It is kept so its IsSelected flag can be
        /// cleared when another sport is chosen.
        /// </summary>
        SportMenuInfoModel _SelectedMenuItem;
        List<SportMenuInfoModel> _MenuItems;

        readonly Services.IDataService _DataService;

        public List<SportMenuInfoModel> MenuItems
        {
            get
            {
                return _MenuItems;
            }
            set
            { SetProperty(ref _MenuItems, value); }
        }

        /// <summary>
        /// Each successful load replaces this model. The OddsModel override, Versions, the date
        /// dialog and the update merge all read it, so it is null until the first load succeeds.
        /// </summary>
        ParlayOddsModel _OddsModel
        {
            get;
            set;
        }

        public override bool IsInParlay
        {
            get
            {
                return true;
            }
        }

        public IMvxCommand ItemSelectedCommand
        {
            get;
            set;
        }

        public IMvxCommand SportMenuItemSelectedCommand
        {
            get;
            set;
        }

        public Action ShowSelectDateDialog
        {
            get;
            set;
        }

        public SelectEarlyDateViewModel SelectEarlyDateViewModel
        {
            get;
            set;
        }

        public ParlayOddsViewModel(Services.IDataService dataService, Services.IDeviceService deviceService, Services.INetworkResetService resetService)
            : base(dataService, deviceService, resetService)
        {
            _DataService = dataService;
            Title = $"{_DataService.SportName}·连串过关";

            ItemSelectedCommand = new MvxCommand<GenericEventViewModel>(ExecuteItemSelectedCommand);
            SportMenuItemSelectedCommand = new MvxCommand<SportMenuInfoModel>(ExecuteSportMenuItemSelectedCommand);

            // The descriptions for odds type and sort order are computed once here, from the field
            // values the object has at construction time.
            var items = new List<MenuToolItemModel>{
                new MenuToolItemModel {
                    Name = "选择联赛",
                    Description = "显示全部",
                    ImageName = "ICSelectCompetitions",
                    ItemType = MenuToolItemModel.ItemEnum.Indicator,
                    ExecuteIndicator = new MvxCommand(() => {
                        // HandleSelectCompletition is passed in as the callback for the league
                        // chosen in the dialog.
                        SelectCompletitionViewModel = new SelectCompletitionViewModel(OddsUiBetType.OddsAllMarket, OddsModel, _ResetService, HandleSelectCompletition);
                        ShowSelectCompletitionDialog?.Invoke();
                    })
                },
                new MenuToolItemModel {
                    Name = "选择盘口",
                    Description = _OddsType == OddsType.OddsEuro ? "欧洲盘" : "香港盘",
                    ImageName = "ICMenuSelectOddsType",
                    ItemType = MenuToolItemModel.ItemEnum.Indicator,
                    ExecuteIndicator = new MvxCommand(() => {
                        ShowSelectOddsTypeDialog?.Invoke();
                    })
                },
                new MenuToolItemModel {
                    Name = "选择日期",
                    ImageName = "ICMenuSelectDate",
                    ItemType = MenuToolItemModel.ItemEnum.Indicator,
                    ExecuteIndicator = new MvxCommand(() => {
                        // The date dialog opens only after a load has produced a model with dates.
                        // Before that, tapping this item does nothing.
                        if(_OddsModel != null && _OddsModel.Dates != null){
                            SelectEarlyDateViewModel = new SelectEarlyDateViewModel(_OddsDayCountId, _OddsModel.Dates, HandleSelectDate);
                            ShowSelectDateDialog?.Invoke();
                        }
                    })
                },
                new MenuToolItemModel {
                    Name = "排序规则",
                    Description = _SortOddsType == OddsSortType.OddsByCompetition ? "赛事排序" : "时间排序",
                    ImageName = "ICMenuSortByTime",
                    ItemType = MenuToolItemModel.ItemEnum.Indicator,
                    ExecuteIndicator = new MvxCommand(() => {
                        ShowSelectOddsSortTypeDialog?.Invoke();
                    })
                },
                new MenuToolItemModel {
                    Name = "结算推送",
                    ImageName = "ICMenuStatementNotify",
                    ItemType = MenuToolItemModel.ItemEnum.Switch
                },
                new MenuToolItemModel {
                    Name = "比分推送",
                    ImageName = "ICMenuScoreNotify",
                    ItemType = MenuToolItemModel.ItemEnum.Switch
                }
            };

            MenuToolItems = items;
        }

        public override OddsPageType PageType
        {
            get
            {
                return OddsPageType.Parlay;
            }
        }

        public override PageOddsModel OddsModel
        {
            get { return _OddsModel; }
        }

        /// <summary>
        /// Returns a one-item list holding the loaded sport's version. It returns null when nothing
        /// is loaded or the model has no sport.
        /// </summary>
        public override List<int> Versions
        {
            get
            {
                if (_OddsModel == null) return null;
                var sport = _OddsModel.Sport;
                if (sport == null) return null;
                return new List<int> { sport.Version };
            }
        }

        /// <summary>
        /// Only the first call has any effect, because MenuItems is non-null from then on, even if
        /// the first list was empty. The list is copied, so later changes to the caller's list do
        /// not reach it.
        /// </summary>
        public void UpdateItems(List<SportMenuInfoModel> items)
        {
            if (MenuItems != null) return;
            MenuItems = new List<SportMenuInfoModel>(items);
            if (MenuItems.Count > 0)
            {
                var sport = MenuItems[0];
                sport.IsSelected = true;
                _SportIds = new List<int> { (int)sport.SportId };
                _SportNames = new List<string> { sport.SportName };
                // The first sport becomes the only filter for sport ids and names before the load
                // runs.
                LoadOddsCommand.Execute();
                _SelectedMenuItem = sport;
            }
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            // The flag is reset after the base method runs, so appearing again does not trigger a
            // reload through that flag.
            IsNeedReloadInAppeared = false;
        }


        /// <summary>
        /// The sport filter is replaced, not added to. For example, picking basketball after
        /// football leaves only basketball's id in _SportIds.
        /// </summary>
        void ExecuteSportMenuItemSelectedCommand(SportMenuInfoModel model)
        {
            _SportIds = new List<int> { (int)model.SportId };
            _SportNames = new List<string> { model.SportName };
            if (_SelectedMenuItem != null)
            {
                _SelectedMenuItem.IsSelected = false;
            }

            _SelectedMenuItem = model;
            _SelectedMenuItem.IsSelected = true;
            // A league filter belongs to the sport it was chosen for, so the new sport loads
            // unfiltered.
            if (_OddsModel != null)
            {
                _OddsModel.CompetitionIds = null;
            }
            LoadOddsCommand.Execute();
        }

        /// <summary>
        /// Only events with extra markets react to a tap. Their details are stored on the shared
        /// data service before navigation. Football goes to MoreBetViewModel and every other sport
        /// goes to OtherMoreOddsViewModel.
        /// </summary>
        void ExecuteItemSelectedCommand(GenericEventViewModel model)
        {
            var unmodel = model.EventModel;
            if (unmodel.MoreBetCount > 0)
            {
                _DataService.MoreBetSportId = (int)unmodel.SportId;
                _DataService.MoreBetIsInPlay = false;
                _DataService.MoreBetIsInParlay = true;
                _DataService.MoreBetEventModel = unmodel;
                if (unmodel.SportId == SportId.Football)
                {
                    ShowViewModel<MoreBetViewModel>();
                    return;
                }
                ShowViewModel<OtherMoreOddsViewModel>();
            }
        }

        /// <summary>
        /// The method always returns null. Callers learn the outcome through the page-switch
        /// callbacks, which receive whether data arrived.
        /// </summary>
        protected override async Task<JObject> ExecuteLoadOddsCommand()
        {
            var data = await base.ExecuteLoadOddsCommand();

            if (data != null)
            {
                // CompetitionIds is taken from the previous model, so a league filter lasts across
                // reloads and page changes until a sport switch clears it.
                var model = new ParlayOddsModel
                {
                    ProgrammeId = _ProgrammeId,
                    SportIds = _SportIds,
                    DayCountFromToday = _OddsDayCountId,
                    CompetitionIds = _OddsModel?.CompetitionIds,
                    OddsType = _OddsType,
                    SortBy = _SortOddsType,
                    PageNo = _OddsPage,
                };

                model.Initialize(data);
                _OddsModel = model;
                InvokeOnMainThread(() =>
                {
                    FlattenMapPageOdds(model);
                    if (CompetitionViewModels != null && CompetitionViewModels.Count > 0)
                    {
                        // The old timer is stopped before being replaced, so repeated loads do not
                        // leave several update timers running.
                        UpdateOddsTimer?.Stop();
                        // The interval is 60000 ms, so updates are fetched every 60 seconds while
                        // competitions are shown.
                        UpdateOddsTimer = new AsyncTimer(60000, ExecuteUpdateOddsCommand);
                        UpdateOddsCommand = new MvxAsyncCommand(async () => {
                            await UpdateOddsTimer.StartAsync();
                        });
                        UpdateOddsCommand.Execute();
                    }
                    else
                    {
                        IsInEmptyStatus = true;
                    }
                });
            }

            // This runs even when the load failed. The next-page and previous-page callbacks get
            // false in that case, and the refresh callback gets no argument.
            InvokeOnMainThread(() =>
            {
                switch (_SwitchAction)
                {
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

            return null;
        }

        /// <summary>
        /// Updates are merged on the main thread because they change the bound collection.
        /// UpdateSportOdds returns null when there is nothing to merge.
        /// </summary>
        protected override async Task<JObject> ExecuteUpdateOddsCommand()
        {
            var data = await base.ExecuteUpdateOddsCommand();
            if (data != null)
            {
                InvokeOnMainThread(() =>
                {
                    var updatedict = _OddsModel.UpdateSportOdds(data);
                    if (updatedict != null) FlattenMapUpdate(updatedict);
                    // If the merge removes every competition, the empty state is shown.
                    if (CompetitionViewModels == null || CompetitionViewModels.Count <= 0) IsInEmptyStatus = true;
                });
            }
            return null;
        }

        /// <summary>
        /// Rebuilds the collection from scratch, with one OtherCompetionViewModel per competition.
        /// A missing sport or competition list gives an empty collection. Exceptions are only
        /// traced, which leaves the previous collection in place.
        /// </summary>
        void FlattenMapPageOdds(ParlayOddsModel oddsmodel)
        {
            var competidions = oddsmodel.CompetitionIds;
            try
            {
                var viewModels = new List<GenericCompetitionViewModel>();
                var sport = oddsmodel.Sport;
                if (sport == null || sport.AllCompetitions == null)
                {
                    CompetitionViewModels = new MvxObservableCollection<GenericCompetitionViewModel>();
                    return;
                }

                foreach (var competition in sport.AllCompetitions)
                {
                    var viewModel = new OtherCompetionViewModel
                    {
                        OddsUpdater = this,
                        EventDelegate = this,
                        SportModel = sport,
                        CompetitionModel = competition
                    };
                    viewModels.Add(viewModel);
                }
                CompetitionViewModels = new MvxObservableCollection<GenericCompetitionViewModel>(viewModels);
            }
            catch (Exception e)
            {
                Mvx.Trace(e.StackTrace);
            }
        }

        /// <summary>
        /// Merges one sport's update. Suppose the view models hold A and B and the update lists B
        /// and C. Then B is updated in place, C is appended and A is removed. Items belonging to
        /// other sport ids are left untouched.
        /// </summary>
        void FlattenMapUpdate(Dictionary<string, object> dataDict)
        {
            var newViewModels = new List<GenericCompetitionViewModel>();
            var deleteViewModels = new List<GenericCompetitionViewModel>();
            var updatedSport = dataDict["Sports"] as GenericSportModel;

            // When the update has no competition list, every view model for that sport is removed.
            if (updatedSport.AllCompetitions == null)
            {
                foreach (var item in _CompetitionViewModels)
                {
                    if (updatedSport.Id == item.SportModel.Id)
                    {
                        deleteViewModels.Add(item);
                        continue;
                    }
                }
                _CompetitionViewModels.RemoveItems(deleteViewModels);
                return;
            }
            // 更新和创建新联赛
            foreach (var competition in updatedSport.AllCompetitions)
            {
                var flag = false;
                foreach (var item in _CompetitionViewModels)
                {
                    // Matches on both sport id and competition id. A match also takes the new
                    // sport model.
                    if (updatedSport.Id == item.SportModel.Id && competition.Id == item.CompetitionModel.Id)
                    {
                        flag = true;
                        item.SportModel = updatedSport;
                        item.UpdateCompetitionModel(competition);
                    }
                }
                if (!flag)
                {
                    var newViewModel = new OtherCompetionViewModel();
                    newViewModel.OddsUpdater = this;
                    newViewModel.SportModel = updatedSport;
                    newViewModel.EventDelegate = this;
                    newViewModel.CompetitionModel = competition;
                    newViewModels.Add(newViewModel);
                }
            }
            // 查找删除的联赛
            foreach (var item in _CompetitionViewModels)
            {
                if (updatedSport.Id == item.SportModel.Id)
                {
                    var flag = false;
                    foreach (var competition in updatedSport.AllCompetitions)
                    {
                        if (item.CompetitionModel.Id == competition.Id)
                        {
                            flag = true;
                            break;
                        }
                    }
                    if (!flag)
                    {
                        deleteViewModels.Add(item);
                        continue;
                    }
                }
            }
            _CompetitionViewModels.RemoveItems(deleteViewModels);
            _CompetitionViewModels.AddRange(newViewModels);
        }

        /// <summary>
        /// Every event, whatever its sport, gets a GenericFootBallEventViewModel marked as not in
        /// play. Scores are shown only for football.
        /// </summary>
        GenericEventViewModel IGenericSportViewModelDelegate.SportViewModel(GenericSportModel sport, GenericEventModel eventModel)
        {
            return new GenericFootBallEventViewModel
            {
                IsInPlay = false,
                HasScore = sport.Id == SportId.Football,
                OddsUpdater = this,
                EventModel = eventModel
            };
        }
    }
}
