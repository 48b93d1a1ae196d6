/*
 * Records a hostname chosen for an IP address directly in the DNS correlation table, so that it
 * takes precedence over pending resolution. The SQL converts the address to its sort value with
 * dbo.ConvertToIPSort. It then removes any queued resolve request for that value and updates the
 * existing FlowCorrelationPostDNS row, or inserts a new one. The two public overloads differ only
 * in how far ahead the cache expiration is set, and both go through ExecuteUpdate.
 */
using System.Data.SqlClient;
using ValteMex.Orion.Common;

namespace ValteMex.Netflow.DAL
{
    public class HostnameEditDAL
    {

        /// <summary>
        /// Placeholder {0} receives a DATEADD datepart keyword and {1} an integer amount. New rows
        /// get CacheDelete set to now plus the RetainCompressedDataInDays setting, or 60 days when
        /// that setting is absent, and an empty Domain.
        /// </summary>
        private const string _updateHost = @"
DECLARE @val float
set @val = dbo.ConvertToIPSort(@IPAddress)

DELETE FROM NetFlowAddressToResolve
WHERE IPAddress = @val

IF EXISTS (SELECT 1 FROM FlowCorrelationPostDNS WITH(NOLOCK) WHERE IPAddressSort = @val)
    UPDATE FlowCorrelationPostDNS
    SET Hostname=@Hostname, FullHostname=@FullHostname, CacheExpiration=DATEADD({0}, {1}, GETDATE())
    WHERE IPAddressSort = @val
ELSE
BEGIN
DECLARE @KeepData int

SELECT @KeepData=Value FROM NetFlowGlobalSettings WITH(NOLOCK)
WHERE KeyName='RetainCompressedDataInDays'
SET @KeepData=isnull(@KeepData,60)

    INSERT FlowCorrelationPostDNS(IPAddressSort, Hostname, CacheExpiration, CacheDelete, FullHostname, Domain)
	VALUES (@val, @Hostname, DATEADD({0}, {1}, GETDATE()), GETDATE()+@KeepData, @FullHostname, '')
END";


        /// <summary>
        /// Because param is formatted straight into the SQL text, it must be a valid DATEADD
        /// datepart such as YEAR or DAY, or the batch fails to compile. The connection and command
        /// are disposed once the single ExecuteNonQuery finishes.
        /// </summary>
        private static void ExecuteUpdate(string hostname, string ipAddress, string param, int add)
        {
            using (SqlConnection objConn = DatabaseFunctions.OpenNewDatabaseConnection())
            using (SqlCommand comm = new SqlCommand(string.Format(_updateHost, param, add), objConn))
            {
                comm.Parameters.AddWithValue("@Hostname", hostname);
                comm.Parameters.AddWithValue("@FullHostname", string.Format("{0} ({1})", hostname, ipAddress));
                comm.Parameters.AddWithValue("@IPAddress", ipAddress);

                comm.ExecuteNonQuery();
            }
        }

        public static void UpdateHostname(string hostname, string ipAddress)
        {
            // The entry expires ten years from the time of the call.
            ExecuteUpdate(hostname, ipAddress, "YEAR", 10);
        }

        public static void UpdateHostname(string hostname, string ipAddress, int add)
        {
            // The entry expires add days from now; for example, add = 7 expires it one week later.
            ExecuteUpdate(hostname, ipAddress, "DAY", add);
        }
    }
}
