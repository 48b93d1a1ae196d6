/*
 * Carries pie chart series plus optional partial-data fields. The constructor leaves
 * MoreDataAvailable false, the cookie null and the delay zero until a caller sets them.
 */
using System.Collections.Generic;
using ValteMex.Orion.Web.Charting.v2;

namespace ValteMex.Netflow.Web.CoreCharts
{
    public class PieChartDataResults
    {
        public PieChartDataResults(IEnumerable<PieChartDataSeries> dataSeries)
        {
            MoreDataAvailable = false;
            DataSeries = dataSeries;
        }

        public bool MoreDataAvailable { get; set; }
        public string PartialDataCookie { get; set; }
        public int DelayForMoreDataInMs { get; set; }

        public IEnumerable<PieChartDataSeries> DataSeries { get; set; }

        public object ChartOptionsOverride { get; set; }
    }
}
