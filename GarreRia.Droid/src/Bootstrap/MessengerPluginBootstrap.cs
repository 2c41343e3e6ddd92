/*
 * Registers the MvvmCross Messenger plugin's loader so the framework can load that plugin.
 */
using MvvmCross.Platform.Plugins;
using MvvmCross.Plugins.Messenger;

namespace GarreRia.Droid.Bootstrap
{

    public class MessengerPluginBootstrap : MvxPluginBootstrapAction<PluginLoader>
    {
    }
}
