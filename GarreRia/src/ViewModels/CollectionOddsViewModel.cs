/*
 * Shows the odds of the user's collected events for one sport at a time. The sport is picked from
 * a menu copied from DataService.TodayMenuItems. Picking a menu item, through the command or a
 * UPDATE_TODAY_MENUITEMS message, stores one-element sport id and name lists and runs
 * LoadOddsCommand. ExecuteLoadOddsCommand builds a TodayOddsModel from the base result, turns its
 * competitions into CompetitionViewModels on the main thread and restarts a one-minute update
 * timer. Each tick goes through ExecuteUpdateOddsCommand, which merges the changed sport into the
 * existing view models in place.
 */
using System.Threading.Tasks;
using GarreRia.Helpers;
using GarreRia.Messages;
using GarreRia.Models;
using GarreRia.Services;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;

namespace GarreRia.ViewModels
{
	public class CollectionOddsViewModel : PageOddsViewModel, IGenericSportViewModelDelegate
	{
		/// <summary>
		/// The menu item whose sport is loaded; stays null until a menu with at least one item
		/// arrives.
		/// </summary>
		private SportMenuInfoModel _SelectedMenuItem;
		private List<SportMenuInfoModel> _MenuItems;

		/// <summary>
		/// Kept in a field because the MvvmCross messenger holds subscriptions by weak reference by
		/// default, so dropping the token would end the subscription.
		/// </summary>
		private readonly MvxSubscriptionToken _Token;

		public override OddsPageType PageType => OddsPageType.Today;
		public override PageOddsModel OddsModel => _OddsModel;

		/// <summary>
		/// A one-element list with the version of the non-inplay sport, or null while no odds model
		/// or sport has been loaded.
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
					GenericSportModel footBallModel = _OddsModel.NonInplaySport;

					if (footBallModel == null)
					{
						return null;
					}

