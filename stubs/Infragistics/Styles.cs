// Stand-in for the chart vendor's Infragistics.UltraChart.Shared.Styles (a renderer, not available):
// the style enums the chart control sets, with only the values it uses.
namespace Infragistics.UltraChart.Shared.Styles
{
    public enum ChartType { PieChart, PieChart3D, StackAreaChart, LineChart }

    public enum SupportedImageType { Jpg, Bitmap, PNG, TIFF }

    public enum LegendLocation { Left }

    public enum TextOrientation { Horizontal }

    public enum AxisItemLabelFormat { Values, DataValue, Custom }

    public enum AxisSeriesLabelFormat { Custom }

    public enum AxisRangeType { Automatic, Custom }

    public enum AxisTickStyle { Smart, DataInterval }

    public enum ChartTypeData { Axis }

    public enum TooltipDisplay { MouseMove }

    public enum NullHandling { InterpolateValue }

    public enum AxisNumber { X_Axis, Y_Axis }

    public enum AxisDataType { Numeric }

    public enum SetLabelAxisType { GroupBySeries }
}

namespace Infragistics.UltraChart.Shared.Styles.Palettes
{
    public enum ColorModels { CustomLinear }
}
