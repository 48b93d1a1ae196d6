// Stand-in for the platform's discovered node of a profile (the maker's platform, not available).
namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{
    public class DiscoveredNode
    {
        public int ProfileID { get; set; }
        public System.Guid NodeID { get; set; }
    }
}
