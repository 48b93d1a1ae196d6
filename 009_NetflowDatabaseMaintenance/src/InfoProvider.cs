/*
 * Counts expired flow items by calling a stored procedure with a cutoff time of now minus the
 * compressed-data retention period.
 */
using System;
using System.Data.SqlClient;
using ValteMex.Orion.Common;
using ValteMex.Netflow.DataBaseMaintenance;

namespace NetflowDatabaseMaintenance
{
    static class InfoProvider
    {
        public static int GetExpiredItemsCount()
        {
            var thresholdSpan = DatabaseMaintenanceHelper.CompressedDataRetainPeriod;
            int count;
            const string cmdText = "dbo.swsp_GetExpiredItemsCount";
            using (var cmd = SqlHelper.GetStoredProcCommand(cmdText))
            {
                // Duration() makes the span positive, so the cutoff is never in the future: a
                // 7-day period gives now minus 7 days.
                cmd.Parameters.Add("@DeleteThreshold", System.Data.SqlDbType.DateTime).Value =
                    DateTime.Now.Add(-thresholdSpan.Duration());
                count = (int) SqlHelper.ExecuteScalar(cmd);
            }
            return count;
        }
    }
}
