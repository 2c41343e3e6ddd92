/*
 * Runs the first step of password recovery by phone. The user enters a phone number, which turns
 * on the "get code" action. The user asks for an SMS code, then enters it. A valid phone, a
 * received code and a typed code together turn on the commit action. Committing navigates to the
 * password reset screen and passes the phone and code in a FindPasswordData. When that screen
 * later publishes a find-password success message, this view model closes itself too.
 */
using GarreRia.Helpers;
using GarreRia.Messages;
using GarreRia.Methods;
using GarreRia.Services;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using System;
using System.Threading.Tasks;

namespace GarreRia.ViewModels
{
    public class FindPasswordByPhoneViewModel : BaseViewModel
    {
        private readonly IDeviceService _DeviceService;
        private readonly IDataService _DataService;
        private readonly IDialogService _DialogService;
        private readonly INetworkResetService _ResetService;
        private readonly IMvxNavigationService _NavigationService;
        /// <summary>
        /// Holds the messenger subscription. MvvmCross subscriptions last only while their token is
        /// referenced, so this field keeps OnLocationMessage receiving messages.
        /// </summary>
        private readonly MvxSubscriptionToken _Token;

        private bool _IsCommitEnable;
        private IMvxCommand _GoNextCommand;

        private bool _IsGetCodeEnable;
        private string _GetCodeButtonText = "获取";
        /// <summary>
        /// Set once the code request returns a non-null response, and never cleared afterwards. It
        /// gates the commit button together with the phone and code fields.
        /// </summary>
        private bool _IsGotCode;

        private string _Phone;
        private string _Code;
        private IMvxCommand _GetCodeCommand;

        public FindPasswordByPhoneViewModel(IDeviceService deviceService,
            IMvxMessenger messenger, IDataService dataService,
            IDialogService dialogService, INetworkResetService resetService, IMvxNavigationService navigationService)
        {
            Title = "找回密码";

            _ResetService = resetService;
            _DataService = dataService;
            _DialogService = dialogService;
            _DeviceService = deviceService;
            _NavigationService = navigationService;

            // Listens for the success message that the reset screen publishes after closing, so
            // the whole recovery flow closes.
            _Token = messenger.Subscribe<LocationMessage>(OnLocationMessage);
        }

        private void OnLocationMessage(LocationMessage message)
        {
            if (message.MessageType == MessageEnum.FIND_PASSWORD_SUCCESS)
            {
                ExecuteCloseCommand();
            }
        }

        public bool IsCommitEnable
        {
            get { return _IsCommitEnable; }
            set
            {
                _IsCommitEnable = value;
                RaisePropertyChanged(() => IsCommitEnable);
            }
        }

        public bool IsGetCodeEnable
        {
            get { return _IsGetCodeEnable; }
            set
            {
                _IsGetCodeEnable = value;
                RaisePropertyChanged(() => IsGetCodeEnable);
            }
        }

        public string GetCodeButtonText
        {
            get { return _GetCodeButtonText; }
            set
            {
                _GetCodeButtonText = value;
                RaisePropertyChanged(() => GetCodeButtonText);
            }
        }

        public string Phone
        {
            get { return _Phone; }
            set
            {
                _Phone = value;
                RaisePropertyChanged(() => Phone);
                UpdateCommitState();

                // Turns on the get-code button only when the number is non-empty and passes the
                // mobile number check.
                IsGetCodeEnable = !String.IsNullOrEmpty(_Phone) && VerificationHelper.IsValidateMobile(_Phone);
            }
        }

        public string Code
        {
            get { return _Code; }
            set
            {
                _Code = value;
                RaisePropertyChanged(() => Code);
                UpdateCommitState();
            }
        }

        private void UpdateCommitState()
        {
            // All three conditions are needed: a code has been requested successfully, and both
            // the phone and the code fields are non-empty.
            IsCommitEnable = _IsGotCode && !String.IsNullOrEmpty(_Phone) && !String.IsNullOrEmpty(_Code);
        }

        public IMvxCommand GoNextCommand => _GoNextCommand ??
                                            (_GoNextCommand =
                                                new MvxCommand(
                                                    () =>
                                                    {
                                                        // Type "1" marks the phone route. Email is left
                                                        // empty because this route sends only the phone and
                                                        // code on to the reset step.
                                                        FindPasswordData findPasswordData = new FindPasswordData()
                                                        {
                                                            Type = "1",
                                                            Email = String.Empty,
                                                            Phone = Phone,
                                                            Code = Code
                                                        };
                                                        _NavigationService.Navigate<FindPasswordViewModel, FindPasswordData>(findPasswordData);
                                                    }));

        public IMvxCommand GetCodeCommand => _GetCodeCommand ??
                                             (_GetCodeCommand = new MvxAsyncCommand(ExecuteGetCodeCommand));

        private async Task ExecuteGetCodeCommand()
        {
            // Stops the code request from being sent again while one is pending.
            if (IsBusy)
                return;
            GetMobileCodeMethod method = new GetMobileCodeMethod()
            {
                Mobile = _Phone
            };
            IsBusy = true;
            // A null response is treated as failure, and nothing else happens.
            ResponseBase responseResult = await _ResetService.Execute<ResponseBase>(method);
            IsBusy = false;
            if (responseResult != null)
            {
                _IsGotCode = true;
                UpdateCommitState();
                /** 显示验证码倒计时 60s 后可再次发送验证码 **/
                IsGetCodeEnable = false;
                GetCodeButtonText = string.Format("{0}s", 60);
                // The callback gets the remaining seconds t. At t <= 0 it restores the button and
                // its "获取" text; otherwise it shows the count, for example "42s".
                await StartCountDownAsync(60, t =>
                {
                    if (t <= 0)
                    {
                        IsGetCodeEnable = true;
                        GetCodeButtonText = "获取";
                        return;
                    }
                    GetCodeButtonText = string.Format("{0}s", t);
                });
            }
        }
    }
}
