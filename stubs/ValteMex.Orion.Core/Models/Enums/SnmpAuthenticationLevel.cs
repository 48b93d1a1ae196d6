// Stand-in for the platform's SNMPv3 security levels (the maker's platform, not available).
namespace ValteMex.Orion.Core.Models.Enums
{
    public enum SnmpAuthenticationLevel
    {
        NoAuthNoPriv,
        AuthNoPriv,
        AuthPriv
    }
}
