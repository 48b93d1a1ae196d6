// The job engine's namespace ValteMex.JobEngine.Contract2: the collector (015) names it in usings only and uses none
// of its types; an internal marker makes it exist for the assemblies that reference this one.
namespace ValteMex.JobEngine.Contract2
{
    internal static class NamespaceMarker { }
}
