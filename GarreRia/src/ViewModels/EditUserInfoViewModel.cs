/*
 * Edits the user's real name and birthday and sends them to the server in one request. Commit is
 * enabled only while the name is non-empty; the birthday always has a value because it defaults to
 * the current time. On success the name is copied into the data service, a success toast is shown
 * and EDIT_USERINFO_SUCCESS is published. The screen closes two seconds later.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using GarreRia.Helpers;
using GarreRia.Methods;
using GarreRia.Models;
using GarreRia.Services;
using GarreRia.Messages;

namespace GarreRia.ViewModels
{
    public class EditUserInfoViewModel : BaseViewModel
    {
        private readonly IMvxMessenger _Messenger;
        private readonly IDataService _AuthService;
        private readonly IDialogService _DialogService;
        private readonly INetworkResetService _ResetService;

        public EditUserInfoViewModel(IMvxMessenger messenger, IDataService authService, IDialogService dialogService, INetworkResetService resetService)
        {
            Title = "个人资料";
            _Messenger = messenger;
            _AuthService = authService;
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

        private string _RealName;
        public string RealName
        {
            get { return _RealName; }
            set
            {
                _RealName = value;
                RaisePropertyChanged(() => RealName);
                UpdateCommitState();
            }
        }

        /// <summary>
        /// Defaults to the moment the view model is created, so an untouched picker submits today's
        /// date.
        /// </summary>
        private DateTime _Birthday = DateTime.Now;
        public DateTime Birthday
        {
            get { return _Birthday; }
            set
            {
                SetProperty(ref _Birthday, value);
                // The birthday does not affect the commit state; the call only re-evaluates the
                // name check.
                UpdateCommitState();
            }
        }

        private void UpdateCommitState()
        {
            IsCommitEnable = string.IsNullOrEmpty(_RealName) == false;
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

            // In the birthday format, '/' is the current culture's date separator, so the text
            // sent depends on the device culture. For example, a culture that uses '-' sends
            // 1990-05-01 instead of 1990/05/01.
            var mtd = new EditUserInfoMethod
            {
                RealName = RealName,
                Birthday = Birthday.ToString("yyyy/MM/dd")
            };

            IsBusy = true;
            var response = await _ResetService.Execute<ResponseBase>(mtd);
            IsBusy = false;

            if (response != null)
            
{
                // Only the name is cached locally; the birthday is not stored in the data service.
                _AuthService.RealName = RealName;
                _DialogService.ToastSuccess("设置成功！");
                _Messenger.Publish(new LocationMessage(this) { MessageType = MessageEnum.EDIT_USERINFO_SUCCESS });
                await Task.Delay(2000).ContinueWith(arg =>
                {
                    Close(this);
                });
            }
        }

        #endregion
    }
}
