// Stand-in for the platform's way of choosing how discovered nodes are polled (the maker's platform, not available).
namespace ValteMex.Orion.Core.Models.Enums
{
    public enum DiscoverySelectionMethod
    {
        SNMPv1Community
    }
}
