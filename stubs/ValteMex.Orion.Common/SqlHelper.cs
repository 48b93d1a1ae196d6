// Stand-in for the platform's ValteMex.Orion.Common.SqlHelper (the maker's platform, not available):
// commands over System.Data.SqlClient; each call without a connection opens its own.
using System;
using System.Data;
using System.Data.SqlClient;

namespace ValteMex.Orion.Common
{
    public static partial class SqlHelper
    {
        /// <summary>Milliseconds after which a query counts as long-running.</summary>
        public static int LongRunningQueryTime = 30000;

        public static SqlCommand GetTextCommand(string text)
        {
            return new SqlCommand(text) { CommandType = CommandType.Text };
        }

        public static SqlCommand GetStoredProcCommand(string name)
        {
            return new SqlCommand(name) { CommandType = CommandType.StoredProcedure };
        }

        /// <summary>The reader owns its connection: disposing the reader closes it.</summary>
        public static IDataReader ExecuteReader(SqlCommand command)
        {
            SqlConnection connection = DatabaseFunctions.OpenNewDatabaseConnection();
            try
            {
                command.Connection = connection;
                return command.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                connection.Dispose();
                throw;
            }
        }

        public static object ExecuteScalar(SqlCommand command)
        {
            using (SqlConnection connection = DatabaseFunctions.OpenNewDatabaseConnection())
                return ExecuteScalar(command, connection, null);
        }

        public static object ExecuteScalar(SqlCommand command, SqlConnection connection)
        {
            return ExecuteScalar(command, connection, null);
        }

        public static object ExecuteScalar(SqlCommand command, SqlConnection connection, SqlTransaction transaction)
        {
            command.Connection = connection;
            command.Transaction = transaction;
            return command.ExecuteScalar();
        }

        public static int ExecuteNonQuery(SqlCommand command)
        {
            using (SqlConnection connection = DatabaseFunctions.OpenNewDatabaseConnection())
                return ExecuteNonQuery(command, connection, null);
        }

        public static int ExecuteNonQuery(SqlCommand command, SqlConnection connection, SqlTransaction transaction)
        {
            command.Connection = connection;
            command.Transaction = transaction;
            return command.ExecuteNonQuery();
        }

        public static DataTable ExecuteDataTable(SqlCommand command)
        {
            using (SqlConnection connection = DatabaseFunctions.OpenNewDatabaseConnection())
            {
                command.Connection = connection;
                DataTable table = new DataTable();
                using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                    adapter.Fill(table);
                return table;
            }
        }
    }
}
