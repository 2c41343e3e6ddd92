/*
 * Backs the personal-center screen of a logged-in user. The constructor builds the menu list,
 * binds each entry to a command, and reads switch states from the data service's user info.
 * Commands do one of three things: navigate straight to another view model, fetch data through the
 * network reset service first (deposit list, wallet balances), or change session state (logout).
 * Settings switches write a flag into the shared user info and persist it with
 * SaveUserInformation, and they do nothing while no user info is loaded. The view sets
 * LoginOutAction and ShowDownloadBetAppView; they run after logout on iOS and when the external
 * betting app can't be opened.
 */
using System;

using System.Net.Http;
using System.Collections.Generic;
using System.Threading.Tasks;
using ModernHttpClient;
using MvvmCross.Core.ViewModels;
using Newtonsoft.Json;
using MvvmCross.Plugins.Messenger;
using GarreRia.Messages;
using GarreRia.Models;
using GarreRia.Services;
using MvvmCross.Core.Navigation;
using GarreRia.Methods;

namespace GarreRia.ViewModels
{
    public class PersonalViewModel : BaseViewModel
    {
        /// <summary>
        /// Seeded in the constructor from the stored user info; false when no user info is loaded
        /// at construction time.
        /// </summary>
        protected bool _IsLiveVideoEnable;
        /// <summary>
        /// Invoked by the logout command on iOS only, in place of the ShowViewModel call used on
        /// other platforms; nothing happens if the view never set it.
        /// </summary>
        public Action LoginOutAction { get; set; }
        /// <summary>
        /// Invoked right after DownloadBetAppViewModel has been replaced, so the view can read the
        /// new instance when showing the prompt.
        /// </summary>
        public Action ShowDownloadBetAppView { get; set; }

        /// <summary>
        /// Null until the first failed app launch in ExecuteGoIxdazaBetCommand; a new instance is
        /// created on each failure.
        /// </summary>
        public DownloadBetAppViewModel DownloadBetAppViewModel { get; set; }

        readonly IMvxMessenger _Messenger;

        readonly IDeviceService _DeviceService;

        readonly IDataService _DataService;

        readonly INetworkResetService _ResetService;

        readonly IMvxNavigationService _NavigationService;

        /// <summary>
        /// Display text, not a number: either the fetched balance formatted with ToString or a
        /// fixed maintenance text when the fetch returned null.
        /// </summary>
        string _MainBalance;
        /// <summary>
        /// True only while the wallet request is awaited; the load command returns early while it
        /// is set, so repeated taps don't start overlapping requests.
        /// </summary>
        bool _IsLoadingMainBalance;

        string _SportBalance;
        bool _IsLoadingSportBalance;

        string _UserName;

        List<PersonalItemModel> _MenuItems;

        #region Init

