/*
 * Base for "top endpoints" resources, feeding TopXXResourceBase with endpoint report calls that
 * pass ItemCount, the area-chart flag and the Tx and Rx direction flags. Both flags default to
 * true.
 */
using ValteMex.Netflow.Reporting;
using ValteMex.Netflow.Web.UI;
using ValteMex.Netflow.Web.Extensions;
using ValteMex.Netflow.Web.Utility;

namespace ValteMex.Netflow.Web.UI
{
    public abstract class TopEndpointsResource : TopXXResourceBase
    {
        /// <summary>
        /// Sealed, so only the direction flags can vary between subclasses.
        /// </summary>
        protected override sealed ReportingDS GetData()
        {
            return NetObject.GetEndpointsReport(ItemCount, (ChartType == ChartType.Area), Tx, Rx);
        }

        protected override IAsyncNTAResult BeginGetData()
        {
            return NetObject.BeginGetEndpointsReport(ItemCount, (ChartType == ChartType.Area), Tx, Rx);
        }

        protected override IAsyncNTAResult BeginGetDataResult(int interval)
        {
            return NetObject.BeginGetEndpointsReport(ItemCount, (ChartType == ChartType.Area), Tx, Rx, interval);
        }

        protected override IAsyncNTAResult BeginGetDataResult(int interval, System.Collections.ArrayList ids)
        {
            return NetObject.BeginGetEndpointsReport(ItemCount, (ChartType == ChartType.Area), Tx, Rx, interval, ids);
        }

        protected override bool ContainsData()
        {
            // Endpoints are read from the HostDetail table; data is present when at least one row
            // has TotalBytes above zero.
            return (DataSource.HostDetail.Select(DataSource.HostDetail.TotalBytesColumn.ColumnName + " > 0").Length > 0);
        }

        /// <summary>
        /// Overridden in subclasses to exclude transmitted or received traffic.
        /// </summary>
        protected virtual bool Tx
        {
            get { return true; }
        }

        protected virtual bool Rx
        {
            get { return true; }
        }
    }
}
