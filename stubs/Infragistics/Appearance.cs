// Stand-in for the chart vendor's Infragistics.UltraChart.Resources.Appearance (a renderer, not available):
// the settings a chart is given, kept as they are set.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using Infragistics.UltraChart.Data.Series;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.UltraChart.Shared.Styles.Palettes;
using Infragistics.WebUI.UltraWebChart;

namespace Infragistics.UltraChart.Resources.Appearance
{
    public class AxisItem
    {
        public AxisNumber axisNumber { get; set; }
        public AxisDataType DataType { get; set; }
        public SetLabelAxisType SetLabelAxisType { get; set; }
        public int Extent { get; set; }
        public bool Visible { get; set; } = true;
        public int LineThickness { get; set; }
        public AxisRangeType RangeType { get; set; }
        public double RangeMin { get; set; }
        public double RangeMax { get; set; }
        public AxisTickStyle TickmarkStyle { get; set; }
        public double TickmarkInterval { get; set; }
        public ScrollScaleAppearance ScrollScale { get; } = new ScrollScaleAppearance();
        public GridLinesAppearance MajorGridLines { get; } = new GridLinesAppearance();
        public GridLinesAppearance MinorGridLines { get; } = new GridLinesAppearance();
        public AxisLabelAppearance Labels { get; } = new AxisLabelAppearance();
    }

    public class AxisLabelAppearance : LabelAppearance
    {
        public Color FontColor { get; set; }
        public StringAlignment HorizontalAlign { get; set; }
        public AxisItemLabelFormat ItemFormat { get; set; }
        public string ItemFormatString { get; set; }
        public int OrientationAngle { get; set; }
        public LabelAppearance SeriesLabels { get; } = new LabelAppearance();
        public void SetDirty(bool dirty) { }
    }

    public class LabelAppearance
    {
        public Font Font { get; set; }
        public StringAlignment VerticalAlign { get; set; }
        public AxisSeriesLabelFormat Format { get; set; }
        public string FormatString { get; set; }
        public TextOrientation Orientation { get; set; }
    }

    public class AxisAppearance
    {
        public Color BackColor { get; set; }
        public AxisItem X { get; } = new AxisItem { axisNumber = AxisNumber.X_Axis };
        public AxisItem Y { get; } = new AxisItem { axisNumber = AxisNumber.Y_Axis };
        public AxisItem X2 { get; } = new AxisItem { axisNumber = AxisNumber.X_Axis };
    }

    public class ScrollScaleAppearance { public double Scroll { get; set; } public bool Visible { get; set; } }

    public class GridLinesAppearance { public bool Visible { get; set; } = true; }

    public class MarginsAppearance { public int Left { get; set; } public int Bottom { get; set; } }

    public class BorderAppearance { public int Thickness { get; set; } = 1; }

    public class DeploymentScenarioAppearance
    {
        public ImageFormat ImageType { get; set; } = ImageFormat.Png;
        public ImageDeploymentScenario Scenario { get; set; }
    }

    public class ColorAppearance { public Color[] CustomPalette { get; set; } public ColorModels ModelStyle { get; set; } }

    public class LegendAppearance
    {
        public bool Visible { get; set; }
        public LegendLocation Location { get; set; }
        public int SpanPercentage { get; set; }
        public int BorderThickness { get; set; }
        public MarginsAppearance Margins { get; } = new MarginsAppearance();
        public Color BackgroundColor { get; set; }
        public int AlphaLevel { get; set; }
        public ChartTypeData DataAssociation { get; set; }
    }

    public class TitleAppearance
    {
        public TextOrientation Orientation { get; set; }
        public string Text { get; set; }
        public StringAlignment HorizontalAlign { get; set; }
        public MarginsAppearance Margins { get; } = new MarginsAppearance();
        public Font Font { get; set; }
        public bool Visible { get; set; }
    }

    public class DataAppearance { public bool ZeroAligned { get; set; } public bool SwapRowsAndColumns { get; set; } }

    public class Transform3DAppearance
    {
        public float XRotation { get; set; }
        public float YRotation { get; set; }
        public float ZRotation { get; set; }
        public float Perspective { get; set; }
        public float Scale { get; set; }
    }

    public class PieChartAppearance { public LabelAppearance Labels { get; } = new LabelAppearance(); }

    public class PieChart3DAppearance { public double RadiusFactor { get; set; } public double PieThickness { get; set; } }

    public class TooltipsAppearance { public TooltipDisplay Display { get; set; } }

    public class AreaChartAppearance
    {
        public NullHandling NullHandling { get; set; }
        public bool MidPointAnchors { get; set; }
        public bool TreatDateTimeAsString { get; set; }
    }

    public class CompositeChartAppearance
    {
        public List<ISeries> Series { get; } = new List<ISeries>();
        public List<ChartArea> ChartAreas { get; } = new List<ChartArea>();
        public List<ChartLayerAppearance> ChartLayers { get; } = new List<ChartLayerAppearance>();
    }

    public class ChartArea
    {
        public List<AxisItem> Axes { get; } = new List<AxisItem>();
        public bool Visible { get; set; }
    }

    public class ChartLayerAppearance
    {
        public ChartArea ChartArea { get; set; }
        public ChartType ChartType { get; set; }
        public AxisItem AxisX { get; set; }
        public AxisItem AxisY { get; set; }
        public List<ISeries> Series { get; } = new List<ISeries>();
    }

    public class Override
    {
        public int Column { get; set; }
        public int Row { get; set; }
        public PaintElement PE { get; } = new PaintElement();
    }

    public class PaintElement { public Color Fill { get; set; } }
}