        public PersonalViewModel(
            IMvxMessenger messenger,
            IDataService dataService,
            IDeviceService deviceService,
            INetworkResetService resetService,
            IMvxNavigationService navigationService)
        {

            this.Title = "个人中心";
            _Messenger = messenger;
            _DataService = dataService;
            _ResetService = resetService;

            _DeviceService = deviceService;
            _NavigationService = navigationService;
            _IsLiveVideoEnable = _DataService.UserInfo != null && _DataService.UserInfo.IsLiveVideoEnable;

            // Commands must exist before the menu list below is built, because each menu entry
            // stores the command instance it is given; building the list first would store null
            // commands.
            LoginOutCommand = new MvxAsyncCommand(ExecuteLoginOutCommand);
            GestureUnLockCommand = new MvxAsyncCommand(ExecuteGestureUnLockCommand);
            LoadMainBalanceCommand = new MvxAsyncCommand(ExecuteLoadMainBalanceCommand);
            LoadSportBalanceCommand = new MvxAsyncCommand(ExecuteLoadSportBalanceCommand);
            GoIxdazaBetCommand = new MvxCommand<string>(ExecuteGoIxdazaBetCommand);
            GoCompletedOrderCommand = new MvxAsyncCommand(ExecuteGoCompletedOrderCommand);
            GoUnCompletedOrderCommand = new MvxAsyncCommand(ExecuteGoUnCompletedOrderCommand);
            DepositCommand = new MvxAsyncCommand(ExecuteDepositCommand);
            WithDrawelCommand = new MvxAsyncCommand(ExecuteWithDrawelCommand);
            TransferCommand = new MvxAsyncCommand(ExecuteTransferCommand);
            AboutCommand = new MvxAsyncCommand(ExecuteAboutCommand);
            EditUserInfoCommand = new MvxAsyncCommand(ExecuteEditUserInfoCommand);
            TransRecordSearchCommand = new MvxAsyncCommand(ExecuteTransRecordSearchCommand);
            AnnounceListCommand = new MvxAsyncCommand(ExecuteAnnounceListCommand);
            GoMessageListCommand = new MvxAsyncCommand(ExecuteGoMessageListCommand);
            CheckBoxSelectedCommand = new MvxCommand(ExecuteCheckBoxSelectedCommand);

            _MenuItems = new List<PersonalItemModel>
            {
                new PersonalItemModel
                {
                    // Only this first entry is positioned Top; every other entry in the list,
                    // including the ones appended later, uses Bottom.
                    PositionType = PersonalItemModel.PositionEnum.Top,
                    Name = "存款",
                    ImageName = "ICDeposit",
                    ExecuteIndicator = DepositCommand
                },

                new PersonalItemModel
                {
                    PositionType = PersonalItemModel.PositionEnum.Bottom,
                    Name = "提款",
                    ImageName = "ICWithDraw",
                    ExecuteIndicator = WithDrawelCommand
                },

                new PersonalItemModel
                {
                    PositionType = PersonalItemModel.PositionEnum.Bottom,
                    Name = "转账",
                    ImageName = "ICTransfer",
                    ExecuteIndicator = TransferCommand
                },

                new PersonalItemModel
                {
                    PositionType = PersonalItemModel.PositionEnum.Bottom,
                    Name = "交易记录",
                    ImageName = "ICTransRecord",
                    ExecuteIndicator = TransRecordSearchCommand
                },

                new PersonalItemModel
                {
                    PositionType = PersonalItemModel.PositionEnum.Bottom,
                    Name = "站内信",
                    ImageName = "ICMessage",
                    ExecuteIndicator = GoMessageListCommand
                },

                new PersonalItemModel
                {
                    PositionType = PersonalItemModel.PositionEnum.Bottom,
                    Name = "未结算的注单",
                    ImageName = "ICUnCompletedOrder",
                    ExecuteIndicator = GoUnCompletedOrderCommand
                },

                new PersonalItemModel
                {
                    PositionType = PersonalItemModel.PositionEnum.Bottom,
                    Name = "已结算的注单",
                    ImageName = "ICCompletedOrder",
                    ExecuteIndicator = GoCompletedOrderCommand
                },

                new PersonalItemModel
                {
                    PositionType = PersonalItemModel.PositionEnum.Bottom,
                    Name = "赛事公告",
                    ImageName = "ICPersonalAnnounce",
                    ExecuteIndicator = AnnounceListCommand
                },

                new PersonalItemModel
                {
                    ItemType = PersonalItemModel.ItemEnum.Switch,
                    PositionType = PersonalItemModel.PositionEnum.Bottom,
                    IsSwitchSelected = _DataService.UserInfo == null ? false : _DataService.UserInfo.IsLiveVideoEnable,
                    Name = "赛事动画直播",
                    ExecuteSwitch = new MvxCommand<bool>((isOn) =>
                    {
                        // When no user info is loaded the toggle changes nothing and nothing is
                        // saved.
                        if (_DataService.UserInfo != null)
                        {
                            _DataService.UserInfo.IsLiveVideoEnable = isOn;
                            _DataService.SaveUserInformation();
                        }
                    })
                },
            };

            // Biometric entries are appended only when the device reports support, so the menu's
            // length and the index of the About entry vary from device to device.
            if (_DeviceService.IsEvaluateAuthenticate)
            {
                _MenuItems.Add(new PersonalItemModel
                {
                    ItemType = PersonalItemModel.ItemEnum.Switch,
                    PositionType = PersonalItemModel.PositionEnum.Bottom,
                    IsSwitchSelected = _DataService.UserInfo == null ? false : _DataService.UserInfo.IsFingerPrintEnable,
                    Name = "指纹解锁",
                    ExecuteSwitch = new MvxCommand<bool>((isOn) =>
                                        {
                                            if (_DataService.UserInfo != null)
                                            {
                                                _DataService.UserInfo.IsFingerPrintEnable = isOn;
                                                _DataService.SaveUserInformation();
                                            }
                                        })
                });
            }

            // Reads and writes the same IsFingerPrintEnable flag as the fingerprint entry above,
            // so both switches share one stored setting.
            if (_DeviceService.IsEvaluateFaceIdAuthenticate)
            {
                _MenuItems.Add(new PersonalItemModel
                {
                    ItemType = PersonalItemModel.ItemEnum.Switch,
                    PositionType = PersonalItemModel.PositionEnum.Bottom,
                    IsSwitchSelected = _DataService.UserInfo == null ? false : _DataService.UserInfo.IsFingerPrintEnable,
                    Name = "Face Id解锁",
                    ExecuteSwitch = new MvxCommand<bool>((isOn) =>
                                        {
                                            if (_DataService.UserInfo != null)
                                            {
                                                _DataService.UserInfo.IsFingerPrintEnable = isOn;
                                                _DataService.SaveUserInformation();
                                            }
                                        })
                });
            }

            // Appended after the optional biometric entries so it always ends the list.
            _MenuItems.Add(new PersonalItemModel
            {
                PositionType = PersonalItemModel.PositionEnum.Bottom,
                Name = "关于",
                ImageName = "ICNextAction",
                ExecuteIndicator = AboutCommand
            });

            // Copied once at construction; later changes to the data service's UserName don't
            // reach the view unless this property is set again.
            UserName = _DataService.UserName;
        }

