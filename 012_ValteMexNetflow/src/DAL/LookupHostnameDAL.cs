using System.Data.SqlClient;
using ValteMex.Orion.Common;

namespace ValteMex.Netflow.DAL
{
    /// <summary>
    /// Provides access to cases where NetFlow needs to lookup a hostname from the database.
    /// </summary>
    public static class LookupHostnameDAL
    {
        private const string QUERY_ENQUEUE =
        @"
insert into NetFlowAddressToResolve values (@ipAddress, @reason, GETDATE())";

        /// <summary>
        /// Inserts a new row in the database table NetFlowAddressToResolve to resolve for address
        /// </summary>
        /// <param name="ipAddress">IPv4 IP Address</param>
        public static void EnqueueIPAddress(long ipAddress)
        {
            using (SqlConnection connection = DatabaseFunctions.OpenNewDatabaseConnection())
            {
                using (SqlCommand command = new SqlCommand(QUERY_ENQUEUE, connection))
                {
                    command.Parameters.AddWithValue("@ipAddress", ipAddress);
                    command.Parameters.AddWithValue("@reason", DNSFunction.Check);
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
