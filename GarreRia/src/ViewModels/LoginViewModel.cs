/*
 * Runs the login screen on top of a shared base login flow and adds fingerprint and Face ID
 * sign-in using stored credentials. Loading first replays a cached bet-triggered login, if the
 * messenger service holds one. Otherwise it fills the form from saved user info and, when allowed,
 * starts fingerprint verification. After biometric success, the stored name and password go
 * through the base account login. The sport login override configures the sport endpoints and
 * sends the sport login. On success it either asks the user to opt into fingerprint login or saves
 * the account, then opens the platform's main screen.
 */
using System;
using MvvmCross.Core.Navigation;
using GarreRia.Helpers;
using GarreRia.Messages;
using MvvmCross.Core.ViewModels;
using GarreRia.Services;
using GarreRia.Methods;
using System.Threading.Tasks;
using MvvmCross.Plugins.Messenger;
using GarreRia.Models;
using Plugin.Fingerprint.Abstractions;

namespace GarreRia.ViewModels
{
    public class LoginViewModel : BaseLoginViewModel
    {
        private readonly IFingerprint _FingerService;
        private bool _IsFingerPrintEnable;

        public Action ShowAuthFaceIdDialog { get; set; }
        public Action ShowAuthFingerPrintDialog { get; set; }
        public Action<Action<bool>> VerificationFaceIdAction { get; set; }
        public IMvxCommand<bool> AuthFingerPrintCommand { get; set; }
        public IMvxCommand FingerPrintLoginCommand { get; set; }
        public IMvxCommand VerificationFingerPrintCommand { get; set; }
        public IMvxCommand VerificationFaceIdCommand { get; set; }

        public bool IsEvaluateAuthenticate { get; set; }

        public bool IsEvaluateFaceIdAuthenticate { get; set; }

        public LoginViewModel(IMvxMessenger messenger,
                              IDeviceService deviceService,
                              IFingerprint fingerService,
                              IDataService dataService,
                              IDialogService dialogService,
                              IMessengerService messengerService,
                              INetworkResetService resetService)
            : base(messenger, deviceService, dataService, dialogService, messengerService, resetService)
        {
            _FingerService = fingerService;
            AuthFingerPrintCommand = new MvxAsyncCommand<bool>((arg) => ExecuteAuthFingerPrintCommand(arg));
            FingerPrintLoginCommand = new MvxCommand(() => ExecuteFingerPrintLoginCommand());
            VerificationFaceIdCommand = new MvxCommand(() => ExecuteVerificationFaceIdCommand());
            VerificationFingerPrintCommand = new MvxAsyncCommand(() => ExecuteVerificationFingerPrintCommand());
            // Device capability flags are read once at construction and decide whether fingerprint
            // opt-in and auto-verification are offered.
            IsEvaluateAuthenticate = _DeviceService.IsEvaluateAuthenticate;
            IsEvaluateFaceIdAuthenticate = _DeviceService.IsEvaluateFaceIdAuthenticate;
        }

        protected override void OnLocationMessage(LocationMessage message)
        {
            // A login request switches fingerprint login off; because of the AND, no message can
            // switch it back on.
            IsFingerPrintEnable &= (message.MessageType != MessageEnum.REQUEST_LOGIN);
        }

        public bool IsFingerPrintEnable
        {
            get => _IsFingerPrintEnable;
            set => SetProperty(ref _IsFingerPrintEnable, value);
        }

        protected override async Task ExecuteLoadDataCommand()
        {
            await _DataService.LoadUserInformation();
            IsBusy = false;
            // A cached message from the messenger service takes priority: it is replayed once and
            // cleared, and the saved form is not loaded.
            var message = _MessengerService.CacheMessage;
            if (message != null)
            {
                LoginFromBetCommand.Execute(message);
                _MessengerService.CacheMessage = null;
                return;
            }
            
            var userInfo = _DataService.UserInfo;
            if (userInfo != null)
            {
                UserName = userInfo.UserName;
                IsSavePassword = userInfo.IsSavePassword;
                IsSportProxyEnable = userInfo.IsSportProxyEnable;
                if (userInfo.IsSavePassword)
                {
                    Password = userInfo.Password;
                }
                // Automatic fingerprint verification runs only when the device supports it and the
                // saved user opted in.
                if (IsEvaluateAuthenticate)
                {
                    IsFingerPrintEnable = userInfo.IsFingerPrintEnable;
                    if (IsFingerPrintEnable)
                    {
                        VerificationFingerPrintCommand.Execute();
                    }
                }
            }
        }

        void ExecuteVerificationFaceIdCommand()
        {
            // The view supplies the Face ID check and reports back through the callback; only
            // success continues to the stored-credential login.
            VerificationFaceIdAction?.Invoke(success =>
            {
                if (success)
                {
                    FingerPrintLoginCommand.Execute();
                }
            });
        }

        async Task ExecuteVerificationFingerPrintCommand()
        {
            // The prompt text and cancel caption shown by the platform's fingerprint dialog.
            var authRequestConfig = new AuthenticationRequestConfiguration("使用beplay Touch ID 登录")
            {
                CancelTitle = "取消"
            };
            var result = await _FingerService.AuthenticateAsync(authRequestConfig);
            // Only Succeeded leads to login; every other status does nothing and leaves the manual
            // login form in place.
            switch (result.Status)
            {
                case FingerprintAuthenticationResultStatus.Succeeded:
                    FingerPrintLoginCommand.Execute();
                    break;
                case FingerprintAuthenticationResultStatus.FallbackRequested:
                    break;
                case FingerprintAuthenticationResultStatus.Failed:
                    break;
                case FingerprintAuthenticationResultStatus.Canceled:
                    break;
                case FingerprintAuthenticationResultStatus.TooManyAttempts:
                    break;
            }
        }

