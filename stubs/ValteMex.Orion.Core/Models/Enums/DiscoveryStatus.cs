// Stand-in for the platform's discovery-profile states (the maker's platform, not available).
namespace ValteMex.Orion.Core.Models.Enums
{
    public enum DiscoveryStatus
    {
        None,
        Starting
    }
}
