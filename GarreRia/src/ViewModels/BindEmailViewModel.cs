/*
 * Drives a screen that binds an email address to the account in two steps: request a code, then
 * submit it. The Email and Code setters recompute IsCommitEnable and IsGetCodeEnable on every
 * edit. GetCodeCommand sends SendEmailCodeMethod through the network reset service. Once the
 * server accepts it, a 60-second countdown keeps get-code disabled and shows the seconds left on
 * the button. CommitCommand sends BindEmailMethod; on success it stores the email, shows a toast,
 * publishes BIND_EMAIL_SUCCESS and closes the view. Both commands check IsBusy first, so neither
 * starts while a request from either is pending.
 */
using System;
using GarreRia.Helpers;
using GarreRia.Methods;
using GarreRia.Messages;
using GarreRia.Services;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using System.Threading.Tasks;

namespace GarreRia.ViewModels
{
    public class BindEmailViewModel : BaseViewModel
    {
        #region 依賴注入

        /// <summary>
        /// Used only after a successful bind, to publish the BIND_EMAIL_SUCCESS message.
        /// </summary>
        readonly IMvxMessenger _Messenger;
        readonly IDataService _DataService;
        readonly IDialogService _DialogService;
        /// <summary>
        /// Sends both the code request and the bind request; both commands treat a null result from
        /// Execute as failure.
        /// </summary>
        readonly INetworkResetService _ResetService;

        #endregion

        public BindEmailViewModel(IMvxMessenger messenger,
                                  IDataService dataService,
                                  IDialogService dialogService,
                                  INetworkResetService resetService)
        {
            this.Title = "绑定邮箱";
            this._Messenger = messenger;
            this._DataService = dataService;
            this._ResetService = resetService;
            this._DialogService = dialogService;
        }

        #region 展現屬性

        bool _IsCommitEnable = false;
        public bool IsCommitEnable
        {
            get
            {
                return this._IsCommitEnable;
            }
            set
            {
                this._IsCommitEnable = value;
                this.RaisePropertyChanged(() => this.IsCommitEnable);
            }
        }

        bool _IsGetCodeEnable = false;
        public bool IsGetCodeEnable
        {
            get
            {
                return this._IsGetCodeEnable;
            }
            set
            {
                this._IsGetCodeEnable = value;
                this.RaisePropertyChanged(() => this.IsGetCodeEnable);
            }
        }

        string _GetCodeButtonText = "获取";
        public string GetCodeButtonText
        {
            get
            {
                return this._GetCodeButtonText;
            }
            set
            {
                this._GetCodeButtonText = value;
                this.RaisePropertyChanged(() => this.GetCodeButtonText);
            }
        }

        /// <summary>
        /// Becomes true after the server accepts a code request; until then commit stays disabled
        /// whatever is typed.
        /// </summary>
        bool _IsGotCode = false;

        /// <summary>
        /// True from the moment a code request is accepted until the countdown callback reaches
        /// zero; both GetCodeCommand and the Email setter respect it.
        /// </summary>
        bool _IsCountingDown = false;

        string _Email = null;
        public string Email
        {
            get { return this._Email; }
            set
            {
                this._Email = value;
                this.RaisePropertyChanged(() => this.Email);
                // Recomputing commit here means changing the email can enable or disable commit
                // without touching Code.
                this.UpdateCommitState();

                bool isValidEmail = VerificationHelper.IsValidateMail(this._Email);
                // Get-code is enabled by any valid address, except while a countdown runs.
                this.IsGetCodeEnable = !string.IsNullOrEmpty(this._Email) & isValidEmail & !this._IsCountingDown;
            }
        }

        string _Code = null;
        public string Code
        {
            get { return this._Code; }
            set
            {
                this._Code = value;
                this.RaisePropertyChanged(() => this.Code);
                this.UpdateCommitState();
            }
        }

        /// <summary>
        /// Commit needs a requested code, a valid email and a non-empty code. Editing the email
        /// after a code was requested does not reset _IsGotCode.
        /// </summary>
        void UpdateCommitState()
        {
            this.IsCommitEnable =
                this._IsGotCode &&
                !string.IsNullOrEmpty(this._Email) &&
                VerificationHelper.IsValidateMail(this._Email) &&
                !string.IsNullOrEmpty(this._Code);
        }
        #endregion

        #region Commands

        private IMvxCommand _GetCodeCommand;
        public IMvxCommand GetCodeCommand
        {
            get
            {
                // Created on first access and cached, so bindings always get the same command
                // instance.
                return this._GetCodeCommand ??
                    (this._GetCodeCommand = new MvxAsyncCommand(this.ExecuteGetCodeCommand));
            }
        }

        private IMvxCommand _CommitCommand;
        public IMvxCommand CommitCommand
        {
            get
            {
                return this._CommitCommand ??
                    (this._CommitCommand = new MvxAsyncCommand(this.ExecuteCommitCommand));
            }
        }

        /// <summary>
        /// IsBusy guards against overlapping requests. The 60-second countdown starts only after
        /// the server accepts the send request.
        /// </summary>
        private async Task ExecuteGetCodeCommand()
        {
            // A request already in flight or a running countdown makes the command a no-op, even
            // if the view still lets it be invoked.
            if (this.IsBusy || this._IsCountingDown)
            {
                return;
            }

            var method = new SendEmailCodeMethod
            {
                Email = this._Email
            };
            this.IsBusy = true;
            var result = await this._ResetService.Execute(method);
            this.IsBusy = false;
            // A null result leaves _IsGotCode, the label and the button unchanged, so the user can
            // simply try again.
            if (result != null)
            {
                this._IsGotCode = true;
                this.UpdateCommitState();

                // Only seeds the first label, "60s". The countdown itself is started with the
                // literal 60 below, so changing one value means changing both.
                int countDown = 60;

                this._IsCountingDown = true;
                this.IsGetCodeEnable = false;
                this.GetCodeButtonText = string.Format("{0}s", countDown);
                // The task is awaited, so the command does not finish until StartCountDownAsync
                // completes. Each callback value is shown as seconds, e.g. a value of 42 becomes
                // "42s".
                await this.StartCountDownAsync(60, (t) =>
                {
                    if (t <= 0)
                    {
                        // At zero the button is re-enabled and its label restored, so the user can
                        // request a new code.
                        this._IsCountingDown = false;
                        this.IsGetCodeEnable = true;
                        this.GetCodeButtonText = "获取";
                    }
                    else
                    {
                        this.GetCodeButtonText = string.Format("{0}s", t);
                    }
                });
            }
        }

        private async Task ExecuteCommitCommand()
        {
            // Only IsBusy is checked, so a commit tapped while a code request is still running is
            // ignored.
            if (this.IsBusy)
            {
                return;
            }

            // Email and Code are read when the method object is built, so edits made during the
            // await do not change what is sent.
            var method = new BindEmailMethod
            {
                Email = this.Email,
                Code = this.Code
            };

            this.IsBusy = true;
            var result = await this._ResetService.Execute(method);
            this.IsBusy = false;

            if (result != null)
            {
                // The email is stored locally only after the server confirms the binding, and
                // other screens are notified through the messenger.
                this._DataService.Email = this.Email;
                this._DialogService.ToastSuccess("绑定成功！");

                this._Messenger.Publish(new LocationMessage(this)
                {
                    MessageType = MessageEnum.BIND_EMAIL_SUCCESS
                });

                // The short delay lets the success toast show before the view closes.
                await Task.Delay(500).ContinueWith((arg) =>
                {
                    this.Close(this);
                });
            }
        }

        #endregion
    }
}
