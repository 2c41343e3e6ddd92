// Working replacement of MvvmCross 5.1's view model base for building and running GarreRia off-device.
using System.Threading.Tasks;
using MvvmCross.Core.Navigation;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;

namespace MvvmCross.Core.ViewModels
{
    public abstract class MvxViewModel : MvxNotifyPropertyChanged, IMvxViewModel
    {
        protected MvxViewModel()
        {
        }

        public virtual Task Initialize()
        {
            return Task.CompletedTask;
        }

        public virtual void ViewAppeared()
        {
        }

        public virtual void ViewDisappeared()
        {
        }

        /// <summary>
        /// Older navigation: builds TViewModel, runs its Initialize and hands it to the presenter.
        /// </summary>
        protected bool ShowViewModel<TViewModel>() where TViewModel : IMvxViewModel
        {
            MvxUnawaitedTask.Observe(Mvx.Resolve<IMvxNavigationService>().Navigate<TViewModel>());
            return true;
        }

        /// <summary>
        /// Asks the presenter to close the view of the given view model.
        /// </summary>
        protected bool Close(IMvxViewModel viewModel)
        {
            MvxUnawaitedTask.Observe(Mvx.Resolve<IMvxNavigationService>().Close(viewModel));
            return true;
        }
    }
}
