/*
 * Top-endpoints report base, reading the host tables: GetDetailTable passes TopHosts, HostDetail
 * and the interval start to AdjustAreaChartData.
 */
using System.Data;
using ValteMex.Netflow.Web.Utility;
using ValteMex.Netflow.Reporting;

namespace ValteMex.Netflow.Web.UI
{
    public abstract class TopEndpointsReportBase : TopXXReportBase
    {
        public DataTable GetDetailTable()
        {
            if (DataSource != null)
                return DataTransformationHelper.AdjustAreaChartData(DataSource.TopHosts, DataSource.HostDetail, NetObject.Filters.PeriodFilter.GetIntervalStartTime(), IsProgressive());

            return null;
        }

        /// <summary>
        /// Grooms TopHosts in place and returns it; both methods yield null while DataSource is
        /// unset.
        /// </summary>
        public ReportingDS.TopHostsDataTable GetTopTable()
        {
            if (DataSource != null)
            {
                GroomTopTable(DataSource.TopHosts);
                return DataSource.TopHosts;
            }
            return null;
        }
    }
}
