/*
 * Top type-of-service report base: GetDetailTable passes TopToS, ToSDetail and the period's
 * interval start to AdjustAreaChartData.
 */
using System.Data;
using ValteMex.Netflow.Web.Utility;
using ValteMex.Netflow.Reporting;

namespace ValteMex.Netflow.Web.UI
{
    public abstract class TopToSReportBase : TopXXReportBase
    {
        public DataTable GetDetailTable()
        {
            if (DataSource != null)
                return DataTransformationHelper.AdjustAreaChartData(DataSource.TopToS, DataSource.ToSDetail, NetObject.Filters.PeriodFilter.GetIntervalStartTime(), IsProgressive());

            return null;
        }

        /// <summary>
        /// Grooms TopToS in place and returns it; both methods return null while DataSource is
        /// unset.
        /// </summary>
        public ReportingDS.TopToSDataTable GetTopTable()
        {
            if (DataSource != null)
            {
                GroomTopTable(DataSource.TopToS);
                return DataSource.TopToS;
            }
            return null;
        }
    }
}
