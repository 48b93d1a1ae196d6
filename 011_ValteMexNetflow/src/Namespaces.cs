// Namespaces the sources name only in using directives; they hold no types here.
global using ValteMex.Netflow.Reporting.Common;

namespace ValteMex.Netflow.Reporting.ReportingBLL { }
namespace ValteMex.Netflow.Reporting.ReportGeneratorDAL { }
namespace ValteMex.Netflow.Reporting.LimitationDAL { }
namespace ValteMex.Netflow.Reporting.ChartData { }
namespace ValteMex.Netflow.Reporting.Common.MetricValues { }
namespace ValteMex.Netflow.Charting { }
namespace ValteMex.Netflow.BusinessLayer { }
namespace ValteMex.Netflow.BusinessLayer.DataAccess { }
namespace ValteMex.Netflow.Web.Common { }
namespace NetFlow { }
namespace NetflowConfig { }
