namespace ValteMex.Netflow.Web
{
	using System;
	using System.IO;
	using System.Web;

    using ValteMex.Netflow.Reporting.ReportingDAL;

	/// <summary>
	/// Provide method to search icon with different image format.
	/// </summary>
	static public class IconPathHelper
	{
		/// <summary>
		/// Get icon path in directory.
		/// The icon name is tried with the extensions .png, .gif and .jpg in that order.
		/// </summary>
		/// <param name="path">Path to directory where icons are situated, is relative URL to icon folder.
		/// Path has to contain string formatter, where name icon will be insert.
		/// E.g.: "somepath/FolderNetflow/Images/{0}"</param>
		/// <param name="iconName">Name of the icon without extension.</param>
		/// <param name="defaultIcon">Default icon.</param>
		/// <returns>Relative URL to icon if it exists, otherwise path to default icon image.</returns>
        public static string VerifyIconPath(string path, object iconName, string defaultIcon)
		{
            // Extensions are tried in this order, so a .png wins over a .gif of the same name.
            string[] exts = new string[]{".png", ".gif", ".jpg"};
            string formatedPath = string.Format( path, iconName );

            foreach( string ext in exts )
            {
                // Any failure mapping or probing a path is ignored and the next extension is
                // tried.
                try
                {
                    string formedPath = formatedPath + ext;
                    if ( File.Exists( HttpContext.Current.Server.MapPath( formedPath ) ) )
                        return formedPath;
                }
                catch (Exception ){}
            }

            // The default name is inserted as given, so it must carry its own extension, unlike
            // iconName.
            return string.Format( path, defaultIcon );

		}

        public static string VerifyIconPath(string path, object iconName)
        {
            return VerifyIconPath(path, iconName, "default.gif");
        }

        /// <summary>
        /// Only the class map named "class-default", ignoring case, gets its own icon; all others
        /// share the generic class icon.
        /// </summary>
        public static string GetIconClassMap(object pClassMapName)
        {
            string iconClassMapName = pClassMapName.ToString();
            if (String.Compare(iconClassMapName, CLASS_MAP_DEFAULT, StringComparison.InvariantCultureIgnoreCase) == 0)
                return GetCBQoSIconPath(ICON_CLASS_MAP_DEFAULT);
            
            return GetCBQoSIconPath(ICON_CLASS_MAP);
        }

        public static string GetIconClassMap()
        {
            return GetCBQoSIconPath(ICON_CLASS_MAP);
        }

        public static string GetCBQoSIconPath(string pIconName)
        {
            return VerifyIconPath(CBQOS_ICON_DIRECTORY_PATH, pIconName);
        }

        public static string GetCBQoSIconPolicyPath()
        {
            return VerifyIconPath(CBQOS_ICON_DIRECTORY_PATH, ICON_CBQOS_POLICY);
        }

        /// <summary>
        /// Returns an empty string for null or any direction other than input or output, so callers
        /// can bind it directly.
        /// </summary>
        public static string GetIconCMDirection(object pDirection)
        {
			if( pDirection != null )
            {
                // Throws if the value cannot be converted to a 16-bit integer.
                CBQoSDAL.CBQoSPolicyDirection direction = (CBQoSDAL.CBQoSPolicyDirection)Convert.ToInt16(pDirection);

                if (direction == CBQoSDAL.CBQoSPolicyDirection.INPUT)
                    return GetCBQoSIconPath(IconPathHelper.ICON_POLICY_DIRECTION_INPUT);
                else if (direction == CBQoSDAL.CBQoSPolicyDirection.OUTPUT)
                    return GetCBQoSIconPath(IconPathHelper.ICON_POLICY_DIRECTION_OUTPUT);
            }
            return "";
        }

        /// <summary>
        /// Builds a tooltip such as "Direction: input, policy name: P1"; either argument null
        /// yields an empty string.
        /// </summary>
        public static string GetDirectionTitle(object pDirection, object pPolicyName)
        {
            if (pDirection == null || pPolicyName == null)
                return "";
            CBQoSDAL.CBQoSPolicyDirection direction = (CBQoSDAL.CBQoSPolicyDirection)Convert.ToInt16(pDirection);
            String policyName = pPolicyName.ToString();

            string result = "Direction: ";
            if (direction == CBQoSDAL.CBQoSPolicyDirection.INPUT)
                result += "input";
            else if (direction == CBQoSDAL.CBQoSPolicyDirection.OUTPUT)
                result += "output";
            else
                result += "unknown";

            result += ", policy name: " + policyName;

            return result;
        }

        // CBQoS
        public static readonly string CBQOS_ICON_DIRECTORY_PATH = "/Orion/TrafficAnalysis/images/CBQoS/{0}";

        public static readonly string ICON_POLICY_DIRECTION_INPUT = "CBQoS_input";
        public static readonly string ICON_POLICY_DIRECTION_OUTPUT = "CBQoS_output";

        private const string CLASS_MAP_DEFAULT = "class-default";
        private const string ICON_CLASS_MAP_DEFAULT = "class-map-default";
        private const string ICON_CLASS_MAP = "CBQoS_class";
        private const string ICON_CBQOS_POLICY = "CBQoS_policy";

    }
}
