/*
 * Acts as a view model whose only action navigates to the home screen through the injected
 * MvvmCross navigation service.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Platform;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Core.Navigation;

namespace GarreRia.ViewModels
{
    public class MainViewModel : BaseViewModel
    {
        #region Fields

        // Services
        readonly IMvxNavigationService _NavigationSerivce;
        #endregion

        #region Constructor

        public IMvxCommand ShowHomeCommand { get; set; }
        public MainViewModel(IMvxNavigationService navigationSerivce)
        {
            _NavigationSerivce = navigationSerivce;
            // MvxAsyncCommand lets the navigation be awaited inside the command without blocking
            // the caller.
            ShowHomeCommand = new MvxAsyncCommand(ExecuteShowHomeCommand);
        }
        private async Task ExecuteShowHomeCommand()
        {
            await _NavigationSerivce.Navigate<HomeViewModel>();
        }

        #endregion
    }
}
