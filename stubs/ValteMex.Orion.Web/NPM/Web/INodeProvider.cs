// Stand-in for the network monitor's ValteMex.Orion.NPM.Web.INodeProvider (the maker's platform, not
// available): a control of a view that gives its resources the view's node.
namespace ValteMex.Orion.NPM.Web
{
    public interface INodeProvider
    {
        Node Node { get; }
    }
}
