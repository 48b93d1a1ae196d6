// Stand-in for the platform's SNMPv3 authentication methods (the maker's platform, not available).
namespace ValteMex.Orion.Core.Models.Enums
{
    public enum SnmpAuthMethod
    {
        None,
        MD5,
        SHA
    }
}
