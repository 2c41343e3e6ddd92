// Stand-in of MvvmCross 5.1's Android setup base (MvvmCross.Droid.Platform) for building and starting GarreRia off-device: runs the core setup sequence and registers the Android-side services and binding registries.
using Android.Content;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Core.Platform;
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;
using MvvmCross.Platform.Droid.Platform;

namespace MvvmCross.Droid.Platform
{
    /// <summary>
    /// Base of the app's Setup. Initialize runs the core sequence (MvxSetup); on top of it this
    /// registers IMvxAndroidCurrentTopActivity with the platform services, and in
    /// InitializeLastChance registers IMvxValueConverterRegistry and
    /// IMvxTargetBindingFactoryRegistry and fills them through FillValueConverters and
    /// FillTargetFactories (an override of InitializeLastChance calls the base).
    /// </summary>
    public abstract class MvxAndroidSetup : MvxSetup
    {
        protected MvxAndroidSetup(Context applicationContext)
        {
        }

        protected override void InitializePlatformServices()
        {
            base.InitializePlatformServices();
            Mvx.RegisterSingleton<IMvxAndroidCurrentTopActivity>(MvxAndroidCurrentTopActivity.Instance);
        }

        protected override void InitializeLastChance()
        {
            var converters = new MvxValueConverterRegistry();
            Mvx.RegisterSingleton<IMvxValueConverterRegistry>(converters);
            FillValueConverters(converters);

            var targetFactories = new MvxTargetBindingFactoryRegistry();
            Mvx.RegisterSingleton<IMvxTargetBindingFactoryRegistry>(targetFactories);
            FillTargetFactories(targetFactories);

            base.InitializeLastChance();
        }

        /// <summary>
        /// Registers the value converters that bindings name.
        /// </summary>
        protected virtual void FillValueConverters(IMvxValueConverterRegistry registry)
        {
        }

        /// <summary>
        /// Registers the custom target bindings.
        /// </summary>
        protected virtual void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
        }
    }
}
