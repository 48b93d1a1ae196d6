/*
 * Looks up the engine ID for a host name through the swsp_EnginesGetEngineId stored procedure. It
 * returns 0 when the procedure yields no row, and otherwise the first column of the first row.
 */
using System.Data;
using System.Data.SqlClient;
using ValteMex.Logging;
using ValteMex.Orion.Common;


namespace ValteMex.Orion.NetFlow
{
    internal static class EnginesDAL
    {
        public static int GetEngineId(string hostName)
        {
            const string sql = @"EXEC dbo.swsp_EnginesGetEngineId @ServerName";

            using (SqlCommand cmd = SqlHelper.GetTextCommand(sql))
            {
                cmd.Parameters.Add("@ServerName", SqlDbType.VarChar, 50).Value = hostName;

                using (SqlDataReader reader = (SqlDataReader)SqlHelper.ExecuteReader(cmd))
                {
                    if (!reader.HasRows)
                        return 0;

                    reader.Read();

                    return DatabaseFunctions.GetInt32(reader, 0);
                }
            }
        }
    }
}
