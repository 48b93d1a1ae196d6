// Stand-in for the platform's SNMPv3 privacy types (the maker's platform, not available).
namespace ValteMex.Orion.Core.Common.Models
{
    public enum SNMPv3PrivacyType
    {
        None = 0,
        DES56 = 1,
        AES128 = 2
    }
}
