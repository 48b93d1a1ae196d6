// Stand-in for the platform's SNMPv3 authentication types (the maker's platform, not available).
namespace ValteMex.Orion.Core.Common.Models
{
    public enum SNMPv3AuthType
    {
        None = 0,
        MD5 = 1,
        SHA = 2
    }
}
