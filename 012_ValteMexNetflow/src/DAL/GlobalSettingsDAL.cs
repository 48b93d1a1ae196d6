/*
 * Reads and writes NetFlow global settings, which are stored as key/value rows in
 * NetFlowGlobalSettings, and exposes each key as a static property. Reads go through GetData,
 * which runs the _select template for a key name and returns the value as a string. Writes go
 * through SetData, which calls the swsp_netflowSetGlobalSetting procedure and reports success from
 * its scalar result. Several boolean properties keep their last value in static fields with a
 * timestamp, so all callers in the process share those cached values until a reread after 30 or 60
 * seconds. The DNS resolution mode is stored as two flags, which DnsResolution combines and
 * DnsResolutionSet writes together.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Netflow.Config;
using ValteMex.Orion.Common;

namespace ValteMex.Netflow.DAL
{
    public class GlobalSettingsDAL
    {

        /// <summary>
        /// Status labels returned by DnsResolution; DnsResolutionForDDL compares against these by
        /// value to pick the matching drop-down label.
        /// </summary>
        public static readonly string DNS_RES_PERSIST = "resolved persistently";
        public static readonly string DNS_RES_ON_DEMAND = "resolved on demand";
        public static readonly string DNS_RES_NOT_RESOLVED = "not resolved";

        /// <summary>
        /// Drop-down labels; DnsResolutionSet takes one of these and maps it onto the two DNS
        /// flags, and any other string turns both flags off.
        /// </summary>
        public static string DNS_RES_DDL_PERSISTENT = "Persistent";
        public static string DNS_RES_DDL_ON_DEMAND = "On Demand";
        public static string DNS_RES_DDL_DISABLED = "Disabled";

        /// <summary>
        /// Upper bound on stored 15-minute increments for uncompressed data: 16 × 15 = 240 minutes,
        /// the largest value KeepUncompressedDataInMinutes returns or stores.
        /// </summary>
        public const int MaxUncompressedDataIn15MinuteIncrements = 16;

        /// <summary>
        /// Template whose {0} is filled by String.Format with a key name; every use in this class
        /// passes a literal key, and GetData expects the result column to be named value.
        /// </summary>
        private static string _select = " SELECT value " +
                                      "FROM NetFlowGlobalSettings " +
                                      "WHERE KeyName = '{0}'";

        /// <summary>
        /// Timestamps start at DateTime.MinValue, so the first read of each cached property always
        /// queries the database.
        /// </summary>
        private static DateTime progressiveChartingUpdated=DateTime.MinValue;
        private static bool progressiveCharting = true;
        private static DateTime enabledOnDemandDnsEnabledUpdated=DateTime.MinValue;
        private static bool enabledOnDemandDnsEnabled = false;
        private static DateTime enableDnsUseNetbiosUpdated=DateTime.MinValue;
        private static bool enableDnsUseNetbios = false;

        private static DateTime _DnsOnDemandCacheUpdated = DateTime.MinValue;
        /// <summary>
        /// These defaults hold until RefreshOnDemandCacheSetting first runs; after that, both flags
        /// are replaced from the table together.
        /// </summary>
        private static bool _DnsOnDemandServerCacheEnabled = true;
        private static bool _DnsOnDemandClientCacheEnabled = true;

        /// <summary>
        /// Writes one setting through the stored procedure. When type is empty, the value goes
        /// through Convert.ToInt32 first, so a non-numeric string throws FormatException; any other
        /// type sends the string unchanged. Returns false only when the procedure's scalar result
        /// prints as "0".
        /// </summary>
        public static bool SetData(string key, string value, string type)
        {
            bool result;
            using (SqlConnection conn = DatabaseFunctions.OpenNewDatabaseConnection())
            {
                using (SqlCommand command = new SqlCommand())
                {
                    command.Connection = conn;
                    command.CommandText = "swsp_netflowSetGlobalSetting";
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@KeyName", key);
                    if(type == "")
                        command.Parameters.AddWithValue("@Value", Convert.ToInt32(value));
                    else
                        command.Parameters.AddWithValue("@Value", value);

                    result = (command.ExecuteScalar().ToString() != "0") ? true : false;
                }
            }
            return result;
        }

        /// <summary>
        /// Formats the minute count through Time2Period; for example, 240 minutes become "4 hours".
        /// </summary>
        public static string KeepUncompressedData
        {
            get
            {
                return Time2Period(KeepUncompressedDataInMinutes);
            }
        }


        /// <summary>
        /// Converts between minutes and the stored count of 15-minute increments, capping the count
        /// at MaxUncompressedDataIn15MinuteIncrements in both directions.
        /// </summary>
        public static string KeepUncompressedDataInMinutes
        {
            get
            {
                string value = GetData(String.Format(_select, "RetainUncompressedDataIn15MinuteIncrements"));
                // Int32.Parse throws FormatException if the stored value is not numeric.
                int dataint = Int32.Parse(value);
                if (dataint > MaxUncompressedDataIn15MinuteIncrements)
                {
                    dataint = MaxUncompressedDataIn15MinuteIncrements;
                }
                // Example: a stored 20 is capped to 16 and returned as "240"; a stored 6 returns
                // "90".
                return (dataint * 15).ToString();
            }
            set 
            {
                int dataint = Int32.Parse(value);
                // Integer division drops partial increments. Setting "100" stores 6, which reads
                // back as "90", and any value of 240 or more stores 16.
                int minutes = dataint/15;
                if (minutes > MaxUncompressedDataIn15MinuteIncrements)
                {
                    minutes = MaxUncompressedDataIn15MinuteIncrements;
                }

                string storedintervalscount = minutes.ToString();

                // Type "int" is not empty, so SetData sends the count as a string rather than
                // converting it.
                SetData("RetainUncompressedDataIn15MinuteIncrements", storedintervalscount, "int");
            }
        }

        public static string DatabaseMaintenanceEnabled
        {
            get
            {
                return GetData(String.Format(_select, "DatabaseMaintenanceEnabled"));
            }
            set
            {
                // The two-argument SetData sends an empty type, so the value must parse as an
                // Int32 or the write throws.
                SetData("DatabaseMaintenanceEnabled", value);
            }
        }
        public static string DatabaseMaintenanceFlowCorrelationCleanUpRecordCount
        {
            get
            {
                return GetData(String.Format(_select, "DatabaseMaintenanceCleanUpRecordCount"));
            }
            set
            {
                SetData("DatabaseMaintenanceCleanUpRecordCount", value);
            }
        }


        public static string DatabaseMaintenanceMinutesBeforeBailout
        {
            get
            {
                return GetData(String.Format(_select, "DatabaseMaintenanceMinutesBeforeBailout"));
            }
            set
            {
                SetData("DatabaseMaintenanceMinutesBeforeBailout", value);
            }
        }

        /// <summary>
        /// Runs the settings procedure directly and falls back to 7 when the scalar comes back
        /// null.
        /// </summary>
        public static int CacheExpirationDays
        {
            get
            {
                string query = @"EXEC dbo.swsp_NetFlowGlobalSettingsGetSettings 'CacheExpirationDays'";
                using (SqlCommand cmd = SqlHelper.GetTextCommand(query))
                {
                    object value = SqlHelper.ExecuteScalar(cmd);
                    return value != null ? Convert.ToInt32(value) : 7;
                }
            }
            set
            {
                SetData("CacheExpirationDays", value.ToString(), "int");
            }
        }
        public static int CacheExpirationDaysNotResolved
        {
            get
            {
                string query = @"EXEC dbo.swsp_NetFlowGlobalSettingsGetSettings 'CacheExpirationDaysNotResolved'";
                using (SqlCommand cmd = SqlHelper.GetTextCommand(query))
                {
                    object value = SqlHelper.ExecuteScalar(cmd);
                    // Same pattern as CacheExpirationDays, with a fallback of 2.
                    return value != null ? Convert.ToInt32(value) : 2;
                }
            }
            set
            {
                SetData("CacheExpirationDaysNotResolved", value.ToString(), "int");
            }
        }

        public static string DatabaseMaintenanceExecutionTime
        {
            get
            {
                return GetData(String.Format(_select, "DatabaseMaintenanceExecutionTime"));
            }
            set
            {
                SetData("DatabaseMaintenanceExecutionTime", value, "string");
            }
        }

        public static string DatabaseMaintenanceFlowCorrelationCleanUpPeriod
        {
            get
            {
                return GetData(String.Format(_select, "DatabaseMaintenanceFlowCorrelationCleanUpPeriod"));
            }
            set
            {
                SetData("DatabaseMaintenanceFlowCorrelationCleanUpPeriod", value);
            }
        }


        public static string DatabaseMaintenancePeriod
        {
            get
            {
                return GetData(String.Format(_select, "DatabaseMaintenancePeriod"));
            }
            set
            {
                SetData("DatabaseMaintenancePeriod", value);
            }
        }


        public static string KeepCompressedData
        {
            get
            {
                return GetData(String.Format(_select, "RetainCompressedDataInDays"));
            }
            set
            {
                SetData("RetainCompressedDataInDays", value);
            }
        }

        public static string PersentagesType
        {
            get
            {
                return GetData(String.Format(_select, "PercentagesCalculationType"));
            }
            set
            {
                SetData("PercentagesCalculationType", value, "string");
            }
        }
        /// <summary>
        /// Cached for 30 seconds: EnableProgressiveCharting is reread only when the last read is
        /// older than that, and any value other than "1" reads as false.
        /// </summary>
        public static bool ProgressiveCharting
        {
            get
            {
                if (progressiveChartingUpdated < DateTime.Now.AddSeconds(-30))
                {
                    progressiveCharting = (GetData(String.Format(_select, "EnableProgressiveCharting")) == "1");
                    progressiveChartingUpdated = DateTime.Now;
                }
                return progressiveCharting;
            }
            set
            {
                // Updates the cached value at once but leaves the timestamp, so the next reread
                // still follows the original 30-second schedule.
                progressiveCharting = value;
                // Convert.ToInt32 of a bool gives 1 or 0, which is stored as "1" or "0".
                SetData("EnableProgressiveCharting", Convert.ToInt32(value).ToString(), "bool");
            }
        }

        /// <summary>
        /// Rereads both on-demand cache flags at most once every 60 seconds. Both getters below
        /// call this first, so their values always come from the same refresh.
        /// </summary>
        protected static void RefreshOnDemandCacheSetting()
        {
            if (_DnsOnDemandCacheUpdated < DateTime.Now.AddSeconds(-60))
            {
                _DnsOnDemandServerCacheEnabled = (GetData(String.Format(_select, "DnsOnDemandServerCacheEnabled")) == "1");
                _DnsOnDemandClientCacheEnabled = (GetData(String.Format(_select, "DnsOnDemandClientCacheEnabled")) == "1");
                _DnsOnDemandCacheUpdated = DateTime.Now;
            }	
        }	

        public static bool DnsOnDemandServerCacheEnabled	
        {	
            get
            {
                RefreshOnDemandCacheSetting();
	            return _DnsOnDemandServerCacheEnabled;
            }
        }	

        public static bool DnsOnDemandClientCacheEnabled	
        {	
            get
            {
                RefreshOnDemandCacheSetting();
	            return _DnsOnDemandClientCacheEnabled;	
            }
        }	

        /// <summary>
        /// Same 30-second cache as ProgressiveCharting, with its own timestamp; the setter likewise
        /// updates only the value.
        /// </summary>
        public static bool DnsOnDemandEnabled
        {
            get
            {
                if (enabledOnDemandDnsEnabledUpdated < DateTime.Now.AddSeconds(-30))
                {
                    enabledOnDemandDnsEnabled = (GetData(String.Format(_select, "DnsOnDemandEnabled")) == "1");
                    enabledOnDemandDnsEnabledUpdated = DateTime.Now;
                }
                return enabledOnDemandDnsEnabled;
            }
            set
            {
                enabledOnDemandDnsEnabled = value;
                SetData("DnsOnDemandEnabled", Convert.ToInt32(value).ToString(), "bool");
            }
        }

        /// <summary>
        /// Not cached: every read queries the table, so DnsResolution always sees the current
        /// persistent flag.
        /// </summary>
        public static bool DnsPersistEnabled
        {
            get
            {
                return GetData(String.Format(_select, "DnsPersistEnabled")) == "1";
            }
            set
            {
                SetData("DnsPersistEnabled", Convert.ToInt32(value).ToString(), "bool");
            }
        }


        public static string DefaultTimePeriod
        {
            get
            {
                return GetData(String.Format(_select, "DefaultTimePeriod"));
            }
            set
            {
                SetData("DefaultTimePeriod", value, "string");
            }
        }

        /// <summary>
        /// Any nonzero stored integer reads as true; a non-numeric stored value makes
        /// Convert.ToInt32 throw.
        /// </summary>
        public static bool AutoAddSources
        {
            get
            {
                return (Convert.ToInt32(GetData(String.Format(_select, "AutoAddSources"))) == 0) ? false : true;
            }
            set
            {
                // Runs swsp_NetFlowSourcesDeleteDisabled only after "1" is saved successfully;
                // turning the option off, or a failed save, leaves sources untouched.
                if (SetData("AutoAddSources", (value ? "1" : "0")))
                {
                    if (value)
                    {
                        string query = @"EXEC dbo.swsp_NetFlowSourcesDeleteDisabled";
                        using (SqlConnection conn = DatabaseFunctions.OpenNewDatabaseConnection())
                        {
                            using (SqlCommand cmd = new SqlCommand(query, conn))
                                cmd.ExecuteNonQuery();
                        }
                    }
                }
            }
        }

        public static bool RetainUnmonitoredPortsData
        {
            get
            {
                return (Convert.ToInt32(GetData(String.Format(_select, "RetainUnmonitoredPortsData"))) == 0) ? false : true;
            }
            set
            {
                SetData("RetainUnmonitoredPortsData", (value ? "1" : "0"));
            }
        }

        /// <summary>
        /// Persistent wins when both flags are set, and neither flag gives the not-resolved label.
        /// DnsOnDemandEnabled may come from its 30-second cache.
        /// </summary>
        public static string DnsResolution
        {
            get
            {
                if (DnsPersistEnabled) return DNS_RES_PERSIST;
                if (DnsOnDemandEnabled) return DNS_RES_ON_DEMAND;
                return DNS_RES_NOT_RESOLVED;
            }
        }

        /// <summary>
        /// Maps the status label onto the drop-down label; for example, DNS_RES_ON_DEMAND becomes
        /// "On Demand".
        /// </summary>
        public static string DnsResolutionForDDL
        {
            get
            {
                string dnsRes = DnsResolution;
                if (dnsRes == DNS_RES_PERSIST) return DNS_RES_DDL_PERSISTENT;
                if (dnsRes == DNS_RES_ON_DEMAND) return DNS_RES_DDL_ON_DEMAND;
                return DNS_RES_DDL_DISABLED;
            }
        }

        public static bool AllowMonitorUnmanagedInterfaces
        {
            get
            {
                return (Convert.ToInt32(GetData(String.Format(_select, "RetainUnmanagedInterfaceData"))) == 0) ? false : true;
            }
            set
            {
                SetData("RetainUnmanagedInterfaceData", (value ? "1" : "0"));
            }
        }

        public static bool DnsResolverUseNetbiosFunction
        {
            get
            {
                if (enableDnsUseNetbiosUpdated < DateTime.Now.AddSeconds(-60))
                {
                    enableDnsUseNetbios = (Convert.ToInt32(GetData(String.Format(_select, "DnsResolverUseNetbiosFunction"))) == 0) ? false : true;
                }
                return enableDnsUseNetbios;
            }
            set
            {
                // Sets the in-memory flag before writing, so this process sees the new value at
                // once.
                enableDnsUseNetbios = value;
                SetData("DnsResolverUseNetbiosFunction", (value ? "1" : "0"));
            }
        }

        /// <summary>
        /// Runs a raw SQL query and returns the value column as a string. With several rows, the
        /// loop keeps only the last one; a NULL value becomes an empty string through DBNull's
        /// ToString; and a query with no rows throws.
        /// </summary>
        private static string GetData(string query)
        {
            using (SqlConnection conn = DatabaseFunctions.OpenNewDatabaseConnection())
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.CommandText = query;
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        string value = string.Empty;
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                object val = reader["value"];
                                value = val.ToString();
                            }

                            return value;
                        }
                        else
                        {
                            throw new Exception("There are no NetFlow Collector Services configured.");
                        }
                    }
                }
            }
        }

        public static IDictionary<string, string> GetAllGlobalSettingLikeKey(string key)
        {
            string select = @"Select KeyName, Value
                           FROM NetFlowGlobalSettings WITH (NOLOCK)
                           WHERE KeyName LIKE '%' + @key + '%' ";

            IDictionary<string, string> values = new Dictionary<string, string>();
            using (SqlConnection conn = DatabaseFunctions.OpenNewDatabaseConnection())
            {
                using (SqlCommand cmd = new SqlCommand(select,conn))
                {
                    cmd.Parameters.AddWithValue("@key", key ?? string.Empty);
                    using (IDataReader reader = SqlHelper.ExecuteReader(cmd))
                    {
                        while (reader.Read())
                        {
                            values.Add(reader.GetString(0), reader.GetString(1));
                        }
                    }
                }

                return values;
            }
        }


        /// <summary>
        /// Parameterized single-value read; unlike GetData, a missing row or a NULL value returns
        /// an empty string instead of throwing.
        /// </summary>
        public static string GetGlobalSetting(string key)
        {
            string query = @"SELECT value FROM NetFlowGlobalSettings WHERE KeyName = @key";

            using (SqlConnection conn = DatabaseFunctions.OpenNewDatabaseConnection())
            {
                using (SqlCommand command = new SqlCommand(query, conn))
                {
                    command.Parameters.AddWithValue("key", key);
                    object value = command.ExecuteScalar();
                    return ((value == DBNull.Value) || (value == null)) ? string.Empty : Convert.ToString(value);
                }
            }
        }

        /// <summary>
        /// An empty type makes SetData convert the value with Convert.ToInt32, so callers of this
        /// overload must pass numeric strings.
        /// </summary>
        private static bool SetData(string key, string value)
        {
            return SetData(key, value, string.Empty);
        }

        /// <summary>
        /// Writes the retention minutes to MaxDetailAgeMinutes on every NetFlowDetailState row,
        /// since the UPDATE has no WHERE clause, then stores the same value as
        /// RetainUncompressedDataInMinutesDefault.
        /// </summary>
        private static void UpdateData(string value)
        {
            using (SqlConnection conn = DatabaseFunctions.OpenNewDatabaseConnection())
            {
                using (SqlCommand command = new SqlCommand())
                {
                    command.Connection = conn;
                    command.CommandText = " Update NetFlowDetailState\r\n" +
	                                                        " Set MaxDetailAgeMinutes = @RetentionMinutes ";
                    command.Parameters.AddWithValue("@RetentionMinutes", Convert.ToInt32(value));
                    command.ExecuteNonQuery();
                }
            }

            SetData("RetainUncompressedDataInMinutesDefault", value);
        }

        /// <summary>
        /// Picks a unit by divisibility. A multiple of 1440 prints as days; otherwise a multiple of
        /// 60 prints as hours; otherwise the input prints as minutes. Examples: 2880 gives "2
        /// days", 240 gives "4 hours", 45 gives "45 minutes".
        /// </summary>
        private static string Time2Period(string data)
        {
            int dataInt = Convert.ToInt32(data);
            int days = dataInt % 1440;
            if (days != 0)
            {
                int hours = dataInt % 60;
                if (hours != 0)
                    return String.Format("{0} {1}", data, "minutes");
                return String.Format("{0} {1}", Convert.ToString(dataInt / 60), "hours");
            }
            return String.Format("{0} {1}", Convert.ToString(dataInt / 1440), "days");
        }

		/// <summary>
		/// Reads through GetGlobalSetting, so an absent key gives an empty string.
		/// </summary>
		public static string GetNetFlowVersion()
		{
			return GetGlobalSetting("NetFlow Version");
		}

        /// <summary>
        /// Leaves at most one DNS flag true. Each assignment is a separate database write, and
        /// setting DnsOnDemandEnabled also updates its cached value.
        /// </summary>
        public static void DnsResolutionSet(string pDnsRes)
        {
            if (pDnsRes == GlobalSettingsDAL.DNS_RES_DDL_PERSISTENT)
            {
                DnsPersistEnabled = true;
                DnsOnDemandEnabled = false;
            }
            else if (pDnsRes == GlobalSettingsDAL.DNS_RES_DDL_ON_DEMAND)
            {
                DnsPersistEnabled = false;
                DnsOnDemandEnabled = true;
            }
            else //other cases, set both options to false
            {
                DnsPersistEnabled = false;
                DnsOnDemandEnabled = false;
            }
        }

    }
}
