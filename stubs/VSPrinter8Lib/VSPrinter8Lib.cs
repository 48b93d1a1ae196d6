// Stand-in for the COM type library VSPrinter8Lib (a print control), not available off Windows: the enum
// that 004's interop signatures name; no value of it is used.
namespace VSPrinter8Lib
{
    public enum OrientationSettings { }
}
