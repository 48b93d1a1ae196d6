/*
 * Top-applications report base: GetDetailTable passes the TopApps and AppDetail tables and the
 * period's interval start to DataTransformationHelper.AdjustAreaChartData.
 */
using System.Data;
using ValteMex.Netflow.Web.Utility;
using ValteMex.Netflow.Reporting;

namespace ValteMex.Netflow.Web.UI
{
    public abstract class TopAppsReportBase : TopXXReportBase
    {
        public DataTable GetDetailTable()
        {
            if (DataSource != null)
                return DataTransformationHelper.AdjustAreaChartData(DataSource.TopApps, DataSource.AppDetail, NetObject.Filters.PeriodFilter.GetIntervalStartTime(), IsProgressive());

            return null;
        }

        /// <summary>
        /// Grooms TopApps in place, then returns that same table; both methods return null while
        /// DataSource is unset.
        /// </summary>
        public ReportingDS.TopAppsDataTable GetTopTable()
        {
            if (DataSource != null)
            {
                GroomTopTable(DataSource.TopApps);
                return DataSource.TopApps;
            }
            return null;
        }
    }
}
