/*
 * Provides the database lookups used by ad hoc reporting pages. Most methods run a fixed SQL
 * constant through ExecuteTable and return an in-memory DataTable. The list queries alias their
 * columns as ID and Caption, with domains returning ID and Name, so callers can bind them
 * uniformly. The scalar helpers test whether an endpoint, hostname or domain is already known to
 * the DNS correlation tables. FormatIpAddresses post-processes a group table in place.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Orion.Common;
using System.Net;
using ValteMex.Netflow.DAL;

namespace ValteMex.Netflow.Web.DAL
{
    public class AdHocReportingDAL
    {

        #region Queries

        /// <summary>
        /// Lists each node once, but only when at least one of its interfaces is an enabled NetFlow
        /// source, ordered by node caption.
        /// </summary>
        private const string QUERY_SEL_NODES = @"
select distinct Nodes.NodeID as ID, Nodes.Caption as Caption
from NetflowSources 
inner join Interfaces on 
    NetflowSources.InterfaceID = Interfaces.InterfaceID and
    NetFlowSources.Enabled = 1 
inner join Nodes on 
    Interfaces.NodeID = Nodes.NodeID
order by Nodes.Caption asc ";

        private const string QUERY_SEL_INTERFACES = @" 
select NetflowSources.InterfaceID as ID, Interfaces.Caption AS Caption
from NetflowSources 
inner join Interfaces on
    NetFlowSources.InterfaceID = Interfaces.InterfaceID and
    NetFlowSources.Enabled = 1 
inner join Nodes ON Interfaces.NodeID = Nodes.NodeID
where Nodes.NodeID = @nodeID
order by InterfaceName, InterfaceIndex ";

        /// <summary>
        /// Both branches of the UNION ALL produce a string AppID so their column types line up.
        /// Service ports are included only when enabled and non-zero; for example, port 80 with
        /// service name http gets the caption "80 - http".
        /// </summary>
        private const string QUERY_SEL_APPS = @"
select cast(AppID as varchar(10)) as AppID, AppName as Caption from MultiPortApps
union all
select dbo.BuildAppID(Port, TCP, UDP) as AppID, cast(Port as nvarchar(5)) + ' - ' + ServiceName as Caption
from ServicePorts
where Enabled = 1 and Port <> 0 ";

        /// <summary>
        /// The caption joins the protocol number and description; for example, protocol 6 with
        /// description TCP gives "6 - TCP".
        /// </summary>
        private const string QUERY_SEL_PROTOCOLS = @" 
select ProtocolID as ID, cast(ProtocolID as nvarchar(5)) + ' - ' + ProtocolDesc as Caption
from TransportProtocols
where Enabled = 1";

        /// <summary>
        /// The caption puts the code in brackets after the country name, and rows are sorted by
        /// that caption.
        /// </summary>
        private const string QUERY_SEL_COUNTRIES = @"SELECT DISTINCT CountryCode as ID, Country + ' ('+ CountryCode +')' as Caption
                                                        FROM IP2Country
                                                        ORDER BY Caption";

        /// <summary>
        /// Returns every type-of-service row, with no Enabled filter.
        /// </summary>
        private const string QUERY_SEL_TOS = @"
select ToSID as ID, ToSName as Caption
from TypesOfService";

        /// <summary>
        /// Only enabled groups are returned, and each caption shows the group name followed by its
        /// start and end address converted back from sort values.
        /// </summary>
        private const string QUERY_SEL_GROUPS = @"
SELECT	IPAddressGroupID AS ID, 
		IPAddressGroupName + ' (' + dbo.ConvertFromIPSort(IPRangeStart) + ' - ' + dbo.ConvertFromIPSort(IPRangeEnd) + ')' AS Caption
FROM IPaddressGroups WHERE Enabled = 1;
";

        /// <summary>
        /// Empty domains are excluded, and this query names its second column Name rather than
        /// Caption.
        /// </summary>
        private const string QUERY_SEL_DOMAINS = @"SELECT DISTINCT Domain as ID, Domain as Name
                                                    FROM FlowCorrelationPostDNS
                                                    WHERE Domain <> ''";

        /// <summary>
        /// Counts rows in the pre-DNS table for an address sort value.
        /// </summary>
        private const string QUERY_CHECK_ENDP_DOUBLE = @"SELECT count(*)
                                                        FROM FlowCorrelationPreDNS
                                                        WHERE IPAddressSort = @address;";

        /// <summary>
        /// Counts post-DNS rows whose hostname equals the parameter exactly.
        /// </summary>
        private const string QUERY_CHECK_ENDP_STRING = @"SELECT count(*)
                                                        FROM FlowCorrelationPostDNS
                                                        WHERE Hostname = @address;";

        /// <summary>
        /// There is no TOP or ORDER BY, so a hostname with several rows is not narrowed in SQL.
        /// </summary>
        private const string QUERY_GET_ENDP = @"SELECT IPAddressSort
                                                FROM FlowCorrelationPostDNS
                                                WHERE Hostname = @address;";


        /// <summary>
        /// Covers enabled sources across all nodes, with Name holding the interface caption and
        /// Caption holding "Node - Interface".
        /// </summary>
        private const string QUERY_SEL_ALL_INTERFACES = @" 
select NetflowSources.InterfaceID as ID, Interfaces.Caption as Name, Nodes.Caption + ' - ' + Interfaces.Caption as Caption
from NetflowSources 
inner join Interfaces on
    NetFlowSources.InterfaceID = Interfaces.InterfaceID and
    NetFlowSources.Enabled = 1 
inner join Nodes ON Interfaces.NodeID = Nodes.NodeID
order by Nodes.Caption, InterfaceName, InterfaceIndex ";

        private const string QUERY_SEL_CBQOS_CLASSES = @"SELECT DISTINCT CMID as ID, CMName, as Caption 
                                                         FROM cbQoSClassMap WHERE ORDER BY Caption";

        #endregion Queries

        #region DAL methods

        /// <summary>
        /// Matches by prefix, because "%" is appended; for example, "web" also matches "web01". Any
        /// LIKE wildcard characters in hostname act as pattern characters. TOP 1 has no ORDER BY,
        /// so which of several matches is returned is not fixed.
        /// </summary>
        public static bool TryGetIPAddress(string hostname, out IPAddress ipAddr)
        {
            using (SqlCommand cmd = SqlHelper.GetTextCommand("SELECT TOP 1 IPAddress FROM FlowCorrelationPostDNS WHERE Hostname LIKE @name"))
            {
                cmd.Parameters.AddWithValue("@name", hostname + "%");
                object res = SqlHelper.ExecuteScalar(cmd);
                // When no row or a NULL is returned, the method reports failure and sets ipAddr to
                // IPAddress.None rather than leaving it unset.
                if (res == null || (DBNull.Value == res))
                {
                    ipAddr = IPAddress.None;
                    return false;
                }
                // IPAddress.Parse throws FormatException if the stored value is not a parseable
                // address.
                ipAddr = IPAddress.Parse(res.ToString());
                return true;
            }
        }

        /// <summary>
        /// The name is passed to LIKE without added wildcards, so it matches exactly unless the
        /// caller includes "%" or "_". The method returns true as soon as any row matches.
        /// </summary>
        public static bool CheckDomain(string domainName)
        {
            using (SqlCommand cmd = SqlHelper.GetTextCommand("SELECT TOP 1 Domain FROM FlowCorrelationPostDNS WHERE Domain LIKE @domain"))
            {
                cmd.Parameters.AddWithValue("@domain", domainName);
                object res;
                res = SqlHelper.ExecuteScalar(cmd);

                if (res == null || (DBNull.Value == res))
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// count(*) returns an int, so the cast holds, and any count above zero means the sort
        /// value is already present.
        /// </summary>
        public static bool CheckEndpoint(double address)
        {
            using (SqlCommand cmd = SqlHelper.GetTextCommand(QUERY_CHECK_ENDP_DOUBLE))
            {
                cmd.Parameters.AddWithValue("address", address);
                int cnt = (int)SqlHelper.ExecuteScalar(cmd);
                return cnt != 0;
            }                 
        }

        /// <summary>
        /// Convert.ToString turns a missing row or NULL into an empty string, so an unknown
        /// hostname returns "" rather than null.
        /// </summary>
        public static string GetIPAddressSort(string address)
        {
            using (SqlCommand cmd = SqlHelper.GetTextCommand(QUERY_GET_ENDP))
            {
                cmd.Parameters.AddWithValue("address", address);
                return Convert.ToString(SqlHelper.ExecuteScalar(cmd));
          
            }
        }

        /// <summary>
        /// Unlike TryGetIPAddress, this overload requires an exact hostname match in the post-DNS
        /// table.
        /// </summary>
        public static bool CheckEndpoint(string address)
        {
            using (SqlCommand cmd = SqlHelper.GetTextCommand(QUERY_CHECK_ENDP_STRING))
            {
                cmd.Parameters.AddWithValue("address", address);
                int cnt = (int)SqlHelper.ExecuteScalar(cmd);
                return cnt != 0;
            }    
        }

        public static DataTable GetNodes()
        {
            return ExecuteTable(QUERY_SEL_NODES);
        }

        public static DataTable GetInterfaces(int nodeID)
        {
            using (SqlCommand cmd = SqlHelper.GetTextCommand(QUERY_SEL_INTERFACES))
            {
                cmd.Parameters.AddWithValue("nodeID", nodeID);
                using (IDataReader rdr = SqlHelper.ExecuteReader(cmd))
                {
                    DataTable table = new DataTable();
                    table.Load(rdr);
                    return table;
                }
            }
        }

        public static DataTable GetApps()
        {
            return ExecuteTable(QUERY_SEL_APPS);
        }

        public static DataTable GetProtocols()
        {
            return ExecuteTable(QUERY_SEL_PROTOCOLS);
        }

        public static DataTable GetCountries()
        {
            return ExecuteTable(QUERY_SEL_COUNTRIES);
        }


        public static DataTable GetTos()
        {
            return ExecuteTable(QUERY_SEL_TOS);
        }

        public static DataTable GetGroups()
        {
            return ExecuteTable(QUERY_SEL_GROUPS);
        }

        /// <summary>
        /// The result columns are ID and Name, not ID and Caption.
        /// </summary>
        public static DataTable GetDomains()
        {
            return ExecuteTable(QUERY_SEL_DOMAINS);
        }

        public static DataTable GetInterfaces()
        {
            return ExecuteTable(QUERY_SEL_ALL_INTERFACES);
        }

        /// <summary>
        /// DataTable.Load reads every row before the reader and command are disposed, so the
        /// returned table stays usable afterward.
        /// </summary>
        public static DataTable ExecuteTable(string query)
        {
            using (SqlCommand cmd = SqlHelper.GetTextCommand(query))
            using (IDataReader rdr = SqlHelper.ExecuteReader(cmd))
            {
                DataTable table = new DataTable();
                table.Load(rdr);
                return table;
            }
        }

        /// <summary>
        /// Rewrites the Name column of each row in place and returns the same table. The table must
        /// have Name, RangeStart and RangeEnd columns, and the cast throws if a range value is not
        /// a boxed double, including DBNull. Each name becomes "Name (start - end)", using the text
        /// produced by Double2IP for each bound.
        /// </summary>
        public static DataTable FormatIpAddresses(DataTable groups)
        {
            foreach (DataRow dataRow in groups.Rows)
            {
                dataRow["Name"] = string.Format("{0} ({1} - {2})", dataRow["Name"],
                                                NetflowIPAddressGroupsDAL.Utility.Double2IP((double)dataRow["RangeStart"]),
                                                NetflowIPAddressGroupsDAL.Utility.Double2IP((double)dataRow["RangeEnd"]));
            }
            return groups;
        }

        #endregion
    }
}
