/*
 * Chooses whether a chart is drawn; Chart has value zero and is the default.
 */
namespace ValteMex.Netflow.Web.Utility
{
    public enum ChartStyle
    {
        Chart = 0, NoChart = 1
    }
}
