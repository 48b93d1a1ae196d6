/*
 * Top-protocols report base: GetDetailTable passes TopProtocols, ProtocolDetail and the period's
 * interval start to AdjustAreaChartData.
 */
using ValteMex.Netflow.Web.Utility;
using System.Data;
using ValteMex.Netflow.Reporting;

namespace ValteMex.Netflow.Web.UI
{
    public abstract class TopProtocolsReportBase : TopXXReportBase
    {
        public DataTable GetDetailTable()
        {
            if (DataSource != null)
                return DataTransformationHelper.AdjustAreaChartData(DataSource.TopProtocols, DataSource.ProtocolDetail, NetObject.Filters.PeriodFilter.GetIntervalStartTime(), IsProgressive());

            return null;
        }

        /// <summary>
        /// Grooms TopProtocols in place, then returns it; both methods return null whenever
        /// DataSource is null.
        /// </summary>
        public ReportingDS.TopProtocolsDataTable GetTopTable()
        {
            if (DataSource != null)
            {
                GroomTopTable(DataSource.TopProtocols);
                return DataSource.TopProtocols;
            }
            return null;
        }
    }
}
