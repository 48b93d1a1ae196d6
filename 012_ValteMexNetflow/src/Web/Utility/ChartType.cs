/*
 * Chart kinds; Pie2D is zero, so Pie3D gets 1 and Area gets 2.
 */
namespace ValteMex.Netflow.Web.Utility
{
    public enum ChartType
    {
        Pie2D = 0, Pie3D, Area
    }
}
