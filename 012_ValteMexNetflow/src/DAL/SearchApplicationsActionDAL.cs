/*
 * Searches applications by port or name and returns them as a tree of application, node and
 * interface. GetData builds one SQL batch with BuildSQLQuery, binds the search text to @SearchStr
 * and hands the reader to Parse. The batch first collects up to ModuleConfig.MaxSearchResults
 * matching single-port services and multi-port applications into a table variable. It then joins
 * them to NetFlowSearchByPort, interfaces, nodes and enabled NetFlow sources. Parse groups
 * consecutive rows, so the final ORDER BY decides how rows fall into groups.
 */
using System;
using System.Collections.Generic;
using ValteMex.Netflow.Config;
using System.Data.SqlClient;
using System.Text;
using ValteMex.Orion.Common;

namespace ValteMex.Netflow.DAL
{
	public class SearchApplicationsActionDAL
	{
        /// <summary>
        /// field goes into the SQL text bracket-quoted as the ServicePorts column for {0}. For the
        /// multi-port branch, {1} is CP.Port when field is "Port" and MPA.AppName otherwise. {2}
        /// caps each branch and the combined insert at MaxSearchResults.
        /// </summary>
        private static string BuildSQLQuery(string field)
        {
            var sb = new StringBuilder();
            sb.AppendFormat(
                        " SET NOCOUNT ON; " +
                        "                    DECLARE @Applications TABLE (" +
                        "                        AppPort int NOT NULL, " +
                        "                        AppID varchar(10) NOT NULL, " +
                        "                        ServiceName varchar(50) NOT NULL,"+
                        "                        TCP bit NOT NULL,"+
                        "                        PRIMARY KEY CLUSTERED (AppID, AppPort));"+
                        "                    INSERT INTO @Applications"+
                        "                    Select TOP {2} * FROM"+
                        "                        (SELECT TOP {2} Port, dbo.BuildAppID(Port, TCP, UDP) as AppID, ServiceName, TCP"+ 
                        "                        FROM ServicePorts " +
                        "                        WHERE {0} LIKE @SearchStr" +
                        "                    UNION ALL" +
                        "                        SELECT DISTINCT TOP {2} MPA.AppID, convert(varchar(10), MPA.AppID) as AppPort, MPA.AppName as ServiceName, MPA.TCP"+
                        "                        FROM MultiPortApps MPA"+
                        "	                    JOIN ConstituentPorts CP on CP.AppID = MPA.AppID"+
                        "                        WHERE {1} LIKE @SearchStr) t1",
                        QuoteIdentifier(field), ((field.Equals("Port")) ? ("CP." + field) : "MPA.AppName"), ModuleConfig.MaxSearchResults);

            // Ports above 100000 show only the service name, while lower ports get a suffix; for
            // example, port 80 named Web becomes "Web - Port (80)". Only interfaces with an
            // enabled NetFlowSources row are returned.
            sb.Append(" " +
                              "SELECT AppID, a.Port, " +
                                    "CASE WHEN a.Port > 100000 THEN b.ServiceName ELSE b.ServiceName + ' - Port (' + convert(varchar(10), a.Port) + ')' END AS ServiceName, " +
                                    "TCP, n.Caption NodeCaption, i.Caption InterfaceCaption, " +
                                    "n.NodeID, i.InterfaceID " +
                              "FROM NetFlowSearchByPort a, @Applications b, Interfaces i, Nodes n, NetFlowSources ns " +
                              "WHERE a.Port = b.AppPort AND " +
                                   "a.InterfaceID = i.InterfaceID AND " +
                                   "i.NodeID = n.NodeID AND i.InterfaceID = ns.InterfaceID And ns.Enabled=1 " +
                              "ORDER BY ServiceName, TCP, NodeCaption, InterfaceCaption ");

            return sb.ToString();
        }

