using System;
using System.Web;

using ValteMex.Netflow.Reporting;

namespace ValteMex.Netflow.Web
{
    public static class UIHelper
    {
        public static string FormatEditUrl(String editPagePath)
        {
            // The current raw URL goes along encoded, so the edit page can return to this view.
            return string.Format("{0}?ViewPath={1}", editPagePath, System.Web.HttpUtility.UrlEncode(System.Web.HttpContext.Current.Request.RawUrl));
        }

        public static string FormatEditUrl(String editPagePath, int resourceId)
        {
            return string.Format("{0}?ResourceId={1}&ViewPath={2}", editPagePath, resourceId, System.Web.HttpUtility.UrlEncode(System.Web.HttpContext.Current.Request.RawUrl));
        }

        
		/* Format Application Name : 
		 *						If the APP is UDP : Port (.U) => Port + " UDP"
		 *						If the APP is TCP : Port (.T) => Port + " TCP"
		 *						If the APP has some other MPA : Port => Port + " (MPA)"
		 */
		public static string FormatApplicationName(string pApplicationName)
		{
			// For example "http (80.T)" becomes "http (80 TCP)". The suffix is appended at the
			// end, so it only reads right when the marker ends the name.
			String formattedAppName = pApplicationName;

			int serviceIndex = formattedAppName.IndexOf(".U)");
			if (serviceIndex > -1)
			{
				formattedAppName = formattedAppName.Remove(serviceIndex, 3);
				formattedAppName += " UDP)";
			}

			serviceIndex = formattedAppName.IndexOf(".T)");
			if (serviceIndex > -1)
			{
				formattedAppName = formattedAppName.Remove(serviceIndex, 3);
				formattedAppName += " TCP)";
			}

			// The MPA is looked up by the unformatted name.
			string protocolMPA = Netflow.Reporting.ReportingDAL.ApplicationsDAL.GetProtocolMPA(pApplicationName);
			// if MPA is None or All, then MPA for that application can't be None or All ; so return formattedAppName
			if (String.Compare(protocolMPA, ALL, StringComparison.InvariantCultureIgnoreCase) == 0 || String.Compare(protocolMPA, NONE, StringComparison.InvariantCultureIgnoreCase) == 0)
			{
				return formattedAppName;
			}

			// add MPA to formatted name
			return formattedAppName + " (" + protocolMPA + ")";
		}

		private static readonly string ALL = "All";
		private static readonly string NONE = "None";
    }    
}
