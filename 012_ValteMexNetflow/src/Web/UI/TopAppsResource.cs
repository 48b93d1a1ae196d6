/*
 * Base for "top applications" resources. It supplies TopXXResourceBase with the application report
 * calls on NetObject, passing ItemCount and whether the chart is an area chart. Synchronous and
 * asynchronous, interval and id-list variants all use the same arguments. Data counts as present
 * only when some application row has non-zero bytes.
 */
using System.Linq;
using ValteMex.Netflow.Web.UI;
using ValteMex.Netflow.Reporting;
using ValteMex.Netflow.Reporting.ReportingDAL;
using ValteMex.Netflow.Web.Extensions;
using ValteMex.Netflow.Web.Utility;

namespace ValteMex.Netflow.Web.UI
{
    public abstract class TopAppsResource : TopXXResourceBase
    {
        protected override bool IsAllowed()
        {
            if (NetObject is NetflowApplication)
            {
                // First throws InvalidOperationException when no application filter is present.
                // The resource is then shown only if that filter reports an unknown application.
                var filter = NetObject.Filters.First(n => n is INetflowApplicationFilter) as INetflowApplicationFilter;
                if (filter == null || !filter.ExistUnknownApplication)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Sealed, so subclasses cannot change which report feeds the resource.
        /// </summary>
        protected override sealed ReportingDS GetData()
        {
            return NetObject.GetAppsReport(ItemCount, (ChartType == ChartType.Area));
        }

        protected override IAsyncNTAResult BeginGetData()
        {
            return NetObject.BeginGetAppsReport(ItemCount, (ChartType == ChartType.Area));
        }

        protected override IAsyncNTAResult BeginGetDataResult(int interval)
        {
            return NetObject.BeginGetAppsReport(ItemCount, (ChartType == ChartType.Area), interval);
        }

        protected override IAsyncNTAResult BeginGetDataResult(int interval, System.Collections.ArrayList ids)
        {
            return NetObject.BeginGetAppsReport(ItemCount, (ChartType == ChartType.Area), interval, ids);
        }

        protected override bool ContainsData()
        {
            // True when at least one AppDetail row has TotalBytes above zero.
            return (DataSource.AppDetail.Select(DataSource.AppDetail.TotalBytesColumn.ColumnName + "> 0").Length > 0);
        }
    }
}