        /// <summary>
        /// Wraps the name in brackets and doubles any closing bracket, e.g. "Port" gives "[Port]"
        /// and "a]b" gives "[a]]b]".
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// searchStr is used as the LIKE pattern unchanged, so callers supply any % wildcards; null
        /// becomes an empty pattern. The command timeout is 100 seconds.
        /// </summary>
        public static IList<Item> GetData(string field, string searchStr)
        {
            using (SqlConnection conn = DatabaseFunctions.OpenNewDatabaseConnection())
            {
                using (SqlCommand cmd = new SqlCommand(BuildSQLQuery(field), conn))
                {
                    cmd.CommandTimeout = 100;
                    cmd.Parameters.AddWithValue("@SearchStr", searchStr ?? string.Empty);

                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        return Parse(reader);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the tree in one pass. A new application starts whenever Port or TCP differs from
        /// the previous row, a new node group starts whenever NodeID changes, and each row adds one
        /// interface leaf. Rows (80,tcp,node1,if1), (80,tcp,node1,if2), (80,tcp,node2,if3),
        /// (443,tcp,node1,if4) give app 80 with node1[if1,if2] and node2[if3], then app 443 with
        /// node1[if4]. An empty reader returns an empty list.
        /// </summary>
        private static IList<Item> Parse(SqlDataReader reader)
        {
            IList<Item> items = new List<Item>();
            Item item = new Item("");
            Item keySubItem = new Item("");
            Item subItem;
            int appNum = 0;
            int groupNum = 0;
            // No real row matches these starting values, so the first row always opens an
            // application and a node group.
            long previtem = -65535;
            int prevkey = -1;
            bool prevIsTcp = false;

            if (reader.HasRows)
            {
                while (reader.Read())
                {
                    //first level, application
                    long itemKey = (long)reader["Port"];
                    bool itemIsTcp = (bool)reader["TCP"];
                    if (previtem != itemKey || itemIsTcp != prevIsTcp)
                    {
                        if (appNum != 0)
                        {
                            // Flushes the pending node group and application. Resetting prevkey
                            // forces a new node group for the next application even when NodeID
                            // repeats, and groupNum = 0 stops the old group from being added
                            // again.
                            item.SubItems.Add(keySubItem);
                            items.Add(item);
                            prevkey = -1;
                            groupNum = 0;
                        }

                        previtem = itemKey;
                        prevIsTcp = itemIsTcp;
                        item = new Item(reader["AppID"].ToString());
                        item.ServiceName = (string)reader["ServiceName"];
                        appNum++;
                    }

                    //second level, subitems
                    int key = (int)reader["NodeID"];
                    if (prevkey != key)
                    {
                        if (groupNum != 0)
                        {
                            item.SubItems.Add(keySubItem);
                        }

                        prevkey = key;
                        keySubItem = new Item(item.AppID);
                        keySubItem.NodeID = (int)reader["NodeID"];
                        keySubItem.NodeCaption = (string)reader["NodeCaption"];
                        groupNum++;
                    }

                    subItem = new Item(keySubItem.AppID);
                    subItem.InterfaceCaption = (string)reader["InterfaceCaption"];
                    subItem.InterfaceID = (int)reader["InterfaceID"];
                    keySubItem.SubItems.Add(subItem);
                }

                // The last application and its last node group are added only here, after the
                // loop.
                item.SubItems.Add(keySubItem);
                items.Add(item);
            }

            return items;
        }

		/// <summary>
		/// One tree node type used at every level: applications carry ServiceName, node groups
		/// carry NodeID and NodeCaption, and leaves carry InterfaceID and InterfaceCaption. AppID
		/// is copied down to each level.
		/// </summary>
		public class Item
		{
			private readonly IList<Item> _subItems;
			private int _nodeID;
		    private int _interfaceID;
		    private string _appID;
            private string _serviceName;
			private string _nodeCaption;
			private string _ipSort;
			private string _interfaceCaption;

			public Item(string AppID)
			{
			    _subItems = new List<Item>();
			    _appID = AppID;
				_serviceName = String.Empty;
				_nodeCaption = String.Empty;
			    _ipSort = String.Empty;
				_interfaceCaption = String.Empty;
			}

			public IList<Item> SubItems
			{
				get { return _subItems; }
			}
			public string AppID
			{
				get { return _appID; }
				set { _appID = value; }
			}
            public string ServiceName
			{
				get { return _serviceName; }
				set { _serviceName = value; }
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
