// Working replacement of MvvmCross 5.1's Color plugin loader for building and running GarreRia off-device.
using MvvmCross.Platform.Plugins;

namespace MvvmCross.Plugins.Color
{
    /// <summary>
    /// Nothing of the Color plugin is used from code, so loading it registers nothing.
    /// </summary>
    public class PluginLoader : IMvxPluginLoader
    {
        public static readonly PluginLoader Instance = new PluginLoader();

        public void EnsureLoaded()
        {
        }
    }
}
