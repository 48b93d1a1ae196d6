/*
 * Top class-based QoS report base: GetDetailTable passes TopCBQoS and CBQoSDetail to
 * AdjustAreaChartData, and GetTopTable grooms TopCBQoS with QoS-specific settings before returning
 * it.
 */
using System.Data;
using ValteMex.Netflow.Web.Utility;
using ValteMex.Netflow.Reporting;

namespace ValteMex.Netflow.Web.UI
{
    public abstract class TopCBQoSReportBase : TopXXReportBase
    {
        public DataTable GetDetailTable()
        {
            if (DataSource != null)
                return DataTransformationHelper.AdjustAreaChartData( DataSource.TopCBQoS,
                                                                     DataSource.CBQoSDetail,
                                                                     NetObject.Filters.PeriodFilter.GetIntervalStartTime(),
                                                                     IsProgressive(),
                                                                     true);

            return null;
        }

        public ReportingDS.TopCBQoSDataTable GetTopTable()
        {
            if (DataSource != null)
            {
                // Set before GroomTopTable, which reads them: adds per-row utilization, so
                // NetObject.Interface must be set, and keys legend colours on ClassID in ascending
                // order; the values stay on the control afterwards.
                AppendUtilizations = true;
                ColorKeyColumn = "ClassID";
                ColorKeyColumnOrderASC = true;

                GroomTopTable(DataSource.TopCBQoS);
                return DataSource.TopCBQoS;
            }
            return null;
        }
    }
}
