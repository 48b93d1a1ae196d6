/*
 * Base page for edit screens: on the first request it picks where to send the user afterward and
 * keeps that path in ViewState across postbacks, and DoRedirect then uses it.
 */
using System;
using System.Web.UI;
using System.Web;

namespace ValteMex.Netflow.Web
{
    public abstract class EditPageBase : Page
    {
        protected override void OnLoad(EventArgs e)
        {
            if (!IsPostBack)
            {
                string viewPath = Request.QueryString["ViewPath"];
                // The page falls back to the NetFlow settings page when the query string is
                // entirely empty or ViewPath is not a local relative URL.
                ViewState["pathToRedirect"] = (Request.QueryString.ToString() == String.Empty || !IsLocalUrl(viewPath)) 
                    ? "/Orion/TrafficAnalysis/Admin/NetflowSettings.aspx" : viewPath;
            }
           
            base.OnLoad(e);
        }

        private static bool IsLocalUrl(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return false;
            }
            string trimmed = url.Trim();
            if (trimmed.StartsWith("//") || trimmed.StartsWith("/\\") || trimmed.StartsWith("\\"))
            {
                return false;
            }
            Uri uri;
            return Uri.TryCreate(trimmed, UriKind.Relative, out uri);
        }

        /// <summary>
        /// This relies on OnLoad having stored the path on the first request; without it, Redirect
        /// receives null.
        /// </summary>
        protected virtual void DoRedirect()
        {
            Response.Redirect((string) ViewState["pathToRedirect"]);
        }
    }
}
