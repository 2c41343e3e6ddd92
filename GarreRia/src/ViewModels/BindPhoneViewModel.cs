/*
 * Drives the screen that binds a phone number to the account in two network steps: it first
 * requests a verification code for the typed number, then submits the number and code together.
 * Typing a valid number enables the code button. A successful code request sets a flag that,
 * together with a non-empty number and code, enables commit, and it starts a 60-second countdown
 * on the button. Both requests share IsBusy. A successful bind stores the number in the data
 * service, publishes BIND_PHONE_SUCCESS and closes the screen.
 */
using System;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using GarreRia.Helpers;
using GarreRia.Methods;
using GarreRia.Services;
using GarreRia.Messages;
using System.Threading.Tasks;

namespace GarreRia.ViewModels
{
    public class BindPhoneViewModel : BaseViewModel
    {
        private readonly IMvxMessenger _Messenger;
        private readonly IDataService _DataService;
        private readonly IDialogService _DialogService;
        private readonly INetworkResetService _ResetService;

        public BindPhoneViewModel(IMvxMessenger messenger, IDataService dataService, IDialogService dialogService, INetworkResetService resetService)
        {
            Title = "绑定手机号码";
            _Messenger = messenger;
            _DataService = dataService;
            _ResetService = resetService;
            _DialogService = dialogService;
        }

        #region --UI Properties--

        /// <summary>
        /// Starts false and is only recomputed by UpdateCommitState, so commit stays disabled until
        /// a code has been requested successfully.
        /// </summary>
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
        /// Starts false because no number has been typed yet; the Phone setter turns it on once the
        /// number passes VerificationHelper.IsValidateMobile.
        /// </summary>
        private bool _IsGetCodeEnable = false;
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
                RaisePropertyChanged(() => Phone);
                UpdateCommitState();
                IsGetCodeEnable = string.IsNullOrEmpty(_Phone) == false && VerificationHelper.IsValidateMobile(_Phone);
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
            // All three must hold. For example, a code typed before any successful request leaves
            // commit disabled because _IsGotCode is still false.
            IsCommitEnable = _IsGotCode && string.IsNullOrEmpty(_Phone) == false && string.IsNullOrEmpty(_Code) == false;
        }

        #endregion
        #region --Commands--

        private IMvxCommand _GetCodeCommand;
        public IMvxCommand GetCodeCommand
        {
            get { return _GetCodeCommand ?? (_GetCodeCommand = new MvvmCross.Core.ViewModels.MvxAsyncCommand(ExecuteGetCodeCommand)); }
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
            // A null response is treated as failure, so the flag, the button and the countdown
            // stay as they were and the user can retry.
            var response = await _ResetService.Execute<ResponseBase>(mtd);
            IsBusy = false;

            if (response != null)
            {
                _IsGotCode = true;
                UpdateCommitState();

                // Shows the full 60 seconds at once, so the label changes before the first
                // countdown tick.
                GetCodeButtonText = $"{60}s";
                // The get-code button is disabled during the countdown; it is only
                // re-enabled when t reaches zero.
                IsGetCodeEnable = false;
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

        private IMvxCommand _CommitCommand;
        public IMvxCommand CommitCommand
        {
            get { return _CommitCommand ?? (_CommitCommand = new MvvmCross.Core.ViewModels.MvxAsyncCommand(ExecuteCommitCommand)); }
        }

        /// <summary>
        /// Set only after a successful code request and not cleared afterwards, so once a code has
        /// been sent, later edits to Phone do not take commit away.
        /// </summary>
        private bool _IsGotCode;

        private async Task ExecuteCommitCommand()
        {
            if (IsBusy)
                return;

            var mtd = new BindPhoneMethod
            {
                Phone = Phone,
                Code = Code
            };

            IsBusy = true;
            var response = await _ResetService.Execute<ResponseBase>(mtd);
            IsBusy = false;

            if (response != null)
            {
                // Updated before publishing, so listeners that reread _DataService.Phone on
                // BIND_PHONE_SUCCESS see the new number.
                _DataService.Phone = Phone;
                _Messenger.Publish(new LocationMessage(this) { MessageType = MessageEnum.BIND_PHONE_SUCCESS });
                Close(this);
            }
        }

        #endregion
    }
}
