// Stand-in for the platform's contract of a discovery plug-in that converts results of scheduled discovery
// (the maker's platform, not available).
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Core.Models.OldDiscoveryModels;

namespace ValteMex.Orion.Discovery.Contract.DiscoveryPlugin
{
    public interface IScheduledResultConvertor
    {
        DiscoveryPluginResultBase CreatePluginResultFromOldDiscoveryResult(DiscoveryResult result);
    }
}
