/*
 * Collects string constants for the NetFlow web UI: a help base URL, request parameter names,
 * admin and editor page paths, display names for report kinds, and image paths for the show and
 * hide buttons.
 */
namespace ValteMex.Netflow.Web
{
    public static class UIConsts
    {
        /// <summary>
        /// The URL ends with "file=", so a help page name is appended directly to it.
        /// </summary>
        public const string URL_NETFLOW_BASE_HELP = "http://www.vendor-help.example/NetPerfMon/Help/wwhelp/wwhimpl/js/html/wwhelp.htm?context=Help&file=";
        public const string PARAMS_CHART_TYPE = "ChartType";
        public const string PARAMS_NET_OBJECT_ID = "NetObjectID";
        public const string PARAMS_CONTROL_TYPE = "ControlType";
        public const string PARAMS_FRIENDLY_NAME = "FriendlyName";
        /// <summary>
        /// These paths start at the site root, so they resolve the same from any page.
        /// </summary>
        public const string URL_NETFLOW_ADMIN_PAGE = "/Orion/TrafficAnalysis/Admin/NetflowSettings.aspx";
        public const string URL_NETFLOW_SOURCES_EDIT = "/Orion/TrafficAnalysis/Admin/AllNetflowSourcesEdit.aspx";
        /// <summary>
        /// This path has no leading slash, so it resolves relative to the folder of the current
        /// page.
        /// </summary>
        public const string URL_NETFLOW_TOPXX_SUMMARY_EDIT = "Editors/TopXXReportSummaryEdit.aspx";
        public const string FRIENDLY_NAME_APPLICAITON = "Applications";
        public const string FRIENDLY_NAME_COUNTRY = "Countries";
        public const string FRIENDLY_NAME_PROTOCOL = "Protocols";
        public const string FRIENDLY_NAME_DOMAIN = "Domains";
        public const string FRIENDLY_NAME_IP_ADDRESS_GROUP = "IP Address Groups";
        /// <summary>
        /// This text differs from FRIENDLY_NAME_TOS below; the two are separate values and are not
        /// interchangeable.
        /// </summary>
        public const string FRIENDLY_NAME_TYPE_OF_SERVICE = "Type Of Services";
        public const string FRIENDLY_NAME_ENDPOINT = "Endpoints";
        public const string FRIENDLY_NAME_RECEIVER="Receivers";
	    public const string FRIENDLY_NAME_TRANSMITTERS="Transmitters";
        public const string FRIENDLY_NAME_TOS="Types of Service";
        public const string FRIENDLY_NAME_SOURCE_COUNTRY="Traffic Sources by Country";
        public const string FRIENDLY_NAME_DEST_COUNTRY="Traffic Destinations by Country";
        /// <summary>
        /// The "~/" prefix is application-relative and must be resolved by ASP.NET, as server
        /// controls do, before the path works as a browser URL.
        /// </summary>
        public const string SHOW_BUTTON_URL = "~/Orion/TrafficAnalysis/images/Widget.Contract.gif";
        public const string HIDE_BUTTON_URL = "~/Orion/TrafficAnalysis/images/Widget.Expand.gif";
    }
}
