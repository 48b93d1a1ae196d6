/*
 * Reads and resets unmonitored-port statistics through SqlHelper commands. GetUnmonitoredPortStats
 * copies each row of NetFlowUnmonitoredPortStats into an UnmonitoredPortStruct, and returns an
 * empty list when the table has no rows.
 */
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using ValteMex.Netflow.Web.Utility;
using ValteMex.Orion.Common;
using System.Data;

namespace ValteMex.Netflow.Web.DAL
{
    public class StatsDAL
    {
        public static IList<UnmonitoredPortStruct> GetUnmonitoredPortStats()
        {
            IList<UnmonitoredPortStruct> statData = new List<UnmonitoredPortStruct>();
            string selectSql = @"SELECT ReceiverID, MonitoredPDUCount, UnmonitoredPDUCount, LastUpdate
                            FROM [dbo].[NetFlowUnmonitoredPortStats]";
            using (SqlCommand selectCmd = SqlHelper.GetTextCommand(selectSql))
            {
                using (IDataReader dr = SqlHelper.ExecuteReader(selectCmd))
                {
                    while (dr.Read())
                    {
                        // Columns are read by name through DatabaseFunctions helpers, in the order
                        // the UnmonitoredPortStruct constructor takes them.
                        UnmonitoredPortStruct dataStruct = new UnmonitoredPortStruct(
                            DatabaseFunctions.GetString(dr, "ReceiverID"),
                            DatabaseFunctions.GetInt32(dr, "MonitoredPDUCount"),
                            DatabaseFunctions.GetInt32(dr, "UnmonitoredPDUCount"),
                            DatabaseFunctions.GetDateTime(dr, "LastUpdate"));
                        statData.Add(dataStruct);
                    }
                }
            }
            return statData;
        }

        public static void RemoveAllUnmonitoredPortData()
        {
            // Deletes no rows itself: it rewinds the LastExecuted time of the "Unmonitored port
            // data cleanup" maintenance entry to 1 January 1900 (style 104 parses dd.mm.yyyy),
            // leaving any removal to whatever reads that entry.
            string deleteSql =
                @"UPDATE NetFlowDataBaseMaintenanceStatistic Set LastExecuted = CONVERT(datetime,'01.01.1900',104) 
                                Where Operation=@OpName";
            using (SqlCommand deleteCmd = SqlHelper.GetTextCommand(deleteSql))
            {
                deleteCmd.Parameters.AddWithValue("@OpName", "Unmonitored port data cleanup");
                SqlHelper.ExecuteNonQuery(deleteCmd);
            }
        }
    }
}
