/*
 * Top IP address groups report base: GetDetailTable passes TopIPGroups, IPGroupDetail and the
 * period's interval start to AdjustAreaChartData.
 */
using ValteMex.Netflow.Web.Utility;
using System.Data;
using ValteMex.Netflow.Reporting;

namespace ValteMex.Netflow.Web.UI
{
    public abstract class TopIPGroupsReportBase : TopXXReportBase
    {
        public DataTable GetDetailTable()
        {
            if (DataSource != null)
                return DataTransformationHelper.AdjustAreaChartData(DataSource.TopIPGroups, DataSource.IPGroupDetail, NetObject.Filters.PeriodFilter.GetIntervalStartTime(), IsProgressive());

            return null;
        }

        /// <summary>
        /// Grooms TopIPGroups in place and returns the same table; both methods return null until
        /// DataSource is set.
        /// </summary>
        public ReportingDS.TopIPGroupsDataTable GetTopTable()
        {
            if (DataSource != null)
            {
                GroomTopTable(DataSource.TopIPGroups);
                return DataSource.TopIPGroups;
            }
            return null;
        }
    }
}
