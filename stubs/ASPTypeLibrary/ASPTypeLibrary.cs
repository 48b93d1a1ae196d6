// Stand-in for the COM type library ASPTypeLibrary (the classic ASP intrinsic objects), not available off
// Windows: the types that 004's interop signatures name and the members 003 calls on them.
namespace ASPTypeLibrary
{
    public interface Application { }
    public interface Request { }
    public interface Server { string MapPath(string bstrLogicalPath); }
    public interface Session { object get_Value(string bstrValue); }
    public interface IResponse { void Write(object varText); }
    public interface Response : IResponse { }
}
