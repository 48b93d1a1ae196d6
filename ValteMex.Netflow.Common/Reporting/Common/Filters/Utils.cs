using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace ValteMex.Netflow.Reporting.Common.Filters
{
    /// <summary>The filter id grammar ("P:~id,id") and the IPv4 sort keys (the address as a number).</summary>
    public static class Utils
    {
        public static string[] ParseFilterID(string filterID, string regexID)
        {
            bool exclusive;
            return ParseFilterID(filterID, regexID, out exclusive);
        }

        /// <summary>
        /// Checks the id against the pattern, then returns the comma-separated ids after the
        /// prefix; a leading "~" marks the filter exclusive.
        /// </summary>
        public static string[] ParseFilterID(string filterID, string regexID, out bool exclusive)
        {
            if (filterID == null || !Regex.IsMatch(filterID, regexID))
                throw new ArgumentException(string.Format("Invalid filter ID \"{0}\".", filterID));
            string value = filterID.Substring(filterID.IndexOf(':') + 1);
            exclusive = value.StartsWith("~");
            if (exclusive)
                value = value.Substring(1);
            return value.Split(',');
        }

        /// <summary>"10.0.0.1" gives "167772161".</summary>
        public static string IPSortFromIP(string ip)
        {
            long sort = 0;
            foreach (string part in ip.Trim().Split('.'))
                sort = sort * 256 + byte.Parse(part, CultureInfo.InvariantCulture);
            return sort.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>"167772161" gives "10.0.0.1".</summary>
        public static string IPFromIPSort(string ipSort)
        {
            long sort = (long)double.Parse(ipSort, CultureInfo.InvariantCulture);
            return string.Format("{0}.{1}.{2}.{3}", (sort >> 24) & 255, (sort >> 16) & 255, (sort >> 8) & 255, sort & 255);
        }
    }
}
