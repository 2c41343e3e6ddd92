/*
 * Backs the guide screen. Its one command, ShowLoginCommand, opens LoginViewModelEx through
 * ShowViewModel with no parameters.
 */
using MvvmCross.Core.ViewModels;

namespace GarreRia.ViewModels
{
    public class GuideViewModel:BaseViewModel
    {
        public IMvxCommand ShowLoginCommand { get; set; }

        public GuideViewModel()
        {
            ShowLoginCommand = new MvxCommand(ExecuteShowLoginCommand);
        }

        private void ExecuteShowLoginCommand()
        {
            ShowViewModel<LoginViewModelEx>();
        }
    }
}
