/*
 * Runs a caller-supplied SQL query and turns its rows into a three-column DataTable of timestamp,
 * received bytes and transmitted bytes. GetData opens a new connection, runs the query and hands
 * the reader to FormOutputList. FormOutputList reads the "DateTime" column by name and the
 * received and transmitted values by position, 1 and 2, so the query must return its columns in
 * that order.
 */
using System;
using ValteMex.Netflow.Reporting;
using ValteMex.Orion.Common;
using System.Data.SqlClient;
using System.Data;

namespace ValteMex.Netflow.DAL
{
    public class BytesTransferredDAL
    {
        public static DataTable GetData(string query)
        {
            {
                using (SqlConnection conn = DatabaseFunctions.OpenNewDatabaseConnection())
                using (SqlCommand cmd = new SqlCommand(query, conn))
                {
                    // A timeout of 0 lets the query run with no time limit.
                    cmd.CommandTimeout = 0;
                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        // Returning inside the using blocks still disposes the reader, command and
                        // connection, but only after the whole table has been built from the open
                        // reader.
                        return FormOutputList(dr);
                    }
                }
            }
        }

        private static DataTable FormOutputList(SqlDataReader reader)
        {
            DataTable outputList = new DataTable();
            outputList.Columns.Add("Labels", typeof(DateTime));
            outputList.Columns.Add("Received", typeof(Int64));
            outputList.Columns.Add("Transmitted", typeof(Int64));
            
            while (reader.Read())
            {
                Int64 transmittedVal, recievedVal;
                // The cast throws if the column holds a database null, so every row needs a
                // timestamp.
                DateTime dateVal = (DateTime)reader["DateTime"];

                string transmitted = reader[2].ToString();
                // A DBNull value's ToString gives an empty string, so a missing total becomes 0
                // instead of failing in Convert.ToInt64.
                if (!string.IsNullOrEmpty(transmitted))
                {
                    transmittedVal = Convert.ToInt64(transmitted);
                }
                else
                {
                    transmittedVal = 0;
                }

                string recieved = reader[1].ToString();
                if (!string.IsNullOrEmpty(recieved))
                {
                    recievedVal = Convert.ToInt64(recieved);
                }
                else
                {
                    recievedVal = 0;
                }

                // The value order must match the columns defined above, Labels then Received then
                // Transmitted, even though transmitted was read first.
                outputList.Rows.Add(new Object[] {dateVal, recievedVal, transmittedVal});
            }
            return outputList;
        }
    }
}
