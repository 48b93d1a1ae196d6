/*
 * Base for "top IP address groups" resources, feeding TopXXResourceBase with group report calls
 * that pass ItemCount and the area-chart flag.
 */
using ValteMex.Netflow.Web.UI;
using ValteMex.Netflow.Reporting;
using ValteMex.Netflow.Web.Extensions;
using ValteMex.Netflow.Web.Utility;

namespace ValteMex.Netflow.Web.UI
{
    public abstract class TopIPGroupsResource : TopXXResourceBase
    {
        protected override sealed ReportingDS GetData()
        {
            // The synchronous path calls GetIPAddressGroupsReport, while the asynchronous paths
            // call BeginGetGroupsReport with the same arguments.
            return NetObject.GetIPAddressGroupsReport(ItemCount, (ChartType == ChartType.Area));
        }

        protected override IAsyncNTAResult BeginGetData()
        {
            return NetObject.BeginGetGroupsReport(ItemCount, (ChartType == ChartType.Area));
        }

        protected override IAsyncNTAResult BeginGetDataResult(int interval)
        {
            return NetObject.BeginGetGroupsReport(ItemCount, (ChartType == ChartType.Area), interval);
        }

        protected override IAsyncNTAResult BeginGetDataResult(int interval, System.Collections.ArrayList ids)
        {
            return NetObject.BeginGetGroupsReport(ItemCount, (ChartType == ChartType.Area), interval, ids);
        }

        protected override bool ContainsData()
        {
            // True when at least one IPGroupDetail row has TotalBytes above zero.
            return (DataSource.IPGroupDetail.Select(DataSource.IPGroupDetail.TotalBytesColumn.ColumnName + " > 0").Length > 0);
        }
    }
}
