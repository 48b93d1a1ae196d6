// Stand-in for the platform's base of a discovery plug-in's part of a profile (the maker's platform, not
// available); stored through DataContractSerializer.
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.Discovery
{
    [DataContract]
    public abstract class DiscoveryPluginConfigurationBase
    {
    }
}
