/*
 * Counts stored items older than a retention cutoff. The keep-compressed-data setting, in days,
 * falls back to 60 when empty, and the resulting cutoff date goes to a stored procedure whose
 * scalar result is returned.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Orion.Common;
using ValteMex.Netflow.DAL;

namespace ValteMex.Netflow.Web.DAL
{
    public class FlowCorrelationPostDNSDAL
    {
        public static int GetExpiredItemsCount()
        {
            string keepDataString = GlobalSettingsDAL.KeepCompressedData;
            TimeSpan keepCompressedData = string.IsNullOrEmpty(keepDataString) ? TimeSpan.FromDays(60) : TimeSpan.FromDays(Convert.ToInt16(keepDataString));

            using (var sqlCommand = SqlHelper.GetStoredProcCommand("dbo.swsp_GetExpiredItemsCount"))
            {
                // Duration() drops any sign, so "30" or "-30" both give a cutoff 30 days before
                // local now.
                sqlCommand.Parameters.Add("@DeleteThreshold", SqlDbType.DateTime).Value = DateTime.Now.Add(- keepCompressedData.Duration());

                int totalCount = (int)SqlHelper.ExecuteScalar(sqlCommand);
                return totalCount;
            }

        }
    }
}
