// Working replacement of MvvmCross 5.1's application base and app start for building and running GarreRia off-device.
using MvvmCross.Core.Navigation;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;

namespace MvvmCross.Core.ViewModels
{
    public interface IMvxApplication
    {
        void Initialize();
    }

    /// <summary>
    /// The app: Initialize registers its services and its start.
    /// </summary>
    public class MvxApplication : IMvxApplication
    {
        public virtual void Initialize()
        {
        }

        /// <summary>
        /// Registers an IMvxAppStart that navigates to TViewModel.
        /// </summary>
        protected void RegisterAppStart<TViewModel>() where TViewModel : IMvxViewModel
        {
            Mvx.RegisterSingleton<IMvxAppStart>(new MvxAppStart<TViewModel>());
        }

        /// <summary>
        /// Same as RegisterAppStart: the start goes through the navigation service.
        /// </summary>
        protected void RegisterNavigationServiceAppStart<TViewModel>() where TViewModel : IMvxViewModel
        {
            RegisterAppStart<TViewModel>();
        }
    }

    public interface IMvxAppStart
    {
        void Start(object hint = null);
    }

    internal class MvxAppStart<TViewModel> : IMvxAppStart where TViewModel : IMvxViewModel
    {
        public void Start(object hint = null)
        {
            MvxUnawaitedTask.Observe(Mvx.Resolve<IMvxNavigationService>().Navigate<TViewModel>());
        }
    }
}
