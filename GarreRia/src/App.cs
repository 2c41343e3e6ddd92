using GarreRia.Services;
using GarreRia.ViewModels;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace GarreRia
{
    /// <summary>
    /// The app: registers the core services (singletons, as they carry the session between view models) and starts at the login.
    /// </summary>
    public class App : MvxApplication
    {
        public override void Initialize()
        {
            Mvx.LazyConstructAndRegisterSingleton<IDataService, DataService>();
            Mvx.LazyConstructAndRegisterSingleton<INetworkResetService, NetworkResetService>();
            Mvx.LazyConstructAndRegisterSingleton<IMessengerService, MessengerService>();

            RegisterNavigationServiceAppStart<LoginViewModelEx>();
        }
    }
}
