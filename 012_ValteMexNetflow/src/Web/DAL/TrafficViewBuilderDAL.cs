/*
 * Supplies lookup data for building traffic views. Most methods run SWIS queries through
 * SWISHelper and return ID/Caption tables for pickers such as nodes, interfaces, protocols,
 * countries, class maps and autonomous systems. Others probe the DNS correlation table for
 * hostnames, domains and endpoints. SaveUserLink instead runs four plain SQL commands in sequence
 * against the menu tables. Application and IP group lists are delegated to ApplicationsDAL and
 * IPAddressGroupDAL. Every method is static, and the class holds no state beyond its logger.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Net;
using ValteMex.Netflow.Web.Reporting;
using ValteMex.Orion.Common;
using ValteMex.Orion.NetFlow;
using ValteMex.Logging;

namespace ValteMex.Netflow.Web.DAL
{
    /// <summary>
    /// Data provider for <see cref="TrafficViewBuilder"/>
    /// </summary>
    public class TrafficViewBuilderDAL
    {
        private static readonly Log log = new Log();

        /// <summary>
        /// Appends % to the LIKE pattern, so "web" matches "web01.corp", and % or _ inside the
        /// hostname also act as wildcards. Returns the address from one matching row, or
        /// IPAddress.None with false when nothing or a DB null comes back. A stored value that
        /// IPAddress.Parse cannot read throws FormatException.
        /// </summary>
        public static bool TryGetIPAddress(string hostname, out IPAddress ipAddr)
        {
            var parameters = new Dictionary<string, object> {{ "name", hostname + "%" }};
            object ipAddrStr = SWISHelper.ExecuteScalar("SELECT TOP 1 IPAddress FROM Orion.NetFlow.CorrelationPostDNS WHERE Hostname LIKE @name", parameters);
            if (ipAddrStr == null || ipAddrStr == DBNull.Value)
            {
                ipAddr = IPAddress.None;
                return false;
            }

            ipAddr = IPAddress.Parse(ipAddrStr.ToString());
            return true;
        }

        /// <summary>
        /// The domain name goes into LIKE unchanged, so it matches exactly unless the caller
        /// includes wildcards. Returns true when any row matches.
        /// </summary>
        public static bool CheckDomain(string domainName)
        {
            var parameters = new Dictionary<string, object> { { "domain", domainName } };
            object result = SWISHelper.ExecuteScalar("SELECT TOP 1 Domain FROM Orion.NetFlow.CorrelationPostDNS WHERE Domain LIKE @domain", parameters);
            return result != null && result != DBNull.Value;
        }
        
        /// <summary>
        /// Matches on the numeric IPAddressSort column rather than the text address, and casts the
        /// scalar count straight to int.
        /// </summary>
        public static bool CheckEndpoint(double address)
        {
            string query = @"SELECT count(*) FROM Orion.NetFlow.CorrelationPostDNS WHERE IPAddressSort = @address";
            var parameters = new Dictionary<string, object> { { "address", address } };
            return ((int) SWISHelper.ExecuteScalar(query, parameters)) != 0;
        }
        
        /// <summary>
        /// Needs an exact hostname match. Convert.ToString turns a null or DB null result into an
        /// empty string.
        /// </summary>
        public static string GetIPAddressSort(string address)
        {
            string query = @"SELECT IPAddressSort FROM Orion.NetFlow.CorrelationPostDNS WHERE Hostname = @address";
            var parameters = new Dictionary<string, object> { { "address", address } };
            return Convert.ToString(SWISHelper.ExecuteScalar(query, parameters));
        }
        
        /// <summary>
        /// Passes false, so the query stays subject to the user's view limitations.
        /// </summary>
        public static DataTable GetNodes()
        {
            return GetNodes(false);
        }

        /// <summary>
        /// Queries SWIS as though we're on the NTA tab... we need 
        /// to know which nodes on the Netflow tab to list.
        /// </summary>
        public static DataTable GetNodes(bool ignoreViewLimitations)
        {
            // Lists each node once that has at least one interface with flow or CBQoS collection
            // enabled, sorted by caption.
            var strSql = @"
SELECT DISTINCT Nodes.NodeID AS ID, Nodes.Caption AS Caption
FROM Orion.NetFlow.Source AS Sources

INNER JOIN Orion.NPM.Interfaces AS Interfaces ON Sources.InterfaceID = Interfaces.InterfaceID AND (Sources.Enabled = 1 OR Sources.CBQoSEnabled=1)
INNER JOIN Orion.Nodes AS Nodes ON Interfaces.NodeID = Nodes.NodeID

ORDER BY Nodes.Caption ASC
 ";
            return SWISHelper.Query(strSql, ignoreViewLimitations);
        }

        /// <summary>
        /// Adds a custom link to the current user's NetFlow menu bar
        /// </summary>
        public static void SaveUserLink(string userName, string linkName, string linkUrl)
        {
            string text;
            // Finds the user's NTA menu bar name, excluding the value 'none'. With no menu bar the
            // method logs and returns before inserting anything.
            const string selectUserMenu = @"
SELECT MenuBarID 
FROM UserTabs ut
INNER JOIN Modules m ON m.ID=ut.TabID AND m.Name='NTA'
WHERE AccountID=@account AND MenuBarID != 'none'";
            using (var selCmd = SqlHelper.GetTextCommand(selectUserMenu))
            {
                selCmd.Parameters.AddWithValue("@account", userName);
                text = SqlHelper.ExecuteScalar(selCmd) as string;
                if(string.IsNullOrEmpty(text))
                {
                    log.DebugFormat("User {0} has no MenuBar specified for NTA!", userName);
                    return;
                }
            }
            int position;
            // The next position is one past the highest in that menu, or 1 for an empty menu;
            // positions 1 to 4 give 5.
            const string selectNextPosition = @"
SELECT ISNULL(MAX(Position), 0)+1 FROM MenuBars WHERE MenuName=@menu";
            using (var selCmd = SqlHelper.GetTextCommand(selectNextPosition))
            {
                selCmd.Parameters.AddWithValue("@menu", text);
                position = (int)SqlHelper.ExecuteScalar(selCmd);
            }

            int menuItemId;
            // Inserts the item with System and NewWindow set to 'N' and an empty description. It
            // then reads @@IDENTITY in the same batch to get the new ID that the MenuBars row
            // needs.
            const string insertMenuItem = @"
INSERT INTO MenuItems(Title, Link, System, NewWindow, Description) VALUES (@title, @link, 'N', 'N', '');
SELECT @@IDENTITY
";
            using(var selCmd = SqlHelper.GetTextCommand(insertMenuItem))
            {
                selCmd.Parameters.AddWithValue("@title", linkName);
                selCmd.Parameters.AddWithValue("@link", linkUrl);
                menuItemId = Convert.ToInt32(SqlHelper.ExecuteScalar(selCmd));
            }

            // Runs last because it needs both the menu item ID and the position computed above.
            const string insertIntoMenuBars = @"
INSERT INTO MenuBars (MenuName, MenuItemID, Position) VALUES (@name, @id, @pos)";

            using (var selCmd = SqlHelper.GetTextCommand(insertIntoMenuBars))
            {
                selCmd.Parameters.AddWithValue("@name", text);
                selCmd.Parameters.AddWithValue("@id", menuItemId);
                selCmd.Parameters.AddWithValue("@pos", position);
                SqlHelper.ExecuteNonQuery(selCmd);
            }
        }

        /// <summary>
        /// Gets all interfaces enabled for Netflow, for the specified node.
        /// </summary>
        public static DataTable GetInterfaces(int nodeID)
        {
            // Passes false, so view limitations apply.
            return GetInterfaces(nodeID, false);
        }

        /// <summary>
        /// Gets all interfaces enabled for Netflow, for the specified node.
        /// </summary>
        public static DataTable GetInterfaces(int nodeID, bool ignoreViewLimitations)
        {
            var parameters = new Dictionary<string, object> { { "nodeID", nodeID } };
            // Only sources with flow or CBQoS collection enabled are included, ordered by
            // interface name and then index.
            var strSql = @"
SELECT Sources.InterfaceID AS ID, Interfaces.Caption AS Caption
FROM Orion.NetFlow.Source AS Sources

INNER JOIN Orion.NPM.Interfaces AS Interfaces ON Sources.InterfaceID = Interfaces.InterfaceID AND (Sources.Enabled = 1 OR Sources.CBQoSEnabled=1)
INNER JOIN Orion.Nodes AS Nodes ON Interfaces.NodeID = Nodes.NodeID
WHERE Nodes.NodeID = @nodeID
ORDER BY Interfaces.InterfaceName, Interfaces.InterfaceIndex
";
            return SWISHelper.Query(strSql, parameters, ignoreViewLimitations);
        }

        /// <summary>
        /// Gets a list of enabled protocols
        /// </summary>
        public static DataTable GetProtocols()
        {
            // The caption joins number and description, so ID 17 with description UDP gives "17 -
            // UDP".
            const string strSql = @" 
SELECT ProtocolID AS ID, ToString(ProtocolID) + ' - ' + ProtocolDesc AS Caption
FROM Orion.NetFlow.Protocols
WHERE Enabled = 1";

            return SWISHelper.Query(strSql);
        }

        /// <summary>
        /// Gets the list of countries
        /// </summary>
        public static DataTable GetCountries()
        {
            // The caption is the country name followed by its code in parentheses, and rows are
            // sorted by that caption.
            const string strSql = @"
SELECT DISTINCT CountryCode AS ID, Country + ' ('+ ToString(CountryCode) +')' as Caption
FROM Orion.NetFlow.CountryCode
ORDER BY Caption
";
            return SWISHelper.Query(strSql);
        }

        /// <summary>
        /// Gets the list of TOS values
        /// </summary>
        public static DataTable GetTos()
        {
            const string strSql = @"
SELECT ToSID AS ID, ToSName as Caption
FROM Orion.NetFlow.TypesOfService
";
            return SWISHelper.Query(strSql);
        }

        /// <summary>
        /// Gets a list of all Domains
        /// </summary>
        public static DataTable GetDomains()
        {
            // Both columns hold the domain name, and rows with an empty domain are skipped.
            const string strSql = @"
SELECT DISTINCT Domain as ID, Domain as Name
FROM Orion.NetFlow.CorrelationPostDNS
WHERE Domain <> ''
";
            return SWISHelper.Query(strSql);
        }

        /// <summary>
        /// Gets the list of Applications
        /// </summary>
        public static DataTable GetApplications()
        {
            var dal = new ApplicationsDAL();
            var criteria = new ApplicationDALCriteria
            {
                IncludeAppKey = true,
                IncludeFullAppName = true,
                IncludeUnmonitoredTraffic = true,
                SortColumn = AppSortColumn.Port
            };
            DataTable table;
            // The table comes back through the out parameter, and GetRawData's return value is
            // ignored.
            dal.GetRawData(criteria, -1, 0, out table);
            return table;
        }

        /// <summary>
        /// Gets the list of IP Address Groups
        /// </summary>
        public static Dictionary<int, IPAddressGroup> GetIPGroups()
        {
            return new IPAddressGroupDAL().EnumerateGroups(true);
        }

        /// <summary>
        /// Returns a list of ClassMaps for the specified interface.
        /// </summary>
        public static DataTable GetCBQoSClassMap(int interfaceID)
        {
            var parameters = new Dictionary<string, object> { { "interfaceID", interfaceID } };
            // Joins each policy on the interface to its policy map and class map. ID is the policy
            // ID and the caption is "PolicyName - ClassMapName".
            const string strSql = @"
SELECT  policy.PolicyID as ID, (policyMap.PolicyName + ' - '  + classMap.CMName) AS Caption
FROM Orion.NetFlow.cbQoSPolicy as policy
JOIN Orion.NetFlow.cbQoSPolicyMap as policyMap on (policyMap.PMID = policy.PMID)
JOIN Orion.NetFlow.cbQoSClassMap as classMap on (classMap.CMID = policy.CMID)
WHERE policy.InterfaceID = @interfaceID
";
            return SWISHelper.Query(strSql, parameters);
        }

        /// <summary>
        /// Gets a list of Autonomous systems available to monitor
        /// </summary>
        public static DataTable GetAutonomousSystems()
        {
            // The caption has the form "ID - Name".
            const string strSql = @"
SELECT ID AS ID, ToString(ID) + ' - ' + Name AS Caption
FROM Orion.NetFlow.AutonomousSystems
";
            return SWISHelper.Query(strSql);
        }

        public static string GetAutonomousSystemName(int asId)
        {
            var parameters = new Dictionary<string, object> { { "asId", asId } };
            const string strSql = @"
SELECT ToString(ID) + ' - ' + Name AS Caption
FROM Orion.NetFlow.AutonomousSystems
WHERE ID = @asId";
            // Only DB null is mapped to null explicitly; a null scalar also casts to a null
            // string.
            object retVal = SWISHelper.ExecuteScalar(strSql, parameters);
            if (retVal != DBNull.Value)
                return (string) retVal;
            return null;
        }
    }
}