        void ExecuteFingerPrintLoginCommand()
        {
            if (IsBusy)
            {
                return;
            }

            // LoginType is set to FINGER before logging in, so the sport login below skips the
            // saving branch for this login.
            LoginType = LoginEnum.FINGER;
            var userInfo = _DataService.UserInfo;
            LoginWithAccountCommand.Execute(new AccountInfo { UserName = userInfo.UserName, Password = userInfo.Password });
        }

        /// <summary>
        /// Returns false when the sport login response is empty; any non-empty response counts as
        /// success and returns true.
        /// </summary>
        protected override async Task<bool> ExecuteLoginSportCommand()
        {
            var sportModel = StringHelper.ParseString(_SportUrl);
            // Default sport and history endpoints are set first; an enabled, non-empty proxy
            // address replaces both, so history requests go through the same proxy.
            _ResetService.SportUrl = "http://sport-asia.example";
            _ResetService.SportHistoryUrl = "http://sport-history.example";
            if (IsSportProxyEnable && !String.IsNullOrEmpty(SportProxyUrl)) {
                _ResetService.SportUrl = SportProxyUrl;
                _ResetService.SportHistoryUrl = _ResetService.SportUrl;
            }
            // The HTTP client is initialised after the endpoints are chosen, so it is built with
            // the selected addresses.
            _ResetService.InitHttpClient();
            var method = new LoginSportMethod();
            // The sni value comes from the parsed sport URL string.
            method.Sni = sportModel["sni"];
            IsBusy = true;
            var response = await _ResetService.Execute(method);
            IsBusy = false;
            if (!String.IsNullOrEmpty(response))
            {
                var utcTime = DateTime.UtcNow - new DateTime(1970, 1, 1);
                _DataService.SecondTimeZone = (long)utcTime.TotalMilliseconds;
                // DateTime ticks are 100-nanosecond units; subtracting the tick count at the Unix
                // epoch and dividing by 10000 stores the current time in milliseconds since the
                // epoch.
                _DataService.SecondTimeZone = (DateTime.Now.ToUniversalTime().Ticks - 621355968000000000L) / 10000;
                var userInfo = _DataService.UserInfo;
                switch(LoginType)
                {
                    case LoginEnum.ACCOUNT:
                        if (IsEvaluateAuthenticate)
                        {
                            // On a device with biometrics, a first login or a change of account
                            // shows the fingerprint opt-in dialog and returns here. Saving then
                            // happens in ExecuteAuthFingerPrintCommand, after the user chooses.
                            if (userInfo == null || String.IsNullOrEmpty(userInfo.UserName) || !userInfo.UserName.Equals(UserName))
                            {
                                InvokeOnMainThread(ShowAuthFingerPrintDialog);
                                return true;
                            }
                        }
                        // Fingerprint login carries over only for the same user name. Live video
                        // defaults to true for a new record. The gesture password and collection
                        // list are copied from any previous record.
                        userInfo = new UserInformation
                        {
                            UserName = UserName,
                            Password = Password,
                            IsFingerPrintEnable = userInfo != null && userInfo.UserName == UserName && userInfo.IsFingerPrintEnable,
                            IsLiveVideoEnable = userInfo != null ? userInfo.IsLiveVideoEnable : true,
                            IsSportProxyEnable = IsSportProxyEnable,
                            IsSavePassword = IsSavePassword,
                            GesturePassword = userInfo?.GesturePassword,
                            CollectionList = userInfo?.CollectionList
                        };
                        _DataService.UserInfo = userInfo;
                        await _DataService.SaveUserInformation();
                        break;
                    case LoginEnum.GESTURE:
                        break;
                    case LoginEnum.FINGER:
                        break;
                    case LoginEnum.FROMEXTERNAL:
                        break;
                }
                // The password field is cleared unless the user chose to save it.
                if (!IsSavePassword)
                {
                    Password = String.Empty;
                }
                // iOS opens the home screen directly; other platforms open the main view.
                if (_DeviceService.DeviceType == DeviceType.Ios)
                    ShowViewModel<HomeViewModel>();
                else
                    ShowViewModel<MainViewModel>();
                
                return true;
            }

            return false;
        }

        /// <summary>
        /// Receives the user's fingerprint opt-in choice. Saving happens only when both name and
        /// password are present. Fields not set in the new record, such as the gesture password and
        /// collection list, get their defaults.
        /// </summary>
        async Task ExecuteAuthFingerPrintCommand(bool result)
        {
            if (!String.IsNullOrEmpty(UserName) && !String.IsNullOrEmpty(Password))
            {
                var userInfo = new UserInformation
                {
                    UserName = UserName,
                    Password = Password,
                    IsFingerPrintEnable = result,
                    IsLiveVideoEnable = true,
                    IsSavePassword = IsSavePassword
                };
                _DataService.UserInfo = userInfo;
                await _DataService.SaveUserInformation();
            }
            // The form fields are cleared before navigating, whether or not anything was saved.
            UserName = String.Empty;
            Password = String.Empty;
            if (_DeviceService.DeviceType == DeviceType.Ios)
                ShowViewModel<HomeViewModel>();
            else
                ShowViewModel<MainViewModel>();
        }
    }
}
