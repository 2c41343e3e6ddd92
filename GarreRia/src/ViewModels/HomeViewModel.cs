/*
 * Drives the home screen of the sports menu: on first appearance it asks the server for the sport
 * menu and fills the in-play, today, early and parlay sections with per-section totals. It then
 * keeps refreshing the same data through an AsyncTimer. Each request sends the version from the
 * previous response. One CancellationTokenSource is shared by the first load and every timed
 * refresh. A login or logout message cancels that source and stops the timer. HomeMenuViewModel
 * holds one section's list and merges each new list into it by SportId, so bound items are updated
 * in place rather than rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarreRia.Helpers;
using GarreRia.Methods;
using GarreRia.Messages;
using GarreRia.Models;
using GarreRia.Services;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;

namespace GarreRia.ViewModels
{
    public class HomeViewModel : BaseViewModelWithStatus
    {
        /// <summary>
        /// Menu version from the last successful response; each later request sends it back, and it
        /// starts at 0 before any response.
        /// </summary>
        public int _MenuVersion;
        IMvxCommand _UpdateSportMenuCommand;
        readonly IDialogService _DialogService;
        readonly IDataService _DataService;
        readonly INetworkResetService _ResetService;
        /// <summary>
        /// The messenger token is kept in a field because MvvmCross messenger subscriptions are
        /// weak by default and end once the token is collected.
        /// </summary>
        readonly MvxSubscriptionToken _Token;
        readonly IDeviceService _DeviceService;
        readonly IMvxMessenger _Messenger;
        readonly IMvxNavigationService _NavigationService;
        private int _InPlayCount;
        private int _ParlayCount;
        private int _TodayCount;
        private int _EarlyCount;

        public IMvxCommand GoPersonalCommand { get; set; }

        public IMvxCommand GoCustomerServiceCommand { get; set; }
        public IMvxCommand GoCollectionOddsCommand { get; set; }
        public IMvxCommand LoadSportMenuCommand { get; set; }

        public IMvxCommand GetFIFAActivityInfoCommand { get; set; }

        public HomeMenuViewModel TodayMenuViewModel { get; set; }

        public HomeMenuViewModel EarlyMenuViewModel { get; set; }

        public InplayOddsViewModel InplayOddsViewModel { get; set; }

        public ParlayOddsViewModel ParlayOddsViewModel { get; set; }

        public FIFAActivityViewModel FIFAActivityViewModel { get; set; }

        public Action ShowFIFAActivityInfoDialog { get; set; }

        /// <summary>
        /// Shared by the initial load and every timed refresh, so cancelling it aborts whichever
        /// menu request is in flight.
        /// </summary>
        public System.Threading.CancellationTokenSource CancellationTokenSource { get; set; }

        /// <summary>
        /// Replaced on each successful full load; its callback is ExecuteUpdateSportMenuCommand.
        /// </summary>
        public AsyncTimer UpdateSportMenuTimer { get; set; }

        public HomeViewModel(IMvxMessenger messenger,
                             IDataService dataService,
                             IDialogService dialogService,
                             IDeviceService deviceService,
                             INetworkResetService resetService,
                             IMvxNavigationService navigationService)
        {
            Title = "Ixdaza Sports";
            _Messenger = messenger;
            _DataService = dataService;
            _ResetService = resetService;
            _DialogService = dialogService;
            _DeviceService = deviceService;
            _NavigationService = navigationService;
            TodayMenuViewModel = new HomeMenuViewModel();
            // The chosen sport is written to the data service before navigating, so the odds
            // screen can read which sport to show.
            TodayMenuViewModel.ItemSelectedHandler += (SportMenuInfoModel obj) =>
            {
                _DataService.SportId = (int)obj.SportId;
                _DataService.SportName = obj.SportName;
                ShowViewModel<TodayOddsViewModel>();
            };
            EarlyMenuViewModel = new HomeMenuViewModel();
            EarlyMenuViewModel.ItemSelectedHandler += (SportMenuInfoModel obj) =>
            {
                _DataService.SportId = (int)obj.SportId;
                _DataService.SportName = obj.SportName;
                ShowViewModel<EarlyOddsViewModel>();
            };
            // The in-play and parlay child view models get the same services as this one, so they
            // share the data service state.
            InplayOddsViewModel = new InplayOddsViewModel(messenger, _DataService, _DialogService, deviceService, resetService);
            ParlayOddsViewModel = new ParlayOddsViewModel(_DataService, deviceService, resetService);
            LoadSportMenuCommand = new MvxAsyncCommand(ExecuteLoadSportMenuCommand);
            GoPersonalCommand = new MvxCommand(() => ExecuteGoPersonalCommand());
            GoCustomerServiceCommand = new MvxCommand(() => ExecuteGoCustomerServiceCommand());
            GoCollectionOddsCommand = new MvxCommand(() => ExecuteGoCollectionOddsCommand());
            GetFIFAActivityInfoCommand = new MvxAsyncCommand(ExecuteGetFIFAActivityInfoCommand);
            _Token = messenger.Subscribe<LocationMessage>(OnLocationMessage);
        }

        void OnLocationMessage(LocationMessage message)
        {
            // Any login request, logout request or completed logout stops background refreshing;
            // other message types are ignored.
            if (message.MessageType == MessageEnum.REQUEST_LOGIN || message.MessageType == MessageEnum.REQUEST_LOGOUT || message.MessageType == MessageEnum.LOGOUT_SUCCESS)
             {
                _UpdateSportMenuCommand = null;
                CancellationTokenSource?.Cancel();
                UpdateSportMenuTimer?.Stop();
            }
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            // The menu is loaded only on the first appearance; later appearances rely on the timer
            // refresh.
            if (IsInitialized)
            {
                return;
            }
            IsInitialized = true;
            LoadSportMenuCommand.Execute();
        }

        async System.Threading.Tasks.Task ExecuteGetFIFAActivityInfoCommand()
        {
            var method = new FIFAActivityInfoMethod();
            var response = await _ResetService.Execute<ArrayResponse<FIFAActivityInfoModel>>(method);
            // Only the first activity in the response is shown; a null or empty response leaves
            // the dialog hidden and the previous FIFAActivityViewModel unchanged.
            if (response != null && response.Items != null && response.Items.Any())
            {
                // The dialog itself is raised by whatever the view assigned to
                // ShowFIFAActivityInfoDialog; if nothing is assigned, only the view model is
                // replaced.
                FIFAActivityViewModel = new FIFAActivityViewModel(response.Items[0], _DialogService, _NavigationService, _ResetService);
                ShowFIFAActivityInfoDialog?.Invoke();
            }
        }

        async System.Threading.Tasks.Task ExecuteGetFIFAActivityHistoryCommand()
        {
            var method = new FIFAActivityHistoryMethod();
            var response = await _ResetService.Execute<ArrayResponse<FIFAActivityHistoryModel>>(method);
        }

        void ExecuteGoPersonalCommand()
        {
            ShowViewModel<PersonalViewModel>();
        }

        void ExecuteGoCollectionOddsCommand()
        {
            ShowViewModel<CollectionOddsViewModel>();
        }

        void ExecuteGoCustomerServiceCommand()
        {
            // On iOS the customer service page opens through the device service at the reset
            // service's URL; other platforms navigate to an in-app view instead.
            if (_DeviceService.DeviceType == DeviceType.Ios)
            {
                _DeviceService.OpenUrl(_ResetService.CustomerServiceUrl);
            }
            else 
            {
                ShowViewModel<CustomerServiceViewModel>();
            }
        }

        async System.Threading.Tasks.Task ExecuteLoadSportMenuCommand()
        {
            // A load already in progress makes a second call return at once, so the command cannot
            // start overlapping loads.
            if (IsBusy)
            {
                return;
            }
            // Any earlier refresh cycle is torn down before a new one starts, so two timers never
            // poll at the same time.
            _UpdateSportMenuCommand = null;
            CancellationTokenSource?.Cancel();
            UpdateSportMenuTimer?.Stop();
            // A fresh source is needed because a cancelled one cannot be reused; the request and
            // every later timed refresh use its token.
            CancellationTokenSource = new System.Threading.CancellationTokenSource();
            var method = new GetSportMenuMethod();
            method.Version = _MenuVersion;
            // Status goes to Loading here and ends as either Normal or Error below, depending on
            // whether a response arrived.
            Status = StatusEnum.Loading;
            IsBusy = true;
            var response = await _ResetService.Execute<SportMenuModel>(method, CancellationTokenSource.Token);
            IsBusy = false;
            if (response != null)
            {
                var sportInfos = response.InplaySportInfos;
                if (sportInfos != null && sportInfos.Count > 0)
                {
                    // The in-play total is the first entry's SportCount, not a sum over all
                    // entries like the other sections.
                    InPlayCount = sportInfos[0].SportCount;
                    InplayOddsViewModel.Initialize(sportInfos);
                }
                sportInfos = response.TodaySportInfos;
                if (sportInfos != null && sportInfos.Count > 0)
                {
                    // The total is the sum of AmSportCount after ExtendData runs on each item; for
                    // items with AmSportCount 3, 0 and 5, TodayCount becomes 8.
                    int amount = 0;
                    foreach (var item in sportInfos)
                    {
                        item.ExtendData();
                        amount += item.AmSportCount;
                    }
                    TodayCount = amount;
                    TodayMenuViewModel.UpdateItems(sportInfos);
                    // The data service copy is set and the update message published on the main
                    // thread, so subscribers see the new list before reacting.
                    InvokeOnMainThread(() => 
                    {
                        _DataService.TodayMenuItems = sportInfos;
                        _Messenger.Publish(new LocationMessage(this) { MessageType = MessageEnum.UPDATE_TODAY_MENUITEMS });
                    });
                }
                sportInfos = response.EarlySportInfos;
                if (sportInfos != null && sportInfos.Count > 0)
                {
                    int amount = 0;
                    foreach (var item in sportInfos)
                    {
                        item.ExtendData();
                        amount += item.AmSportCount;
                    }
                    EarlyCount = amount;
                    EarlyMenuViewModel.UpdateItems(sportInfos);
                }
                sportInfos = response.ParlaySportInfos;
                if (sportInfos != null && sportInfos.Count > 0)
                {
                    int amount = 0;
                    foreach (var item in sportInfos)
                    {
                        item.ExtendData();
                        amount += item.AmSportCount;
                    }
                    ParlayCount = amount;
                    ParlayOddsViewModel.UpdateItems(sportInfos);
                }
                // The version is stored only after every section is processed, so the next refresh
                // asks relative to this response.
                _MenuVersion= response.Version;
                Status = StatusEnum.Normal;
                // Periodic refreshing starts only after a successful load; the timer is built with
                // an interval value of 20000 and runs ExecuteUpdateSportMenuCommand.
                UpdateSportMenuTimer = new AsyncTimer(20000, ExecuteUpdateSportMenuCommand);
                _UpdateSportMenuCommand = new MvxAsyncCommand(async () =>
                {
                    await UpdateSportMenuTimer.StartBeforeAsync();
                });
                // Executing this command starts the timer through StartBeforeAsync.
                _UpdateSportMenuCommand.Execute();
            }
            else
            {
                // A null response leaves all sections and counts as they were, and no timer is
                // started, so the menu only retries through LoadSportMenuCommand.
                Status = StatusEnum.Error;
            }
        }

        /// <summary>
        /// Timer callback that repeats the section processing of the full load without touching
        /// Status or IsBusy. A null response is skipped and the version is kept. It reads
        /// CancellationTokenSource, which the full load sets before it creates the timer.
        /// </summary>
        async System.Threading.Tasks.Task ExecuteUpdateSportMenuCommand()
        {
            var method = new GetSportMenuMethod();
            method.Version = _MenuVersion;
            var response = await _ResetService.Execute<SportMenuModel>(method, CancellationTokenSource.Token);
            if (response != null)
            {
                var sportInfos = response.InplaySportInfos;
                if (sportInfos != null && sportInfos.Count > 0)
                {
                    InPlayCount = sportInfos[0].SportCount;
                    InplayOddsViewModel.Initialize(sportInfos);
                }
                sportInfos = response.TodaySportInfos;
                if (sportInfos != null && sportInfos.Count > 0)
                {
                    int amount = 0;
                    foreach (var item in sportInfos)
                    {
                        item.ExtendData();
                        amount += item.AmSportCount;
                    }
                    TodayCount = amount;
                    TodayMenuViewModel.UpdateItems(sportInfos);
                    InvokeOnMainThread(() => 
                    {
                        _DataService.TodayMenuItems = sportInfos;
                        _Messenger.Publish(new LocationMessage(this) { MessageType = MessageEnum.UPDATE_TODAY_MENUITEMS });
                    });
                }
                sportInfos = response.EarlySportInfos;
                if (sportInfos != null && sportInfos.Count > 0)
                {
                    int amount = 0;
                    foreach (var item in sportInfos)
                    {
                        item.ExtendData();
                        amount += item.AmSportCount;
                    }
                    EarlyCount = amount;
                    EarlyMenuViewModel.UpdateItems(sportInfos);
                }
                sportInfos = response.ParlaySportInfos;
                if (sportInfos != null && sportInfos.Count > 0)
                {
                    int amount = 0;
                    foreach (var item in sportInfos)
                    {
                        item.ExtendData();
                        amount += item.AmSportCount;
                    }
                    ParlayCount = amount;
                    ParlayOddsViewModel.UpdateItems(sportInfos);
                }
                _MenuVersion = response.Version;
            }
        }

        /// <summary>
        /// Each count setter raises a change notification on every assignment, even when the value
        /// is the same.
        /// </summary>
        public int InPlayCount 
        {
            get => _InPlayCount;
            set 
            {
                _InPlayCount = value;
                RaisePropertyChanged(() => InPlayCount);
            }
        }

        public int ParlayCount
        {
            get => _ParlayCount;
            set
            {
                _ParlayCount = value;
                RaisePropertyChanged(() => ParlayCount);
            }
        }

        public int TodayCount
        {
            get => _TodayCount;
            set
            {
                _TodayCount = value;
                RaisePropertyChanged(() => TodayCount);
            }
        }

        public int EarlyCount
        {
            get => _EarlyCount;
            set
            {
                _EarlyCount = value;
                RaisePropertyChanged(() => EarlyCount);
            }
        }
    }

    /// <summary>
    /// Holds the items of one menu section and passes a tapped item to ItemSelectedHandler.
    /// </summary>
    public class HomeMenuViewModel : BaseViewModel
    {
        public Action<SportMenuInfoModel> ItemSelectedHandler;
        MvxObservableCollection<SportMenuInfoModel> _Items;

        public IMvxCommand ItemSelectedCommand { get; set; }
        public HomeMenuViewModel()
        {
            ItemSelectedCommand = new MvxCommand<SportMenuInfoModel>(ExecuteItemSelectedCommand);
        }

        /// <summary>
        /// The first call adopts the list; later calls merge by SportId. With existing ids {1, 2}
        /// and incoming {2, 3}, item 2 gets the new counts in place, 1 is removed and 3 is
        /// appended, leaving {2, 3}.
        /// </summary>
        public void UpdateItems(List<SportMenuInfoModel> items)
        {
            if (Items == null)
            {
                Items = new MvxObservableCollection<SportMenuInfoModel>(items);
                return;
            }

            var deleteList = new List<SportMenuInfoModel>();
            var addList = new List<SportMenuInfoModel>();
            // For an existing item, the first incoming entry with the same SportId supplies
            // SportCount and AmSportCount; existing items with no match are queued for removal.
            foreach (var item2 in _Items)
            {
                var isFound = false;
                foreach (var item in items)
                {
                    if(item2.SportId == item.SportId)
                    {
                        isFound = true;
                        item2.SportCount = item.SportCount;
                        item2.AmSportCount = item.AmSportCount;
                        break;
                    }
                }
                if (!isFound)
                {
                    deleteList.Add(item2);
                }
            }
            // Incoming entries whose SportId is not already present are queued to be added; two
            // new entries with the same SportId would both be added.
            foreach (var item in items)
            {
                var isFound = false;
                foreach (var item2 in _Items)
                {
                    if (item.SportId == item2.SportId)
                    {
                        isFound = true;
                        break;
                    }
                }
                if (!isFound)
                {
                    addList.Add(item);
                }
            }
            // Removals run before additions, and new items go to the end whatever their position
            // in the server list.
            Items.RemoveItems(deleteList);
            Items.AddRange(addList);
        }

        public MvxObservableCollection<SportMenuInfoModel> Items
        {
            get => _Items;
            set
            {
                _Items = value;
                RaisePropertyChanged(() => Items);
            }
        }

        void ExecuteItemSelectedCommand(SportMenuInfoModel model)
        {
            // Sports with no AmSportCount are not opened; a tap on an item whose count is 0 does
            // nothing.
            if (model.AmSportCount > 0)
            {
                ItemSelectedHandler?.Invoke(model);
            }
        }
    }
}
