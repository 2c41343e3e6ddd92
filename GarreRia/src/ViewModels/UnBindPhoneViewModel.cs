/*
 * Unbinds the account's current phone number with a verification code, as the first half of
 * changing it. The number comes from the data service. The get-code command sends a code to that
 * number, sets a flag and starts a 60-second button countdown; commit then needs that flag plus a
 * typed code. A successful unbind clears the number here and in the data service, publishes
 * UNBIND_PHONE_SUCCESS, shows a toast and opens the bind screen after 1.5 seconds. When that bind
 * screen later publishes BIND_PHONE_SUCCESS, this screen clears the code and rereads the new
 * number.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using GarreRia.Helpers;
using GarreRia.Methods;
using GarreRia.Services;
using GarreRia.Messages;

namespace GarreRia.ViewModels
{
    public class UnBindPhoneViewModel : BaseViewModel
    {
        private readonly IMvxMessenger _Messenger;
        private readonly IDataService _DataService;
        private readonly MvxSubscriptionToken _Token;
        private readonly IDialogService _DialogService;
        private readonly INetworkResetService _ResetService;

        public UnBindPhoneViewModel(IMvxMessenger messenger,IDataService dataService,IDialogService dialogService,INetworkResetService resetService)
        {
            Title = "更换手机号码";
            _Messenger = messenger;
            _DataService = dataService;
            _DialogService = dialogService;
            _ResetService = resetService;
            Phone = dataService.Phone;
            // The stored token keeps the subscription alive for as long as this view model exists.
            _Token = _Messenger.Subscribe<LocationMessage>(OnLocationMessage);
        }

        private void OnLocationMessage(LocationMessage message)
        {
            // Only bind success is handled; the UNBIND_PHONE_SUCCESS message this class publishes
            // itself is ignored.
            if (message.MessageType == MessageEnum.BIND_PHONE_SUCCESS)
            {
                Code = string.Empty;
                Phone = _DataService.Phone;
            }
        }


        #region --UI Properties--

        private bool _IsCommitEnable = false;
        public bool IsCommitEnable
        {
            get { return _IsCommitEnable; }
            set
            {
                _IsCommitEnable = value;
                RaisePropertyChanged(() => IsCommitEnable);
            }
        }

        /// <summary>
        /// Starts true, unlike on the bind screen, because the number is already known and needs no
        /// validation before a code is requested.
        /// </summary>
        private bool _IsGetCodeEnable = true;
        public bool IsGetCodeEnable
        {
            get { return _IsGetCodeEnable; }
            set
            {
                _IsGetCodeEnable = value;
                RaisePropertyChanged(() => IsGetCodeEnable);
            }
        }

        private string _GetCodeButtonText = "获取";
        public string GetCodeButtonText
        {
            get
            {
                return _GetCodeButtonText;
            }
            set
            {
                _GetCodeButtonText = value;
                RaisePropertyChanged(() => GetCodeButtonText);
            }
        }

        private string _Phone;
        public string Phone
        {
            get { return _Phone; }
            set
            {
                _Phone = value;
                // Setting Phone does not change the commit state, because the unbind request sends
                // only the code.
                RaisePropertyChanged(() => Phone);
            }
        }

        private string _Code;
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
            // For example, a code typed before any successful request keeps commit disabled until
            // GetCodeCommand succeeds.
            IsCommitEnable = _IsGotCode && string.IsNullOrEmpty(_Code) == false;
        }


        #endregion
        #region --Commands--

        private IMvxCommand _GetCodeCommand;
        public IMvxCommand GetCodeCommand
        {
            get { return _GetCodeCommand ?? (_GetCodeCommand = new MvvmCross.Core.ViewModels.MvxAsyncCommand(ExecuteGetCodeCommand)); }
        }

        private IMvxCommand _CommitCommand;
        public IMvxCommand CommitCommand
        {
            get { return _CommitCommand ?? (_CommitCommand = new MvvmCross.Core.ViewModels.MvxAsyncCommand(ExecuteCommitCommand)); }
        }

        private async Task ExecuteGetCodeCommand()
        {
            if (IsBusy)
                return;

            var mtd = new SendPhoneCodeMethod
            {
                Phone = Phone
            };

            IsBusy = true;
            var response = await _ResetService.Execute<ResponseBase>(mtd);
            IsBusy = false;

            if (response != null)
            {
                _IsGotCode = true;
                UpdateCommitState();

                IsGetCodeEnable = false;
                GetCodeButtonText = $"{60}s";
                await StartCountDownAsync(60, (t) =>
                {
                    if (t <= 0)
                    {
                        IsGetCodeEnable = true;
                        GetCodeButtonText = "获取";
                    }
                    else
                    {
                        GetCodeButtonText = $"{t}s";
                    }
                });
            }
        }

        private async Task ExecuteCommitCommand()
        {
            if (IsBusy)
                return;

            // Only the code is sent; the number being unbound is not part of the request.
            var mtd = new UnBindPhoneMethod
            {
                Code = Code
            };

            IsBusy = true;
            var response = await _ResetService.Execute<ResponseBase>(mtd);
            IsBusy = false;

            if (response != null)
            {
                // Clearing Code runs UpdateCommitState, which disables commit because the code is
                // now empty.
                Phone = string.Empty;
                Code = string.Empty;

                // Cleared before publishing, so ChangePhoneViewModel, which rereads this value
                // when the message arrives, shows no number.
                _DataService.Phone = string.Empty;
                _Messenger.Publish(new LocationMessage(this) { MessageType = MessageEnum.UNBIND_PHONE_SUCCESS });

                _DialogService.ToastSuccess("解绑成功！");
                await Task.Delay(1500).ContinueWith(arg => 
                {
                    ShowViewModel<BindPhoneViewModel>();
                });
            }
        }

        /// <summary>
        /// Set only on a successful code request and not cleared here, so after one request, commit
        /// depends only on Code being non-empty.
        /// </summary>
        private bool _IsGotCode;
        #endregion
    }
}
