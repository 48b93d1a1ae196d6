/*
 * Looks up display names and ids for values that appear in filters and reports. Application,
 * protocol, host, domain and country lookups go through other DAL classes. Group, node and
 * interface values are read here with one-parameter scalar queries through GetScalar. Lookups
 * keyed by an address first turn its sort-key string into a long with ToLong.
 */
using System;
using System.Data.SqlClient;
using ValteMex.Netflow.Reporting.ReportingDAL;
using ValteMex.Orion.Common;

namespace ValteMex.Netflow.Reporting
{
    /// <summary>
    /// Names of the ids in filters and reports, from the database. IP addresses are given by their
    /// sort key (the address as a number).
    /// </summary>
    public static class LookupFunctionsDAL
    {
        /// <summary>
        /// Runs SQL text with no parameters; unlike GetScalar, a DBNull result comes back as is.
        /// </summary>
        public static object GetDBScalar(string query)
        {
            using (SqlCommand command = SqlHelper.GetTextCommand(query))
                return SqlHelper.ExecuteScalar(command);
        }

        internal static object GetScalar(string query, object value)
        {
            using (SqlCommand command = SqlHelper.GetTextCommand(query))
            {
                command.Parameters.AddWithValue("@Value", value);
                object result = SqlHelper.ExecuteScalar(command);
                return result == DBNull.Value ? null : result;
            }
        }

        /// <summary>
        /// Parses through double, so a key written in decimal or exponent form is accepted, e.g.
        /// "167772161" or "1.67772161E+08" both give 167772161. The invariant culture keeps '.' as
        /// the decimal mark, and values are exact only up to 2^53.
        /// </summary>
        private static long ToLong(string ipSort)
        {
            return Convert.ToInt64(Convert.ToDouble(ipSort, System.Globalization.CultureInfo.InvariantCulture));
        }

        public static string LookupApplicationName(int port)
        {
            return LookupApplicationName(port, false);
        }

        /// <summary>
        /// The port is passed on as text to the applications lookup.
        /// </summary>
        public static string LookupApplicationName(int port, bool shortName)
        {
            return ApplicationsDAL.GetApplicationName(port.ToString(), shortName);
        }

        public static string LookupProtocolName(int protocol)
        {
            return ProtocolsDAL.GetProtocolName(protocol);
        }

        public static string LookupProtocolName(int protocol, bool shortName)
        {
            return ProtocolsDAL.GetProtocolName(protocol, shortName);
        }

        public static string LookupHostname(string ipSort)
        {
            return HostsDAL.GetHostname(ToLong(ipSort));
        }

        public static string LookupDomain(string ipSort)
        {
            return DomainsDAL.GetDomainName(ToLong(ipSort));
        }

        public static string LookupCountryCode(string ipSort)
        {
            return CountriesDAL.GetCountryCode(ToLong(ipSort));
        }

        public static string LookupCountryName(string countryCode)
        {
            return CountriesDAL.GetCountryName(countryCode);
        }

        /// <summary>The first enabled group whose range holds the address, or 0.</summary>
        public static long LookupIPAddressGroup(string ipSort)
        {
            // ORDER BY with TOP 1 picks the lowest id when the ranges of enabled groups overlap;
            // with no match GetScalar gives null, and ?? turns it into 0.
            return Convert.ToInt64(GetScalar("SELECT TOP 1 IPAddressGroupID FROM IPAddressGroups WHERE Enabled=1 AND @Value BETWEEN IPRangeStart AND IPRangeEnd ORDER BY IPAddressGroupID", ToLong(ipSort)) ?? 0L);
        }

        public static string LookupIPAddressGroupName(long groupID)
        {
            // An unknown id gives null from GetScalar, which Convert.ToString turns into an empty
            // string.
            return Convert.ToString(GetScalar("SELECT IPAddressGroupName FROM IPAddressGroups WHERE IPAddressGroupID=@Value", groupID));
        }

        public static string LookupIPAddressRangeStart(long groupID)
        {
            // A missing group falls back to sort key 0 before Utils.IPFromIPSort formats it.
            return Utils.IPFromIPSort(Convert.ToString(GetScalar("SELECT IPRangeStart FROM IPAddressGroups WHERE IPAddressGroupID=@Value", groupID) ?? 0));
        }

        public static string LookupIPAddressRangeEnd(long groupID)
        {
            // Same fallback to sort key 0 as the range start.
            return Utils.IPFromIPSort(Convert.ToString(GetScalar("SELECT IPRangeEnd FROM IPAddressGroups WHERE IPAddressGroupID=@Value", groupID) ?? 0));
        }

        public static string LookupNodeName(long nodeID)
        {
            // An empty string when no node row matches, as with the group name.
            return Convert.ToString(GetScalar("SELECT Caption FROM Nodes WHERE NodeID=@Value", nodeID));
        }

        public static string LookupInterfaceName(long interfaceID)
        {
            return Convert.ToString(GetScalar("SELECT Caption FROM Interfaces WHERE InterfaceID=@Value", interfaceID));
        }

        public static long LookupNodeIDFromInterfaceID(long interfaceID)
        {
            // Gives 0 when the interface is not found; InterfaceFilter.NodeID returns this value
            // directly.
            return Convert.ToInt64(GetScalar("SELECT NodeID FROM Interfaces WHERE InterfaceID=@Value", interfaceID) ?? 0L);
        }
    }
}
