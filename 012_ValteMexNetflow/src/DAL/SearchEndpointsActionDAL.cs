/*
 * Searches flow endpoints by a chosen column and returns them as a three-level tree of address,
 * node and interface. GetData asks BuildSQLQuery for one batch, which first fills a table variable
 * with at most ModuleConfig.MaxSearchResults matching addresses and then joins those addresses to
 * the nodes and interfaces of enabled flow sources. Parse then walks the ordered rows and nests
 * them into Item objects. LIKE searches receive the search string as the @searchStr parameter,
 * while IP lookups write numeric sort values into the query text.
 */
namespace ValteMex.Netflow.DAL
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Net.Sockets;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Web.UI.WebControls;
    using Config;
    using Reporting;
    using ValteMex.Orion.Common;
    using ValteMex.Logging;
    using System.Net;

    public class SearchEndpointsActionDAL
    {
        public static readonly Regex IPRangeRegex =
            new Regex(@"^(\d{1,3}\.\d{1,3}\.\d{1,3}\.\d{1,3}) *- *(\d{1,3}\.\d{1,3}\.\d{1,3}\.\d{1,3})$",
                      RegexOptions.Compiled);

        /// <summary>
        /// A column name must start with a letter or underscore and hold only letters, digits,
        /// underscores and dots; BuildSQLQuery writes field into the query text only when it
        /// matches.
        /// </summary>
        private static readonly Regex SafeFieldRegex = new Regex(@"^[A-Za-z_][A-Za-z0-9_\.]*$", RegexOptions.Compiled);

        private const string IP_RANGE_PATTERN = @"^(\d{1,3}\.\d{1,3}\.\d{1,3}\.\d{1,3}) *- *(\d{1,3}\.\d{1,3}\.\d{1,3}\.\d{1,3})$";

        /// <summary>
        /// Domain and Hostname searches read FlowCorrelationPostDNS and every other field reads
        /// FlowCorrelation; the table variable is keyed on IPAddressSort, so it holds each sort
        /// value at most once.
        /// </summary>
        private static string BuildSQLQuery(string field, string searchStr)
        {
            StringBuilder strBuilder = new StringBuilder();

            string tableName = string.Equals(field, "Domain") || string.Equals(field, "Hostname")
                                   ? "FlowCorrelationPostDNS"
                                   : "FlowCorrelation";

            strBuilder.AppendFormat(
                @" SET NOCOUNT ON; 
                                DECLARE @EndpointIPSorts TABLE (
                                            IPAddressSort float NOT NULL PRIMARY KEY CLUSTERED, 
                                            IPAddress varchar(25) NOT NULL, 
                                            HostName varchar(220) NULL);
                                INSERT INTO @EndpointIPSorts 
                                SELECT TOP {1} {0}.IPAddressSort, IPAddress, FullHostname 
                                FROM {0}",
                tableName, ModuleConfig.MaxSearchResults
                );

            // Group searches keep only addresses whose sort value lies inside the range of an
            // enabled IP address group.
            if (string.Equals(field, "IPAddressGroup") || string.Equals(field, "IPAddressGroupName"))
            {
                strBuilder.Append(
                    " INNER JOIN IPAddressGroups AS Groups ON (Groups.Enabled=1 AND (IPAddressSort BETWEEN Groups.IPRangeStart AND Groups.IPRangeEnd))");
            }


            // The range check and the captures below both use the trimmed string.
            if (field.Equals("IPAddress", StringComparison.InvariantCultureIgnoreCase)
                && (IPRangeRegex.IsMatch(searchStr.Trim())))
            {
                // IP Range specified
                string ip1 = IPRangeRegex.Replace(searchStr.Trim(), "$1");
                string ip2 = IPRangeRegex.Replace(searchStr.Trim(), "$2");

                string ip1val = Utils.IPSortFromIP(ip1);
                string ip2val = Utils.IPSortFromIP(ip2);

                long ip1Long = Convert.ToInt64(ip1val);
                long ip2Long = Convert.ToInt64(ip2val);

                // BETWEEN needs the lower bound first, so the ends are swapped when the higher
                // address was typed first; equal ends take the else branch and give BETWEEN x AND
                // x.
                if (ip1Long < ip2Long)
                {
                    strBuilder.AppendFormat(" WHERE CAST(IPAddressSort AS bigint) BETWEEN {0} AND {1} ", ip1Long, ip2Long);
                }
                else
                {
                    strBuilder.AppendFormat(" WHERE CAST(IPAddressSort AS bigint) BETWEEN {0} AND {1} ", ip2Long, ip1Long);
                }
            } else
            {
                // LIKE is the default; for the IPAddress field it is turned off unless the value
                // has a '%' other than a single trailing ".%".
                bool sqlLikeQuery = true;
                if (string.Equals(field, "IPAddress"))
                {
                    sqlLikeQuery = false;
                    int sqlSymbol = searchStr.IndexOf('%');
                    if (sqlSymbol == -1)
                    {
                        string ipSort = Utils.IPSortFromIP(searchStr);
                        strBuilder.AppendFormat(" WHERE CAST(IPAddressSort AS bigint) = {0}", ipSort);
                    }
                    else if (searchStr.EndsWith(".%") && (searchStr.LastIndexOf('%') == sqlSymbol))
                    {
                        string ip1Sort = Utils.IPSortFromIP(searchStr.Replace(".%", ".0"));
                        string ip2Sort = Utils.IPSortFromIP(searchStr.Replace(".%", ".255"));

                        long ip1Long = Convert.ToInt64(ip1Sort);
                        long ip2Long = Convert.ToInt64(ip2Sort);

                        strBuilder.AppendFormat(" WHERE CAST(IPAddressSort AS bigint) BETWEEN {0} AND {1} ", ip1Long, ip2Long);
                    }
                    else
                    {
                        sqlLikeQuery = true;
                    }
                }

                if (sqlLikeQuery)
                {
                    // A field that fails the name check yields WHERE 1 = 0, so the batch still
                    // runs but selects no rows.
                    if (SafeFieldRegex.IsMatch(field))
                        strBuilder.AppendFormat(" WHERE {0} LIKE @searchStr ", field);
                    else
                        strBuilder.Append(" WHERE 1 = 0 ");
                }
            }

            // Parse groups consecutive rows, so the shape of its tree depends on this ORDER BY.
            strBuilder.Append(
                @" SELECT b.IPAddress, b.HostName, b.IPAddressSort IPSort, 
                                n.Caption NodeCaption, i.Caption InterfaceCaption, 
                                n.NodeId, i.InterfaceID
                         FROM NetFlowSearchByAddress a, @EndpointIPSorts b,Interfaces i, Nodes n, NetFlowSources ns
                         WHERE a.IPAddress = b.IPAddressSort AND 
                               a.InterfaceId = i.InterfaceID AND 
                               i.NodeID = n.NodeID AND i.InterfaceID=ns.InterfaceID AND ns.Enabled=1
                         ORDER BY Hostname, IPSort, NodeCaption, InterfaceCaption ");

            return strBuilder.ToString();
        }

        public static IList<Item> GetData(string field, string searchStr)
        {
            using (SqlConnection sqlconn = DatabaseFunctions.OpenNewDatabaseConnection())
            {
                using (SqlCommand sqlcmd = new SqlCommand(BuildSQLQuery(field, searchStr), sqlconn))
                {
                    sqlcmd.CommandTimeout = 100;
                    sqlcmd.Parameters.AddWithValue("@searchStr", searchStr ?? string.Empty);
                    using (SqlDataReader dataReader = sqlcmd.ExecuteReader())
                    {
                        return Parse(dataReader);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the tree by comparing each row with the previous one: a new IPAddress closes the
        /// current address item, a new NodeID closes the current node item, and every row adds one
        /// interface item. Rows (A, node 5, if 1), (A, 5, if 2), (A, 7, if 3), (B, 5, if 4) give A
        /// with node 5 holding two interfaces and node 7 holding one, then B with node 5 holding
        /// one.
        /// </summary>
        private static IList<Item> Parse(SqlDataReader reader)
        {
            IList<Item> result = new List<Item>();
            Item itemIPAddress = new Item("");
            Item itemNode = new Item("");
            Item itemInterface;
            int dataBLockSortCount = 0;
            int dataBLockNodeCount = 0;
            string bufIP = "-1";
            int bufNodeID = -1;
            if (reader.HasRows)
            {
                while (reader.Read())
                {
                    string hostname = (string)reader["IPAddress"];
                    if (bufIP != hostname)
                    {
                        // Resetting bufNodeID makes the same node under the next address start a
                        // new node item. Zeroing the node count keeps the node branch below from
                        // adding the node that was just stored a second time.
                        if (dataBLockSortCount != 0)
                        {
                            itemIPAddress.SubItems.Add(itemNode);
                            result.Add(itemIPAddress);
                            bufNodeID = -1;
                            dataBLockNodeCount = 0;

                        }

                        bufIP = hostname;
                        itemIPAddress = new Item((string)reader["IPAddress"]);
                        itemIPAddress.Hostname = reader["HostName"] as string ?? String.Empty;

                        dataBLockSortCount = dataBLockSortCount + 1;
                    }
                    int nodeId = (int)reader["NodeID"];
                    if (bufNodeID != nodeId)
                    {
                        if (dataBLockNodeCount != 0)
                        {
                            itemIPAddress.SubItems.Add(itemNode);
                        }
                        bufNodeID = nodeId;
                        itemNode = new Item(itemIPAddress.IPAddress);
                        itemNode.NodeID = (int)reader["NodeID"];
                        itemNode.NodeCaption = (string)reader["NodeCaption"];
                        itemNode.IPSort = reader["IPSort"].ToString();
                        dataBLockNodeCount = dataBLockNodeCount + 1;
                    }
                    itemInterface = new Item(itemNode.IPAddress);
                    itemInterface.InterfaceCaption = (string)reader["InterfaceCaption"];
                    itemInterface.InterfaceID = (int)reader["InterfaceID"];
                    itemNode.SubItems.Add(itemInterface);
                }
                // The loop closes a group only when a later row differs, so the last node and
                // address are added here; the HasRows check keeps the empty starting items out of
                // an empty result.
                itemIPAddress.SubItems.Add(itemNode);
                result.Add(itemIPAddress);
            }
            return result;
        }

        /// <summary>
        /// One type serves all three levels: address items set Hostname, node items set NodeID,
        /// NodeCaption and IPSort, and interface items set InterfaceID and InterfaceCaption.
        /// </summary>
        public class Item
        {
            private readonly IList<Item> _subItems;
            private int _nodeID;
            private int _interfaceID;
            private string _ipAddress;
            private string _hostname;
            private string _nodeCaption;
            private string _ipSort;
            private string _interfaceCaption;

            /// <summary>
            /// Every string property other than IPAddress starts empty and the IDs start at 0, so
            /// properties a level does not set are not null.
            /// </summary>
            public Item(string IPAddress)
            {
                _subItems = new List<Item>();
                _ipAddress = IPAddress;
                _hostname = String.Empty;
                _nodeCaption = String.Empty;
                _ipSort = String.Empty;
                _interfaceCaption = String.Empty;
            }

            public IList<Item> SubItems
            {
                get { return _subItems; }
            }

            public string IPAddress
            {
                get { return _ipAddress; }
                set { _ipAddress = value; }
            }

            public string Hostname
            {
                get { return _hostname; }
                set { _hostname = value; }
            }

            public int NodeID
            {
                get { return _nodeID; }
                set { _nodeID = value; }
            }

            public string NodeCaption
            {
                get { return _nodeCaption; }
                set { _nodeCaption = value; }
            }

            public string IPSort
            {
                get { return _ipSort; }
                set { _ipSort = value; }
            }

            public int InterfaceID
            {
                get { return _interfaceID; }
                set { _interfaceID = value; }
            }

            public string InterfaceCaption
            {
                get { return _interfaceCaption; }
                set { _interfaceCaption = value; }
            }
        }
    }
}
