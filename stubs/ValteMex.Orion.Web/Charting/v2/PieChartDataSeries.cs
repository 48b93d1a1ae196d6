// Stand-in for the platform web framework's ValteMex.Orion.Web.Charting.v2.PieChartDataSeries (the
// maker's platform chart framework, not available): a series of a pie chart. The product only hands
// series on, so the stand-in carries no members.
namespace ValteMex.Orion.Web.Charting.v2
{
    public class PieChartDataSeries
    {
    }
}
