// Stand-in for the platform's filters of discovery results: none, or one profile (the filter value is its ID) (the maker's platform, not available).
namespace ValteMex.Orion.Core.Common.Enums
{
    public enum DiscoveryResultsFilterType
    {
        None,
        Profile
    }
}
