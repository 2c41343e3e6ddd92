/*
 * Drives the login screen's startup and sign-in flow on top of shared network and data services.
 * At startup, ExecuteVersionUpdateCommand picks a main API URL, either cached or the first
 * candidate whose ping succeeds (which re-enters it). It then checks for access limits and app
 * updates. ExecuteLoadDataCommand then replays a cached external-login message or prefills saved
 * credentials. Account, gesture, external and post-registration logins each call the main API,
 * store user name and token in the data service, then run ExecuteLoginSportCommand through a
 * LoginSportsAsyncTimer to sign into the sport site and open the home view. LoginType, set before
 * each login, decides what that final step saves locally.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using GarreRia.Services;
using GarreRia.Messages;
using GarreRia.Methods;
using GarreRia.Helpers;
using GarreRia.Models;
using MvvmCross.Platform;

namespace GarreRia.ViewModels
{
    /// <summary>
    /// Base view model whose constructor wires the commands and message subscriptions. Its virtual
    /// hooks (OnLocationMessage, ExecuteLoadDataCommand, ExecuteLoadLiveVideoMatchCommand,
    /// ExecuteLoginSportCommand) let derived login screens change single steps while the order of
    /// the flow stays here.
    /// </summary>
    public class BaseLoginViewModel : BaseViewModel
    {
        /// <summary>
        /// Records which path started a login: ACCOUNT is set by the login button and by
        /// registration, GESTURE by a matching gesture, and FROMEXTERNAL by a URL scheme login.
        /// ExecuteLoginSportCommand reads it to decide what to persist.
        /// </summary>
        public enum LoginEnum 
        {
            ACCOUNT,
            GESTURE,
            FINGER,
            FROMEXTERNAL
        }

        /// <summary>
        /// Rebuilt on every successful main-API login around a fresh _AsyncTimer, so it stays null
        /// until the first such login succeeds.
        /// </summary>
        public IMvxCommand LoginSportCommand;

        public IMvxCommand LoadSportmatchesCommand;

        /// <summary>
        /// When true, OnUrlSchemeMessage ignores incoming URL scheme messages entirely.
        /// </summary>
        public bool IsFirstGame { get; set; }

        protected LoginEnum LoginType { get; set; }

        /// <summary>
        /// Invoked instead of navigating to LoginViewModelEx when a logout is requested on iOS.
        /// </summary>
        public Action LoginOutAction { get; set; }

        public Action ShowLoginView { get; set; }

        public Action ShowGestureUnLockView { get; set; }

        public Action ShowDownloadBetAppView { get; set; }

        public Action ShowLimitAccessDialog { get; set; }

        public Action ShowOpenH5SportDialog { get; set; }

        public AlertDialogViewModel ShowOpenH5SportDialogViewModel { get; set; }

        /// <summary>
        /// Arguments are whether the update is forced, the new version text such as 1.3(7), the
        /// release description, and a callback receiving the user's choice.
        /// </summary>
        public Action<bool, string, string, Action<bool>> ShowVersionUpdateDialog { get; set; }

        public LimitAccessViewModel DialogLimitAccessModel { get; set; }

        public DownloadBetAppViewModel DownloadBetAppViewModel { get; set; }

        protected IMvxCommand GetBestUrlCommand { get; set; }

        public IMvxCommand VersionUpdateCommand { get; set; }

        public IMvxCommand LoadDataCommand { get; set; }

        public IMvxCommand LoginCommand { get; set; }

        public IMvxCommand LoginWithGestureCommand { get; set; }

        public IMvxCommand<AccountInfo> LoginWithAccountCommand { get; set; }

        public IMvxCommand<UrlSchemeMessage> LoginFromBetCommand { get; set; }

        public IMvxCommand CheckBoxSelectedCommand { get; set; }

        public IMvxCommand SportProxyCheckBoxSelectedCommand { get; set; }

        public IMvxCommand RegisterCommand { get; set; }

        public IMvxCommand ForgotPasswordCommand { get; set; }

        /// <summary>
        /// Replaced on each successful login; it is given ExecuteLoginSportCommand, which returns
        /// true once the sport login page loads.
        /// </summary>
        public LoginSportsAsyncTimer _AsyncTimer { get; set; }

        public IMvxCommand LoginH5SportCommand { get; set; }

        public IMvxCommand LoadLiveVideoMatchCommand { get; set; }

        public IMvxCommand GoCustomerServiceCommand { get; set; }

        public IMvxCommand GetBestSportProxyUrlCommand { get; set; }

        /// <summary>
        /// _ResetService holds the current main, sport and customer service URLs that most commands
        /// here read and change.
        /// </summary>
        protected readonly IMvxMessenger _Messenger;
        protected readonly IDeviceService _DeviceService;
        protected readonly IDataService _DataService;
        protected readonly IDialogService _DialogService;
        protected readonly INetworkResetService _ResetService;
        /// <summary>
        /// The tokens are kept in fields because MvvmCross messenger subscriptions are weak by
        /// default and end once their token is collected.
        /// </summary>
        protected readonly MvxSubscriptionToken _Token;
        protected readonly MvxSubscriptionToken _UrlSchemaToken;
        protected readonly IMessengerService _MessengerService;

        /// <summary>
        /// Sets the default sport and customer service URLs and copies version details from the
        /// device into the data service before any command is built, so every later step sees them.
        /// </summary>
        public BaseLoginViewModel(IMvxMessenger messenger, IDeviceService deviceService, IDataService dataService, IDialogService dialogService, IMessengerService messengerService, INetworkResetService resetService)
        {
            _Messenger = messenger;
            _DeviceService = deviceService;
            _DataService = dataService;
            _DialogService = dialogService;
            _ResetService = resetService;
            _MessengerService = messengerService;

            //初始化默认的线路一
            _ResetService.SportUrl = "http://sport.example";
            _ResetService.SportHistoryUrl = "http://sport-history.example";
            _ResetService.CustomerServiceUrl = "http://service.example";

            //初始化版本信息
            _DataService.PackageName = _DeviceService.PackageName;
            _DataService.VersionName = _DeviceService.VersionName;
            _DataService.VersionCode = _DeviceService.VersionCode.ToString();
            // Produces text such as 1.2(5) for VersionName 1.2 and VersionCode 5;
            // ExecuteVersionUpdateCommand compares name and code separately against the server
            // entry.
            _DataService.Version = $"{_DataService.VersionName}({_DataService.VersionCode})";

            DialogLimitAccessModel = new LimitAccessViewModel(deviceService);
            // Takes the candidate main URLs. The command object is also the lock in
            // GetBestUrlCallback, so it must remain the same instance for the view model's
            // lifetime.
            GetBestUrlCommand = new MvxCommand<List<string>>(ExecuteGetBestUrlCommand);
            LoginWithAccountCommand = new MvxAsyncCommand<AccountInfo>(ExecuteLoginWithAccountCommand);
            LoadDataCommand = new MvxAsyncCommand(ExecuteLoadDataCommand);
            LoginCommand = new MvxCommand(ExecuteLoginCommand);
            LoginWithGestureCommand = new MvxCommand<string>(ExecuteLoginWithGestureCommand);
            LoginFromBetCommand = new MvxAsyncCommand<UrlSchemeMessage>(ExecuteLoginFromBetCommand);
            RegisterCommand = new MvxAsyncCommand(ExecuteRegisterCommand);
            CheckBoxSelectedCommand = new MvxCommand(ExecuteCheckBoxSelectedCommand);
            SportProxyCheckBoxSelectedCommand = new MvxCommand(ExecuteSportProxyCheckBoxSelectedCommand);
            ForgotPasswordCommand = new MvxCommand(ExecuteForgotPasswordCommand);
            VersionUpdateCommand = new MvxAsyncCommand(ExecuteVersionUpdateCommand);
            LoadSportmatchesCommand = new MvxAsyncCommand(ExecuteLoadSportmatchesCommand);
            LoginH5SportCommand = new MvxAsyncCommand(ExecuteLoginH5SportCommand);
            LoadLiveVideoMatchCommand = new MvxAsyncCommand(ExecuteLoadLiveVideoMatchCommand);
            GoCustomerServiceCommand = new MvxCommand(ExecuteGoCustomerServiceCommand);
            GetBestSportProxyUrlCommand = new MvxCommand(ExecuteGetBestSportProxyUrlCommand);

            _Token = messenger.Subscribe<LocationMessage>(OnLocationMessage);
            _UrlSchemaToken = messenger.Subscribe<UrlSchemeMessage>(OnUrlSchemeMessage);
        }

        /// <summary>
        /// Only REQUEST_LOGOUT is acted on. The LOGOUT_SUCCESS message published here also reaches
        /// this handler but fails the check, so it does not loop. Clearing Token makes
        /// OnUrlSchemeMessage treat the user as signed out afterwards.
        /// </summary>
        protected virtual void OnLocationMessage(LocationMessage message)
		{
			if (message.MessageType == MessageEnum.REQUEST_LOGOUT)
			{
                _Messenger.Publish(new LocationMessage(this) { MessageType = MessageEnum.LOGOUT_SUCCESS });
                _DataService.Token = string.Empty;
                _DataService.QueryToken = null;
				//Ios require stop video when logout
				if (_DeviceService.DeviceType == DeviceType.Ios)
				{
                    LoginOutAction?.Invoke();
				}
                else
                {
                    ShowViewModel<LoginViewModelEx>();
                }
			}
		}

		/// <summary>
		/// Without a session token the message is not used here; the startup chain is restarted
		/// instead and ends in ExecuteLoadDataCommand. With a token, only a message for the same
		/// user name refreshes it, and a different member's message is dropped.
		/// </summary>
		void OnUrlSchemeMessage(UrlSchemeMessage message)
		{
            if(IsFirstGame) return;
            if (string.IsNullOrEmpty(_DataService.Token))
			{
				VersionUpdateCommand.Execute();
				return;
			}
            if (_DataService.UserName == message.MemberName)
			{
                _DataService.Token = message.Token;
			}
		}

		protected string _SportUrl;
		/// <summary>
		/// Raises change notification on every set, even for an equal value. It holds the URL from
		/// the login response, which ExecuteLoginSportCommand parses through the backing field for
		/// its sni entry.
		/// </summary>
		public string SportUrl
		{
			get
			{
				return _SportUrl;
			}
			set
			{
				_SportUrl = value;
                RaisePropertyChanged(() => SportUrl);
			}
		}

		protected string _SportProxyUrl;
		/// <summary>
		/// Stays empty until GetBestSportProxyUrlCallback stores the first reachable proxy;
		/// ExecuteLoginSportCommand uses it only when IsSportProxyEnable is also set.
		/// </summary>
		public string SportProxyUrl
		{
			get
			{
                return _SportProxyUrl;
			}
			set
			{
                _SportProxyUrl = value;
                RaisePropertyChanged(() => SportProxyUrl);
			}
		}

		protected string _UserName;
		public string UserName
		{
			get
			{
				return _UserName;
			}
			set
			{
				_UserName = value;
                RaisePropertyChanged(() => UserName);
			}
		}

		protected string _Password;
		/// <summary>
		/// Filled from storage only when IsSavePassword is set, and cleared after a successful
		/// sport login when it is not.
		/// </summary>
		public string Password
		{
			get
			{
				return _Password;
			}
			set
			{
				_Password = value;
                RaisePropertyChanged(() => Password);
			}
		}

		protected string _UserNameInRegister;
		/// <summary>
		/// SetProperty notifies only when the value changes. The three register fields are checked
		/// in ExecuteRegisterCommand and never stored locally.
		/// </summary>
		public string UserNameInRegister
		{
			get
			{
				return _UserNameInRegister;
			}
			set
			{
                SetProperty(ref _UserNameInRegister, value);
			}
		}

		protected string _PasswordInRegister;
		public string PasswordInRegister
		{
			get
			{
				return _PasswordInRegister;
			}
			set
			{
                SetProperty(ref _PasswordInRegister, value);
			}
		}

		protected string _ConfirmPasswordInRegister;
		public string ConfirmPasswordInRegister
		{
			get
			{
				return _ConfirmPasswordInRegister;
			}
			set
			{
                SetProperty(ref _ConfirmPasswordInRegister, value);
			}
		}

        //是否勾选代理线路
        protected bool _IsSportProxyEnable;
		public bool IsSportProxyEnable 
		{
			get
			{
                return _IsSportProxyEnable;
			}
			set
			{
                SetProperty(ref _IsSportProxyEnable, value);
			}	
        }


		/// <summary>
		/// Toggles the proxy choice and persists it at once when a stored user exists. With no
		/// stored user, the choice is saved only at the next account login, when
		/// ExecuteLoginSportCommand writes a new UserInformation.
		/// </summary>
		void ExecuteSportProxyCheckBoxSelectedCommand()
		{
			IsSportProxyEnable = !IsSportProxyEnable;
            var userInfo = _DataService.UserInfo;
            if (userInfo != null)
            {
                userInfo.IsSportProxyEnable = IsSportProxyEnable;
                _DataService.SaveUserInformation();
            }
		}

        //是否保存密码
        protected bool _IsSavePassword;
		public bool IsSavePassword 
		{
			get
			{
                return _IsSavePassword;
			}
			set
			{
                SetProperty(ref _IsSavePassword, value);
			}	
		}

		/// <summary>
		/// Same pattern as the proxy checkbox, applied to the save-password choice.
		/// </summary>
		void ExecuteCheckBoxSelectedCommand()
		{
			IsSavePassword = !IsSavePassword;
            var userInfo = _DataService.UserInfo;
            if (userInfo != null)
            {
                userInfo.IsSavePassword = IsSavePassword;
                _DataService.SaveUserInformation();
            }
		}

		/// <summary>
		/// Startup chain, re-entered from GetBestUrlCallback once a main URL is known. The early
		/// return after sending pings leaves the later steps to that callback. Every other path
		/// ends in LoadDataCommand or a dialog.
		/// </summary>
		async Task ExecuteVersionUpdateCommand()
        {			
            if (string.IsNullOrEmpty(_ResetService.MainUrl))
            {
                // A URL cached by an earlier run skips the ping round.
                _ResetService.MainUrl = await _DataService.LoadBestUrlCacheData();
                //A.获取最新主域名地址
                if (string.IsNullOrEmpty(_ResetService.MainUrl))
                {
                    IsBusy = true;
					List<string> urls = new List<string>();
					urls.Add("http://main-one.example");
					urls.Add("http://main-two.example");
					urls.Add("http://203.0.113.10");
					urls.Add("http://203.0.113.11");
					urls.Add("http://203.0.113.12");
					// Pings complete asynchronously. IsBusy stays true until one succeeds or, when
					// all fail, until LoadDataCommand clears it.
					GetBestUrlCommand.Execute(urls);
                    return;
                }
            }

            //B.获取赛事直播列表
            LoadLiveVideoMatchCommand.Execute();
            //C.检测域名是否被限制访问
            IsBusy = true;
            // LoadLiveVideoMatchCommand above is started without waiting, so the match list loads
            // alongside the access check.
            var checkAccessMethod = new CheckAccessMethod();
            var checkAccessResponse = await _ResetService.ExecuteMain(checkAccessMethod);
            //带 errcode 的回复在服务里返回 null，从原文读出 errcode
            if (checkAccessResponse == null && checkAccessMethod.ErrorType == ErrorEnum.Unknow)
                checkAccessResponse = _ResetService.ExecuteDeserializeObject<CheckAccessResponse>(checkAccessMethod.OriginalData);
            // Error code 40050 stops the chain with the limit-access dialog; IsBusy is cleared
            // first because no later step will clear it.
            if (checkAccessResponse != null && checkAccessResponse.ErrorCode == 40050)
            {
                IsBusy = false;
                InvokeOnMainThread(() => 
                {
                    ShowLimitAccessDialog?.Invoke();
                });
                return;
            }

            //D.检查版本更新
            var updateVersionMethod = new UpdateVersionMethod();
            var updateVersionResponse = await _ResetService.ExecuteMain(updateVersionMethod);
            if (updateVersionResponse != null)
            {
                // Only the first entry whose PackageName matches this app is taken; if none
                // matches, VersionData keeps whatever it held before.
                for (int i = 0; i < updateVersionResponse.Count; i++)
                {
                    if (updateVersionResponse[i].PackageName == _DataService.PackageName)
                    {
                        _DataService.VersionData = updateVersionResponse[i];
                        if (!string.IsNullOrEmpty(_DataService.VersionData.CustomerURL))
                            _ResetService.CustomerServiceUrl = _DataService.VersionData.CustomerURL;
                        break;
                    }
                }

                if (_DataService.VersionData != null)
                {
                    // Any difference in name or code prompts the user, and only a name difference
                    // makes the update forced. Example: local 1.2(5) against server 1.2(6) is
                    // optional, while against 1.3(1) it is forced.
                    if (_DataService.VersionData.VersionName != _DataService.VersionName || _DataService.VersionData.VersionCode != _DataService.VersionCode)
                    {
                        bool isForced = _DataService.VersionData.VersionName != _DataService.VersionName;
                        string updateVersion = $"{_DataService.VersionData.VersionName}({_DataService.VersionData.VersionCode})";
                        InvokeOnMainThread(() => {
                            ShowVersionUpdateDialog?.Invoke(isForced, updateVersion, _DataService.VersionData.Description, (bool result) => {
                                // A forced update accepted by the user leaves the chain stopped,
                                // with only the update URL opened. Declining either kind resumes
                                // with LoadDataCommand.
                                if (result)
                                {
                                    _DeviceService.OpenUrl(_DataService.VersionData.UpdateURL);
                                    //可选更新的对话框已关闭，登录照常进行
                                    if (!isForced)
                                        LoadDataCommand.Execute();
                                }
                                else
                                {
                                    LoadDataCommand.Execute();
                                }
                            });
                        });
                        return;
                    }
                }

                //E.1.读取用户名密码
                //E.2.跳转主界面
                LoadDataCommand.Execute();
                return;
            }

            //F.线路失效，重新获取线路
            _ResetService.MainUrl = string.Empty;
            // A null version response is treated as an unusable main URL. Clearing it makes the
            // next run of this command ping the candidates again, while local data still loads
            // now.
            LoadDataCommand.Execute();
        }

        //读取本地数据
		protected virtual async Task ExecuteLoadDataCommand()
		{
			// The load is awaited first so UserInfo reflects storage before it is read below. A
			// cached external-login message takes priority and is consumed once. Otherwise the
			// saved name, checkboxes and, if allowed, the password prefill the form, and a stored
			// gesture opens the unlock view on the main thread.
			await _DataService.LoadUserInformation();

            IsBusy = false;

            var message = _MessengerService.CacheMessage;
			if (message != null)
			{
				LoginFromBetCommand.Execute(message);
                // Cleared after the login starts so the same message is not replayed on a later
                // load.
                _MessengerService.CacheMessage = null;
            }
            else
            {
                var userInformation = _DataService.UserInfo;
                if (userInformation != null)
                {
                    UserName = userInformation.UserName;
                    IsSavePassword = userInformation.IsSavePassword;
                    IsSportProxyEnable = userInformation.IsSportProxyEnable;
                    if (userInformation.IsSavePassword)
                    {
                        Password = userInformation.Password;
                    }
                    //检测是否开启手势密码
                    if (!string.IsNullOrEmpty(userInformation.GesturePassword))
                    {
                        InvokeOnMainThread(() =>
                        {
                            ShowGestureUnLockView?.Invoke();
                        });
                    }
                }
            }
		}

        /// <summary>
        /// Builds the match lookup keyed by IdOfSource, and the first item wins on a duplicate key:
        /// two matches sharing id A keep only the earlier one. A null at any level of the response
        /// leaves the stored dictionary unchanged. ExecuteLoadSportmatchesCommand writes through
        /// the same setter, so whichever finishes last defines the dictionary.
        /// </summary>
        protected virtual async Task ExecuteLoadLiveVideoMatchCommand()
        {
            var param = new GetSportraderMatchesMethod();
            var response = await _ResetService.Execute(param);
            if (response != null)
            {
                if (response.LMTMatchSourceJoinData != null)
                {
                    if (response.LMTMatchSourceJoinData.Matches != null)
                    {
                        if (response.LMTMatchSourceJoinData.Matches.Match != null)
                        {
                            var matchData = response.LMTMatchSourceJoinData.Matches.Match;
                            var dict = new Dictionary<string, SportraderMatch>(matchData.Count);
                            foreach (var item in matchData)
                            {
                                if (!dict.ContainsKey(item.IdOfSource))
                                {
                                    dict.Add(item.IdOfSource, item);
                                }
                            }
                            _DataService.SetSportraderMatchesDict(dict);
                        }
                    }
                }
            }
        }

        void ExecuteForgotPasswordCommand()
        {
            ShowViewModel<FindPasswordByPhoneViewModel>();
        }

		/// <summary>
		/// IsBusy is checked again inside LoginWithAccountCommand. LoginType is set first so the
		/// sport login later knows to save the credentials.
		/// </summary>
		void ExecuteLoginCommand()
		{
            if(IsBusy)return;
            LoginType = LoginEnum.ACCOUNT;
            LoginWithAccountCommand.Execute(new AccountInfo { UserName = UserName, Password = Password });
        }

        /// <summary>
        /// Validates the name and then the password, and calls the main login API with IsBusy set
        /// around the call. On ErrorCode 0 it stores the session details and starts the sport login
        /// through a new timer. A null response shows nothing, and a non-zero code shows the
        /// server's message.
        /// </summary>
        async Task ExecuteLoginWithAccountCommand(AccountInfo accountInfo)
        {
            if(IsBusy)return;
            if (string.IsNullOrEmpty(accountInfo.UserName))
            {
                _DialogService.Toast("亲，用户名不能为空哦。");
                return;
            }

            if (string.IsNullOrEmpty(accountInfo.Password))
            {
                _DialogService.Toast("亲，密码不能为空哦。");
                return;
            }

            //登录体育，获取连接，跳转到Web页面，重启网络
            var loginMethod = new LoginMethod()
            {
                UserName = accountInfo.UserName,
                Password = accountInfo.Password,
            };

			IsBusy = true;
			var loginData = await _ResetService.ExecuteMain(loginMethod);
            IsBusy = false;

            if (loginData != null)
            {
                if (loginData.ErrorCode == 0)
                {
                    SportUrl = loginData.Url;

                    _DataService.UserName = loginData.UserName;
                    _DataService.Token = loginData.Token;
					_DataService.RealName = loginData.RealName;
					_DataService.Phone = loginData.Phone;
					_DataService.Email = loginData.Email;

					// The timer runs ExecuteLoginSportCommand; a false result from
					// StartBeforeAsync leads to the toast suggesting the proxy line.
					_AsyncTimer = new LoginSportsAsyncTimer(1000, 2, ExecuteLoginSportCommand);
					LoginSportCommand = new MvxAsyncCommand(async () =>
					{
						bool success = await _AsyncTimer.StartBeforeAsync();
						if (!success)
						{
							_DialogService.Toast("网络通道状况差，请优先勾选使用代理线路！");
						}
					});
					LoginSportCommand.Execute();
                }
                else
                {
                    _DialogService.Toast(loginData.ErrorMsg);
                }
            }
        }

		/// <summary>
		/// Requests the product URL for product id 2 with the current token and user name, then
		/// opens it on the device; a null response does nothing.
		/// </summary>
		async Task ExecuteLoginH5SportCommand()
		{
			var method = new GetSportUrlMethod()
			{
				Token = _DataService.Token,
				UserName = _DataService.UserName,
				ProductId = "2",
			};

			IsBusy = true;

			var openProductData = await _ResetService.ExecuteMain(method);

			IsBusy = false;

			if (openProductData != null)
			{
                //跳转到体育H5
                _DeviceService.OpenUrl(openProductData.LocationUrl);
            }
		}

		/// <summary>
		/// Same request and null checks as ExecuteLoadLiveVideoMatchCommand, but the lookup is
		/// keyed by StatisticsMatchId instead.
		/// </summary>
		async Task ExecuteLoadSportmatchesCommand()
		{
			var getSportraderMatchesMethod = new GetSportraderMatchesMethod();

			var data = await _ResetService.Execute(getSportraderMatchesMethod);
            if (data != null)
            {
                if (data.LMTMatchSourceJoinData != null)
                {
                    if (data.LMTMatchSourceJoinData.Matches != null)
                    {
                        if (data.LMTMatchSourceJoinData.Matches.Match != null)
                        {
                            var matchData = data.LMTMatchSourceJoinData.Matches.Match;
                            var dict = new Dictionary<string, SportraderMatch>(matchData.Count);
                            foreach (var item in matchData)
                            {
                                if (!dict.ContainsKey(item.StatisticsMatchId))
                                {
                                    dict.Add(item.StatisticsMatchId, item);
                                }
                            }

                            _DataService.SetSportraderMatchesDict(dict);
						}
                    }
                }
            }
		}

		/// <summary>
		/// Compares the entered gesture with the stored one. On a match it logs in with the stored
		/// user name and password under LoginType GESTURE, which ExecuteLoginSportCommand does not
		/// persist again.
		/// </summary>
		void ExecuteLoginWithGestureCommand(string getsture)
		{
            if(IsBusy) return;
			var userInformation = _DataService.UserInfo;
			if (userInformation != null && userInformation.GesturePassword.Equals(getsture))
			{
                LoginType = LoginEnum.GESTURE;
				LoginWithAccountCommand.Execute(new AccountInfo
				{
					UserName = userInformation.UserName,
					Password = userInformation.Password
				});
			}
            else
            {
                _DialogService.Toast("手势密码输入不正确。");
            }
		}
       
        /// <summary>
        /// Logs in with the member name and token carried by the URL scheme message. Stored user
        /// data is cleared first when it belongs to another member, so that member's settings do
        /// not carry into this session. Success mirrors the account login but stores only the user
        /// name and token.
        /// </summary>
        async Task ExecuteLoginFromBetCommand(UrlSchemeMessage message)
        {
			if (IsBusy) return;
            LoginType = LoginEnum.FROMEXTERNAL;
            var userInformation = _DataService.UserInfo;
			if (userInformation != null && !message.MemberName.Equals(userInformation.UserName))
			{
				await _DataService.ClearUserInfomation();
			}
			var method = new LoginFromBetMethod()
			{
                MemberToken = message.Token,
                UserName = message.MemberName
			};

			IsBusy = true;

			var response = await _ResetService.ExecuteMain(method);

			IsBusy = false;

			if (response != null)
			{
				if (response.ErrorCode == 0)
				{
					SportUrl = response.Url;

					_DataService.UserName = response.UserName;
					_DataService.Token = response.Token;

					_AsyncTimer = new LoginSportsAsyncTimer(1000, 2, ExecuteLoginSportCommand);
					LoginSportCommand = new MvxAsyncCommand(async () =>
					{
						bool success = await _AsyncTimer.StartBeforeAsync();
						if (!success)
						{
							_DialogService.Toast("网络通道状况差，请优先勾选使用代理线路！");
						}
					});
					LoginSportCommand.Execute();
				}
				else
				{
					_DialogService.Toast(response.ErrorMsg);
				}
			}
        }

        //跳转到注册，不用保存注册的数据
		async Task ExecuteRegisterCommand()
		{
			// Checks run in order: each field is present, the name format, the password format,
			// then the confirmation match. The first failure shows its toast and stops.
			if(IsBusy) return;

			if (string.IsNullOrEmpty(UserNameInRegister))
			{
                _DialogService.Toast("亲，要填写用户名哦！(5-15位的数字或字母组合)");
				return;
			}

			if (string.IsNullOrEmpty(PasswordInRegister))
			{
                _DialogService.Toast("亲，要填写密码哦！(8-20位的数字或字母组合)");
				return;
			}

			if (string.IsNullOrEmpty(ConfirmPasswordInRegister))
			{
                _DialogService.Toast("亲，要确认密码哦！(8-20位的数字或字母组合)");
				return;
			}

            if (!VerificationHelper.IsValidateUserName(UserNameInRegister))
			{
				_DialogService.Toast("亲，用户名错误，5-15位的数字或字母组合");
				return;
			}

			if (!VerificationHelper.IsValidatePassword(PasswordInRegister))
			{
				_DialogService.Toast("亲，密码错误，8-20位的数字或字母组合");
				return;
			}

			if (PasswordInRegister != ConfirmPasswordInRegister)
			{
				_DialogService.Toast("亲，密码不一致哦。请重新输入～");
				return;
			}

			//注册接口
			var registerMethod = new RegisterMethod()
			{
                UserName = UserNameInRegister,
				Password = PasswordInRegister,
				ConfirmPassword = ConfirmPasswordInRegister,
			};

			IsBusy = true;

			var data = await _ResetService.ExecuteMain(registerMethod);

			IsBusy = false;

			if (data != null)
			{
				if (data.ErrorCode != 0)
				{
					IsBusy = false;
					_DialogService.Toast(data.ErrorMsg);
					return;
				}

				// The new credentials are copied into the login fields and LoginType becomes
				// ACCOUNT. The later sport login therefore saves them as a fresh UserInformation
				// after the stored one is cleared below.
				UserName = UserNameInRegister;
				Password = PasswordInRegister;

                _DataService.Phone = string.Empty;
                _DataService.RealName = string.Empty;

				_DataService.Token = data.AccessToken;

				_DataService.UserName = data.UserName;

                LoginType = LoginEnum.ACCOUNT;

				_DataService.UserInfo = null;
				await _DataService.ClearUserInfomation();

                ShowLoginView?.Invoke();

				if (data.LocationUrl == null || string.IsNullOrEmpty(data.LocationUrl.SportUrl))
				{
					_DialogService.ToastError("注册成功，但获取体育线路失败，请重新登录获取～");
				}
				else
				{
					_DialogService.ToastSuccess("恭喜您，账号注册成功！");
					// After the 1500 ms delay, the sport login starts with the URL from the
					// registration response, as for an account login.
					await Task.Delay(1500).ContinueWith((arg) => 
                    {
						SportUrl = data.LocationUrl.SportUrl;
						_AsyncTimer = new LoginSportsAsyncTimer(1000, 2, ExecuteLoginSportCommand);
						LoginSportCommand = new MvxAsyncCommand(async () =>
						{
							bool success = await _AsyncTimer.StartBeforeAsync();
							if (!success)
							{
								_DialogService.Toast("网络通道状况差，请优先勾选使用代理线路！");
							}
						});
						LoginSportCommand.Execute();
					});
				}

			}
			else
			{
				// A null response is the only case reported as a network failure.
				_DialogService.ToastError("注册失败，网络状况不佳～");
			}			
		}

        /// <summary>
        /// Resets the sport endpoints to the defaults and switches both to the proxy only when it
        /// is enabled and one was found. The HTTP client is rebuilt after the URLs are set so it
        /// uses them. A non-empty page from the sport login counts as success; otherwise false is
        /// returned to the timer.
        /// </summary>
        protected virtual async Task<bool> ExecuteLoginSportCommand()
        {
            var dict = Helpers.StringHelper.ParseString(_SportUrl);
            _ResetService.SportUrl = "http://sport.example";
            _ResetService.SportHistoryUrl = "http://sport-history.example";
            if (IsSportProxyEnable && !string.IsNullOrEmpty(SportProxyUrl))
            {
                _ResetService.SportUrl = SportProxyUrl;
                _ResetService.SportHistoryUrl = _ResetService.SportUrl;
            }
            _ResetService.InitHttpClient();

            var loginSport = new LoginSportMethod
            {
                Sni = dict["sni"],
            };

            IsBusy = true;
            var html = await _ResetService.Execute(loginSport);
            IsBusy = false;
            if (!string.IsNullOrEmpty(html))
            {
                var ticksNow = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                var ticks = DateTime.UtcNow - ticksNow;
                _DataService.SecondTimeZone = (long)ticks.TotalMilliseconds;
                // This assignment replaces the value set on the line above. DateTime ticks divided
                // by 10000 give milliseconds, and a fixed amount is then subtracted.
                _DataService.SecondTimeZone = DateTime.Now.ToUniversalTime().Ticks / 10000 - 62135596800000;
                                
                switch (LoginType)
                {
                    // An account login rebuilds the stored record from the form. Live video
                    // defaults to true with no prior record, fingerprint is kept only for the same
                    // user, and gesture and collection list carry over. Example: a different user
                    // signing in keeps the previous gesture but loses fingerprint.
                    case LoginEnum.ACCOUNT:
                        var userInformation = new UserInformation
                        {
                            UserName = UserName,
                            Password = Password,
                            IsLiveVideoEnable = _DataService.UserInfo == null ? true : _DataService.UserInfo.IsLiveVideoEnable,
                            IsSportProxyEnable = IsSportProxyEnable,
                            IsFingerPrintEnable = _DataService.UserInfo != null && _DataService.UserInfo.UserName == UserName && _DataService.UserInfo.IsFingerPrintEnable,
                            IsSavePassword = IsSavePassword,
                            GesturePassword = _DataService.UserInfo?.GesturePassword,
                            CollectionList = _DataService.UserInfo?.CollectionList
                        };
                        _DataService.UserInfo = userInformation;
                        await _DataService.SaveUserInformation();
                        break;
                    case LoginEnum.GESTURE:
                        break;
                    case LoginEnum.FINGER:
                        break;
                    case LoginEnum.FROMEXTERNAL:
                        // Keeps any existing record, or creates a minimal one with live video on;
                        // nothing is saved to storage in this case.
                        _DataService.UserInfo = _DataService.UserInfo ?? new UserInformation { UserName = _DataService.UserName, IsLiveVideoEnable = true };
                        break;
                }

                // Runs for every login type, so an unsaved password is wiped from the form before
                // navigation.
                if (!IsSavePassword)
                {
                    Password = string.Empty;
                }    
                ShowViewModel<HomeViewModel>();
                return true;
            }
            return false;
        }

        void ExecuteGoCustomerServiceCommand()
        {
            _DeviceService.OpenUrl(_ResetService.CustomerServiceUrl);
        }

        /// <summary>
        /// Pings the proxy candidates from last to first. Unlike ExecuteGetBestUrlCommand it keeps
        /// no count, so if none answers, SportProxyUrl simply stays empty.
        /// </summary>
        void ExecuteGetBestSportProxyUrlCommand()
        {
            try
            {
                Mvx.Trace($"获取最佳体育代理域名！");
                List<string> urls = new List<string>();
                urls.Add("http://203.0.113.10");
                urls.Add("http://203.0.113.11");
                urls.Add("http://203.0.113.12");
                for (int i = urls.Count - 1; i >= 0; i--)
                {
                    _ResetService.PingUrl(urls[i], GetBestSportProxyUrlCallback);
                }
            }
            catch (Exception e)
            {
                IsBusy = false;
                Mvx.Trace($"获取最佳实际域名失败！使用默认域名！{e.StackTrace}");
            }
        }
        void GetBestSportProxyUrlCallback(bool isResult, string url)
        {
            // Keeps only the first successful answer and appends port 8080, so a reachable url
            // becomes url:8080.
            if(isResult && !String.IsNullOrEmpty(url) && string.IsNullOrEmpty(SportProxyUrl))
            {
                SportProxyUrl = $"{url}:8080";
            }
        }

		/// <summary>
		/// Counts outstanding pings for the current main-URL search; it is set before any ping is
		/// sent so an early callback sees the full count.
		/// </summary>
		int _PingsLeft;

		void ExecuteGetBestUrlCommand(List<string> urls)
		{
			try
			{
				_PingsLeft = urls.Count;
				// Pings go out from the last candidate to the first, and results return through
				// GetBestUrlCallback in whatever order they complete.
				for (int i = urls.Count - 1; i >= 0; i--)
				{
					_ResetService.PingUrl(urls[i], GetBestUrlCallback);
				}
			}
			catch (Exception e)
			{
                IsBusy = false;
                Mvx.Trace($"获取最佳实际域名失败！使用默认域名！{e.StackTrace}");
			}
		}

		/// <summary>
		/// The lock covers the whole if/else, including the decrement. Example with five
		/// candidates: if the third answer succeeds, it sets MainUrl without decrementing; the
		/// other four bring the count to 1 and nothing more happens. If all five fail, the fifth
		/// brings the count to 0 and LoadDataCommand runs with MainUrl still empty.
		/// </summary>
		void GetBestUrlCallback(bool isResult, string url)
		{
			//各线路的测速同时返回时只取第一个；测速可能在 VersionUpdateCommand 结束前返回，命令那时不再执行，故直接调用
			lock (GetBestUrlCommand)
			if (isResult && !String.IsNullOrEmpty(url) && string.IsNullOrEmpty(_ResetService.MainUrl))
			{
				IsBusy = false;
                _ResetService.MainUrl = $"{url}/api/";
                _DataService.SaveBestUrlCacheData(_ResetService.MainUrl);
				ExecuteVersionUpdateCommand();
			}
			//所有线路都不通时照常读取本地数据，登录使用默认域名
			else if (--_PingsLeft == 0 && string.IsNullOrEmpty(_ResetService.MainUrl))
			{
				LoadDataCommand.Execute();
			}
		}
    }
}
