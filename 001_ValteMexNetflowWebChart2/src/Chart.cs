/*
 * Builds an Infragistics UltraChart from a DataTable on every render and writes its image markup
 * into the page. RenderContents calls Load, which runs InitChart to create and style a new chart
 * for the selected ChartType and then LoadChartData to bind the rows. The chart is briefly added
 * to Controls, rendered into a string, and its img tag is rewritten. A hidden field and a Session
 * entry keep the last image markup across postbacks, so the old picture stays on screen while the
 * new one loads. Save depends on an earlier Load, because the chart object is only created there.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ValteMex.Netflow.Common;
using Infragistics.UltraChart.Core.Layers;
using Infragistics.UltraChart.Data.Series;
using Infragistics.UltraChart.Resources;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.UltraChart.Shared.Styles.Palettes;
using Infragistics.WebUI.UltraWebChart;

namespace ValteMex.Netflow.Web.Chart2
{
    [ToolboxData("<{0}:Chart runat=server></{0}:Chart>")]
    public class Chart : WebControl
    {
        /// <summary>
        /// UniqueVisitors and TransferredData do not set chart.ChartType in InitChart.
        /// TransferredData builds its own composite line layer in InitChartSeries instead.
        /// </summary>
        public enum ChartTypes { PieChart, PieChart3D, StackAreaChart, UniqueVisitors, TransferredData }

        /// <summary>
        /// Chooses the label suffix in BytesRenderer and the Y axis extent in the stack area and
        /// transferred data charts.
        /// </summary>
        public enum DataTypes { Unknown, Bytes, Packets, BytesPerSecond }

        #region Members

        /// <summary>
        /// Replaced with a new instance by each InitChart call and null before the first Load, so
        /// Save and RenderContents both rely on Load having built it.
        /// </summary>
        private UltraChart chart;
        /// <summary>
        /// Plain int pixel size that hides WebControl.Width; InitChart converts it to a Unit for
        /// the inner chart.
        /// </summary>
        private int width = 500;
        private int height = 300;
        private ChartTypes type;
        private bool showLegend;
        private DataTable dataSource;
        private string imagePipePageName;
        /// <summary>
        /// Custom palette shared by all instances. ChartColors hands out this same array, not a
        /// copy, so a caller that changes an element changes every chart's colors and LegendColor.
        /// </summary>
        private static readonly Color[] _chartColors = { Color.FromArgb(255, 108, 182, 36), Color.FromArgb(255, 7, 108, 186), Color.FromArgb(255, 230, 190, 2), Color.FromArgb(255, 252, 122, 10), Color.FromArgb(255, 102, 153, 255), Color.Green, Color.Yellow, Color.Firebrick, Color.Orange, Color.Purple, Color.PowderBlue, Color.Gray, Color.Turquoise, Color.Tomato };
        private DataTypes dataType = DataTypes.Bytes;
        /// <summary>
        /// Read only by InitStackAreaChart, where more than one whole day switches the X labels
        /// from time only to date plus time.
        /// </summary>
        private TimeSpan spanTime;
        /// <summary>
        /// Zero means the stack area chart keeps its automatic Y range.
        /// </summary>
        private double _yrangeMax;
        /// <summary>
        /// Posted-back field holding the img markup of the previous render; it is empty on the
        /// first request.
        /// </summary>
        private HtmlInputHidden previousImage;

        #endregion Members

        #region Protected Methods

        /// <summary>
        /// Creating the hidden field during Init means it exists before ASP.NET loads posted
        /// values, so previousImage.Value holds the last render's markup on a postback.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            previousImage = new HtmlInputHidden();
            previousImage.ID = "PrevImage";
            Controls.Add(previousImage);
        }

        /// <summary>
        /// Renders in a fixed order: build and bind, render to a string, choose which markup to
        /// emit, save the current markup, then detach the chart.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter output)
        {
            Load();

            Controls.Add(chart);

            // The wrapper uses chart.Height, not Height, so it grows with the extra 20 pixels the
            // stack area chart adds for multi-day spans.
            output.WriteLine(string.Format("<div style='height:{0}'>", chart.Height.ToString()));
            TextWriter tw = new StringWriter();
            HtmlTextWriter htw = new HtmlTextWriter(tw);
            // Rendering into a StringWriter lets the markup be edited before it reaches the page.
            chart.RenderControl(htw);
            string tempId = ClientID + "_tmpChart";
            // Every "<img" in the markup gets the same fixed id, so the visible image can later be
            // found by that id.
            string currentImage = tw.ToString().Replace("<img", string.Format("<img id='{0}'", tempId));
            string storedImage = Context.Session[tempId] as string;
            // Shows the new image directly when there was no posted value or the session lost the
            // markup, as on the first request or after the session expires.
            if (string.IsNullOrEmpty(previousImage.Value) || storedImage == null)
            {
                // first load - only current image
                output.Write(currentImage);
            }
            else
            {
                // Shows the stored old image first. A hidden copy of the new image then loads and,
                // in its onload handler, copies its src into the visible image so the view
                // switches only once the new picture has arrived.
                output.Write(storedImage);
                string fakeImageLoader = tw.ToString().
                    Replace("<img",
                    string.Format("<img style='display:none' onload=\"document.getElementById('{0}').src=this.src\" ", tempId));
                output.Write(fakeImageLoader);
            }
            // Both copies are updated so the next postback has the markup it needs for the swap.
            previousImage.Value = currentImage;
            Context.Session[tempId] = currentImage;

            // Removing the chart keeps base.RenderContents, which renders child controls, from
            // writing the chart a second time after the div.
            Controls.Remove(chart);

            output.WriteLine("</div>");
            base.RenderContents(output);
        }

        #endregion Protected Methods

        #region Public Properties

        public static Color[] ChartColors
        {
            get { return _chartColors; }
        }

        public ChartTypes ChartType { get { return type; } set { type = value; } }

        public bool ShowLegend { get { return showLegend; } set { showLegend = value; } }

        public DataTable DataSource { get { return dataSource; } set { dataSource = value; } }

        public int Width { get { return width; } set { width = value; } }

        public int Height { get { return height; } set { height = value; } }

        public TimeSpan SpanTime { get { return spanTime; } set { spanTime = value; } }

        public string ImagePipePageName { get { return imagePipePageName; } set { imagePipePageName = value; } }

        public DataTypes DataType { get { return dataType; } set { dataType = value; } }

        public double YRangeMax { get { return _yrangeMax; } set { _yrangeMax = value; } }

        #endregion

        #region Public Methods

        /// <summary>
        /// Writes the chart built by the last Load as PNG; it throws if Load has not run, because
        /// chart is still null.
        /// </summary>
        public void Save(Stream stream)
        {
            chart.SaveTo(stream, ImageFormat.Png);
        }

        /// <summary>
        /// Discards any earlier chart and builds a new one from the current properties and
        /// DataSource. Set those properties before calling this.
        /// </summary>
        public void Load()
        {
            InitChart();
            LoadChartData();
        }

        /// <summary>
        /// Wraps the index around the palette: with 14 colors, index 15 gives color 1. A negative
        /// index gives a negative remainder and fails on the array access. The initial Gray is
        /// always overwritten.
        /// </summary>
        public static Color LegendColor(int index)
        {
            Color result = Color.Gray;
            result = ChartColors[index % ChartColors.Length];
            return result;
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// The tick-based ID gives each render a distinct chart ID. The image is held in Session
        /// and served through ImagePipePageName. Any enum value not in the switch throws.
        /// </summary>
        private void InitChart()
        {
            chart = new UltraChart();
            chart.ID = String.Format("NTACHART_{0}_", DateTime.Now.Ticks);
            chart.DeploymentScenario.ImageType = ImageFormat.Png;
            chart.DeploymentScenario.Scenario = ImageDeploymentScenario.Session;
            chart.ImagePipePageName = ImagePipePageName;
            chart.Width = new Unit(Width);
            chart.Height = new Unit(Height);
            chart.BackColor = Color.White;
            chart.Border.Thickness = 0;
            chart.JavaScriptEnabled = false;
            // InitChartCommon and InitTransferredData later replace this palette with their own
            // colors.
            chart.ColorModel.CustomPalette = _chartColors;
            chart.ColorModel.ModelStyle = ColorModels.CustomLinear;
            // InitTransferredData later forces the legend on whatever ShowLegend says.
            chart.Legend.Visible = ShowLegend;
            switch (ChartType)
            {
                case ChartTypes.PieChart:
                    chart.ChartType = Infragistics.UltraChart.Shared.Styles.ChartType.PieChart;
                    InitPieChart();
                    break;
                case ChartTypes.PieChart3D:
                    chart.ChartType = Infragistics.UltraChart.Shared.Styles.ChartType.PieChart3D;
                    InitPieChart3D();
                    break;
                case ChartTypes.StackAreaChart:
                    chart.ChartType = Infragistics.UltraChart.Shared.Styles.ChartType.StackAreaChart;
                    InitStackAreaChart();
                    break;
                case ChartTypes.UniqueVisitors:
                    InitUniqueVisitors();
                    break;
                case ChartTypes.TransferredData:
                    InitTransferredData();
                    break;
                default:
                    throw new ArgumentException("Unsupported Chart Type.");
            }
        }

        /// <summary>
        /// Uses the shared axis setup and widens the X axis to 110 when the returned renderer
        /// reports long labels.
        /// </summary>
        private void InitUniqueVisitors()
        {
            {
                var customRenderer = InitChartCommon();
                //customRenderer.LongLabels - false will use DateTime.ToShortTimeString (for same days)
                //customRenderer.LongLabels - true will use DateTime.ToString (for different days)
                if (customRenderer.LongLabels)
                    chart.Axis.X.Extent = 110;
            }
        }

        /// <summary>
        /// Sets a single-color palette, a left title, X series labels drawn by a DateTimeRenderer
        /// and integer Y labels, then tunes Y ticks from the data. It returns the renderer
        /// registered under SW_DATETIME.
        /// </summary>
        private DateTimeRenderer InitChartCommon()
        {
            chart.Border.Thickness = 0;

            chart.TitleLeft.Orientation = TextOrientation.Horizontal;
            chart.TitleLeft.Text = "Unique IP Addresses";
            chart.TitleLeft.HorizontalAlign = StringAlignment.Center;
            chart.TitleLeft.Margins.Bottom = 67;
            chart.TitleLeft.Font = new Font("Verdana", 8);
            chart.TitleLeft.Visible = true;

            chart.BackColor = Color.White;
            chart.ColorModel.ModelStyle = ColorModels.CustomLinear;

            chart.ColorModel.CustomPalette = new Color[] { Color.MediumSpringGreen };

            chart.Axis.X.Extent = 67;
            chart.Axis.X.Labels.Font = new Font("Verdana", (float)7.86, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            chart.Axis.X.Labels.HorizontalAlign = StringAlignment.Near;
            chart.Axis.X.Labels.ItemFormat = AxisItemLabelFormat.Values;
            chart.Axis.X.Labels.Orientation = TextOrientation.Horizontal;
            chart.Axis.X.Labels.SeriesLabels.Font = new Font("Verdana", (float)6.59, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            chart.Axis.X.Labels.SeriesLabels.VerticalAlign = StringAlignment.Near;
            chart.Axis.X.Labels.SeriesLabels.Format = AxisSeriesLabelFormat.Custom;
            if (chart.LabelHash == null)
            {
                chart.LabelHash = new Hashtable();
            }
            // The key must match the "<SW_DATETIME>" token below; the chart looks the renderer up
            // by that name.
            chart.LabelHash["SW_DATETIME"] = new DateTimeRenderer();
            chart.Axis.X.Labels.SeriesLabels.FormatString = "<SW_DATETIME>";
            chart.Axis.X.Labels.SeriesLabels.Orientation = TextOrientation.Horizontal;
            chart.Axis.X.RangeType = AxisRangeType.Automatic;
            chart.Axis.X.TickmarkStyle = AxisTickStyle.Smart;
            chart.Axis.X.Visible = true;

            chart.Axis.Y.Extent = 15;
            chart.Axis.Y.Labels.Font = new Font("Verdana", (float)6.59);
            chart.Axis.Y.Labels.FontColor = Color.DimGray;
            chart.Axis.Y.Labels.HorizontalAlign = StringAlignment.Far;
            chart.Axis.Y.Visible = true;
            chart.Axis.Y.Labels.ItemFormat = AxisItemLabelFormat.DataValue;
            chart.Axis.Y.Labels.ItemFormatString = "<DATA_VALUE:###>";
            chart.Axis.Y.Labels.SetDirty(true);

            chart.Data.ZeroAligned = true;
            GradientEffect effect = new GradientEffect();
            chart.Effects.Effects.Add(effect);

            chart.EmptyChartText = string.Empty;

            // If max of values is lesser 10 and types are AxisTickStyle.DataInterval - labels are shown as 0,0,1,1,2,2,3,3
            AdjustYAxis(DataSource);
            return (DateTimeRenderer)chart.LabelHash["SW_DATETIME"];
        }

        /// <summary>
        /// Sets a fixed 3D viewing angle and pie size, then applies the same legend and label setup
        /// as the flat pie.
        /// </summary>
        private void InitPieChart3D()
        {
            chart.Transform3D.XRotation = 7;
            chart.Transform3D.YRotation = 3;
            chart.Transform3D.ZRotation = -39;
            chart.Transform3D.Perspective = 10;
            chart.Transform3D.Scale = 90;

            chart.PieChart3D.RadiusFactor = 130 - 1;
            chart.PieChart3D.PieThickness = 10 - 1;

            InitPieChart();
        }

        /// <summary>
        /// With a legend the slice names are already listed, so slices show their value with a
        /// percent sign. Without one, slices show their item labels.
        /// </summary>
        private void InitPieChart()
        {
            if (ShowLegend)// hide labels
            {
                chart.Legend.Location = LegendLocation.Left;
                chart.Legend.SpanPercentage = 22;
                chart.Legend.BorderThickness = 0;
                chart.Legend.Margins.Left = 15;
                chart.Legend.BackgroundColor = Color.White;

                chart.PieChart.Labels.FormatString = "<DATA_VALUE:0.##>%";
            }
            else
            {
                chart.PieChart.Labels.FormatString = "<ITEM_LABEL>";
            }
        }

        /// <summary>
        /// Builds a short date and time pattern for item labels. For en-US, "M/d/yyyy" becomes
        /// "M/d/yy", then " h:mm tt" is added, then ":mm" is dropped, giving "&lt;ITEM_LABEL:M/d/yy
        /// h tt&gt;".
        /// </summary>
        public static string FormatXAxeLabel()
        {
            string result = DateTimeFormatInfo.CurrentInfo.ShortDatePattern;
            result = FormatYear(result) + " ";
            result += DateTimeFormatInfo.CurrentInfo.ShortTimePattern;
            result = FormatMinutes(result);
            return "<ITEM_LABEL:" + result + ">";
        }

        /// <summary>
        /// Drops the first ":mm" only when the pattern contains a "t" anywhere, which matches
        /// 12-hour patterns with an AM/PM designator. "HH:mm" is returned unchanged, and null
        /// becomes an empty string.
        /// </summary>
        public static string FormatMinutes(string pDateTimeFormat)
        {
            if (pDateTimeFormat == null)
            {
                return string.Empty;
            }
            int i = pDateTimeFormat.IndexOf(":mm");
            if ((i > -1) && (pDateTimeFormat.IndexOf("t") > -1))
            {
                pDateTimeFormat = pDateTimeFormat.Remove(i, 3);
            }
            return pDateTimeFormat;
        }

        /// <summary>
        /// Shortens the year to two digits: "yyyy" loses its first two y's and "yyy" loses one.
        /// Other patterns are returned unchanged, and null becomes an empty string.
        /// </summary>
        public static string FormatYear(string pDateTimeFormat)
        {
            if (pDateTimeFormat == null)
            {
                return string.Empty;
            }
            int i = pDateTimeFormat.IndexOf("yyyy");
            if (i > -1)
            {
                return pDateTimeFormat.Remove(i, 2);
            }
            else
            {
                i = pDateTimeFormat.IndexOf("yyy");
                if (i > -1)
                {
                    return pDateTimeFormat.Remove(i, 1);
                }
                return pDateTimeFormat;
            }
        }

        /// <summary>
        /// Styles the stacked area chart with byte-formatted Y labels, span-dependent X label
        /// formats, interpolated gaps and a left legend.
        /// </summary>
        private void InitStackAreaChart()
        {
            var gradientEffect = new GradientEffect();
            chart.Effects.Effects.Add(gradientEffect);

            chart.Axis.X.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            chart.Axis.Y.Labels.Font = new System.Drawing.Font("Verdana", 7F);

            if (chart.LabelHash == null)
            {
                chart.LabelHash = new Hashtable();
            }
            // The suffix is fixed from DataType at this point, so DataType must be set before
            // Load.
            chart.LabelHash["BYTES_L"] = new BytesRenderer(DataType);
            chart.Axis.Y.Labels.ItemFormat = AxisItemLabelFormat.Custom;
            chart.Axis.Y.Labels.ItemFormatString = "<BYTES_L>";
            chart.Axis.Y.Labels.SetDirty(true);

            // API: width of X axis - resp. width of combination label "dd.mm.yyyy + <enter> + 12:00".
            if (SpanTime.Days > 1) // view should by last 7 days - draw hourly
            {
                chart.Axis.X.Extent = 85;
                chart.Axis.X.Labels.ItemFormatString = FormatXAxeLabel();
                chart.Axis.X.Labels.HorizontalAlign = StringAlignment.Center;
                chart.Axis.X.Labels.VerticalAlign = StringAlignment.Far;
                chart.Axis.X.Labels.OrientationAngle = 59;
                // Adds 20 pixels to fit the date and time labels, which are drawn at a 59-degree
                // angle.
                chart.Height = new Unit(Height + 20);
            }
            else
            {
                // on end or start any day (eg. 15.1 00:00) - in chart there is displayed "15.1 \n00:00" to delimit that chart shows two days
                chart.Axis.X.Extent = 30;
                // Strips the first "tt" from the time pattern. For en-US, "h:mm tt" becomes "h:mm
                // " with its trailing space kept.
                string txt = DateTimeFormatInfo.CurrentInfo.ShortTimePattern;
                int ampm = txt.IndexOf("tt");
                if (ampm > -1)
                {
                    txt = txt.Remove(ampm, 2);
                }
                chart.Axis.X.Labels.ItemFormatString = "<ITEM_LABEL:" + txt + ">";
            }

            // Swaps the DataTable's rows and columns, so the chart draws rows and columns the
            // other way round from how the table stores them.
            chart.Data.SwapRowsAndColumns = true;
            chart.Axis.BackColor = Color.White;
            chart.Axis.X.LineThickness = 1;
            chart.Axis.X.RangeType = AxisRangeType.Automatic;
            chart.Axis.X.Visible = true;
            chart.Axis.X.TickmarkStyle = AxisTickStyle.Smart;
            chart.Axis.X.ScrollScale.Scroll = 1;
            chart.Axis.X.MajorGridLines.Visible = false;
            chart.Axis.X.MinorGridLines.Visible = false;
            chart.Axis.X.Labels.Orientation = TextOrientation.Horizontal;

            chart.Axis.X2.Visible = false;

            // Bytes per second labels carry the longer "Bps" suffix, so the Y axis gets more room.
            if (DataType == DataTypes.BytesPerSecond)
            {
                chart.Axis.Y.Extent = 40;
            }
            else
            {
                chart.Axis.Y.Extent = 32;
            }
            chart.Axis.Y.LineThickness = 1;
            chart.Axis.Y.TickmarkStyle = AxisTickStyle.Smart;
            chart.Axis.Y.Visible = true;
            chart.Axis.Y.Labels.FontColor = Color.DimGray;
            chart.Axis.Y.Labels.HorizontalAlign = StringAlignment.Far;
            chart.Axis.Y.Labels.VerticalAlign = StringAlignment.Center;
            chart.Axis.Y.MajorGridLines.Visible = false;
            chart.Axis.Y.MinorGridLines.Visible = false;

            // A non-zero value fixes only the top of the Y range; the minimum is left to the
            // chart.
            if (YRangeMax != 0)
            {
                chart.Axis.Y.RangeType = AxisRangeType.Custom;
                chart.Axis.Y.RangeMax = YRangeMax;
            }

            chart.Tooltips.Display = TooltipDisplay.MouseMove;

            chart.Legend.Location = LegendLocation.Left;
            chart.Legend.SpanPercentage = 22;
            chart.Legend.BorderThickness = 0;
            chart.Legend.BackgroundColor = Color.White;

            //Area Chart Type
            chart.AreaChart.NullHandling = NullHandling.InterpolateValue;
            chart.AreaChart.MidPointAnchors = false;
            //must be on to handle time or non-aggregated data.
            chart.AreaChart.TreatDateTimeAsString = true;
        }

        /// <summary>
        /// A null or empty table hides the chart; RenderContents still writes the wrapper div and
        /// the image markup logic around it.
        /// </summary>
        private void LoadChartData()
        {
            if (DataSource == null || DataSource.Rows.Count == 0)
            {
                chart.Visible = false;
            }
            else
            {
                // Adds a gray Override with Column -2 and Row equal to the row count, which is one
                // past the last zero-based row index.
                Override totals = new Override();
                totals.Column = -2;
                totals.Row = DataSource.Rows.Count;
                totals.PE.Fill = Color.Gray;
                chart.Override.Add(totals);

                // For TransferredData this binds the same table again after InitChartSeries has
                // already bound it.
                chart.DataSource = DataSource;
                chart.DataBind();
            }
        }


        /// <summary>
        /// Builds a two-line composite chart of received and transmitted values with a three-color
        /// palette, a legend that is always shown, date series labels and byte-formatted Y labels.
        /// </summary>
        private void InitTransferredData()
        {
            chart.Height = (Unit)Height;
            chart.Width = (Unit)Width;
            chart.Border.Thickness = 0;

            chart.BackColor = Color.White;
            chart.ColorModel.ModelStyle = ColorModels.CustomLinear;
            chart.ColorModel.CustomPalette = new Color[] { Color.FromArgb(255, 230, 190, 2), Color.FromArgb(255, 108, 182, 36), Color.FromArgb(255, 7, 108, 186) };

            //Legend Settings.
            chart.Legend.Location = LegendLocation.Left;
            chart.Legend.BackgroundColor = Color.White;
            chart.Legend.BorderThickness = 0;
            chart.Legend.AlphaLevel = 100;
            chart.Legend.DataAssociation = ChartTypeData.Axis;
            chart.Legend.Visible = true;
            chart.Legend.SpanPercentage = 18;

            chart.Data.ZeroAligned = true;

            chart.Axis.X.Extent = 67;
            chart.Axis.X.Labels.Font = new Font("Verdana", (float)7.86, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            chart.Axis.X.Labels.HorizontalAlign = StringAlignment.Near;
            chart.Axis.X.Labels.ItemFormat = AxisItemLabelFormat.Values;
            chart.Axis.X.Labels.Orientation = TextOrientation.Horizontal;
            chart.Axis.X.Labels.SeriesLabels.Font = new Font("Verdana", (float)6.59, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            chart.Axis.X.Labels.SeriesLabels.VerticalAlign = StringAlignment.Near;
            chart.Axis.X.Labels.SeriesLabels.Format = AxisSeriesLabelFormat.Custom;
            if (chart.LabelHash == null)
            {
                chart.LabelHash = new Hashtable();
            }
            chart.LabelHash["SW_DATETIME"] = new DateTimeRenderer();
            chart.Axis.X.Labels.SeriesLabels.FormatString = "<SW_DATETIME>";
            chart.Axis.X.Labels.SeriesLabels.Orientation = TextOrientation.Horizontal;
            chart.Axis.X.RangeType = AxisRangeType.Automatic;
            chart.Axis.X.ScrollScale.Scroll = 1;
            chart.Axis.X.TickmarkInterval = 1;
            chart.Axis.X.TickmarkStyle = AxisTickStyle.Smart;
            chart.Axis.X.Visible = true;

            // Byte labels need less width than the other data types, so the Y axis gets 50 pixels
            // instead of 80.
            chart.Axis.Y.Extent = DataType == DataTypes.Bytes ? 50 : 80;
            chart.Axis.Y.Labels.Font = new Font("Verdana", (float)6.59);
            chart.Axis.Y.Labels.FontColor = Color.DimGray;
            chart.Axis.Y.Labels.HorizontalAlign = StringAlignment.Far;
            chart.Axis.Y.Visible = true;
            // Uses the dataType field, which is the field behind DataType.
            chart.LabelHash["CONVERTED_BYTES"] = new BytesRenderer(dataType);
            chart.Axis.Y.Labels.ItemFormat = AxisItemLabelFormat.Custom;
            chart.Axis.Y.Labels.ItemFormatString = "<CONVERTED_BYTES>";
            chart.Axis.Y.Labels.SetDirty(true);

            GradientEffect barChartEffect = new GradientEffect();
            chart.Effects.Effects.Add(barChartEffect);

            chart.EmptyChartText = string.Empty;

            // Reads the renderer registered just above; LongLabels is set only inside its
            // ToString, which runs when labels are drawn.
            var cr = (DateTimeRenderer)chart.LabelHash["SW_DATETIME"];
            //cr.LongLabels - false will use DateTime.ToShortTimeString (for same days)
            //cr.LongLabels - true will use DateTime.ToString (for different days)
            if (cr.LongLabels)
                chart.Axis.X.Extent = 110;

            // Adds the series and binds the data; the table must have Received, Transmitted and
            // Labels columns.
            InitChartSeries();
        }

        /// <summary>
        /// Formats DateTime series labels against the current local time. A label from today shows
        /// only the short time; any other day shows the full date and time and sets LongLabels.
        /// SERIES_LABEL must hold a DateTime, or the cast throws.
        /// </summary>
        private class DateTimeRenderer : IRenderLabel
        {
            private bool _longLabels;
            public bool LongLabels { get { return _longLabels; } }

            public string ToString(Hashtable Context)
            {
                DateTime series_label = (DateTime)Context["SERIES_LABEL"];
                DateTime now = DateTime.Now;
                // Day of year alone matches the same date in other years, so the year is checked
                // as well before using the short form.
                if (now.DayOfYear == series_label.DayOfYear)
                {
                    if (DateTime.Now.Year == series_label.Year)
                        return series_label.ToShortTimeString();
                }

                // Once set, the flag stays true for the life of this renderer instance.
                _longLabels = true;
                return series_label.ToString();
            }
        }

        /// <summary>
        /// Formats Y values as a number passed through Utils.DataMacro with base 1000, plus a
        /// suffix chosen from the DataTypes value.
        /// </summary>
        private class BytesRenderer : IRenderLabel
        {
            public BytesRenderer(DataTypes dataType)
            {
                _suffix = GetSuffix(dataType);
            }

            protected string GetSuffix(DataTypes dataType)
            {
                switch (dataType)
                {
                    case DataTypes.Bytes: return "B";
                    case DataTypes.Packets: return " packets";
                    case DataTypes.BytesPerSecond: return "Bps";
                    default: return string.Empty;
                }
            }

            /// <summary>
            /// The field initializer runs before the constructor body, so the suffix set in the
            /// constructor is the one used.
            /// </summary>
            private string _suffix = string.Empty;

            public string ToString(Hashtable context)
            {
                // Convert.ToInt64 rounds a fractional axis value to the nearest whole number
                // before formatting.
                return Utils.DataMacro(Convert.ToInt64(context["DATA_VALUE"]), 1000) + _suffix;
            }
        }

        /// <summary>
        /// Builds one chart area with X and Y axes and a line layer, and adds the same two series
        /// instances to the layer, the composite chart and chart.Series. It then binds the data if
        /// there are rows.
        /// </summary>
        private void InitChartSeries()
        {
            AxisItem xAxis = new AxisItem();
            xAxis.axisNumber = AxisNumber.X_Axis;
            xAxis.TickmarkStyle = AxisTickStyle.Smart;
            xAxis.Labels.ItemFormat = AxisItemLabelFormat.Values;
            xAxis.Labels.Orientation = TextOrientation.Horizontal;
            xAxis.MinorGridLines.Visible = false;
            xAxis.ScrollScale.Visible = true;

            AxisItem yAxis = new AxisItem();
            yAxis.axisNumber = AxisNumber.Y_Axis;
            yAxis.DataType = AxisDataType.Numeric;
            yAxis.RangeMin = 0;
            // A custom range with RangeMin 0 keeps the Y axis starting at zero for the transfer
            // lines.
            yAxis.RangeType = AxisRangeType.Custom;
            yAxis.TickmarkStyle = AxisTickStyle.Smart;
            yAxis.MinorGridLines.Visible = false;

            ChartArea chartArea1 = new ChartArea();
            chartArea1.Axes.Add(xAxis);
            chartArea1.Axes.Add(yAxis);
            chartArea1.Visible = true;

            ChartLayerAppearance chartLayer = new ChartLayerAppearance();
            chartLayer.ChartArea = chartArea1;
            chartLayer.ChartType = Infragistics.UltraChart.Shared.Styles.ChartType.LineChart;
            chartLayer.AxisX = xAxis;
            chartLayer.AxisY = yAxis;
            // Groups the X labels by series, so they come from each series' Labels column.
            chartLayer.AxisX.SetLabelAxisType = SetLabelAxisType.GroupBySeries;
            chartLayer.AxisY.TickmarkStyle = AxisTickStyle.Smart;

            NumericSeries received = new NumericSeries();
            received.Data.ValueColumn = "Received";
            received.Data.LabelColumn = "Labels";
            NumericSeries transmitted = new NumericSeries();
            transmitted.Data.ValueColumn = "Transmitted";
            transmitted.Data.LabelColumn = "Labels";

            chartLayer.Series.AddRange(new ISeries[] { received, transmitted });
            chart.CompositeChart.Series.AddRange(new ISeries[] { received, transmitted });
            chart.CompositeChart.ChartAreas.Add(chartArea1);
            chart.CompositeChart.ChartLayers.Add(chartLayer);
            chart.Series.AddRange(new ISeries[] { received, transmitted });

            if (DataSource != null && DataSource.Rows.Count > 0)
            {
                // The tick adjustment runs before binding and only on a non-empty table, which
                // AdjustTransferredDataYAxis needs for its first row.
                AdjustTransferredDataYAxis(DataSource);
                chart.DataSource = DataSource;
                chart.DataBind();
            }
        }

        // If max of values is lesser 10 and types are AxisTickStyle.DataInterval - labels are shown as 0,0,1,1,2,2,3,3
        private void AdjustYAxis(DataTable data)
        {
            int max = 0;
            if (data == null) return;

            foreach (DataRow dr in data.Rows)
            {
                if ((int)dr.ItemArray[1] > max) max = (int)dr.ItemArray[1];
            }
            if (max < 10)
            {
                chart.Axis.Y.TickmarkStyle = AxisTickStyle.DataInterval;
                chart.Axis.Y.TickmarkInterval = 1;
            }
        }


        // If max of values is lesser 10 and types are AxisTickStyle.DataInterval - labels are shown as 0,0,1,1,2,2,3,3
        private void AdjustTransferredDataYAxis(DataTable data)
        {
            long currentValue = (long)data.Rows[0].ItemArray[1];
            long max = currentValue;
            foreach (DataRow dr in data.Rows)
            {
                for (int i = 1; i < 3; i++)
                {
                    currentValue = (long)dr.ItemArray[i];
                    if (currentValue > max)
                        max = currentValue;
                }
            }
            if (max < 10)
            {
                chart.Axis.Y.TickmarkStyle = AxisTickStyle.DataInterval;
                chart.Axis.Y.TickmarkInterval = 1;
            }
        }

        #endregion
    }
}
