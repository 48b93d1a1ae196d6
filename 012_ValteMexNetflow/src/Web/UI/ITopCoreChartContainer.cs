/*
 * Declares a chart container that exposes its owning resource and the controls for the chart and
 * for messages.
 */
using System.Web.UI;

namespace ValteMex.Netflow.Web.UI
{
    public interface ITopCoreChartContainer
    {
        TopResourceCoreChartBase OwnerResource { get; set; }
        Control ChartContainer { get; }
        Control MessageContainer { get; }
    }
}
