// Stand-in for the COM type library VSFlex8L (a grid control), not available off Windows: the enum that
// 004's interop signatures name; no value of it is used.
namespace VSFlex8L
{
    public enum AlignmentSettings { }
}
