/*
 * Forwards each call unchanged to Common.Filters.Utils, so report code reaches filter ID parsing
 * and IPv4 sort key conversion from this namespace.
 */
namespace ValteMex.Netflow.Reporting
{
    /// <summary>The filter id grammar and IPv4 sort keys of the reports; see Common.Filters.Utils.</summary>
    public static class Utils
    {
        public static string[] ParseFilterID(string filterID, string regexID)
        {
            return Common.Filters.Utils.ParseFilterID(filterID, regexID);
        }

        /// <summary>
        /// Same as the two-argument form, and it also returns through exclusive the flag the common
        /// parser sets.
        /// </summary>
        public static string[] ParseFilterID(string filterID, string regexID, out bool exclusive)
        {
            return Common.Filters.Utils.ParseFilterID(filterID, regexID, out exclusive);
        }

        public static string IPSortFromIP(string ip)
        {
            return Common.Filters.Utils.IPSortFromIP(ip);
        }

        public static string IPFromIPSort(string ipSort)
        {
            return Common.Filters.Utils.IPFromIPSort(ipSort);
        }
    }
}
