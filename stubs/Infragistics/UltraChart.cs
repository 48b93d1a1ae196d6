// Stand-in for the chart vendor's Infragistics.WebUI.UltraWebChart.UltraChart (a renderer, not available). It keeps
// the settings and data it is given; rendering draws a plain image of the chart's size (background and the axis
// labels that the LabelHash renderers make), stores it in the session under a key holding the chart's ID, with a
// random key beside it ("_SECU_KEY"), and writes the <img> tag that asks the image pipe page for it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.UltraChart.Core.Layers;
using Infragistics.UltraChart.Data.Series;
using Infragistics.UltraChart.Resources;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Shared.Styles;

namespace Infragistics.WebUI.UltraWebChart
{
    public enum ImageDeploymentScenario { Session }

    public class UltraChart : WebControl
    {
        public BorderAppearance Border { get; } = new BorderAppearance();
        public DeploymentScenarioAppearance DeploymentScenario { get; } = new DeploymentScenarioAppearance();
        public string ImagePipePageName { get; set; }
        public bool JavaScriptEnabled { get; set; }
        public ColorAppearance ColorModel { get; } = new ColorAppearance();
        public LegendAppearance Legend { get; } = new LegendAppearance();
        public ChartType ChartType { get; set; }
        public TitleAppearance TitleLeft { get; } = new TitleAppearance();
        public Hashtable LabelHash { get; set; }
        public AxisAppearance Axis { get; } = new AxisAppearance();
        public DataAppearance Data { get; } = new DataAppearance();
        public EffectsAppearance Effects { get; } = new EffectsAppearance();
        public string EmptyChartText { get; set; }
        public Transform3DAppearance Transform3D { get; } = new Transform3DAppearance();
        public PieChart3DAppearance PieChart3D { get; } = new PieChart3DAppearance();
        public PieChartAppearance PieChart { get; } = new PieChartAppearance();
        public TooltipsAppearance Tooltips { get; } = new TooltipsAppearance();
        public AreaChartAppearance AreaChart { get; } = new AreaChartAppearance();
        public List<Override> Override { get; } = new List<Override>();
        public object DataSource { get; set; }
        public CompositeChartAppearance CompositeChart { get; } = new CompositeChartAppearance();
        public List<ISeries> Series { get; } = new List<ISeries>();

        public void SaveTo(Stream stream, ImageFormat format)
        {
            using (Bitmap image = DrawImage())
                image.Save(stream, format);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Session deployment: the image pipe reads Session[ChartID] and checks KxRx against Session[ChartID + "_SECU_KEY"].
            string chartId = "_" + ID + "_";
            string key = Guid.NewGuid().ToString("N");
            Context.Session[chartId] = DrawImage();
            Context.Session[chartId + "_SECU_KEY"] = key;
            writer.Write("<img src=\"{0}?ChartID={1}&amp;KxRx={2}\" width=\"{3}\" height=\"{4}\" border=\"0\" />",
                ImagePipePageName, chartId, key, (int)Width.Value, (int)Height.Value);
        }

        private Bitmap DrawImage()
        {
            int width = (int)Width.Value, height = (int)Height.Value;
            Bitmap image = new Bitmap(width, height);
            using (Graphics graphics = Graphics.FromImage(image))
            using (Font font = new Font(FontFamily.GenericSansSerif, 7))
            {
                graphics.Clear(BackColor.IsEmpty ? Color.White : BackColor);
                DataTable table = DataSource as DataTable;
                if (table == null || table.Rows.Count == 0)
                    return image;
                // Series labels along the X axis, one a row, from the row's first column.
                for (int row = 0; row < table.Rows.Count; row++)
                {
                    string label = MakeLabel(Axis.X.Labels.SeriesLabels.FormatString, "SERIES_LABEL", table.Rows[row][0]);
                    if (label != null)
                        graphics.DrawString(label, font, Brushes.DimGray, width * row / table.Rows.Count, height - 12);
                }
                // Five value labels up the Y axis, from 0 to the custom range or the largest value.
                if (Axis.Y.Labels.ItemFormat == AxisItemLabelFormat.Custom)
                {
                    double max = Axis.Y.RangeType == AxisRangeType.Custom ? Axis.Y.RangeMax : table.Rows.Cast<DataRow>()
                        .SelectMany(r => r.ItemArray).Where(v => v is IConvertible && !(v is string || v is DateTime))
                        .Select(Convert.ToDouble).DefaultIfEmpty(0).Max();
                    for (int tick = 0; tick <= 4; tick++)
                    {
                        string label = MakeLabel(Axis.Y.Labels.ItemFormatString, "DATA_VALUE", max * tick / 4);
                        if (label != null)
                            graphics.DrawString(label, font, Brushes.DimGray, 0, (height - 24) * (4 - tick) / 4);
                    }
                }
            }
            return image;
        }

        /// <summary>Replaces the "&lt;KEY&gt;" of a format with what LabelHash[KEY] makes of the context; null when none does.</summary>
        private string MakeLabel(string format, string contextKey, object value)
        {
            Match match = Regex.Match(format ?? string.Empty, "<(\\w+)>");
            IRenderLabel renderer = match.Success && LabelHash != null ? LabelHash[match.Groups[1].Value] as IRenderLabel : null;
            if (renderer == null)
                return null;
            return format.Replace(match.Value, renderer.ToString(new Hashtable { { contextKey, value } }));
        }
    }
}
