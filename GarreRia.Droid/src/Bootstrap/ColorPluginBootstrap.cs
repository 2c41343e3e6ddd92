/*
 * Registers the MvvmCross Color plugin's loader so the framework can load that plugin.
 */
using MvvmCross.Platform.Plugins;
using MvvmCross.Plugins.Color;

namespace GarreRia.Droid.Bootstrap
{

	public class ColorPluginBootstrap : MvxPluginBootstrapAction<PluginLoader>
	{
	}
}
