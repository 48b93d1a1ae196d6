// Stand-in for the maker's SNMP volume kinds (the maker's common library, not available); values come from the
// discovered volumes' type numbers.
namespace ValteMex.Common.Snmp
{
    public enum VolumeType
    {
    }
}
