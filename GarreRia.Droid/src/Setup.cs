/*
 * Sets up the Android side of the app for MvvmCross. It creates the shared App and registers the
 * platform services before the base first-chance initialisation runs. It then fills the converter
 * and custom binding registries that the layouts use.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Widget;
using GarreRia.Droid.Extensions;
using GarreRia.Droid.Services;
using GarreRia.Services;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Platform;
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;
using MvvmCross.Platform.Platform;

namespace GarreRia.Droid
{
    /// <summary>
    /// Creates the app and registers the Android services, the value converters and the custom bindings.
    /// </summary>
    public class Setup : MvxAndroidSetup
    {
        public Setup(Context applicationContext) : base(applicationContext)
        {
        }

        protected override IMvxApplication CreateApp()
        {
            return new App();
        }

        protected override IMvxTrace CreateDebugTrace()
        {
            return new DebugTrace();
        }

        protected override void InitializeFirstChance()
        {
            // Lazy registration creates each service on its first resolve. Registering here puts
            // the services in place before the base initialisation continues.
            Mvx.LazyConstructAndRegisterSingleton<IDialogService, DialogService>();
            Mvx.LazyConstructAndRegisterSingleton<IDeviceService, DeviceService>();
            Mvx.LazyConstructAndRegisterSingleton<IFileService, FileService>();
            Mvx.LazyConstructAndRegisterSingleton<IClipboardService, ClipboardService>();
            base.InitializeFirstChance();
        }

        /// <summary>
        /// Every converter of this assembly, under its class name less "ValueConverter" or "Converter" (e.g. "OddsToVisibility").
        /// </summary>
        protected override void FillValueConverters(IMvxValueConverterRegistry registry)
        {
            // Each concrete converter type is created once, through its parameterless constructor.
            // For example, OddsToBoolValueConverter is registered as "OddsToBool" and
            // DataTimeToTextValueConverter as "DataTimeToText". If two types reduce to the same
            // name, the one registered last wins.
            foreach (var type in GetType().Assembly.GetTypes().Where(t => typeof(IMvxValueConverter).IsAssignableFrom(t) && !t.IsAbstract))
                registry.AddOrOverwrite(Regex.Replace(type.Name, "(Value)?Converter$", ""), (IMvxValueConverter)Activator.CreateInstance(type));
        }

        protected override void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
            // Lets layouts bind the "Alpha" property of an ImageView through
            // ImageViewAlphaTargetBinding.
            registry.RegisterCustomBindingFactory<ImageView>("Alpha", view => new ImageViewAlphaTargetBinding(view));
        }
    }
}
