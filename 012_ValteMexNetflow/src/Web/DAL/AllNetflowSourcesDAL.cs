/*
 * Queries NetflowSources joined to Interfaces and Nodes to list, count and time-stamp flow
 * sources, and checks that a node row exists. Router and interface lists turn each returned ID
 * into a NetObject through NetObjectFactory, using "N:" and "I:" ID prefixes. Every member opens
 * its own connection, runs one query and disposes everything before returning, so calls share no
 * state.
 */
namespace ValteMex.Netflow.Web.DAL
{
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System;
    using ValteMex.Orion.NPM.Web;
    using ValteMex.Orion.Web;
    using ValteMex.Orion.Common;

    public class AllNetflowSourcesDAL
    {
        /// <summary>
        /// DISTINCT keeps a node with several enabled source interfaces from appearing once per
        /// interface, and rows are sorted by node caption.
        /// </summary>
        const string QUERY_ROUTERS = " SELECT DISTINCT Nodes.NodeID, Nodes.Caption\r\n                                                FROM NetflowSources INNER JOIN Interfaces ON \r\n                                                     NetflowSources.InterfaceID = Interfaces.InterfaceID AND NetFlowSources.Enabled = 1 \r\n                                                     INNER JOIN Nodes ON (Interfaces.NodeID = Nodes.NodeID) \r\n                                                ORDER BY Nodes.Caption ASC ";

        const string QUERY_INTERFACES = " SELECT NetflowSources.InterfaceID\r\n                                                   FROM NetflowSources INNER JOIN Interfaces ON \r\n                                                        NetflowSources.InterfaceID = Interfaces.InterfaceID AND NetFlowSources.Enabled = 1 \r\n                                                   INNER JOIN Nodes ON Interfaces.NodeID = Nodes.NodeID\r\n                                                   WHERE Nodes.NodeID = @NodeID\r\n                                                   ORDER BY InterfaceName, InterfaceIndex ";

        /// <summary>
        /// The inner join counts only enabled source rows whose InterfaceID has a matching
        /// Interfaces row.
        /// </summary>
        const string QUERY_COUNT = " SELECT COUNT(*) AS Count \r\n                                              FROM NetflowSources NFS JOIN Interfaces I ON \r\n                                                   NFS.InterfaceID = I.InterfaceID AND NFS.Enabled = 1 ";

        /// <summary>
        /// Unlike the list queries, this has no Enabled filter, so a disabled source still reports
        /// its LastTime.
        /// </summary>
        const string QUERY_LAST_TRAFFIC = "SELECT LastTime FROM NetflowSources WHERE InterfaceID=@InterfaceID";

        /// <summary>
        /// TOP 1 with descending order yields the newest LastTime across all of the node's sources,
        /// enabled or not. SQL Server sorts nulls last in descending order, so a null comes back
        /// only when every LastTime is null.
        /// </summary>
        const string QUERY_LAST_TRAFFIC_FOR_NODE = " SELECT TOP 1 LastTime \r\n                                                              FROM NetflowSources INNER JOIN Interfaces ON (NetflowSources.InterfaceID = Interfaces.InterfaceID)\r\n                                                              WHERE NodeID=@NodeID\r\n                                                              ORDER BY LastTime DESC";

        /// <summary>
        /// Tests only that a Nodes row exists; it does not look at flow sources.
        /// </summary>
        const string QUERY_IS_NODE_MONITORED = "SELECT NodeID FROM Nodes WHERE NodeID=@NodeID";

        /// <summary>
        /// Returns a display string rather than a number, e.g. a count of 12 becomes "12
        /// interfaces".
        /// </summary>
        public static string TotalCount
        {
            get
            {
                int count = 0;

                // load data from the database
                using (SqlConnection cn = DatabaseFunctions.OpenNewDatabaseConnection())
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = cn;
                        cmd.CommandText = QUERY_COUNT;

                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                            // COUNT(*) without GROUP BY returns exactly one row, so the loop
                            // assigns count once. The cast to int matches SQL Server's int result
                            // for COUNT.
                            if (reader.HasRows)
                                while (reader.Read())
                                {
                                    count = (int)reader["Count"];
                                }
                            else
                                throw new Exception("There are no data in ServicePorts table.");
                        }
                    }
                }

