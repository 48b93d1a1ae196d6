// Stand-in for the platform's base of a discovery plug-in's result (the maker's platform, not available).
namespace ValteMex.Orion.Core.Models.Discovery
{
    public abstract class DiscoveryPluginResultBase
    {
        public string PluginTypeName { get; set; }
        public int ProfileId { get; set; }
    }
}
