// Stand-in for the COM type library Scripting (the scripting runtime), not available off Windows: the
// type that 004's interop signatures name; no member of it is called.
namespace Scripting
{
    public interface Dictionary { }
}
