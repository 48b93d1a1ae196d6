// Stand-in for the platform's namespace ValteMex.Orion.Core.Common.PerfStack (the maker's platform, not available):
// the collector imports it and uses none of its types.
namespace ValteMex.Orion.Core.Common.PerfStack
{
    internal static class NamespaceMarker
    {
    }
}
