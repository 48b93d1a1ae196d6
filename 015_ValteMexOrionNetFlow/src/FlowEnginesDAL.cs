/*
 * Provides static data access for flow engines and the NetFlowGlobalSettings key/value table, plus
 * the exception raised when a "last update" setting has no row. Registering an engine stores it
 * and then runs the compression-engine reset procedure with the configured timeout. The
 * compression-engine name is written upper-cased and compared without regard to case. The three
 * "last update" timestamps are written by the server as style-120 text and read back with
 * DateTime.TryParse. The two cache expiration values are read once and then held in static fields
 * for the rest of the process.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Logging;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// Thrown by the Last*Update readers when the settings procedure returns no rows; the protected
    /// constructor lets the exception be deserialized.
    /// </summary>
    [Serializable]
    public class LastUpdateNotFoundException : Exception
    {
        public LastUpdateNotFoundException() { }
        public LastUpdateNotFoundException(string msg) : base(msg) { }
        public LastUpdateNotFoundException(string msg, Exception ex) : base(msg, ex) { }
        protected LastUpdateNotFoundException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    internal static partial class FlowEnginesDAL
    {
        private static readonly Log _log = new Log();

        /// <summary>
        /// Both fields stay null until their property is first read and afterwards keep that value,
        /// so later changes in the database are not picked up. There is no locking, so concurrent
        /// first reads may each run the query.
        /// </summary>
        private static int? _CacheExpirationDays;
        private static int? _CacheExpirationDaysNotResolved;

        /// <summary>
        /// Passes the host name exactly as given, while InsertEngine and the compression-engine
        /// methods upper-case it.
        /// </summary>
        public static void UpdateKeepAlive(string hostName)
        {
            using (_log.Block("UpdateKeepAlive"))
            {
                const string sqlCommand = "EXEC dbo.swsp_FlowEnginesUpdKeepAlive @ServerName";
                using (var cmd = SqlHelper.GetTextCommand(sqlCommand))
                {
                    cmd.Parameters.Add("@ServerName", SqlDbType.VarChar, 50).Value = hostName;
                    SqlHelper.ExecuteNonQuery(cmd);
                }
            }
        }

        /// <summary>
        /// Stores the host upper-cased with its port text, and then always runs the
        /// compression-engine reset for this host using Settings.CompressionEngineTimeout.
        /// </summary>
        public static void InsertEngine(string hostName, string netFlowPort)
        {
            const string sqlCommand = "EXEC dbo.swsp_FlowEnginesInsEngine @ServerName, @NetFlowPort";
            using (SqlCommand cmd = SqlHelper.GetTextCommand(sqlCommand))
            {
                cmd.Parameters.Add("@ServerName", SqlDbType.VarChar, 50).Value = hostName.ToUpperInvariant();
                cmd.Parameters.Add("@NetFlowPort", SqlDbType.VarChar, 2000).Value = netFlowPort;
                SqlHelper.ExecuteNonQuery(cmd);
            }

            ResetCompressionEngineIfNotResponding(Settings.CompressionEngineTimeout, hostName);
        }

        public static void ResetCompressionEngineIfNotResponding(TimeSpan compressionEngineTimeout, string hostName)
        {
            const string sqlCommand = "EXEC dbo.swsp_FlowEnginesResetCompressionEngine @TimeoutInSeconds,@NewCompressionEngine";
            using (SqlCommand cmd = SqlHelper.GetTextCommand(sqlCommand))
            {
                // Sends the timeout as whole seconds, so a TimeSpan of 5 minutes is passed as 300.
                cmd.Parameters.Add("@TimeoutInSeconds", SqlDbType.Int).Value = compressionEngineTimeout.TotalSeconds;
                cmd.Parameters.Add("@NewCompressionEngine", SqlDbType.VarChar, 50).Value = hostName.ToUpperInvariant();
                SqlHelper.ExecuteNonQuery(cmd);
            }
        }

        public static void SetCompressionEngine(string hostName)
        {
            const string sqlCommand = "exec swsp_netflowSetGlobalSetting 'CompressionEngineName', @NewCompressionEngine";
            using (SqlCommand cmd = SqlHelper.GetTextCommand(sqlCommand))
            {
                cmd.Parameters.Add("@NewCompressionEngine", SqlDbType.VarChar, 50).Value = hostName.ToUpperInvariant();
                SqlHelper.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Returns true only when the stored name equals hostName ignoring case. If the setting is
        /// missing or is not a string, the as cast yields null, which String.Compare matches only
        /// against a null hostName.
        /// </summary>
        public static bool IsHostTheCompressionEngine(string hostName)
        {
            const string sqlCommand = "EXEC dbo.swsp_NetFlowGlobalSettingsGetSettings 'CompressionEngineName'";

            using (SqlCommand cmd = SqlHelper.GetTextCommand(sqlCommand))
            {
                var compressionEngine = SqlHelper.ExecuteScalar(cmd) as string;
                return String.Compare(hostName, compressionEngine, StringComparison.InvariantCultureIgnoreCase) == 0;
            }
        }

        /// <summary>
        /// Returns an empty dictionary when the procedure finds no row for the server. Otherwise it
        /// adds the keep-alive time and port, then every global setting as a string.
        /// </summary>
        public static Dictionary<string, object> FindEngineSettings(string hostName)
        {
            var result = new Dictionary<string, object>();
            const string sqlQuery = "EXEC dbo.swsp_NetFlowGlobalSettingsFind @ServerName";
            using (SqlCommand command = SqlHelper.GetTextCommand(sqlQuery))
            {
                command.Parameters.Add("@ServerName", SqlDbType.VarChar).Value = hostName;
                using (IDataReader reader = SqlHelper.ExecuteReader(command))
                {
                    if (reader.Read())
                    {
                        result.Add("NetFlowReceiverServiceKeepAlive", DatabaseFunctions.GetDateTime(reader, 0));
                        result.Add("NetFlowPort", DatabaseFunctions.GetString(reader, 1));
                    }
                }
            }

            // Global settings are skipped for an unknown server, so callers can use an empty
            // result to detect it.
            if (result.Count == 0)
                return result;

            const string globalSettingsQuery = "select KeyName, Value from NetFlowGlobalSettings";
            using (SqlCommand command = SqlHelper.GetTextCommand(globalSettingsQuery))
                using (IDataReader reader = SqlHelper.ExecuteReader(command))
                {
                    while (reader.Read())
                    {
                        var key = DatabaseFunctions.GetString(reader, 0);
                        var value = DatabaseFunctions.GetString(reader, 1);
                        // The first value seen for a key wins, so the two engine values take
                        // precedence over global keys with the same name, and duplicate keys do
                        // not throw.
                        if (!result.ContainsKey(key))
                            result.Add(key, value);
                    }
                }

            return result;
        }

        /// <summary>
        /// Stores the database server's current time as style-120 text (yyyy-mm-dd hh:mi:ss), which
        /// LastIPAddressGroupUpdate later parses.
        /// </summary>
        public static void UpdateLastIPAddressGroup()
        {
            const string updateSql = @"declare @CurDate varchar(255)
                             select @CurDate = convert( varchar(255), GetDate(), 120 )
                             exec swsp_netflowSetGlobalSetting 'LastIPAddressGroupUpdate', @CurDate";

            using (SqlCommand cmd = SqlHelper.GetTextCommand(updateSql))
            {
                SqlHelper.ExecuteNonQuery(cmd);
                _log.Debug("The LastIPAddressGroupUpdate is NULL and was UPDATED in the Global Settings table");
            }
        }

        /// <summary>
        /// Same pattern as UpdateLastIPAddressGroup, writing the LastToSUpdate key that
        /// LastToSUpdate reads.
        /// </summary>
        public static void UpdateLastToS()
        {
            const string updateSql = @"declare @CurDate varchar(255)
                             select @CurDate = convert( varchar(255), GetDate(), 120 )
                             exec swsp_netflowSetGlobalSetting 'LastToSUpdate', @CurDate";

            using (SqlCommand cmd = SqlHelper.GetTextCommand(updateSql))
            {
                SqlHelper.ExecuteNonQuery(cmd);
                _log.Debug("The LastToSUpdate is NULL and was UPDATED in the Global Settings table");
            }
        }

        /// <summary>
        /// Same pattern again for the LastTransportProtocolsUpdate key read by
        /// LastTransportProtocolsUpdate.
        /// </summary>
        public static void UpdateLastMonitoredProtocols()
        {
            const string updateSql = @"declare @CurDate varchar(255)
                             select @CurDate = convert( varchar(255), GetDate(), 120 )
                             exec swsp_netflowSetGlobalSetting 'LastTransportProtocolsUpdate', @CurDate";

            using (SqlCommand cmd = SqlHelper.GetTextCommand(updateSql))
            {
                SqlHelper.ExecuteNonQuery(cmd);
                _log.Debug("The LastTransportProtocolsUpdate is NULL and was UPDATED in the Global Settings table");
            }
        }

        /// <summary>
        /// Throws LastUpdateNotFoundException when the procedure returns no rows. Otherwise it
        /// parses the first column of the first row; null or unparsable text makes TryParse leave
        /// DateTime.MinValue, which is returned without an error.
        /// </summary>
        public static DateTime LastIPAddressGroupUpdate(string hostName)
        {
            const string query1 = "EXEC dbo.swsp_NetFlowGlobalSettingsGetSettings 'LastIPAddressGroupUpdate'";
            using (SqlCommand cmd1 = SqlHelper.GetTextCommand(query1))
            {
                using (var reader1 = (SqlDataReader)SqlHelper.ExecuteReader(cmd1))
                {
                    if (!reader1.HasRows)
                        throw new LastUpdateNotFoundException();

                    reader1.Read();
                    var lastUpdate1 = DatabaseFunctions.GetString(reader1, 0);
                    DateTime result;
                    DateTime.TryParse(lastUpdate1, out result);
                    return result;
                }
            }
        }

        /// <summary>
        /// Works the same way as LastIPAddressGroupUpdate, reading the LastToSUpdate key.
        /// </summary>
        public static DateTime LastToSUpdate(string hostName)
        {
            const string query1 = "EXEC dbo.swsp_NetFlowGlobalSettingsGetSettings 'LastToSUpdate'";
            using (SqlCommand cmd1 = SqlHelper.GetTextCommand(query1))
            {
                using (var reader1 = (SqlDataReader)SqlHelper.ExecuteReader(cmd1))
                {
                    if (!reader1.HasRows)
                        throw new LastUpdateNotFoundException();

                    reader1.Read();
                    var lastUpdate1 = DatabaseFunctions.GetString(reader1, 0);
                    DateTime result;
                    DateTime.TryParse(lastUpdate1, out result);
                    return result;
                }
            }
        }

        /// <summary>
        /// Works the same way as LastIPAddressGroupUpdate, reading the LastTransportProtocolsUpdate
        /// key.
        /// </summary>
        public static DateTime LastTransportProtocolsUpdate(string hostName)
        {
            const string query1 = "EXEC dbo.swsp_NetFlowGlobalSettingsGetSettings 'LastTransportProtocolsUpdate'";
            using (SqlCommand cmd1 = SqlHelper.GetTextCommand(query1))
            {
                using (var reader1 = (SqlDataReader)SqlHelper.ExecuteReader(cmd1))
                {
                    if (!reader1.HasRows)
                        throw new LastUpdateNotFoundException();

                    reader1.Read();
                    var lastUpdate1 = DatabaseFunctions.GetString(reader1, 0);
                    DateTime result;
                    DateTime.TryParse(lastUpdate1, out result);
                    return result;
                }
            }
        }

        /// <summary>
        /// The first read queries the setting; a null scalar, such as when no row comes back, falls
        /// back to 7 days, and a stored text value is parsed by Convert.ToInt32.
        /// </summary>
        public static int CacheExpirationDays
        {
            get
            {
                if (_CacheExpirationDays == null)
                {
                    const string query1 = "EXEC dbo.swsp_NetFlowGlobalSettingsGetSettings 'CacheExpirationDays'";
                    using (SqlCommand cmd1 = SqlHelper.GetTextCommand(query1))
                    {
                        object scalar = SqlHelper.ExecuteScalar(cmd1);
                        _CacheExpirationDays = scalar != null ? Convert.ToInt32(scalar) : 7;
                    }
                }

                return (int)_CacheExpirationDays;
            }
        }

        /// <summary>
        /// Works like CacheExpirationDays, but reads the not-resolved key and falls back to 2 days.
        /// </summary>
        public static int CacheExpirationDaysNotResolved
        {
            get
            {
                if (_CacheExpirationDaysNotResolved == null)
                {
                    const string query1 = "EXEC dbo.swsp_NetFlowGlobalSettingsGetSettings 'CacheExpirationDaysNotResolved'";
                    using (SqlCommand cmd1 = SqlHelper.GetTextCommand(query1))
                    {
                        object scalar = SqlHelper.ExecuteScalar(cmd1);
                        _CacheExpirationDaysNotResolved = scalar != null ? Convert.ToInt32(scalar) : 2;
                    }
                }

                return (int)_CacheExpirationDaysNotResolved;
            }
        }
    }
}
