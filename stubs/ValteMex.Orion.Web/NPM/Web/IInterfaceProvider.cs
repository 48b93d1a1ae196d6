// Stand-in for the network monitor's ValteMex.Orion.NPM.Web.IInterfaceProvider (the maker's platform, not
// available): a control of a view that gives its resources the view's interface.
namespace ValteMex.Orion.NPM.Web
{
    public interface IInterfaceProvider
    {
        Interface Interface { get; }
    }
}
