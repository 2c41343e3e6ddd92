// Working replacement of MvvmCross 5.1's plugin bootstrap for building and running GarreRia off-device.
using System.Reflection;

namespace MvvmCross.Platform.Plugins
{
    /// <summary>
    /// An action that setup finds in the app's assembly and runs once.
    /// </summary>
    public interface IMvxBootstrapAction
    {
        void Run();
    }

    /// <summary>
    /// A plugin's loader: registers the plugin's services.
    /// </summary>
    public interface IMvxPluginLoader
    {
        void EnsureLoaded();
    }

    /// <summary>
    /// Loads the plugin whose loader is TPlugin (through its static Instance).
    /// </summary>
    public class MvxPluginBootstrapAction<TPlugin> : IMvxBootstrapAction
        where TPlugin : IMvxPluginLoader
    {
        public void Run()
        {
            var instance = typeof(TPlugin).GetField("Instance", BindingFlags.Public | BindingFlags.Static);
            ((IMvxPluginLoader)instance.GetValue(null)).EnsureLoaded();
        }
    }
}
