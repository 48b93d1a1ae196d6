// Stand-in for the platform's discovery plug-in loader (the maker's platform, not available): the hosting core
// service registers the modules' plug-ins in Plugins, in the order they are to run.
using System.Collections.Generic;

namespace ValteMex.Orion.Discovery.Contract.DiscoveryPlugin
{
    public static class DiscoveryHelper
    {
        public static readonly List<IDiscoveryPlugin> Plugins = new List<IDiscoveryPlugin>();

        public static IDiscoveryPlugin[] GetOrderedDiscoveryPlugins()
        {
            lock (Plugins)
                return Plugins.ToArray();
        }
    }
}
