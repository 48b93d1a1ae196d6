// Stand-in for the platform's SNMPv3 privacy methods (the maker's platform, not available).
namespace ValteMex.Orion.Core.Models.Enums
{
    public enum SnmpPrivMethod
    {
        None,
        DES,
        AES,
        AES192,
        AES256
    }
}
