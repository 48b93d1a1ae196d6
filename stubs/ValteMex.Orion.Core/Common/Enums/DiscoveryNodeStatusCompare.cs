// Stand-in for the platform's test of a discovered-node state (the maker's platform, not available).
namespace ValteMex.Orion.Core.Common.Enums
{
    public static class DiscoveryNodeStatusCompare
    {
        /// <summary>True when every flag of value is set in status.</summary>
        public static bool Contains(DiscoveryNodeStatus status, DiscoveryNodeStatus value)
        {
            return (status & value) == value;
        }
    }
}
