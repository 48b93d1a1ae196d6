// Stand-in for the platform's discovery-profile options, stored by number (the maker's platform, not available).
namespace ValteMex.Orion.Core.Models.Enums
{
    public enum DiscoveryProfileOption
    {
    }
}
