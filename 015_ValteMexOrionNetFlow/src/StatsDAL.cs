/*
 * Sends a receiver's counts of flow records on monitored and unmonitored ports to the stored
 * procedure swsp_NetFlowReceiverStatsUpdate, one call per update.
 */
using System.Data;
using System.Data.SqlClient;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// The receiver's statistics: flows on monitored and on unmonitored ports since the last update.
    /// </summary>
    internal static class StatsDAL
    {
        public static void UpdateReceiverStats(string receiverID, int monitoredPDUs, int unmonitoredPDUs)
        {
            using (SqlCommand cmd = SqlHelper.GetTextCommand("EXEC dbo.swsp_NetFlowReceiverStatsUpdate @ReceiverID, @Monitored, @Unmonitored"))
            {
                // Values go in as typed parameters, not into the command text; the receiver ID is
                // declared as varchar of 50.
                cmd.Parameters.Add("@ReceiverID", SqlDbType.VarChar, 50).Value = receiverID;
                cmd.Parameters.Add("@Monitored", SqlDbType.Int).Value = monitoredPDUs;
                cmd.Parameters.Add("@Unmonitored", SqlDbType.Int).Value = unmonitoredPDUs;
                SqlHelper.ExecuteNonQuery(cmd);
            }
        }
    }
}
