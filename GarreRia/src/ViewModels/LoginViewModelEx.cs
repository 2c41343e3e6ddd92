/*
 * Extends the shared login view model with one extra action that opens the guide screen; all login
 * behaviour, and the six services it is handed, belong to BaseLoginViewModel.
 */
using MvvmCross.Plugins.Messenger;
using MvvmCross.Core.ViewModels;
using GarreRia.Services;

namespace GarreRia.ViewModels
{
    public class LoginViewModelEx : BaseLoginViewModel
    {
        #region Fields


        public IMvxCommand ShowGuideCommand { get; set; }
        public LoginViewModelEx(IMvxMessenger messenger,
            IDeviceService deviceService,
            IDataService dataService,
            IDialogService dialogService,
            IMessengerService messengerService,
            INetworkResetService resetService) : base(messenger, deviceService, dataService, dialogService, messengerService, resetService)
        {

            ShowGuideCommand = new MvxCommand(ExecuteShowGuideCommand);
        }

        #endregion
        /// <summary>
        /// Passes no parameters, so GuideViewModel is shown with nothing from this screen.
        /// </summary>
        void ExecuteShowGuideCommand()
        {
            ShowViewModel<GuideViewModel>();
        }

    }
}
