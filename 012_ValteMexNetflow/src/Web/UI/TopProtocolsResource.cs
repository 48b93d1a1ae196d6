/*
 * Base for "top transport protocols" resources, feeding TopXXResourceBase with protocol report
 * calls that pass ItemCount and the area-chart flag.
 */
using ValteMex.Netflow.Reporting;
using ValteMex.Netflow.Web.UI;
using ValteMex.Netflow.Web.Extensions;
using ValteMex.Netflow.Web.Utility;

namespace ValteMex.Netflow.Web.UI
{
    public abstract class TopProtocolsResource : TopXXResourceBase
    {
        /// <summary>
        /// Sealed, so subclasses cannot swap the report source; there are no direction flags here.
        /// </summary>
        protected override sealed ReportingDS GetData()
        {
            return NetObject.GetProtocolsReport(ItemCount, (ChartType == ChartType.Area));
        }

        protected override IAsyncNTAResult BeginGetData()
        {
            return NetObject.BeginGetProtocolsReport(ItemCount, (ChartType == ChartType.Area));
        }

        protected override IAsyncNTAResult BeginGetDataResult(int interval)
        {
            return NetObject.BeginGetProtocolsReport(ItemCount, (ChartType == ChartType.Area), interval);
        }

        protected override IAsyncNTAResult BeginGetDataResult(int interval, System.Collections.ArrayList ids)
        {
            return NetObject.BeginGetProtocolsReport(ItemCount, (ChartType == ChartType.Area), interval, ids);
        }

        protected override bool ContainsData()
        {
            // True when at least one ProtocolDetail row has TotalBytes above zero.
            return (DataSource.ProtocolDetail.Select(DataSource.ProtocolDetail.TotalBytesColumn.ColumnName + " > 0").Length > 0);
        }
    }
}
