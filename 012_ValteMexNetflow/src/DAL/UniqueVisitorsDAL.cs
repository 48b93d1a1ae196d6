using System;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Orion.Common;

namespace ValteMex.Netflow.DAL
{
    public class UniqueVisitorsDAL
    {
        /// <summary>
        /// Retrieves data for charts
        /// </summary>
        /// <param name="query">SQL Query</param>
        /// <returns>Table</returns>
        public static DataTable GetData(string query)
        {
            using (SqlConnection connection = DatabaseFunctions.OpenNewDatabaseConnection())
            {
                using (SqlCommand command = new SqlCommand(query, connection))
                {
                    // Zero means no time limit, so long chart queries never time out.
                    command.CommandTimeout = 0;
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            return FormOutputList(reader);
                        }
                    }
                }
            }
            return new DataTable();
        }

        /// <summary>
        /// Takes SQL Query and returns Datatable for a chart
        /// </summary>
        /// <param name="reader">Reader with a Query</param>
        /// <returns>Table</returns>
        private static DataTable FormOutputList(SqlDataReader reader)
        {
            DataTable dataTable = new DataTable();

            // Constructing columns for Table
            dataTable.Columns.Add("Labels", typeof(DateTime));
            dataTable.Columns.Add("Visitors", typeof(int));

            while (reader.Read())
            {
                dataTable.Rows.Add(new object[] { reader["DateTime"], reader["Visitors"] });
            }
            return dataTable;
        }
    }
}
