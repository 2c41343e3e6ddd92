/*
 * Loads one page of early-market odds for the single sport held by the data service and shows one
 * competition view model per competition. After a successful load it refreshes the odds every 60
 * seconds and merges each change set into the existing collection. ExecuteLoadOddsCommand wraps
 * the base loader's JSON in an EarlyOddsModel that records the current filters, then flattens it
 * on the main thread. ExecuteUpdateOddsCommand works on the _OddsModel that an earlier load
 * stored. Menu items open dialogs through Action callbacks that the view assigns, and the class
 * also builds the event view models its competitions ask for.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;

using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using GarreRia.Models;
using GarreRia.Helpers;
using GarreRia.Services;

namespace GarreRia.ViewModels
{
    /// <summary>
    /// Competition view models are given this instance as EventDelegate, so they call back into
    /// SportViewModel below to create each event row.
    /// </summary>
    public class EarlyOddsViewModel : PageOddsViewModel, IGenericSportViewModelDelegate
    {
        private readonly IDataService _DataService;

        public override OddsPageType PageType { get { return OddsPageType.Early; } }

        public override PageOddsModel OddsModel { get { return _OddsModel; } }

        /// <summary>
        /// Returns a one-element list with the loaded sport's version, for example [7] when
        /// Sport.Version is 7. It returns null until a load has produced a model with a sport.
        /// </summary>
        public override List<int> Versions
        {
            get
            {
                if (_OddsModel == null) return null;

                var sport = _OddsModel.Sport;
                if (sport == null) return null;

                var versions = new List<int>();
                versions.Add(sport.Version);
                return versions;
            }
        }

        /// <summary>
        /// Assigned by the view. It is invoked only after SelectEarlyDateViewModel has been
        /// replaced, so the view should read that property inside the callback.
        /// </summary>
        public Action ShowSelectDateDialog { get; set; }

        public SelectEarlyDateViewModel SelectEarlyDateViewModel { get; set; }

        /// <summary>
        /// Replaced as a whole on each successful load and null before the first one. The update
        /// path calls UpdateSportOdds on it without a null check.
        /// </summary>
        EarlyOddsModel _OddsModel { get; set; }

        public IMvxCommand ItemSelectedCommand { get; set; }

        /// <summary>
        /// The sport id and name lists each hold exactly one entry, taken from the data service.
        /// The menu Description texts are computed once here from the current _OddsType and
        /// _SortOddsType, and the lambdas below do not rewrite them.
        /// </summary>
        public EarlyOddsViewModel(IDataService dataService, IDeviceService deviceService, INetworkResetService resetService) : base(dataService, deviceService, resetService)
        {
            _DataService = dataService;

            _SportIds = new List<int>();
            _SportIds.Add(_DataService.SportId);
            _SportNames = new List<string>();
            _SportNames.Add(_DataService.SportName);
            Title = string.Format("{0}·早盘", _DataService.SportName);

            ItemSelectedCommand = new MvxCommand<GenericEventViewModel>(ExecuteItemSelectedCommand);

            MenuToolItems = new List<MenuToolItemModel>()
            {
                new MenuToolItemModel()
                {
                    Name = "选择联赛", Description = "显示全部", ImageName = "ICSelectCompetitions",
                    ItemType = MenuToolItemModel.ItemEnum.Indicator,
                    ExecuteIndicator = new MvxCommand(() =>
                    {
                        // A new dialog view model is built on every tap from the model of the last
                        // loaded page. HandleSelectCompletition receives the user's choice.
                        SelectCompletitionViewModel = new SelectCompletitionViewModel(OddsUiBetType.OddsAllMarket,
                                                                                      OddsModel,
                                                                                      _ResetService,
                                                                                      HandleSelectCompletition);
                        ShowSelectCompletitionDialog?.Invoke();
                    })
                },
                new MenuToolItemModel()
                {
                    Name = "选择盘口", Description = _OddsType == OddsType.OddsEuro ? "欧洲盘" : "香港盘", ImageName = "ICMenuSelectOddsType",
                    ItemType = MenuToolItemModel.ItemEnum.Indicator,
                    ExecuteIndicator = new MvxCommand(() =>
                    {
                        ShowSelectOddsTypeDialog?.Invoke();
                    })
                },
                new MenuToolItemModel()
                {
                    Name = "选择日期", ImageName = "ICMenuSelectDate",
                    ItemType = MenuToolItemModel.ItemEnum.Indicator,
                    ExecuteIndicator = new MvxCommand(() =>
                    {
                        // Tapping does nothing until a load has produced a model with Dates. The
                        // current day-offset id is passed so the dialog can mark the active date.
                        if (_OddsModel != null && _OddsModel.Dates != null)
                        {
                            SelectEarlyDateViewModel = new SelectEarlyDateViewModel(_OddsDayCountId, _OddsModel.Dates, HandleSelectDate);
                            ShowSelectDateDialog?.Invoke();
                        }
                    })
                },
                new MenuToolItemModel()
                {
                    Name = "排序规则", Description = _SortOddsType == OddsSortType.OddsByCompetition ? "赛事排序" : "时间排序", ImageName = "ICMenuSortByTime",
                    ItemType = MenuToolItemModel.ItemEnum.Indicator,
                    ExecuteIndicator = new MvxCommand(() =>
                    {
                        ShowSelectOddsSortTypeDialog?.Invoke();
                    })
                },
                new MenuToolItemModel()
                {
                    Name = "结算推送", ImageName = "ICMenuStatementNotify",
                    ItemType = MenuToolItemModel.ItemEnum.Switch
                },
                new MenuToolItemModel()
                {
                    Name = "比分推送", ImageName = "ICMenuScoreNotify",
                    ItemType = MenuToolItemModel.ItemEnum.Switch
                }
            };

        }

        /// <summary>
        /// Navigates only for events with MoreBetCount above zero; other taps are ignored. The
        /// event and its pre-match, non-parlay flags are written to the data service before
        /// ShowViewModel, which is how the next screen receives them. Football goes to
        /// MoreBetViewModel and every other sport to OtherMoreOddsViewModel.
        /// </summary>
        private void ExecuteItemSelectedCommand(GenericEventViewModel model)
        {
            var item = model.EventModel;

            if (item.MoreBetCount > 0)
            {
                _DataService.MoreBetSportId = (int)item.SportId;
                _DataService.MoreBetIsInPlay = false;
                _DataService.MoreBetIsInParlay = false;

                _DataService.MoreBetEventModel = item;

                if (item.SportId == SportId.Football)
                {
                    ShowViewModel<MoreBetViewModel>();
                }
                else
                {
                    ShowViewModel<OtherMoreOddsViewModel>();
                }
            }
        }

        /// <summary>
        /// Always returns null, so callers get no JSON back. CompetitionIds is copied from the
        /// previous model, which keeps a competition filter in force across page and date changes.
        /// </summary>
        protected async override Task<JObject> ExecuteLoadOddsCommand()
        {
            var data = await base.ExecuteLoadOddsCommand();
            if (data != null)
            {
                var model = new EarlyOddsModel()
                {
                    ProgrammeId = _ProgrammeId, SportIds = _SportIds, DayCountFromToday = _OddsDayCountId,
                    CompetitionIds = _OddsModel?.CompetitionIds, OddsType = _OddsType, SortBy = _SortOddsType,
                    PageNo = _OddsPage
                };

                // Parsing happens before the field is assigned, so if Initialize throws,
                // _OddsModel still holds the previous page.
                model.Initialize(data);

                _OddsModel = model;

                // The collection is bound to the UI, so it is rebuilt on the main thread. The old
                // timer is stopped before it is replaced, leaving only one 60000 ms refresh
                // running, and no timer is started for an empty page.
                InvokeOnMainThread(() =>
                {
                    FlattenMapPageOdds(model);

                    if (CompetitionViewModels == null || CompetitionViewModels.Count <= 0)
                    {
                        IsInEmptyStatus = true;
                    }
                    else
                    {
                        UpdateOddsTimer?.Stop();
                        UpdateOddsTimer = new AsyncTimer(60000, ExecuteUpdateOddsCommand);
                        UpdateOddsCommand = new MvxAsyncCommand(async () => { await UpdateOddsTimer.StartAsync(); });
                        UpdateOddsCommand.Execute();
                    }
                });
            }

            // These callbacks run even when the load returned nothing. Next and previous receive
            // false in that case so the view can undo the page switch; refresh gets no flag.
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
                }
            });
            return null;
        }

        /// <summary>
        /// Called by the 60-second timer. The merge runs on the main thread because it edits the
        /// bound collection. UpdateSportOdds returns null when there is nothing to apply.
        /// </summary>
        protected async override Task<JObject> ExecuteUpdateOddsCommand()
        {
            var data = await base.ExecuteUpdateOddsCommand();
            if (data != null)
            {
                InvokeOnMainThread(() =>
                {
                    var changes = _OddsModel.UpdateSportOdds(data);
                    if (changes != null)
                    {
                        FlattenMapUpdate(changes);
                    }

                    if (CompetitionViewModels == null || CompetitionViewModels.Count <= 0)
                    {
                        IsInEmptyStatus = true;
                    }
                });
            }
            return null;
        }

        /// <summary>
        /// Replaces the whole collection rather than editing it. Any exception is traced and
        /// swallowed, which leaves the previous collection in place.
        /// </summary>
        private void FlattenMapPageOdds(EarlyOddsModel oddsmodel)
        {
            try
            {
                var cpmViewModels = new List<GenericCompetitionViewModel>();
                var sport = oddsmodel.Sport;
                // A missing sport or competition list yields an empty collection, which the caller
                // then shows as the empty state.
                if (sport == null || sport.AllCompetitions == null)
                {
                    CompetitionViewModels = new MvxObservableCollection<GenericCompetitionViewModel>(cpmViewModels);
                    return;
                }

                foreach (var cpm in sport.AllCompetitions)
                {
                    // For football only, each event gets its live match id, looked up by event id,
                    // before its competition view model is created.
                    if (sport.Id == SportId.Football && cpm.AllEvents != null)
                    {
                        foreach (var evt in cpm.AllEvents)
                        {
                            evt.LiveMatchId = _DataService.GetSportraderMatchId(evt.Id);
                        }
                    }
                    var cpmViewModel = new OtherCompetionViewModel()
                    {
                        OddsUpdater = this, EventDelegate = this, 
                        SportModel = sport, CompetitionModel = cpm
                    };
                    cpmViewModels.Add(cpmViewModel);
                }
                CompetitionViewModels = new MvxObservableCollection<GenericCompetitionViewModel>(cpmViewModels);
            }
            catch (Exception e)
            {
                Mvx.Trace(e.StackTrace);
            }
        }

        /// <summary>
        /// Expects a "Sports" entry holding a GenericSportModel. Competitions are matched by sport
        /// id and competition id: matches are updated in place, unknown ones are added, and absent
        /// ones are removed. For example, shown A and B with update B and C gives B updated, C
        /// appended at the end, and A removed.
        /// </summary>
        private void FlattenMapUpdate(Dictionary<string, object> dataDict)
        {
            var cpmViewModels = new List<GenericCompetitionViewModel>();
            var cpmToRemove = new List<GenericCompetitionViewModel>();

            var sport = dataDict["Sports"] as GenericSportModel;
            // A sport with no competition list clears every view model belonging to that sport.
            if (sport.AllCompetitions == null)
            {
                foreach (var item in _CompetitionViewModels)
                {
                    if (sport.Id == item.SportModel.Id)
                    {
                        cpmToRemove.Add(item);
                    }
                }
                _CompetitionViewModels.RemoveItems(cpmToRemove);
                return;
            }

            foreach (var cpm in sport.AllCompetitions)
            {
                bool found = false;
                foreach (var item in _CompetitionViewModels)
                {
                    if (sport.Id == item.SportModel.Id && cpm.Id == item.CompetitionModel.Id)
                    {
                        found = true;
                        item.SportModel = sport;
                        item.UpdateCompetitionModel(cpm);
                    }
                }

                // New competitions get the same football live-id lookup and wiring as in
                // FlattenMapPageOdds.
                if (!found)
                {
                    if (sport.Id == SportId.Football && cpm.AllEvents != null)
                    {
                        foreach (var evt in cpm.AllEvents)
                        {
                            evt.LiveMatchId = _DataService.GetSportraderMatchId(evt.Id);
                        }
                    }
                    var cpmViewModel = new OtherCompetionViewModel();
                    cpmViewModel.OddsUpdater = this;
                    cpmViewModel.SportModel = sport;
                    cpmViewModel.EventDelegate = this;
                    cpmViewModel.CompetitionModel = cpm;
                    cpmViewModels.Add(cpmViewModel);
                }
            }

            // Removal only considers this sport's items, so view models of other sports are never
            // dropped here.
            foreach (var item in _CompetitionViewModels)
            {
                if (sport.Id == item.SportModel.Id)
                {
                    bool found = false;
                    foreach (var cpm in sport.AllCompetitions)
                    {
                        if (item.CompetitionModel.Id == cpm.Id)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        cpmToRemove.Add(item);
                    }
                }
            }

            // Removals run before additions, and new items are appended after the existing ones
            // rather than placed in server order.
            _CompetitionViewModels.RemoveItems(cpmToRemove);
            _CompetitionViewModels.AddRange(cpmViewModels);
        }

        #region - IGenericSportViewModelDelegate -
        /// <summary>
        /// Every event row is built as a pre-match row, with a score area only for football.
        /// </summary>
        GenericEventViewModel IGenericSportViewModelDelegate.SportViewModel(GenericSportModel sport, GenericEventModel eventModel)
        {
            return new GenericFootBallEventViewModel()
            {
                IsInPlay = false,
                HasScore = (sport.Id == SportId.Football),
                OddsUpdater = this,
                EventModel = eventModel
            };
        }
        #endregion
    }
}
