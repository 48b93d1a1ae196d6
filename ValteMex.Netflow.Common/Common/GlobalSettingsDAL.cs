using System;
using System.Data.SqlClient;
using ValteMex.Orion.Common;

namespace ValteMex.Netflow.Common
{
    /// <summary>
    /// The module's global settings (table NetFlowGlobalSettings, KeyName/Value) read straight from
    /// the database; GlobalSettingsDALCached keeps them a minute. Instance serves the callers that
    /// take an IGlobalSettingsDAL.
    /// </summary>
    public class GlobalSettingsDAL : IGlobalSettingsDAL
    {
        public static readonly GlobalSettingsDAL Instance = new GlobalSettingsDAL();

        /// <summary>cached: read through GlobalSettingsDALCached.</summary>
        public string GetGlobalSetting(string keyName, bool cached)
        {
            return cached ? GlobalSettingsDALCached.GetGlobalSetting(keyName, null) : GetGlobalSetting(keyName, (string)null);
        }

        public static string GetGlobalSetting(string keyName, string defaultValue)
        {
            string value;
            return TryGetGlobalSetting(keyName, out value) ? value : defaultValue;
        }

        /// <summary>False when the key is missing or its value is NULL.</summary>
        public static bool TryGetGlobalSetting(string keyName, out string value)
        {
            using (SqlCommand command = SqlHelper.GetTextCommand("SELECT Value FROM NetFlowGlobalSettings WHERE KeyName = @KeyName"))
            {
                command.Parameters.AddWithValue("@KeyName", keyName);
                object result = SqlHelper.ExecuteScalar(command);
                value = result == null || result == DBNull.Value ? null : Convert.ToString(result);
                return value != null;
            }
        }

        /// <summary>
        /// Writes through the stored procedure swsp_netflowSetGlobalSetting; an empty type sends the
        /// value as an int. False when the procedure answers "0".
        /// </summary>
        public static bool SetData(string keyName, string value, string type)
        {
            using (SqlCommand command = SqlHelper.GetStoredProcCommand("swsp_netflowSetGlobalSetting"))
            {
                command.Parameters.AddWithValue("@KeyName", keyName);
                command.Parameters.AddWithValue("@Value", type == "" ? (object)Convert.ToInt32(value) : value);
                return Convert.ToString(SqlHelper.ExecuteScalar(command)) != "0";
            }
        }
    }
}