                // return data
                return Convert.ToString(count) + " interfaces";
            }
        }

		/// <summary>
		/// Each NodeID becomes a factory ID such as "N:5" for NodeID 5, and the list keeps the
		/// caption order of the query.
		/// </summary>
		public static List<Node> GetRouters()
		{
            using (SqlConnection cn = DatabaseFunctions.OpenNewDatabaseConnection())
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.CommandText = QUERY_ROUTERS;

                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        List<Node> result = new List<Node>();

                        while (reader.Read())
                        {
                            try
                            {
                                string netObjectId = string.Format("N:{0}", reader[0]);
                                // A row whose object cannot be created, or is not a Node, lands in
                                // the empty catch and is skipped silently, so the list can be
                                // shorter than the result set.
                                result.Add( (Node) NetObjectFactory.Create(netObjectId) );
                            }
                            catch
                            {
                            }
                        }

                        return result;
                    }
                }
            }
		}

		/// <summary>
		/// Builds "I:&lt;InterfaceID&gt;" IDs for the node's enabled sources in the query's
		/// name/index order. Rows that fail to create or cast are dropped by the empty catch, as in
		/// GetRouters.
		/// </summary>
		public static List<Interface> GetRouterInterfaces(string nodeID)
		{
            using (SqlConnection cn = DatabaseFunctions.OpenNewDatabaseConnection())
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.CommandText = QUERY_INTERFACES;

                    cmd.Parameters.AddWithValue("@NodeID", nodeID);

                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        List<Interface> result = new List<Interface>();

                        while (reader.Read())
                        {
                            try
                            {
                                string netObjectId = string.Format("I:{0}", reader[0]);
                                result.Add((Interface)NetObjectFactory.Create(netObjectId));
                            }
                            catch
                            {
                            }
                        }

                        return result;
                    }
                }
            }
		}

        public static DateTime GetLastReceivedTime(int interfaceID)
        {
            using (SqlConnection cn = DatabaseFunctions.OpenNewDatabaseConnection())
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.CommandText = QUERY_LAST_TRAFFIC;

                    cmd.Parameters.AddWithValue("@InterfaceID", interfaceID);

                    // ExecuteScalar reads the first column of the first row, which is null when no
                    // row matches and DBNull when LastTime is null.
                    object value = cmd.ExecuteScalar();

                    //If no ports have traffic within the period, return DateTime.MinValue
                    if (value == null || value == DBNull.Value)
                    {
                        // DateTime.MinValue stands in for "never", so callers must compare against
                        // it instead of expecting null.
                        return DateTime.MinValue;
                    }

                    return Convert.ToDateTime(value);
                }
            }
        }

        /// <summary>
        /// Same null handling as GetLastReceivedTime, but the value is the newest LastTime picked
        /// by QUERY_LAST_TRAFFIC_FOR_NODE across the node's interfaces.
        /// </summary>
        public static DateTime GetLastReceivedTimeForNode(int nodeID)
        {
            using (SqlConnection cn = DatabaseFunctions.OpenNewDatabaseConnection())
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.CommandText = QUERY_LAST_TRAFFIC_FOR_NODE;

                    cmd.Parameters.AddWithValue("@NodeID", nodeID);

                    object value = cmd.ExecuteScalar();

                    //If no ports have traffic within the period, return DateTime.MinValue
                    if (value == null || value == DBNull.Value)
                    {
                        return DateTime.MinValue;
                    }

                    return Convert.ToDateTime(value);
                }
            }
        }

        public static bool IsNodeMonitored(int nodeID)
        {
            using (SqlConnection cn = DatabaseFunctions.OpenNewDatabaseConnection())
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.CommandText = QUERY_IS_NODE_MONITORED;

                    cmd.Parameters.AddWithValue("@NodeID", nodeID);

                    object value = cmd.ExecuteScalar();

                    // True when a Nodes row with that ID exists; a missing row gives null from
                    // ExecuteScalar and so false.
                    return ( (value != null) && (value != DBNull.Value) );
                }
            }
        }
    }
}
