// Stand-in for the COM type library ADODB (ActiveX Data Objects), not available off Windows: the types
// that 004's interop signatures name; no member of them is called.
namespace ADODB
{
    public interface Recordset { }
    public interface Fields { }
}
