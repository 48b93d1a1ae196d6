// Stand-in for the platform's information-service namespace (the maker's platform, not available): 007 imports it
// and uses none of its types, so this internal marker only makes the namespace exist.
namespace ValteMex.Orion.Core.Common.InformationService
{
    internal static class NamespaceMarker
    {
    }
}
