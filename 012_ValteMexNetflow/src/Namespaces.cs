// Namespaces the sources name only in using directives; they hold no types here.
global using ValteMex.Netflow.Reporting.Common;
namespace ValteMex.Netflow.Web.Extensions { }
namespace ValteMex.Netflow.Web.Settings { }
namespace ValteMex.Netflow.Web.ExportToPDF.Caching { }
namespace ValteMex.Netflow.Web.Utility.ResourceCacheManager { }
namespace ValteMex.Netflow.Web.Utility.DataRetrieval.Transformation { }
namespace ValteMex.Netflow.Utility { }
namespace ValteMex.Orion.NetFlow.Data { }
namespace ValteMex.Netflow.Reporting.Common.Enums { }
namespace Resources { }
