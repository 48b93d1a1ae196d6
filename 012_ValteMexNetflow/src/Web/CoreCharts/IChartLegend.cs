/*
 * Declares one call that fills a legend from a descriptor and a top-items table, optionally
 * appending percents and utilizations.
 */
using System.Data;
using System.Web.UI;
using ValteMex.Netflow.Reporting.Common.Enums;

namespace ValteMex.Netflow.Web.CoreCharts
{
    public interface IChartLegend
    {
        void InitializeChartLegend(IChartLegendDescriptor legendDescriptor, DataTable topTable, bool appendPercents, bool appendUtilizations);
    }
}
