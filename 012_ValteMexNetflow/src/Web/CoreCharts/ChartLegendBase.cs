/*
 * Abstract user control whose subclasses build a chart legend from a descriptor and a top-items
 * DataTable.
 */
using System.Data;
using System.Web.UI;

namespace ValteMex.Netflow.Web.CoreCharts
{
    public abstract class ChartLegendBase : UserControl, IChartLegend
    {
        protected ChartLegendBase(){}
        public abstract void InitializeChartLegend(IChartLegendDescriptor legendDescriptor, DataTable topTable, bool appendPercents, bool appendUtilizations);

    }
}
