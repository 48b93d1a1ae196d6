/*
 * Builds a SQL Server connection string from the Orion configuration with asynchronous processing
 * turned on, caches it in a static field on first use, and opens new connections with it.
 */
using System.Data.SqlClient;
using ValteMex.Netflow.Config;
using ValteMex.Orion.Common;

namespace ValteMex.Netflow.Reporting
{
    internal static class AsyncDBHelper
    {
        private static string _connString;

        public static string AsyncConnectionString
        {
            get
            {
                if (_connString == null)
                {
                    var builder = new SqlConnectionStringBuilder(OrionConfiguration.ConnectionString);
                    // If the configured string already enables asynchronous processing, it is kept
                    // unchanged, including its own pool size.
                    if (!builder.AsynchronousProcessing)
                    {
                        builder.AsynchronousProcessing = true;

                        // the larger the pool here, the better
                        // assuming that we do not flood the SQLServer with more connections than it may handle
                        builder.MaxPoolSize = ModuleConfig.MaxPoolSize;
                    }

                    _connString = builder.ConnectionString;
                }
                return _connString;
            }
        }

        public static SqlConnection OpenAsyncSqlConnection()
        {
            var connection = new SqlConnection(AsyncConnectionString);
            // The connection is returned open, and the caller must dispose of it.
            connection.Open();
            return connection;
        }
    }
}
