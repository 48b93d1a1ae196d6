/*
 * Reads, updates and deletes collector rows in the FlowEngines table, keyed by ServerName. Each
 * static method opens its own connection through DatabaseFunctions.OpenNewDatabaseConnection, runs
 * a single command and disposes the command and connection in nested using blocks. No state is
 * kept between calls, so the methods can be called in any order.
 */
namespace ValteMex.Netflow.DAL
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using ValteMex.Orion.Common;

    public class NetflowCollectorServicesDAL
    {
		private static string updateQuery = " UPDATE FlowEngines     \r\n                                               SET NetFlowPort = @Port\r\n                                               WHERE ServerName=@ServerName ";

        /// <summary>
        /// Removes the rows whose ServerName equals the given name exactly; % and _ are
        /// matched literally.
        /// </summary>
        const string QUERY_DELETE = " DELETE FROM FlowEngines      \r\n                                               WHERE ServerName = @ServerName ";

        public static DataTable GetData()
        {
            // load data from the database
            using (SqlConnection cn = DatabaseFunctions.OpenNewDatabaseConnection())
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
					// Grouping by all three stored columns shows each distinct ServerName,
					// keep-alive and port combination once. StatusTime is the minute boundaries
					// crossed since the last keep-alive, e.g. keep-alive 10:00 and server time
					// 10:07 gives 7.
					cmd.CommandText = " SELECT ALL ServerName, FlowCollectorKeepAlive AS KeepAlive, NetflowPort,\r\n                                                    DateDiff(minute,FlowCollectorKeepAlive,getdate()) as StatusTime\r\n\t\t                                 FROM FlowEngines\r\n\t\t                                 GROUP BY ServerName, FlowCollectorKeepAlive, NetflowPort";

                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        DataTable result = new DataTable();
                        // An empty result raises an exception instead of returning an empty table,
                        // so callers must catch it to handle the case where no collectors exist.
                        if (reader.HasRows)
                        {
                            result.Load(reader);
                        }
                        else
                            throw new Exception("No NetFlow Collector Services were found.");

                        return result;

                    }
                }
            }
        }

        public static void UpdateRow(string serverName, string port)
        {
            // update row in FlowEngines table
            using (SqlConnection cn = DatabaseFunctions.OpenNewDatabaseConnection())
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.CommandText = updateQuery;
                    // Null arguments are replaced with empty strings so both parameters always
                    // carry a value; a null server name therefore matches only rows whose
                    // ServerName is empty.
                    cmd.Parameters.AddWithValue("@Port", port ?? string.Empty);
                    cmd.Parameters.AddWithValue("@ServerName", serverName ?? string.Empty);
                    cmd.ExecuteNonQuery();
                }
            }
        }


        /// <summary>
        /// Matches on ServerName alone, so every row for that server is removed; a name with no
        /// rows deletes nothing and raises no error.
        /// </summary>
        public static void DeleteRow(string serverName)
        {
            using (SqlConnection cn = DatabaseFunctions.OpenNewDatabaseConnection())
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.CommandText = QUERY_DELETE;
                    cmd.Parameters.AddWithValue("@ServerName", serverName ?? string.Empty);
                    cmd.ExecuteNonQuery();
                }
            }
        }


    }
}
