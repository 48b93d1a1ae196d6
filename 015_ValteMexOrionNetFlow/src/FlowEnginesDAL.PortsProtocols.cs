/*
 * Reads and writes the LastPortsProtocolsUpdate entry of the global settings through stored
 * procedures. The reader throws LastUpdateNotFoundException when no row comes back. The writer
 * stores the database server's current time as text.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.NetFlow
{
    internal static partial class FlowEnginesDAL
    {
        private const string LastPortsProtocolsUpdateSetting = "LastPortsProtocolsUpdate";

        /// <summary>
        /// Same rules as LastTransportProtocolsUpdate: no row throws, a bad value yields
        /// DateTime.MinValue.
        /// </summary>
        public static DateTime LastPortsProtocolsUpdate(string hostName)
        {
            using (SqlCommand cmd = SqlHelper.GetTextCommand("EXEC dbo.swsp_NetFlowGlobalSettingsGetSettings @Name"))
            {
                cmd.Parameters.Add("@Name", SqlDbType.VarChar, 255).Value = LastPortsProtocolsUpdateSetting;
                using (var reader = (SqlDataReader)SqlHelper.ExecuteReader(cmd))
                {
                    if (!reader.HasRows)
                        throw new LastUpdateNotFoundException();

                    // Only the first row is read, and only its first column.
                    reader.Read();
                    DateTime result;
                    // The result of TryParse is ignored, so a value that cannot be parsed leaves
                    // result at DateTime.MinValue. Parsing follows the current culture's rules.
                    DateTime.TryParse(DatabaseFunctions.GetString(reader, 0), out result);
                    return result;
                }
            }
        }

        public static void UpdateLastMonitoredPortsProtocols()
        {
            // Style 120 formats GetDate() as yyyy-mm-dd hh:mi:ss, the text that
            // LastPortsProtocolsUpdate later parses.
            const string updateSql = @"declare @CurDate varchar(255)
                             select @CurDate = convert( varchar(255), GetDate(), 120 )
                             exec swsp_netflowSetGlobalSetting @Name, @CurDate";

            using (SqlCommand cmd = SqlHelper.GetTextCommand(updateSql))
            {
                cmd.Parameters.Add("@Name", SqlDbType.VarChar, 255).Value = LastPortsProtocolsUpdateSetting;
                SqlHelper.ExecuteNonQuery(cmd);
                _log.Debug("The LastPortsProtocolsUpdate is NULL and was UPDATED in the Global Settings table");
            }
        }
    }
}