        #endregion


        #region Command

        public IMvxCommand GoIxdazaBetCommand { get; set; }
        public IMvxCommand LoginOutCommand { get; set; }

        public IMvxCommand LoadMainBalanceCommand { get; set; }
        public IMvxCommand LoadSportBalanceCommand { get; set; }
        public IMvxCommand GestureUnLockCommand { get; set; }
        public IMvxCommand GoCompletedOrderCommand { get; set; }
        public IMvxCommand GoUnCompletedOrderCommand { get; set; }

        public IMvxCommand DepositCommand { get; set; }
        public IMvxCommand WithDrawelCommand { get; set; }

        public IMvxCommand TransferCommand { get; set; }

        public IMvxCommand TransRecordSearchCommand { get; set; }

        public IMvxCommand AboutCommand { get; set; }

        public IMvxCommand EditUserInfoCommand { get; set; }

        public IMvxCommand AnnounceListCommand { get; set; }

        public IMvxCommand GoMessageListCommand { get; set; }

        public IMvxCommand CheckBoxSelectedCommand { get; set; }

        /// <summary>
        /// Setting this raises the change notification and then runs CheckBoxSelectedCommand, which
        /// copies the new value into the stored user info and saves it.
        /// </summary>
        public bool IsLiveVideoEnable
        {
            get { return _IsLiveVideoEnable; }
            set
            {
                SetProperty(ref _IsLiveVideoEnable, value);
                CheckBoxSelectedCommand.Execute();
            }
        }

        #endregion

        #region Command Action

        /// <summary>
        /// Persists the current IsLiveVideoEnable value; does nothing if no user info is loaded.
        /// </summary>
        void ExecuteCheckBoxSelectedCommand()
        {
            var userInfo = _DataService.UserInfo;
            if (userInfo != null)
            {
                userInfo.IsLiveVideoEnable = IsLiveVideoEnable;
                _DataService.SaveUserInformation();
            }
        }

        async Task ExecuteDepositCommand()
        {
            // IsBusy blocks a second tap while the deposit list is loading; it is cleared right
            // after the await, before the null check, so a null response doesn't leave the screen
            // busy.
            if (IsBusy)
                return;

            var method = new GetDepositListMethod();
            IsBusy = true;
            var response = await _ResetService.Execute(method);
            IsBusy = false;

            if (response != null)
            {
                // Each deposit item is expanded before the list is stored, so DepositViewModel
                // receives items that are already expanded.
                foreach (var depositItem in response.DepositList)
                {
                    depositItem.Expand();
                }
                // An IsEnable of 0 means deposits are enabled; any other value, e.g. 1, stores
                // false.
                _DataService.IsDepositEnable = response.IsEnable == 0 ? true : false;
                _DataService.DepositDataList = response.DepositList;
                // Navigation happens only for a non-null response; on null the user stays on this
                // screen with no message.
                await _NavigationService.Navigate<DepositViewModel>();
            }

        }

        async Task ExecuteWithDrawelCommand()
        {
            await _NavigationService.Navigate<WithdrawalViewModel>();
        }

        async Task ExecuteTransferCommand()
        {
            await _NavigationService.Navigate<TransferViewModel>();
        }

        async Task ExecuteAboutCommand()
        {
            await _NavigationService.Navigate<AboutViewModel>();
        }

        async Task ExecuteEditUserInfoCommand()
        {
            await _NavigationService.Navigate<PersonalExpandViewModel>();
        }

        async Task ExecuteTransRecordSearchCommand()
        {
            await _NavigationService.Navigate<TransRecordSearchViewModel>();
        }

        async Task ExecuteAnnounceListCommand()
        {
            await _NavigationService.Navigate<AnnounceListViewModel>();
        }

        async Task ExecuteGoMessageListCommand()
        {
            await _NavigationService.Navigate<MessageViewModel>();
        }

        async System.Threading.Tasks.Task ExecuteGoCompletedOrderCommand()
        {
            // Both order lists use the same BetOrdersViewModel, and this shared flag selects which
            // one it shows, so it has to be set before navigating.
            _DataService.IsUnCompletedOrder = false;
            await _NavigationService.Navigate<BetOrdersViewModel>();
        }


