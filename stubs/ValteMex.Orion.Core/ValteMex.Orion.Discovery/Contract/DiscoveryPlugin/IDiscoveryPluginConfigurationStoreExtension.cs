// Stand-in for the platform's contract of a discovery plug-in that loads and stores its part of a profile
// (the maker's platform, not available).
using System.Collections.Generic;
using ValteMex.Orion.Core.Models.Discovery;

namespace ValteMex.Orion.Discovery.Contract.DiscoveryPlugin
{
    public interface IDiscoveryPluginConfigurationStoreExtension
    {
        void LoadDiscoveryConfiguration(DiscoveryConfiguration configuration);

        /// <summary>Returns the IDs of the credentials the plug-in stored or changed.</summary>
        List<int> StoreDiscoveryConfiguration(DiscoveryConfiguration configuration);
    }
}
