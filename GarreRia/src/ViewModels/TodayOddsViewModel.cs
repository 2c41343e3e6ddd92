/*
 * Page view model for today's non-in-play odds of the sport currently selected in DataService. The
 * constructor fixes the sport list and title and builds the menu items, which open the
 * competition, odds-type and sort dialogs. ExecuteLoadOddsCommand loads a page into a
 * TodayOddsModel, turns its competitions into view models, and then starts a 60-second timer that
 * calls ExecuteUpdateOddsCommand. Each update merges the changed sport into the existing
 * collection through FlattenMapUpdate. The page-switch callbacks run after every load attempt,
 * whether or not it succeeded.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using GarreRia.Models;
using MvvmCross.Core.ViewModels;
using System.Collections.Generic;
using MvvmCross.Platform;
using GarreRia.Services;
using GarreRia.Helpers;

namespace GarreRia.ViewModels
{
	public class TodayOddsViewModel : PageOddsViewModel, IGenericSportViewModelDelegate
	{
        public override OddsPageType PageType => OddsPageType.Today;
        public override PageOddsModel OddsModel => _OddsModel;

		/// <summary>
		/// Replaced as a whole on each successful load; updates change it in place through
		/// UpdateNonInplaySport.
		/// </summary>
		private TodayOddsModel _OddsModel { get; set; }

		public IMvxCommand GoCollectionOddsCommand { get; set; }
		public IMvxCommand ItemSelectedCommand { get; set; }

		public TodayOddsViewModel (IDataService dataService, IDeviceService deviceService, INetworkResetService resetService) : base (dataService, deviceService, resetService)
		{
			DataService = dataService;

			// Only one sport is requested on this page: the one DataService has selected when the
			// view model is built.
			_SportIds = new List<int> ();
			_SportIds.Add (DataService.SportId);

			_SportNames = new List<string> ();
			_SportNames.Add (DataService.SportName);

			Title = string.Format ("{0}·今日", DataService.SportName);

			ItemSelectedCommand = new MvxCommand<GenericEventViewModel>(ExecuteItemSelectedCommand);
			GoCollectionOddsCommand = new MvxCommand(ExecuteGoCollectionOddsCommand);

			List<MenuToolItemModel> items = new List<MenuToolItemModel>();
			items.Add(new MenuToolItemModel
			          {
				Name = "选择联赛",
				Description = "显示全部",
				ImageName = "ICSelectCompetitions",
				ItemType = MenuToolItemModel.ItemEnum.Indicator,
				ExecuteIndicator = new MvxCommand(() => {
					// The competition dialog needs loaded odds, so before the first successful
					// load this menu item does nothing.
					if (OddsModel != null) {
						SelectCompletitionViewModel = new SelectCompletitionViewModel(OddsUiBetType.OddsAllMarket, OddsModel, _ResetService, HandleSelectCompletition);
						ShowSelectCompletitionDialog?.Invoke();
					}
				})
			});
			// Descriptions are worked out once, here in the constructor, from the odds type and
			// sort order at that moment.
			items.Add(new MenuToolItemModel
			          {
				Name = "选择盘口",
				Description = _OddsType == OddsType.OddsEuro ? "欧洲盘" : "香港盘",
				ImageName = "ICMenuSelectOddsType",
				ItemType = MenuToolItemModel.ItemEnum.Indicator,
				ExecuteIndicator = new MvxCommand(() => {
					ShowSelectOddsTypeDialog?.Invoke();
				})
			});
			items.Add(new MenuToolItemModel
			          {
				Name = "排序规则",
				Description = _SortOddsType == OddsSortType.OddsByCompetition ? "赛事排序" : "时间排序",
				ImageName = "ICMenuSortByTime",
				ItemType = MenuToolItemModel.ItemEnum.Indicator,
				ExecuteIndicator = new MvxCommand(() => {
					ShowSelectOddsSortTypeDialog?.Invoke();
				})
			});
			items.Add(new MenuToolItemModel
			          {
				Name = "结算推送",
				ImageName = "ICMenuStatementNotify",
				ItemType = MenuToolItemModel.ItemEnum.Switch
			});
			items.Add(new MenuToolItemModel
			          {
				Name = "比分推送",
				ImageName = "ICMenuScoreNotify",
				ItemType = MenuToolItemModel.ItemEnum.Switch
			});

			MenuToolItems = items;
		}
        /// <summary>
        /// Gives either null or a one-item list holding the non-in-play sport's version; null means
        /// there is nothing loaded yet.
        /// </summary>
        public override List<int> Versions
		{
			get
			{
				if (_OddsModel == null)
				{
					return null;
				}
				else
				{
					GenericSportModel nonInplaySport = _OddsModel.NonInplaySport;
					if (nonInplaySport == null)
					{
						return null;
					}

					var versions = new List<int>();
					versions.Add(nonInplaySport.Version);

					return versions;
				}
			}
		}
		private void ExecuteGoCollectionOddsCommand()
		{
			ShowViewModel<CollectionOddsViewModel>();
		}

		/// <summary>
		/// Only events with extra bets lead anywhere. The event and its flags are stored in
		/// DataService before navigating, because the target view models are given no parameters
		/// here. Football opens MoreBetViewModel, and every other sport opens
		/// OtherMoreOddsViewModel.
		/// </summary>
		private void ExecuteItemSelectedCommand (GenericEventViewModel model)
		{
			var event1 = model.EventModel;
			if (event1.MoreBetCount > 0) {
				DataService.MoreBetSportId = (int)event1.SportId;
				DataService.MoreBetIsInPlay = false; //not inplay
				DataService.MoreBetIsInParlay = false;
				DataService.MoreBetEventModel = event1;
				if (event1.SportId == SportId.Football) {
					ShowViewModel<MoreBetViewModel>();
				} else {
					ShowViewModel<OtherMoreOddsViewModel>();
				}
			}
		}

		protected override async Task<JObject> ExecuteLoadOddsCommand()
		{
			var data = await base.ExecuteLoadOddsCommand();

			if (data != null) {
				
				var model = new TodayOddsModel();
				model.ProgrammeId = _ProgrammeId;
				model.SportIds = _SportIds;
				// The competition filter is carried over from the previous model, so a reload,
				// next page or previous page keeps the user's chosen competitions.
				model.DayCountFromToday = _OddsDayCountId;
				model.CompetitionIds =  _OddsModel?.CompetitionIds;
				model.OddsType = _OddsType;
				model.SortBy = _SortOddsType;
				model.PageNo = _OddsPage;

				model.Initialize (data);
				_OddsModel = model;

				InvokeOnMainThread (() => {
					FlattenMapPageOdds(model);

					if( CompetitionViewModels != null && CompetitionViewModels.Count > 0)
					{
						DealWithOddsCollections();

						// Stops the old timer before replacing it, so repeated loads leave only
						// one update loop running. 60000 ms gives one update every 60 seconds.
						UpdateOddsTimer?.Stop();

						UpdateOddsTimer = new AsyncTimer(60000, ExecuteUpdateOddsCommand);

						UpdateOddsCommand = new MvxAsyncCommand(async ()=>
						              { 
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

			// Runs even when the load failed; the next and previous callbacks get false in that
			// case, so the page can undo its switch. This method always returns null.
			InvokeOnMainThread (() => {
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
		/// Incremental refresh driven by the timer. A null result from UpdateNonInplaySport means
		/// there is nothing to merge, but the empty check below still runs.
		/// </summary>
		protected override async Task<JObject> ExecuteUpdateOddsCommand()
		{
			var data = await base.ExecuteUpdateOddsCommand();

			if (data != null) {
				InvokeOnMainThread (() => {
					var newData = _OddsModel.UpdateNonInplaySport(data);
					if (newData != null)
					{
                        FlattenMapUpdate(newData);
					}

					if (CompetitionViewModels == null || CompetitionViewModels.Count <= 0)
					{
						IsInEmptyStatus = true;
					}
					else
					{
						DealWithOddsCollections();
					}
				});
			}

			return null;
		}

		/// <summary>
		/// Builds one competition view model for each competition of the sport. For football, each
		/// event first gets its live match id from DataService. Exceptions are only traced, so
		/// CompetitionViewModels then keeps its earlier value.
		/// </summary>
		private void FlattenMapPageOdds(TodayOddsModel oddsmodel){

			var competitionIds = oddsmodel.CompetitionIds;

			try{
				List<GenericCompetitionViewModel> competitions = new List<GenericCompetitionViewModel>();

				GenericSportModel sport = oddsmodel.NonInplaySport;
				if (sport == null || sport.AllCompetitions == null) {
					CompetitionViewModels = new MvxObservableCollection<GenericCompetitionViewModel>(competitions);
					IsInEmptyStatus = true;
					return;
				}

				foreach (CompetitionModel competition in sport.AllCompetitions) {

					if (sport.Id == SportId.Football) {
						if (competition.AllEvents != null) {
							foreach(var model in competition.AllEvents){
								model.LiveMatchId = DataService.GetSportraderMatchId(model.Id);
							}
						}
					}

					var competitionViewModel = new OtherCompetionViewModel () {
						OddsUpdater = this,
						SportModel = sport,
						EventDelegate = this,
						CompetitionModel = competition
					};
					
					competitions.Add (competitionViewModel);
				}

				CompetitionViewModels = new MvxObservableCollection<GenericCompetitionViewModel>(competitions);
			}catch(System.Exception ex)
			{
				Mvx.Trace((ex.InnerException ?? ex).StackTrace);
			}

		}

		/// <summary>
		/// Merges one updated sport into the current list. When the sport has no competitions,
		/// every view model of that sport is removed. Otherwise matching competitions are updated
		/// in place, unseen ones are created, and ones missing from the update are removed. For
		/// example, before {A, B} and after {B, C}: B is updated, C is added and A is removed,
		/// giving {B, C}. Removals are applied before the new items are appended at the end.
		/// </summary>
		private void FlattenMapUpdate(Dictionary<string, object> dataDict){

			List<GenericCompetitionViewModel> newCompetitions = new List<GenericCompetitionViewModel>();
			List<GenericCompetitionViewModel> needRemoves = new List<GenericCompetitionViewModel>();

			GenericSportModel sport = dataDict["Sports"] as GenericSportModel;
            if (sport.AllCompetitions == null)
            {
                foreach (GenericCompetitionViewModel cvModelBefore in _CompetitionViewModels)
                {
                    if (sport.Id == cvModelBefore.SportModel.Id)
                    {
                        needRemoves.Add(cvModelBefore);
                    }
                }

                _CompetitionViewModels.RemoveItems(needRemoves);
                return;
            }

            foreach (CompetitionModel competitionAfter in sport.AllCompetitions)
            {
                bool overwrite = false;
                // No break here, so every view model with the same sport and competition id is
                // updated, not just the first.
                foreach (GenericCompetitionViewModel cvModelBefore in _CompetitionViewModels)
                {
                    if (sport.Id == cvModelBefore.SportModel.Id
                        && competitionAfter.Id == cvModelBefore.CompetitionModel.Id)
                    {
                        overwrite = true;
                        cvModelBefore.SportModel = sport;
                        cvModelBefore.UpdateCompetitionModel(competitionAfter);
                    }
                }

                if (!overwrite)
                {
                    //Write or Insert
                    if (sport.Id == SportId.Football)
                    {
                        if (competitionAfter.AllEvents != null)
                        {
                            foreach (var model in competitionAfter.AllEvents)
                            {
                                model.LiveMatchId = DataService.GetSportraderMatchId(model.Id);
                            }
                        }
                    }

                    var competitionViewModel = new OtherCompetionViewModel()
                    {
                        OddsUpdater = this,
                        SportModel = sport,
                        EventDelegate = this,
                        CompetitionModel = competitionAfter
                    };

                    newCompetitions.Add(competitionViewModel);
                }

            }

			// Only view models of the updated sport are candidates for removal; those of other
			// sports are left as they are.
			foreach (GenericCompetitionViewModel cvModelBefore in _CompetitionViewModels) {
				if (sport.Id == cvModelBefore.SportModel.Id) {

					bool needRemove = true;

					foreach (CompetitionModel competitionAfter in sport.AllCompetitions) {
						if(cvModelBefore.CompetitionModel.Id == competitionAfter.Id){
							needRemove = false;
							break;
						}
					}

					if (needRemove) {
						needRemoves.Add (cvModelBefore);
					}
				}
			}

			_CompetitionViewModels.RemoveItems (needRemoves);
			_CompetitionViewModels.AddRange (newCompetitions);
		}


		/// <summary>
		/// Float states come from the loaded model; nested view models call this through their
		/// OddsUpdater reference.
		/// </summary>
		public override OddsFloatState StateForOddsId(string id)
		{
			return _OddsModel.StateForOddsId(id);
		}

        /// <summary>
        /// Builds event rows for the competition view models; a score is shown only for football,
        /// and the rows share this page's collect command.
        /// </summary>
        GenericEventViewModel IGenericSportViewModelDelegate.SportViewModel(GenericSportModel sport, GenericEventModel eventModel)
        {
            return new GenericFootBallEventViewModel()
            {
                IsInPlay = false,
                HasScore = sport.Id == SportId.Football,
                OddsUpdater = this,
                EventModel = eventModel,
                ItemCollectCommand = ItemCollectCommand
            };
        }
    }
}
