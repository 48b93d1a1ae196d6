/*
 * Reads and writes the compression start time in the single-row NetFlowLocks table, which acts as
 * a marker that compression is in progress. Setting it stores the database server's current time
 * and clearing it stores NULL. The age query returns TimeSpan.MinValue when no time is set, and
 * IsCompressionInProgress tests for that value.
 */
using System;
using System.Data.SqlClient;
using ValteMex.Logging;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.NetFlow
{
    internal static class NetFlowLocksDAL
    {
        private static readonly Log log = new Log();

        public static void SetCompressionStartTime()
        {
            InternalSetCompressionTime("GetDate()");
        }
        public static void ClearCompressionStartTime()
        {
            InternalSetCompressionTime("NULL");
        }
        private static void InternalSetCompressionTime(string setting)
        {
            // Inserts a row first when the table is empty so the update always has a row to
            // change; the setting is spliced in as a SQL expression, and the two callers pass
            // GetDate() or NULL.
            string sql = @"if not exists (select * from NetFlowLocks)
                                insert into NetFlowLocks values (null)

                             update NetFlowLocks set CompressionStartTime = " + setting;
            using (SqlCommand cmd = SqlHelper.GetTextCommand(sql))
            {
                SqlHelper.ExecuteNonQuery(cmd);
            }
        }

        public static bool IsCompressionInProgress()
        {
            return GetCompressionStartTimeAge() != TimeSpan.MinValue;
        }

        public static TimeSpan GetCompressionStartTimeAge()
        {
            string sql = @"EXEC dbo.swsp_NetFlowLocksGetCompressionStartTimeAge";

            using (SqlCommand cmd = SqlHelper.GetTextCommand(sql))
            {
                object o = SqlHelper.ExecuteScalar(cmd);
                // A null or DBNull result means no start time is set and maps to
                // TimeSpan.MinValue; otherwise the scalar is taken as whole seconds, e.g. 90 gives
                // 1 minute 30 seconds.
                if (null == o || Convert.IsDBNull(o))
                    return TimeSpan.MinValue;
                else
                    return TimeSpan.FromSeconds( (int)o );
            }
        }
    }
}
