/*
 * Reads at most 25 unacknowledged events whose type lies between 300 and 399, newest first, and
 * copies five of their columns into a new DataTable that it returns.
 */
using System;
using System.Data.SqlClient;
using System.Data;

using ValteMex.Orion.Common;

namespace ValteMex.Netflow.DAL
{
    public class Last25EventsDAL
    {
        public static DataTable GetEvents()
        {
            string sqlstring =
                "SELECT TOP 25 Events.* \r\n" +
                "                                   FROM Events LEFT OUTER JOIN Nodes ON Nodes.NodeID = Events.NetworkNode \r\n" +
                "WHERE (Events.EventType>=300 AND Events.EventType<=399) AND (Events.Acknowledged=0) ORDER BY EventTime DESC ";


            using (SqlConnection conn = DatabaseFunctions.OpenNewDatabaseConnection())
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.CommandText = sqlstring;

                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        // The column types are fixed here, so Rows.Add converts each reader value
                        // to them; DBNull is kept as it is, and a value that cannot be converted
                        // makes the call throw.
                        DataTable dr = new DataTable();

                        dr.Columns.Add("EventType", typeof(short));
                        dr.Columns.Add("EventTime", typeof(DateTime));
                        dr.Columns.Add("NetObjectID", typeof(int));
                        dr.Columns.Add("NetObjectType", typeof(string));
                        dr.Columns.Add("Message", typeof(string));

                        while (reader.Read())
                        {
                            // Values are read by column name, so the query must return columns
                            // with these five names or the indexer throws.
                            dr.Rows.Add(new object[] { reader["EventType"], reader["EventTime"], reader["NetObjectID"], reader["NetObjectType"], reader["Message"] });
                        }
                        // Returning inside the using blocks closes the reader, command and
                        // connection; the table is already filled in memory and stays usable after
                        // they are gone.
                        return dr;
                    }
                }
            }
        }
    }
}
