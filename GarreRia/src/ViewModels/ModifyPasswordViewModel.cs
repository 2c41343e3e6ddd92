/*
 * Changes the account password. The user enters the old password and the new one twice, and commit
 * is enabled only when all three fields are non-empty. The new and confirmation entries are
 * compared locally before any request is made. After a successful response the new password is
 * written into the cached user information and persisted through SaveUserInformation. The screen
 * then closes after a two-second pause while the success toast is visible.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using GarreRia.Methods;
using GarreRia.Services;

namespace GarreRia.ViewModels
{
    public class ModifyPasswordViewModel : BaseViewModel
    {
        private readonly IDataService _DataService;
        private readonly INetworkResetService _ResetService;
        private readonly IDialogService _DialogService;

        public ModifyPasswordViewModel(IDataService dataService,INetworkResetService resetService,IDialogService dialogService)
        {
            Title = "修改密码";
            _DataService = dataService;
            _ResetService = resetService;
            _DialogService = dialogService;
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

        private string _OldPassword;
        public string OldPassword
        {
            get { return _OldPassword; }
            set
            {
                _OldPassword = value;
                RaisePropertyChanged(() => OldPassword);
                UpdateCommitState();
            }
        }

        private string _NewPassword;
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

        private string _ConfirmPassword;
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

        private void UpdateCommitState()
        {
            // Only checks that each field has a value; whether the new and confirmation values
            // match is checked by the commit command.
            IsCommitEnable = string.IsNullOrEmpty(_OldPassword) == false && string.IsNullOrEmpty(_NewPassword) == false && string.IsNullOrEmpty(_ConfirmPassword) == false;
        }

        #endregion
        #region --Commands--

        private IMvxCommand _CommitCommand;
        public IMvxCommand CommitCommand
        {
            get { return _CommitCommand ?? (_CommitCommand = new MvvmCross.Core.ViewModels.MvxAsyncCommand(ExecuteCommitCommand)); }
        }

        private async Task ExecuteCommitCommand()
        {
            if (IsBusy)
                return;

            // String comparison here is by value and case-sensitive, so 'abc' and 'ABC' count as
            // different and stop the request with a toast.
            if(_NewPassword!=_ConfirmPassword)
            {
                _DialogService.Toast("两次输入密码不一致!");
                return;
            }

            var mtd = new ModifyPasswordMethod
            {
                OldPassword = _OldPassword,
                NewPassword = _NewPassword,
                ConfirmPassword = _ConfirmPassword
            };

            IsBusy = true;
            // A null response means failure: nothing is saved and the screen stays open for
            // another attempt.
            var response = await _ResetService.Execute<ResponseBase>(mtd);
            IsBusy = false;

            if (response != null)
            {
                _DialogService.ToastSuccess("修改密码成功!");
                _DataService.UserInfo.Password = _NewPassword;
                // The local copy is updated and saved only after the server accepts the change, so
                // a rejected change leaves the stored password untouched.
                await _DataService.SaveUserInformation();
                await Task.Delay(2000);
                Close(this);
            }
        }

        #endregion
    }
}
