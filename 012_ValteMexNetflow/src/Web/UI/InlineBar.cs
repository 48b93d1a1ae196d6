/*
 * Renders a table cell holding a small horizontal bar. Layout and border are set when the child
 * controls are built, while the width percentage and CSS class are applied at pre-render from the
 * properties.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace ValteMex.Netflow.Web.UI
{
    public class InlineBar : HtmlTableCell 
    {
        /// <summary>
        /// The enum member name becomes the second CSS class, e.g. "InlineBar Warning".
        /// </summary>
        public enum ThresholdLevel
        {
            Normal = 0,
            Warning = 1,
            Error = 2
        }

        private HtmlGenericControl div;

        public double Percentage { get; set; }

        public bool HideBorder { get; set; }

        public ThresholdLevel ThresholdLevelValue { get; set; }

        public int Width { get; set; }

        public InlineBar() : base() { }
        /// <summary>
        /// The tagName argument is ignored; the cell is always a td.
        /// </summary>
        public InlineBar(string tagName) : base("td") { }

        /// <summary>
        /// Builds the td &gt; h4 &gt; div tree; the non-breaking space gives the 10px div content.
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            div = new HtmlGenericControl("div");
            div.Style[HtmlTextWriterStyle.Height] = "10px";
            div.Style[HtmlTextWriterStyle.FontSize] = "7px";

            if (HideBorder)
            {
                Style[HtmlTextWriterStyle.BorderStyle] = "none";
            }

            if (Width > 0)
            {
                Style[HtmlTextWriterStyle.Width] = Width + "px";
            }

            div.Controls.Add(new LiteralControl("&nbsp;"));
            HtmlGenericControl outerDiv = new HtmlGenericControl("h4");
            outerDiv.Controls.Add(div);
            Controls.Add(outerDiv);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            Attributes["class"] = "InlineBar " + ThresholdLevelValue;
            // Ensures div exists even when the properties are read before it is built.
            EnsureChildControls();
            // Rounds to a whole number, e.g. 42.6 → "43%"; values above 100 pass through
            // unchanged.
            div.Style[HtmlTextWriterStyle.Width] = String.Format("{0:0}%", Percentage);
        }
    }
}