        async System.Threading.Tasks.Task ExecuteGoUnCompletedOrderCommand()
        {
            _DataService.IsUnCompletedOrder = true;
            await _NavigationService.Navigate<BetOrdersViewModel>();
        }

        void ExecuteGoIxdazaBetCommand(string action)
        {
            // Builds a custom URL scheme with the action, the session token and the member name as
            // query values, inserted exactly as stored.
            var urlSchame = $"beplaybet://?action={action}&token={_DataService.Token}&membername={_DataService.UserName}";
            _DeviceService.GoInstalledAPPByURL(urlSchame, (obj) =>
            {
                // The callback's flag reports whether the app opened. On false, and only when
                // version data is available, a download prompt is built with that data's download
                // URL and shown.
                if (!obj && _DataService.VersionData != null)
                {
                    DownloadBetAppViewModel = new DownloadBetAppViewModel(_DeviceService, _DataService.VersionData.DowloadURL);
                    ShowDownloadBetAppView?.Invoke();
                }
            });
        }

        async Task ExecuteLoadMainBalanceCommand()
        {
            if (IsLoadingMainBalance)
                return;

            // The main and sport balances use the same wallet request and differ only in
            // WalletCode.
            var method = new GetUserWalletMethod()
            {
                WalletCode = "main"
            };

            // The loading flag is cleared right after the await, before the result is checked, so
            // a null response still ends the loading state.
            IsLoadingMainBalance = true;
			var response = await _ResetService.Execute(method);
			IsLoadingMainBalance = false;

			if (response != null)
			{
				MainBalance = response.Balance.ToString();
			}
			else
			{
				// A null response is shown as fixed maintenance text instead of a number.
				MainBalance = "维护中";
			}
        }

        async Task ExecuteLoadSportBalanceCommand()
        {
            // Guarded independently of the main balance, so both balances can load at the same
            // time.
            if (IsLoadingSportBalance)
                return;

            var method = new GetUserWalletMethod()
            {
                WalletCode = "sportsbook"
            };

            IsLoadingSportBalance = true;
            var response = await _ResetService.Execute(method);
            IsLoadingSportBalance = false;

            if (response != null)
            {
                SportBalance = response.Balance.ToString();
            }
            else
            {
                SportBalance = "维护中";
            }
        }

        /// <summary>
        /// The logout message is published before the session is cleared, so subscribers see it
        /// while the token and user info still exist. The saved login settings (gesture,
        /// favourites) stay on disk for the login screen to load.
        /// </summary>
        async Task ExecuteLoginOutCommand()
        {
            _Messenger.Publish(new LocationMessage(this)
            {
                MessageType = MessageEnum.LOGOUT_SUCCESS
            });

            // Clears the token, the query token, the current parlay bet slip and finally the user
            // info; after this the switch handlers see null user info and stop saving.
            _DataService.Token = string.Empty;
            _DataService.QueryToken = null;
            ParlayBettingViewModel.ResetCurrentParlayBetting();
            _DataService.UserInfo = null;

            // On iOS the view handles the return to login through LoginOutAction; other platforms
            // show LoginViewModelEx directly.
            if (_DeviceService.DeviceType == DeviceType.Ios)
            {
                LoginOutAction?.Invoke();
            }
            else
            {
                ShowViewModel<LoginViewModelEx>();
            }
        }

        async Task ExecuteGestureUnLockCommand()
        {
            await _NavigationService.Navigate<GestureSetViewModel>();
        }

        #endregion

        #region Property

        public string MainBalance
        {
            get { return _MainBalance; }
            set { SetProperty(ref _MainBalance, value); }
        }

        public bool IsLoadingMainBalance
        {
            get { return _IsLoadingMainBalance; }
            set { SetProperty(ref _IsLoadingMainBalance, value); }
        }

        public string SportBalance
        {
            get { return _SportBalance; }
            set { SetProperty(ref _SportBalance, value); }
        }

        public bool IsLoadingSportBalance
        {
            get { return _IsLoadingSportBalance; }
            set { SetProperty(ref _IsLoadingSportBalance, value); }
        }

        public string UserName
        {
            get { return _UserName; }
            set { SetProperty(ref _UserName, value); }
        }

        /// <summary>
        /// The setter raises the notification itself; adding entries to the existing List raises
        /// nothing, so views only learn of changes when the whole list is replaced.
        /// </summary>
        public List<PersonalItemModel> MenuItems
        {
            get { return _MenuItems; }
            protected set { _MenuItems = value; RaisePropertyChanged(() => MenuItems); }
        }

        #endregion
    }
}
