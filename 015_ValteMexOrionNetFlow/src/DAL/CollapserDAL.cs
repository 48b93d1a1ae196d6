/*
 * Reads and stamps the last run time of level 3 grooming in the maintenance statistic table, under
 * the operation name GroomLevel3. The delay it returns pushes the next grooming past midnight once
 * grooming has already run today.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.NetFlow.DAL
{
    internal class CollapserDAL
    {
        internal static double GetNextGroomingTime()
        {
            // Minutes until the next grooming. The value is 15 when no row exists or when the last
            // run was on an earlier day.
            double nextGroomTime = 15;
            
            const string sqlQuery = @"Select LastExecuted
                           From NetFlowDataBaseMaintenanceStatistic WITH (NOLOCK) WHERE Operation=@opName";

            using (SqlCommand sqlCommand = SqlHelper.GetTextCommand(sqlQuery))
            {
                sqlCommand.Parameters.AddWithValue("@opName", "GroomLevel3");
                using (IDataReader reader = SqlHelper.ExecuteReader(sqlCommand))
                {
                    if(reader.Read())
                    {
                        DateTime lastGroomTime = reader.GetDateTime(0);
                        // After a run today, the wait lasts until local midnight. At 22:30 this
                        // gives 90 minutes.
                        if(lastGroomTime.Date == DateTime.Today)
                            nextGroomTime = (DateTime.Today.AddDays(1) - DateTime.Now).TotalMinutes;
                    }
                }
            }

            return nextGroomTime;
        }

        internal static void UpdateGroomingStats()
        {
             // Updates the row when it exists and inserts it otherwise, stamping the database
             // server's current time.
             const string sqlQuery = @"IF EXISTS (SELECT 1 FROM NetFlowDataBaseMaintenanceStatistic WITH (NOLOCK) WHERE Operation=@OpName)
                 UPDATE NetFlowDataBaseMaintenanceStatistic 
                 Set LastExecuted = GetDate() 
                 Where Operation=@OpName
                 ELSE
                 INSERT NetFlowDataBaseMaintenanceStatistic(Operation, LastExecuted)
                 VALUES (@OpName, GetDate())";

            using (SqlCommand sqlCommand = SqlHelper.GetTextCommand(sqlQuery))
            {
                sqlCommand.Parameters.AddWithValue("@OpName", "GroomLevel3");
                SqlHelper.ExecuteNonQuery(sqlCommand);
            }
        }
    }
}
