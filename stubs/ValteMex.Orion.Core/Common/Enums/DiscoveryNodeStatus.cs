// Stand-in for the platform's discovered-node states (flags) (the maker's platform, not available).
namespace ValteMex.Orion.Core.Common.Enums
{
    [System.Flags]
    public enum DiscoveryNodeStatus
    {
        None = 0,
        New = 1,
        Changed = 2,
        Imported = 4,
        Ignored = 8,
        IgnoreKeep = 16
    }
}
