using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web;
using System.Web.UI;
using Infragistics.UltraChart.Shared.Styles;
using System.Text.RegularExpressions;
using System.Xml;

namespace ValteMex.Netflow.Web.Chart2
{
    /// <summary>
    /// The component you drag to your page, in lieu of the ImgBlob component.
    /// Pipes a chart in memory to the browser, to display chart without writing
    /// to disk.
    /// </summary>
    [ToolboxData("<{0}:SecureImagePipe runat=server></{0}:SecureImagePipe>")]
    public class SecureImagePipe : System.Web.UI.Control
    {
        /// <summary>
        /// Size matches the rectangle filled in CreateErrorImage.
        /// </summary>
        static Bitmap ErrorImage = new Bitmap(550, 300);

        static bool ImageCreated = false;
        ImageFormat imgType = ImageFormat.Png;
        bool pragmaNoCache = true;
        SupportedImageType supportedImageType = SupportedImageType.PNG;

        /// <summary>
        /// Constructor
        /// </summary>
        public SecureImagePipe()
        {
            CreateErrorImage();
        }

        ///<summary>Not used anymore. is just here to avoid the compile time problem for the old projects.</summary>
        public override bool EnableViewState
        {
            // Always false, and the setter is not overridden.
            get { return false; }
        }

        /// <summary>
        /// Get or sets the ImageType displayed in the browser 
        /// </summary>
        [Category("Appearance"), Description("Image type")]
        public SupportedImageType ImageType
        {
            get { return this.supportedImageType; }
            set
            {
                this.supportedImageType = value;
                // Any value without a case here keeps the previous imgType.
                switch (this.supportedImageType)
                {
                    case SupportedImageType.Jpg:
                        this.imgType = ImageFormat.Jpeg;
                        break;
                    case SupportedImageType.Bitmap:
                        this.imgType = ImageFormat.Bmp;
                        break;
                    case SupportedImageType.PNG:
                        this.imgType = ImageFormat.Png;
                        break;
                    case SupportedImageType.TIFF:
                        this.imgType = ImageFormat.Tiff;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Gets or sets whether a "pragma: no-cache" header is added to the response.
        /// </summary>
        public bool PragmaNoCache
        {
            get { return this.pragmaNoCache; }
            set { this.pragmaNoCache = value; }
        }

        ///<summary>Not used anymore. is just here to avoid the compile time problem for the old projects.</summary>
        public override bool Visible
        {
            // Always true, so the control cannot be hidden.
            get { return true; }
        }

        /// <summary>
        /// Returns true only when the session holds the same string or a string array containing
        /// givenKey. A null session value, or any other type, always denies.
        /// </summary>
        bool CheckKey(string givenKey, object fromSession)
        {
            if (fromSession != null)
            {
                if (fromSession is string)
                {
                    return Object.Equals(givenKey, fromSession);
                }
                else if (fromSession is string[])
                {
                    string[] stringArray = fromSession as string[];

                    foreach (string s in stringArray)
                    {
                        if (s == givenKey)
                            return true;
                    }
                }
            }

            return false;
        }

        static void CreateErrorImage()
        {
            // Double-checked so that later constructions skip the lock. ImageCreated is set only
            // after all text is drawn, so a second thread waiting on the lock returns at the inner
            // check instead of drawing twice.
            if (!ImageCreated)
            {
                lock (ErrorImage)
                {
                    if (ImageCreated)
                        return;

                    // create the image to be displayed if the image is missing
                    using (Graphics gfx = Graphics.FromImage(ErrorImage))
                    {
                        gfx.FillRectangle(new SolidBrush(Color.White), 0, 0, 550, 300);

                        // Create font and brush.
                        Font drawFont = new Font("Arial", 10);
                        SolidBrush drawBrush = new SolidBrush(Color.Black);

                        gfx.DrawString("This resource is not displaying correctly due to the configuration of your browser.", drawFont, drawBrush, 20, 105);
                        gfx.DrawString("This issue may be fixed by a refresh of your browser. ", drawFont, drawBrush, 100, 120);
                        gfx.DrawString(
                            "If this error occurs again after a brower refresh, confirm that Microsoft .NET Framework 3.5",
                            drawFont, drawBrush, 0, 150);
                        gfx.DrawString(
                            "is installed before you contact Fabrikam support at www.fabrikam.example/support.",
                            drawFont, drawBrush, 20, 165);
                    }

                    ImageCreated = true;
                }
            }
        }

        bool IsDesignMode()
        {
            if (base.Site == null)
                return false;
            return base.Site.DesignMode;
        }

        /// <summary>
        /// Render the control
        /// </summary>
        /// <param name="output">The HTML writer to write out to.</param>
        protected override void Render(HtmlTextWriter output)
        {
            // In the designer there is no request or session, so only the placeholder table at the
            // end is written.
            if (!IsDesignMode())
            {
                string chartID = Context.Request.QueryString["ChartID"];

                string kxrx = Context.Request.QueryString["KxRx"];

                // Discards anything already buffered for the page, so the response body holds only
                // the image or SVG bytes.
                Context.Response.Clear();

                if (pragmaNoCache)
                {
                    Context.Response.AddHeader("pragma", "no-cache");
                }

                bool rendered = false;

                // A ChartID ending in "MS" is served as SVG. Its session entry must be a
                // MemoryStream, or the cast throws.
                if (chartID != null && chartID.EndsWith("MS"))
                {
                    Context.Response.ContentType = "image/svg+xml";

                    MemoryStream vectorStream = (MemoryStream)Context.Session[chartID];
                    byte[] bytes;

                    // The key is looked up under the chart ID plus "_SECU_KEY". The chart is sent
                    // only when the stored chart exists and the key from the query string matches.
                    if (vectorStream != null && CheckKey(kxrx, Context.Session[chartID + "_SECU_KEY"]))
                    {
                        bytes = vectorStream.ToArray();
                        Context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    }
                    else
                    {
                        // A missing chart or a failed key check both produce the same small
                        // "Access Denied!" SVG, so the two cases look alike to the browser.
                        vectorStream = new MemoryStream();
                        XmlTextWriter xmlWriter = new XmlTextWriter(vectorStream, System.Text.Encoding.ASCII);
                        xmlWriter.Formatting = Formatting.Indented;
                        xmlWriter.WriteStartDocument();
                        xmlWriter.WriteStartElement("svg");

                        xmlWriter.WriteAttributeString("width", "50");
                        xmlWriter.WriteAttributeString("height", "50");

                        xmlWriter.WriteStartElement("text");
                        xmlWriter.WriteAttributeString("x", "5");
                        xmlWriter.WriteAttributeString("y", "25");
                        xmlWriter.WriteString("Access Denied!");
                        xmlWriter.WriteEndElement();

                        xmlWriter.WriteEndElement();
                        xmlWriter.WriteEndDocument();
                        xmlWriter.Flush();
                        xmlWriter.Close();

                        bytes = vectorStream.ToArray();
                        Context.Response.OutputStream.Write(bytes, 0, bytes.Length);

                    }
                    // Response.End stops the request here, so nothing after this point in the page
                    // lifecycle writes to the response.
                    Context.Response.End();
                }
                else
                {
                    // The session value for a non-SVG chart must be a Bitmap, or the cast throws.
                    Bitmap img = (Bitmap)Context.Session[chartID];

                    // key must match what was stored in Session
                    if (img != null && CheckKey(kxrx, Context.Session[chartID + "_SECU_KEY"]))
                    {
                        StreamTheImage(img);
                        rendered = true;
                    }

                    if (!rendered)
                    {
                        // ErrorImage is one static Bitmap shared by every request, and a GDI+
                        // Bitmap cannot be used by two threads at once. Saving it happens under
                        // the same lock that guards its drawing.
                        lock (ErrorImage)
                        {
                            StreamTheImage(ErrorImage);
                        }
                    }

                    // Stale chart entries are cleaned only on the raster path, not after an SVG
                    // request.
                    CleanUpSession();

                    // extra white space may be needed to get IE to honor the image type
                    // when we stream the image out.
                    Context.Response.Write("\r\n");
                    Context.Response.Flush();
                    Context.Response.End();
                }

                return;
            }

            // Design-time placeholder showing the image type that will be sent.
            output.WriteLine
                ("<table cellspacing=5 border=1><tr><td bgcolor=yellow><b>Infragistics SecureImagePipe<sup>TM</sup></b>&nbsp;&nbsp;(image/" + this.imgType.ToString().ToLower() + ") </td></tr></table>");
        }


        /// <summary>
        /// Clean up the session filling up with the invalid session variables.
        /// </summary>
        protected void CleanUpSession()
        {
            long currentTicks = DateTime.Now.Ticks;
            double minutesPerTick = 1.0 / TimeSpan.TicksPerMinute;

            List<string> removeList = new List<string>();
            // Group 1 holds the digits between "NTACHART_" and the next character. For a key like
            // "xNTACHART_638000_y", "638000" is parsed as a tick count and compared with the
            // current ticks.
            var regex = new Regex(@".NTACHART_(\d+)_.");
            // Matching keys are gathered first and removed afterwards, because removing from
            // Session while enumerating its Keys would invalidate the enumeration.
            foreach (string key in Context.Session.Keys)
            {
                var match = regex.Match(key);

                if (match.Success && match.Groups.Count == 2 && match.Groups[1].Success)
                {
                    long ticks = 0;
                    // The tick difference is scaled to minutes and the entry is
                    // removed when the result reaches 20.
                    if (Int64.TryParse(match.Groups[1].Value, out ticks) && ((currentTicks - ticks) * minutesPerTick >= 20))
                        removeList.Add(key);
                }
            }

            removeList.ForEach(
                n =>
                {
                    Context.Session.Remove(n);
                }
                );
        }

        /// <summary>
        /// Resets the Image type to PNG.
        /// </summary>
        public void ResetImageType()
        {
            this.supportedImageType = SupportedImageType.PNG;
        }

        /// <summary>
        /// Indicates whether the property should be serialized.
        /// </summary>
        protected bool ShouldSerializeImageType()
        {
            // Tells the designer to persist ImageType only when it differs from the PNG default.
            return this.supportedImageType != SupportedImageType.PNG;
        }

        /// <summary>
        /// Indicates whether the property should be serialized.
        /// </summary>
        protected bool ShouldSerializePragmaNoCache()
        {
            return !this.pragmaNoCache;
        }

        /// <summary>
        /// Worker method. This is where the actual streaing to the browser takes place.
        /// </summary>
        /// <param name="bmp">The stream to be sent back to the browser</param>
        private void StreamTheImage(System.Drawing.Bitmap bmp)
        {
            // Built from the format name, for example "image/png" or "image/jpeg".
            Context.Response.ContentType = "image/" + this.imgType.ToString().ToLower();

            Stream stmlocal = null;

            // GDI+ encoders for PNG, TIFF and BMP need a seekable stream, and the response output
            // stream cannot seek, so these formats are encoded into a MemoryStream first and then
            // copied out. JPEG is written straight to the response.
            if (this.imgType == ImageFormat.Png || this.imgType == ImageFormat.Tiff || this.imgType == ImageFormat.Bmp)
            {
                stmlocal = new MemoryStream();
            }
            else
            {
                stmlocal = Context.Response.OutputStream;
            }

            bmp.Save(stmlocal, this.imgType);

            // this is only true if we're sending a TIFF, BMP, or PNG
            if (stmlocal is MemoryStream)
            {
                byte[] ar = ((MemoryStream)stmlocal).ToArray();
                Context.Response.OutputStream.Write(ar, 0, ar.Length);
            }
        }
    }
}
