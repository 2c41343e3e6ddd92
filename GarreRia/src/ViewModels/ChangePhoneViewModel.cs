/*
 * Shows the currently bound phone number and starts the change flow by opening the unbind screen.
 * The number is read from the data service at construction and reread whenever a bind or unbind
 * success message arrives, so the display follows changes made on the screens it opens. Commit is
 * enabled exactly when a number is present, so an account with no bound number cannot enter the
 * unbind step from here.
 */
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using GarreRia.Helpers;
using GarreRia.Methods;
using GarreRia.Services;
using GarreRia.Messages;

namespace GarreRia.ViewModels
{
    public class ChangePhoneViewModel : BaseViewModel
    {
        private readonly IMvxMessenger _Messenger;
        private readonly IDataService _DataService;
        /// <summary>
        /// Keeping the subscription token in a field keeps the messenger subscription alive,
        /// because the MvvmCross messenger drops subscriptions whose token is garbage-collected.
        /// </summary>
        private readonly MvxSubscriptionToken _Token;
        private readonly IMvxNavigationService _NavigationService;

        public ChangePhoneViewModel(IMvxMessenger messenger,IDataService dataService,IMvxNavigationService navigationService)
        {
            Title = "更换手机号码";
            _Messenger = messenger;
            _DataService = dataService;
            _NavigationService = navigationService;
            Phone = _DataService.Phone;
            _Token = _Messenger.Subscribe<LocationMessage>(OnLocationMessage);
        }

        private void OnLocationMessage(LocationMessage message)
        {
            if (message.MessageType == MessageEnum.BIND_PHONE_SUCCESS || message.MessageType == MessageEnum.UNBIND_PHONE_SUCCESS)
            {
                // After an unbind the data service holds an empty string, which clears Phone and
                // disables commit through the setter.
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
                SetProperty(ref _IsCommitEnable, value);
            }
        }

        private string _Phone;
        public string Phone
        {
            get { return _Phone; }
            set
            {
                SetProperty(ref _Phone, value);
                IsCommitEnable = string.IsNullOrEmpty(_Phone) == false;
            }
        }

        #endregion
        #region --Commands--

        private IMvxCommand _CommitCommand;
        public IMvxCommand CommitCommand
        {
            get { return _CommitCommand ?? (_CommitCommand = new MvvmCross.Core.ViewModels.MvxCommand(ExecuteCommitCommand)); }
        }

        /// <summary>
        /// Changing the number starts by unbinding the current one; the unbind screen then opens
        /// the bind screen for the new number.
        /// </summary>
        private void ExecuteCommitCommand()
        {
            _NavigationService.Navigate<UnBindPhoneViewModel>();
        }

        #endregion
    }
}
