// Stand-in for the platform's discovery plug-in contract (the maker's platform, not available): each module's
// discovery plug-in implements it, and may implement the extension contracts beside it.
namespace ValteMex.Orion.Discovery.Contract.DiscoveryPlugin
{
    public interface IDiscoveryPlugin
    {
    }
}
