/*
 * Reads go through a KeyValueCache by key name and hit the database only on a miss, caching
 * whatever string results. The typed properties layer GetBool and GetInt on top, each with its
 * fixed default.
 */
using System;
using System.Data.SqlClient;
using ValteMex.Netflow.Common.Utility;
using ValteMex.Orion.Common;

namespace ValteMex.Netflow.Common
{
    /// <summary>
    /// The module's global settings (table NetFlowGlobalSettings, KeyName/Value), each read from
    /// the database at most once a minute. A key missing from the table gives its default.
    /// </summary>
    public static class GlobalSettingsDALCached
    {
        /// <summary>
        /// Shared by every caller in the process, with one lifetime for all keys.
        /// </summary>
        private static readonly KeyValueCache<string, string> cache = new KeyValueCache<string, string>(TimeSpan.FromMinutes(1));

        public static string GetGlobalSetting(string keyName, string defaultValue)
        {
            string value;
            // If two threads miss the same key together, both query the database and the later
            // StoreValue wins.
            if (!cache.TryGetValue(keyName, out value))
            {
                using (SqlCommand command = SqlHelper.GetTextCommand("SELECT Value FROM NetFlowGlobalSettings WHERE KeyName = @KeyName"))
                {
                    command.Parameters.AddWithValue("@KeyName", keyName);
                    object result = SqlHelper.ExecuteScalar(command);
                    // A missing or NULL value is replaced by the caller's default before caching,
                    // so for the next minute every caller of that key gets that first default,
                    // whatever default it passes.
                    value = result == null || result == DBNull.Value ? defaultValue : Convert.ToString(result);
                }
                // Stored with the current time, which starts the minute anew.
                cache.StoreValue(keyName, value);
            }
            return value;
        }

        private static bool GetBool(string keyName, bool defaultValue)
        {
            bool value;
            // The default goes in as "True" or "False", which bool.TryParse accepts; a stored "1"
            // or "yes" fails to parse and yields the default.
            return bool.TryParse(GetGlobalSetting(keyName, defaultValue.ToString()), out value) ? value : defaultValue;
        }

        private static int GetInt(string keyName, int defaultValue)
        {
            int value;
            // int.TryParse reads "600" as 600, while text such as "10m", or a value past the int
            // range, yields the default.
            return int.TryParse(GetGlobalSetting(keyName, defaultValue.ToString()), out value) ? value : defaultValue;
        }

        /// <summary>
        /// String settings come back as the stored text, unchecked against any allowed values.
        /// </summary>
        public static string DefaultDetailTimePeriod { get { return GetGlobalSetting("DefaultDetailTimePeriod", "Last 1 Hours"); } }
        public static string DefaultSummaryTimePeriod { get { return GetGlobalSetting("DefaultSummaryTimePeriod", "Last 1 Hours"); } }
        public static string DefaultNodeDetailFlowDirection { get { return GetGlobalSetting("DefaultNodeDetailFlowDirection", "Both"); } }
        public static string DefaultDetailFlowDirection { get { return GetGlobalSetting("DefaultDetailFlowDirection", "Both"); } }
        public static string DefaultSummaryFlowDirection { get { return GetGlobalSetting("DefaultSummaryFlowDirection", "Both"); } }
        public static string DefaultCbqosFlowDirection { get { return GetGlobalSetting("DefaultCbqosFlowDirection", "Egress"); } }
        /// <summary>Unit of the charts: "Bytes", "BitRate" or "InterfaceUtilization".</summary>
        public static string ChartGlobalDataUnits { get { return GetGlobalSetting("ChartGlobalDataUnits", "Bytes"); } }
        public static bool ProgressiveCharting { get { return GetBool("ProgressiveCharting", true); } }
        public static bool CachingSystemEnabled { get { return GetBool("CachingSystemEnabled", true); } }
        public static int CachingSystemExpirationMinutes { get { return GetInt("CachingSystemExpirationMinutes", 5); } }
        public static int CoreChartsDataSeriesLimit { get { return GetInt("CoreChartsDataSeriesLimit", 10); } }
        public static bool SearchByPortAccelerationEnabled { get { return GetBool("SearchByPortAccelerationEnabled", true); } }
        public static bool SearchByAddressDisabled { get { return GetBool("SearchByAddressDisabled", false); } }
        public static bool InterfaceMappingEnabled { get { return GetBool("InterfaceMappingEnabled", true); } }
        public static int InterfaceMappingPollIntervalInSeconds { get { return GetInt("InterfaceMappingPollIntervalInSeconds", 600); } }
    }
}
