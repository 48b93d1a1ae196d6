/*
 * Adds or removes stylesheet links in a page header. Both operations look the link up first, so
 * adding never duplicates an existing link, and removing an absent link changes nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.HtmlControls;
using CmnUtils = ValteMex.Common.Utility.CommonUtility;
using System.Web.UI;

namespace ValteMex.Netflow.Web.Utility
{
    public static class CSSUtils
    {
        /// <summary>
        /// A match needs type "text/css" and rel "stylesheet" exactly, while href is compared
        /// case-insensitively; the first match is returned, or null.
        /// </summary>
        internal static HtmlLink FindCSSLink(string style, Page page)
        {
            foreach (Control control in page.Header.Controls)
            {
        		HtmlLink htmlLink = control as HtmlLink;
		        if ((htmlLink != null) && (htmlLink.Attributes["type"] == "text/css") &&
        			(htmlLink.Attributes["rel"] == "stylesheet") &&
					(htmlLink.Href.Equals(style, StringComparison.InvariantCultureIgnoreCase)))
                {
        			return htmlLink;
                }
            }

			return null;
		}

        [Obsolete("We should the same method from ValteMex.Orion.Web instead (ControlHelper.cs)")]        
        public static void AddStylesheet(string style, Page page)
        {
			// Skipping an existing match keeps repeated calls from emitting the same link twice.
			if (FindCSSLink(style, page) == null)
			{
				HtmlLink htmlLink = new HtmlLink();
				htmlLink.Href = style;
				htmlLink.Attributes.Add("rel", "stylesheet");
				htmlLink.Attributes.Add("type", "text/css");
				page.Header.Controls.Add(htmlLink); 
			}
        }

        /// <summary>
        /// Removes only the first matching link.
        /// </summary>
        public static void RemoveStylesheet(string style, Page page)
        {
			HtmlLink htmlLink = FindCSSLink(style, page);

			if (htmlLink != null)
			{
				page.Header.Controls.Remove(htmlLink);
			}
		}
    }
}