					else
					{						
						return new List<int>(1) { footBallModel.Version };
					}
				}
			}
		}

		public List<SportMenuInfoModel> MenuItems
		{
			get
			{
				return _MenuItems;
			}
			set
			{
				SetProperty(ref _MenuItems, value);
			}
		}

		/// <summary>
		/// Replaced only after a successful load; its CompetitionIds are carried into the next
		/// load's model.
		/// </summary>
		private TodayOddsModel _OddsModel { get; set; }
		public IMvxCommand ItemSelectedCommand { get; set; }
		public IMvxCommand SportMenuItemSelectedCommand { get; set; }

		/// <summary>
		/// The first menu item is preselected so the first LoadOddsCommand has a sport id; with an
		/// empty menu _SportIds and _SportNames are not set here.
		/// </summary>
		public CollectionOddsViewModel(IMvxMessenger messenger,IDataService dataService, IDeviceService deviceService, INetworkResetService resetService) : base(dataService, deviceService, resetService)
		{
			Title = "我的关注";

			MenuItems = new List<SportMenuInfoModel>(DataService.TodayMenuItems);

			if (MenuItems.Count > 0)
			{
				_SelectedMenuItem = MenuItems[0];
				_SelectedMenuItem.IsSelected = true;
				_SportIds = new List<int>(1) { (int)_SelectedMenuItem.SportId };
				_SportNames = new List<string>(1) { _SelectedMenuItem.SportName };
			}

			ItemSelectedCommand = new MvxCommand<GenericEventViewModel>(ExecuteItemSelectedCommand);
			SportMenuItemSelectedCommand = new MvxCommand<SportMenuInfoModel>(ExecuteSportMenuItemSelectedCommand);
			_Token = messenger.SubscribeOnMainThread<LocationMessage>(OnLocationMessage);
		}

		private void OnLocationMessage(LocationMessage message)
		{			
			if (message.MessageType == MessageEnum.UPDATE_TODAY_MENUITEMS)
			{
				UpdateItems (DataService.TodayMenuItems);
			}
		}

		public void UpdateItems (List<SportMenuInfoModel> items)
		{
			// Returns when no items are given, so the current menu stays as it is.
			if (items == null)
			{
				return;	
			}

			// Copies the list, so later changes to the caller's list don't alter the bound
			// MenuItems.
			MenuItems = new List<SportMenuInfoModel>(items);

			if (MenuItems.Count > 0)
			{
                // Keeps the previous sport if the new menu still has it, otherwise takes the first
                // item; e.g. with SportId 2 selected, a menu [1,2,3] keeps item 2 with no reload,
                // while [1,3] picks item 1 and reloads the odds.
                SportMenuInfoModel selectedItem = MenuItems[0];

                foreach (SportMenuInfoModel item in MenuItems)
                {
                    // With no item selected before, the first item stays the choice.
                    if (_SelectedMenuItem?.SportId == item.SportId)
                    {
                        selectedItem = item;
                        break;
                    }
                }

				selectedItem.IsSelected = true;
				_SportIds = new List<int>(1) { (int)selectedItem.SportId };
				_SportNames = new List<string>(1) { selectedItem.SportName };

                // Reloads only when the sport changes, so a menu refresh that keeps the same sport
                // does not refetch.
                if (_SelectedMenuItem == null || _SelectedMenuItem.SportId != selectedItem.SportId)
			    {
				    LoadOddsCommand.Execute();
			    }

                _SelectedMenuItem = selectedItem;
			}
		}

		/// <summary>
		/// Only events with more bets open a detail page; the page reads the event from
		/// DataService, so those fields are set before navigating, to MoreBetViewModel for football
		/// and OtherMoreOddsViewModel otherwise.
		/// </summary>
		private void ExecuteItemSelectedCommand(GenericEventViewModel model)
		{
			GenericEventModel eventModel = model.EventModel;
			
			if (eventModel.MoreBetCount > 0)
			{
				DataService.MoreBetSportId = (int)eventModel.SportId;
				DataService.MoreBetIsInPlay = false;
                DataService.MoreBetIsInParlay = false;
				DataService.MoreBetEventModel = eventModel;
				
				if (eventModel.SportId == SportId.Football)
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
		/// Clears the old item's selected flag before marking the new one, then reloads; choosing
		/// the already selected item still reloads.
		/// </summary>
		private void ExecuteSportMenuItemSelectedCommand(SportMenuInfoModel model)
		{
			_SportIds = new List<int>(1) { (int)model.SportId };
			_SportNames = new List<string>(1) { model.SportName };

			if (_SelectedMenuItem != null)
			{
				_SelectedMenuItem.IsSelected = false;
			}

			_SelectedMenuItem = model;
			_SelectedMenuItem.IsSelected = true;

			LoadOddsCommand.Execute();
		}

		/// <summary>
		/// Builds the model from the current page settings, carrying CompetitionIds from the
		/// previous model (null on the first load); the method returns null in every case.
		/// </summary>
		protected override async Task<JObject> ExecuteLoadOddsCommand()
		{
			JObject data = await base.ExecuteLoadOddsCommand ();

			if (data != null)
			{
                var oddsmodel = new TodayOddsModel()
				{
					ProgrammeId = this._ProgrammeId,
					SportIds = this._SportIds,
					DayCountFromToday = this._OddsDayCountId,
					CompetitionIds = _OddsModel?.CompetitionIds,
					OddsType = this._OddsType,
					SortBy = this._SortOddsType,
					PageNo = this._OddsPage
				};

                oddsmodel.Initialize (data);

				_OddsModel = oddsmodel;

				// The bound collection and the timer are replaced on the main thread.
				InvokeOnMainThread (() => {

                    this.FlattenMapPageOdds (oddsmodel);

					if (CompetitionViewModels == null || CompetitionViewModels.Count <= 0)
					{
						IsInEmptyStatus = true;
					}

					else
					{
						DealWithOddsCollections ();
						// Stops the old timer before replacing it, so a single 60000 ms timer
						// drives updates.
						this.UpdateOddsTimer?.Stop ();

						this.UpdateOddsTimer = new AsyncTimer (60000, ExecuteUpdateOddsCommand);
						UpdateOddsCommand = new MvxAsyncCommand (async () => 
						{
							await this.UpdateOddsTimer.StartAsync ();
						});

						UpdateOddsCommand.Execute ();
					}
				});
			}

			// Runs even when data is null, passing false to the next and previous callbacks so the
			// view can react to a failed page change.
			InvokeOnMainThread (() => {
				switch (_SwitchAction)
				{
				
				case PageSwitchAction.ToReresh:
					{
						if (DidSwitchToRefreshPage != null)
						{
							DidSwitchToRefreshPage ();
						}

						break;
					}
				
				case PageSwitchAction.ToNext:
					{
						if (DidSwitchToNextPage != null)
						{
							DidSwitchToNextPage (data != null);
						}

						break;
					}
				
				case PageSwitchAction.ToPrevious:
					{
						if (DidSwitchToPreviousPage != null)
						{
							DidSwitchToPreviousPage (data != null);
						}

						break;
					}
				
				default:
					{
						break;
					}
				}
			});

			return null;
		}
		
		/// <summary>
		/// _OddsModel is dereferenced without a check; the update timer is only created after a
		/// load that set it.
		/// </summary>
		protected override async Task<JObject> ExecuteUpdateOddsCommand ()
		{
			JObject data = await base.ExecuteUpdateOddsCommand();

			if (data != null)
			{
				InvokeOnMainThread(()=> {

					var dataDict = _OddsModel.UpdateNonInplaySport (data);

					if (dataDict != null)
					{
						this.FlattenMapUpdate (dataDict);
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
		/// Replaces the whole collection with one OtherCompetionViewModel per competition. A
		/// missing sport or competition list marks the page empty and keeps the previous
		/// collection; exceptions are traced and swallowed.
		/// </summary>
		private void FlattenMapPageOdds(TodayOddsModel oddsmodel)
		{          
			this.FilterPageOddsCollections (oddsmodel);
			try {
				
				List<GenericCompetitionViewModel> viewModels = new List<GenericCompetitionViewModel>();
				GenericSportModel sport = oddsmodel.NonInplaySport;
				
				if (sport == null || sport.AllCompetitions == null)
				{
					IsInEmptyStatus = true;
					return;
				}

				foreach (CompetitionModel competitionModel in sport.AllCompetitions)
				{
					OtherCompetionViewModel viewModel = new OtherCompetionViewModel()
					{
						OddsUpdater = this,
						SportModel = sport,
						EventDelegate = this,
						CompetitionModel = competitionModel
					};

					viewModels.Add(viewModel);
				}

				CompetitionViewModels = new MvxObservableCollection<GenericCompetitionViewModel> (viewModels);
			} 
			catch (System.Exception ex) 
			{
				Mvx.Trace ((ex.InnerException ?? ex).StackTrace);
			}
		}

		/// <summary>
		/// Merges one updated sport, taken from the "Sports" entry of dataDict, into the existing
		/// view models. With no competitions, every view model of that sport is removed. Otherwise
		/// matching (sport id, competition id) view models are updated, unknown competitions are
		/// appended, and ones no longer listed are removed; e.g. existing A,B and update B,C gives
		/// B updated, C added, A removed.
		/// </summary>
		private void FlattenMapUpdate(Dictionary<string,object> dataDict)
		{
			List<GenericCompetitionViewModel> addCompetitionVMs = new List<GenericCompetitionViewModel> ();
			List<GenericCompetitionViewModel> removeCompetitionVMs = new List<GenericCompetitionViewModel> ();
				
			GenericSportModel sportModel = dataDict["Sports"] as GenericSportModel;
			this.FilterCollection (sportModel);

			if (sportModel.AllCompetitions == null)
			{
				foreach (GenericCompetitionViewModel comVM in _CompetitionViewModels)
				{
					if (sportModel.Id == comVM.SportModel.Id)
					{
						removeCompetitionVMs.Add(comVM);
					}
				}

				_CompetitionViewModels.RemoveItems(removeCompetitionVMs);
				return;
			}

			foreach (CompetitionModel competitionModel in sportModel.AllCompetitions)
			{
				bool exist = false;
				
				foreach (GenericCompetitionViewModel comVm in _CompetitionViewModels)
				{
					if ((sportModel.Id == comVm.SportModel.Id) && (competitionModel.Id == comVm.CompetitionModel.Id))
					{							
						exist = true;
						comVm.SportModel = sportModel;
						comVm.UpdateCompetitionModel(competitionModel);
					}
				}
						
				if (!exist)
				{
					OtherCompetionViewModel viewModel = new OtherCompetionViewModel()
					{
						OddsUpdater = this,
						SportModel = sportModel,
						EventDelegate = this,
						CompetitionModel = competitionModel
					};

					addCompetitionVMs.Add(viewModel);
				}
			}
				
			// Second pass: finds view models of this sport whose competition is absent from the
			// update.
			foreach (GenericCompetitionViewModel comVM in _CompetitionViewModels)
			{
				if (sportModel.Id == comVM.SportModel.Id)
				{
					bool exist = false;
						
					foreach (CompetitionModel competitionModel in sportModel.AllCompetitions)
					{
						if (comVM.CompetitionModel.Id == competitionModel.Id)
						{
							exist = true;
							break;
						}
					}
						
					if (!exist)
					{
						removeCompetitionVMs.Add(comVM);
					}
				}
			}
				
			// Removals are applied first and new view models are appended at the end of the
			// collection.
			_CompetitionViewModels.RemoveItems(removeCompetitionVMs);
			_CompetitionViewModels.AddRange(addCompetitionVMs);
		}
		/// <summary>
		/// Collecting only adds the event; uncollecting removes it and reloads, so the event drops
		/// out of this list.
		/// </summary>
		protected override async Task ExecuteItemCollectCommand(GenericEventViewModel eventModel)
		{
			if (eventModel.IsCollect)
			{
				await DataService.AddIntoCollection(eventModel.EventModel.Id);
			}
			
			else
			{
				await DataService.RemoveFromCollection(eventModel.EventModel.Id);
				this.LoadOddsCommand.Execute();
			}
		}

		/// <summary>
		/// Requires a loaded odds model, since _OddsModel is used without a check.
		/// </summary>
		public override OddsFloatState StateForOddsId (string id)
		{
			return _OddsModel.StateForOddsId (id);
		}

		/// <summary>
		/// Every sport gets a GenericFootBallEventViewModel that is never in-play, with a score
		/// shown only for football.
		/// </summary>
		GenericEventViewModel IGenericSportViewModelDelegate.SportViewModel (GenericSportModel sport, GenericEventModel eventModel)
		{
			return new GenericFootBallEventViewModel ()
			{
				IsInPlay = false,
				HasScore = sport.Id == SportId.Football,
				OddsUpdater = this,
				EventModel = eventModel,
				ItemCollectCommand = this.ItemCollectCommand
			};
		}		
	}
}
