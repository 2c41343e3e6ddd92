/*
 * Runs the second step of password recovery. The navigation parameter gives it the route type,
 * email, phone and code. The user then enters a new password and its confirmation. Commit sends
 * all of these in one reset request. On success it shows a toast, closes itself, and publishes a
 * find-password success message so the earlier recovery screen closes as well.
 */
using GarreRia.Helpers;
using GarreRia.Messages;
using GarreRia.Methods;
using GarreRia.Models;
using GarreRia.Services;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Platform;
using System;
using System.Threading.Tasks;

namespace GarreRia.ViewModels
{
    public class FindPasswordViewModel : BaseViewModel<FindPasswordData>
    {
        private readonly IMvxMessenger _Messenger;
        private readonly IDataService _DataService;
        private readonly IMvxNavigationService _NavigationService;
        private readonly INetworkResetService _ResetService;
        private readonly IDialogService _DialogService;

        /// <summary>
        /// Set in Initialize from the navigation parameter. ExecuteCommitCommand reads it, so it
        /// must be assigned before a commit runs.
        /// </summary>
        private FindPasswordData _FindPasswordData;
        private string _NewPassword;
        private string _ConfirmPassword;
        private bool _IsCommitEnable;
        private IMvxCommand _CommitCommand;

        public FindPasswordViewModel(IMvxMessenger messenger, IDataService dataService,
            IDialogService dialogService,
            IMvxNavigationService navigationService,
            INetworkResetService resetService)
        {
            Title = "找回密码";
            _Messenger = messenger;
            _ResetService = resetService;
            _DataService = dataService;
            _DialogService = dialogService;
            _NavigationService = navigationService;
        }

        /// <summary>
        /// Stores the parameter on a worker thread and returns that task, so navigation waits until
        /// the field is set.
        /// </summary>
        public override Task Initialize(FindPasswordData parameter)
        {
            return Task.Run(() =>
            {
                _FindPasswordData = parameter;
            });
        }

        public string NewPassword
        {
            get { return _NewPassword; }
            set
            {
                _NewPassword = value;
                RaisePropertyChanged(() => NewPassword);
                UpdateCommitState();
            }
        }

        public string ConfirmPassword
        {
            get { return _ConfirmPassword; }
            set
            {
                _ConfirmPassword = value;
                RaisePropertyChanged(() => ConfirmPassword);
                UpdateCommitState();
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

        private void UpdateCommitState()
        {
            // Checks only that both fields are non-empty; whether the two passwords match is left
            // to the server's answer.
            IsCommitEnable = !String.IsNullOrEmpty(_NewPassword) && !String.IsNullOrEmpty(_ConfirmPassword);
        }

        public IMvxCommand CommitCommand
        {
            get
            {
                return _CommitCommand ?? (_CommitCommand = new MvxAsyncCommand(
            ExecuteCommitCommand));
            }
        }

        private async Task ExecuteCommitCommand()
        {
            // Prevents duplicate reset requests while one is pending.
            if (IsBusy)
                return;
            FindPasswordMethod method = new FindPasswordMethod()
            {
                Type = _FindPasswordData.Type,
                Email = _FindPasswordData.Email,
                Mobile = _FindPasswordData.Phone,
                Code = _FindPasswordData.Code,
                Password = NewPassword,
                ConfirmPassword = ConfirmPassword
            };
            IsBusy = true;
            // A null response means failure and leaves the screen open without any message from
            // here.
            ResponseBase responseResult = await _ResetService.Execute<ResponseBase>(method);
            IsBusy = false;
            if (responseResult != null)
            {
                _DialogService.ToastSuccess("密码重置成功。");
                // The delay leaves the success toast visible before the screen closes.
                await Task.Delay(1500);
                Close(this);
                // The success message is published only after this screen has closed. The
                // subscriber on the previous screen then closes that screen, so the user lands
                // back before the recovery flow.
                await Task.Delay(100);
                _Messenger.Publish(new LocationMessage(this)
                {
                    MessageType = MessageEnum.FIND_PASSWORD_SUCCESS
                });
            }
        }
    }
}
