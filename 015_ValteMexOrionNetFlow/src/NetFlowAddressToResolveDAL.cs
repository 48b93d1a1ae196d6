/*
 * Moves IP addresses that wait for name resolution between the program and the
 * NetFlowAddressToResolve table. AddAddresses bulk-copies new addresses in portions.
 * AddUpdateAddresses first refreshes the cache expiry of addresses already known in
 * FlowCorrelationPostDNS and queues only the rest. The two TryGet methods fetch the next address,
 * or a batch, chosen by swsp_NetFlowAddressToResolve, each with the DNSFunction to apply.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Win32;
using ValteMex.Orion.Common;
using ValteMex.Orion.NetFlow.PropertyAccessors;
using ValteMex.Netflow.Common;
using ValteMex.Logging;

namespace ValteMex.Orion.NetFlow
{
	internal class NetFlowAddressToResolveDAL : INetFlowAddressToResolveDAL
	{
		private static readonly Log _log = new Log();

		public void AddAddresses(IList<IPAddressToResolve> ipAddresses)
		{
			if (ipAddresses.Count == 0)
				return;

			using (var reader = new EnumerableDataReader<IPAddressToResolve>(IPAddressToResolvePropertyAccessor.Default, ipAddresses, Settings.DatabaseDefaultTransactionPortion))
			{
				// The do-while writes the first portion before asking for the next, so a short
				// list goes out in a single copy; each NextPortion that returns true triggers one
				// more copy.
				do
				{
					SqlHelperExtensions.ExecuteBulkCopy("NetFlowAddressToResolve", reader);
				} while (reader.NextPortion());
			}
		}

		public void AddUpdateAddresses(IList<IPAddressToResolve> ipAddresses)
		{
			if(ipAddresses.Count == 0)
				return;
			
			// With IGNORE_DUP_KEY, the bulk copy drops rows whose IPAddress is already present
			// instead of failing the whole copy; #tmpUpdated collects the addresses the UPDATE
			// touched.
			const string createTempTableText = @"
CREATE TABLE #tmpUpdated([IPAddress] [bigint] NOT NULL)
CREATE UNIQUE CLUSTERED INDEX [PK_#tmpUpdated] ON [#tmpUpdated] ([IPAddress] ASC) 

CREATE TABLE #tmpIPtoResolve(
                        [IPAddress] [bigint] NOT NULL,
		                [Reason] [tinyint] NOT NULL,
	                	[Timestamp] [datetime] NOT NULL
                    )
CREATE UNIQUE CLUSTERED INDEX [PK_#tmpIPtoResolve] ON [#tmpIPtoResolve] ([IPAddress] ASC) 
WITH IGNORE_DUP_KEY";



			// Both temp tables live only in this connection's session, so creation, bulk copy and
			// the update batch must all use this one connection.
			using (var conn = DatabaseFunctions.OpenNewDatabaseConnection())
			{
				using (var createCmd = new SqlCommand(createTempTableText, conn))
				{
					createCmd.ExecuteNonQuery();
				}
				using (var reader = new EnumerableDataReader<IPAddressToResolve>(IPAddressToResolvePropertyAccessor.Default, ipAddresses))
				{
					using (SqlBulkCopy bulkcopy = new SqlBulkCopy(conn))
					{
						bulkcopy.DestinationTableName = "#tmpIPtoResolve";
						bulkcopy.BulkCopyTimeout = 0;
						bulkcopy.WriteToServer(reader);
					}
				}
				// Only cache rows whose CacheExpiration year is not later than the current year
				// are updated; every other address, including those with later expirations, is
				// queued again.
				const string insertAndDeleteText = @"
-- update only hosts which are not edited manually
UPDATE FlowCorrelationPostDNS
SET CacheExpiration = #tmpIPtoResolve.[Timestamp]
OUTPUT INSERTED.IPAddressSort INTO #tmpUpdated
FROM #tmpIPtoResolve
WHERE FlowCorrelationPostDNS.IPAddressSort = #tmpIPtoResolve.IPAddress 
    and DATEDIFF(yy, GETDATE(), FlowCorrelationPostDNS.CacheExpiration)<1

-- rest of hosts we put back to AddressToResolve
INSERT into NetFlowAddressToResolve
SELECT s.* FROM #tmpIPtoResolve s
	LEFT JOIN #tmpUpdated d ON d.IPAddress=s.IPAddress
WHERE d.IPAddress IS NULL 

SELECT @@ROWCOUNT

DROP TABLE #tmpIPtoResolve
DROP TABLE #tmpUpdated";


				using (var insertCommand = new SqlCommand(insertAndDeleteText))
				{
                    insertCommand.CommandTimeout = 0;
					// SELECT @@ROWCOUNT directly follows the INSERT, so the scalar is the number
					// of addresses queued, not the number updated.
					int count = (int)SqlHelper.ExecuteScalar(insertCommand, conn);
					_log.InfoFormat("Inserted {0} records into addressToResolve table", count);
				}
			}
		}

		public bool TryGetNextAddressToResolve(out double ipAddress, out DNSFunction function)
		{
		    const string procedureCall = "EXEC dbo.swsp_NetFlowAddressToResolve";
            using (var cmd = SqlHelper.GetTextCommand(procedureCall))
            {
                cmd.CommandTimeout = 0;
                using (SqlDataReader reader = (SqlDataReader) SqlHelper.ExecuteReader(cmd))
                {
                    if (reader.HasRows == false)
                    {
                        ipAddress = 0;
                        function = DNSFunction.Check;
                        return false;
                    }
                    
                    // Only the first row is read; with no row, the false result means the outputs
                    // carry no address.
                    reader.Read();

                    ipAddress = DatabaseFunctions.GetLong(reader, 0);
                    function = (DNSFunction)DatabaseFunctions.GetByte(reader, 1);
                }
            }
		    return true;
		}

        public bool TryGetNextXAddressesToResolve(Dictionary<double, DNSFunction> addressesToResolve, int rowsToFetchForNameResolutionCount)
        {
            const string procedureCall = "EXEC dbo.swsp_NetFlowAddressToResolve @RowsToFetchCount";
            using (var cmd = SqlHelper.GetTextCommand(procedureCall))
            {
                cmd.CommandTimeout = 0;
                cmd.Parameters.Add("@RowsToFetchCount", SqlDbType.Int).Value = rowsToFetchForNameResolutionCount;
                using (var reader = (SqlDataReader) SqlHelper.ExecuteReader(cmd))
                {
                    if (false == reader.HasRows)
                    {
                        // The dictionary is emptied only when nothing comes back. On success,
                        // existing entries remain and each returned address overwrites its own
                        // key, so a repeated address keeps the last function read.
                        addressesToResolve.Clear();
                        return false;
                    }
                    while (reader.Read())
                    {
                        addressesToResolve[DatabaseFunctions.GetLong(reader, 0)] = (DNSFunction)DatabaseFunctions.GetByte(reader, 1);
                    }
                }
            }
            return true;
        }
	}
}
