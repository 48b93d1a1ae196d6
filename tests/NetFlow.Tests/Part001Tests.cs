/*
 * Tests the NetFlow chart control, its secure image pipe and two helpers in-process, with no web
 * server. Each request is a fake HttpContext built on a SimpleWorkerRequest subclass and joined to
 * one static session that every request shares. Rendered draws a chart inside a static-id naming
 * container and reads its inner UltraChart back by reflection. The session is what links a
 * rendered chart to the image pipe: the chart leaves its bitmap and key there, and a later request
 * on the same session fetches them. So the pipe test must render its chart first.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Hosting;
using System.Web.SessionState;
using System.Web.UI;
using Infragistics.UltraChart.Resources;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.WebUI.UltraWebChart;
using ValteMex.Netflow.Web.Chart2;
using Xunit;

namespace NetFlow.Tests
{
    public class Part001Tests : IDisposable
    {
        // The request ends with the test: no later test runs inside it.
        public void Dispose() { HttpContext.Current = null; }

        // As the page runs it: Init adds the "PrevImage" field before the chart renders.
        private class PageChart : Chart
        {
            /// <summary>
            /// OnInit runs here, before the tests' object initialisers set ID, ChartType, sizes and
            /// DataSource, so nothing Init does can depend on those values.
            /// </summary>
            public PageChart() { OnInit(EventArgs.Empty); }
        }

        // The page's naming container, with ids as given (there is no web configuration in-process).
        private class Container : Control, INamingContainer
        {
        }

        // A request of the web site that keeps the response body.
        private class PageRequest : SimpleWorkerRequest
        {
            /// <summary>
            /// Collects every byte ASP.NET sends through SendResponseFromMemory, so the pipe test
            /// can decode the response as an image.
            /// </summary>
            public readonly MemoryStream Body = new MemoryStream();
            /// <summary>
            /// The request looks like one for ImagePipe.aspx at the site root "/", mapped to the
            /// temp folder. The query carries ChartID and KxRx, and the base class's own text
            /// output goes nowhere.
            /// </summary>
            public PageRequest(string query) : base("/", Path.GetTempPath(), "ImagePipe.aspx", query, TextWriter.Null) { }
            public override void SendResponseFromMemory(byte[] data, int length) { Body.Write(data, 0, length); }
        }

        /// <summary>
        /// Static, so every request of every test in this class sees the same state: id "s1", a
        /// 20-minute timeout, cookies, in-process and writable. A chart rendered in one request
        /// leaves its image here for the pipe's later request.
        /// </summary>
        private static readonly IHttpSessionState Session = new HttpSessionStateContainer("s1", new SessionStateItemCollection(),
            new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false);

        /// <summary>
        /// Sets the ambient HttpContext.Current first, so code reading the current request sees
        /// this one, then attaches the shared session to it.
        /// </summary>
        private static HttpContext NewRequest(PageRequest request)
        {
            var context = HttpContext.Current = new HttpContext(request);
            SessionStateUtility.AddHttpSessionStateToContext(context, Session);
            return context;
        }

        /// <summary>
        /// Each render starts a fresh request with an empty query. Static client ids keep ids as
        /// given, so the chart "pie" yields the predictable image id "pie_tmpChart". If the private
        /// field "chart" is renamed, GetField returns null and the cast line throws.
        /// </summary>
        private static UltraChart Rendered(Chart chart, out string html)
        {
            NewRequest(new PageRequest(""));
            new Container { ClientIDMode = ClientIDMode.Static }.Controls.Add(chart);
            var writer = new StringWriter();
            chart.RenderControl(new HtmlTextWriter(writer));
            html = writer.ToString();
            return (UltraChart)typeof(Chart).GetField("chart", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(chart);
        }

        /// <summary>
        /// The params must be one label and then one value, in the column types given. Callers add
        /// any further rows themselves.
        /// </summary>
        private static DataTable Table(Type labelType, Type valueType, params object[] row)
        {
            var table = new DataTable();
            table.Columns.Add("Labels", labelType);
            table.Columns.Add("Value", valueType);
            table.Rows.Add(row);
            return table;
        }

        [Fact]
        public void ChartLoadsPieAndAreaChartsAndRendersThroughTheSession()
        {
            // No Width or Height is given, so the stored bitmap has the default 500 by 300 checked
            // below.
            var pie = new PageChart { ID = "pie", ChartType = Chart.ChartTypes.PieChart, ShowLegend = true, ImagePipePageName = "ImagePipe.aspx" };
            pie.DataSource = Table(typeof(string), typeof(double), "HTTP", 70.0);
            pie.DataSource.Rows.Add("DNS", 30.0);
            UltraChart ultra = Rendered(pie, out string html);
            Assert.Equal(ChartType.PieChart, ultra.ChartType);
            Assert.Equal("<DATA_VALUE:0.##>%", ultra.PieChart.Labels.FormatString);
            Assert.Equal(LegendLocation.Left, ultra.Legend.Location);
            Assert.Equal(2, ultra.Override[0].Row);
            // In the html the ampersand is escaped as &amp;. Group 1 is the session key of the
            // bitmap, and group 2 is the key stored beside it under that name plus "_SECU_KEY".
            Match img = Regex.Match(html, "<img id='pie_tmpChart' src=\"ImagePipe.aspx\\?ChartID=(\\w+)&amp;KxRx=(\\w+)\"");
            Assert.True(img.Success, html);
            Assert.Equal(new Size(500, 300), ((Bitmap)Session[img.Groups[1].Value]).Size);
            Assert.Equal(img.Groups[2].Value, Session[img.Groups[1].Value + "_SECU_KEY"]);

            // Labels are DateTime and values are long over a seven-day span. The assertions show
            // the Y axis then formats bytes through the "BYTES_L" label renderer.
            var area = new PageChart { ID = "area", ChartType = Chart.ChartTypes.StackAreaChart, SpanTime = TimeSpan.FromDays(7) };
            area.DataSource = Table(typeof(DateTime), typeof(long), DateTime.Now, 1500000L);
            ultra = Rendered(area, out html);
            Assert.Equal(85, ultra.Axis.X.Extent);
            Assert.Equal(320, (int)ultra.Height.Value);
            Assert.True(ultra.Data.SwapRowsAndColumns);
            Assert.Equal("<BYTES_L>", ultra.Axis.Y.Labels.ItemFormatString);
            var context = new Hashtable { { "DATA_VALUE", 1500000.0 } };
            // The renderer gets the value in a Hashtable under DATA_VALUE. 1500000 / 1000000 gives
            // 1.5 MB, and ToString keeps the expected decimal separator in the current culture.
            Assert.Equal(1.5.ToString() + " MB", ((IRenderLabel)ultra.LabelHash["BYTES_L"]).ToString(context));

            // A unique visitors chart with no data set renders, hidden.
            Assert.False(Rendered(new PageChart { ID = "visitors", ChartType = Chart.ChartTypes.UniqueVisitors }, out html).Visible);
        }

        [Fact]
        public void SecureImagePipeServesTheSessionImageForTheRightKeyOnly()
        {
            // Here the size is given, so the right key gives back a 400 by 200 image, which
            // differs from the 550 by 300 error image.
            var pie = new PageChart { ID = "pie", ChartType = Chart.ChartTypes.PieChart, Width = 400, Height = 200 };
            pie.DataSource = Table(typeof(string), typeof(double), "HTTP", 100.0);
            Rendered(pie, out string html);
            Match img = Regex.Match(html, "ChartID=(\\w+)&amp;KxRx=(\\w+)");
            // Each pass is a new request on the same session, with the stored ChartID and either
            // the real key or "wrong".
            foreach (var (key, size) in new[] { (img.Groups[2].Value, new Size(400, 200)), ("wrong", new Size(550, 300)) })
            {
                var request = new PageRequest("ChartID=" + img.Groups[1].Value + "&KxRx=" + key);
                NewRequest(request);
                // The writer discards output, so what is checked is only what the pipe sent into
                // the request's Body.
                new SecureImagePipe().RenderControl(new HtmlTextWriter(TextWriter.Null));
                // The chart's own image, or the error image that stands for access denied.
                Assert.Equal(size, Image.FromStream(new MemoryStream(request.Body.ToArray())).Size);
            }
        }

        [Fact]
        public void LegendColorCyclesThePaletteAndDataMacroScales()
        {
            // Index Length + 1 wraps to 1, so the palette repeats rather than running out.
            Assert.Equal(Chart.ChartColors[1], Chart.LegendColor(Chart.ChartColors.Length + 1));
            // With 1024 the scale is binary: 1500000 / 1048576 is about 1.4305, shown as 1.43 M.
            // In the next line, 0 gives decimal thousands, so 2000 becomes 2 K.
            Assert.Equal(1.43.ToString() + " M", Utils.DataMacro(1500000, 1024));
            Assert.Equal(2.ToString() + " K", Utils.DataMacro(2000, 0));
            // Below the first step no unit is added, but the separating space still is.
            Assert.Equal("999 ", Utils.DataMacro(999, 1000));
        }
    }
}
