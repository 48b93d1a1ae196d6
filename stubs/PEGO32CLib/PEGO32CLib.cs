// Stand-in for the COM type library PEGO32CLib (a charting control), not available off Windows: the enums
// that 004's interop signatures name; no value of them is used.
namespace PEGO32CLib
{
    public enum eLineType { }
    public enum eManualScaleControl { }
    public enum ePlottingMethod { }
}
