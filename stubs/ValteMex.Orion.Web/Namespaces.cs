// Namespaces of the platform web framework (the maker's platform, not available) that the product names
// only in using directives; each holds one empty internal type so that the namespace exists.
namespace ValteMex.Orion.Web.Helpers { internal static class NamespaceHolder { } }
namespace ValteMex.Orion.Web.DataEngine.Common { internal static class NamespaceHolder { } }
namespace ValteMex.Orion.Web.Reporting.Filters { internal static class NamespaceHolder { } }
