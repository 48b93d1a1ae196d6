// Namespaces of this library that the collector (015) names in usings only; no type of theirs is used. An internal
// marker makes each of them exist for the assemblies that reference this one.
namespace ValteMex.NPM.Common.FunctionalityLicensing
{
    internal static class NamespaceMarker { }
}

namespace ValteMex.NPM.Common.Logging
{
    internal static class NamespaceMarker { }
}

namespace ValteMex.NPM.Common.Models.NetFlowTrafficAnalysis
{
    internal static class NamespaceMarker { }
}

namespace ValteMex.NPM.Common.Models.NetPerfMon
{
    internal static class NamespaceMarker { }
}
