/*
 * Base for "top types of service" resources, feeding TopXXResourceBase with type-of-service report
 * calls that pass ItemCount and the area-chart flag.
 */
using ValteMex.Netflow.Reporting;
using ValteMex.Netflow.Web.UI;
using ValteMex.Netflow.Web.Extensions;
using ValteMex.Netflow.Web.Utility;

namespace ValteMex.Netflow.Web.UI
{
    public abstract class TopToSResource : TopXXResourceBase
    {
        protected override sealed ReportingDS GetData()
        {
            // The synchronous path uses GetTypesOfServiceReport, while the asynchronous paths use
            // BeginGetTosReport.
            return NetObject.GetTypesOfServiceReport(ItemCount, (ChartType == ChartType.Area));
        }

        protected override IAsyncNTAResult BeginGetData()
        {
            return NetObject.BeginGetTosReport(ItemCount, (ChartType == ChartType.Area));
        }

        protected override IAsyncNTAResult BeginGetDataResult(int interval)
        {
            return NetObject.BeginGetTosReport(ItemCount, (ChartType == ChartType.Area), interval);
        }

        protected override IAsyncNTAResult BeginGetDataResult(int interval, System.Collections.ArrayList ids)
        {
            return NetObject.BeginGetTosReport(ItemCount, (ChartType == ChartType.Area), interval, ids);
        }

        protected override bool ContainsData()
        {
            // True when at least one ToSDetail row has TotalBytes above zero.
            return (DataSource.ToSDetail.Select(DataSource.ToSDetail.TotalBytesColumn.ColumnName + " > 0").Length > 0);
        }
    }
}
