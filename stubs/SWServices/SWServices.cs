// Stand-in for the COM type library SWServices (the platform's service-control library), not available:
// the service type that 004's interop signatures name; no member of it is called.
namespace SWServices
{
    public interface WinService { }
}
