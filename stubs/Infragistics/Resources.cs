// Stand-in for the chart vendor's Infragistics.UltraChart.Resources (a renderer, not available): the label
// renderer that a chart's LabelHash maps a "<KEY>" of a format string to.
using System.Collections;

namespace Infragistics.UltraChart.Resources
{
    public interface IRenderLabel
    {
        string ToString(Hashtable context);
    }
}
