/*
 * Reads the collector's tuning values from appSettings, each under a key "section.key" and each
 * falling back to a default when the key is missing or does not parse. Every property looks its
 * key up again on each access and, for the TimeSpan ones, converts the number in the unit its key
 * names.
 */
using System;
using System.Configuration;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// The collector's tuning settings: appSettings keys "section.key" of the program's .config file,
    /// each with its default.
    /// </summary>
    internal static class Settings
    {
        private static string Get(string section, string key)
        {
            // For example, section "receiver" and key "cacheRefreshSeconds" read the key
            // "receiver.cacheRefreshSeconds".
            return ConfigurationManager.AppSettings[section + "." + key];
        }

        public static int GetInt(string section, string key, int defaultValue)
        {
            int value;
            // A missing key gives null, which int.TryParse rejects, so the default comes back; the
            // same holds for text such as "60s" or a number beyond int range.
            return int.TryParse(Get(section, key), out value) ? value : defaultValue;
        }

        public static bool GetBool(string section, string key, bool defaultValue)
        {
            bool value;
            // bool.TryParse takes "true" or "false" in any letter case; anything else gives the
            // default.
            return bool.TryParse(Get(section, key), out value) ? value : defaultValue;
        }

        /// <summary>
        /// Values are passed through without range checks: a setting of -5 gives a TimeSpan of
        /// minus five seconds.
        /// </summary>
        public static TimeSpan RefreshKeepAliveTimer { get { return TimeSpan.FromSeconds(GetInt("receiver", "refreshKeepAliveSeconds", 60)); } }
        public static TimeSpan UpdateModesTimer { get { return TimeSpan.FromMinutes(GetInt("receiver", "updateModesMinutes", 60)); } }
        public static TimeSpan CacheRefreshTimer { get { return TimeSpan.FromSeconds(GetInt("receiver", "cacheRefreshSeconds", 60)); } }
        public static TimeSpan NodeInterfaceIDCacheExpireTime { get { return TimeSpan.FromMinutes(GetInt("receiver", "nodeInterfaceExpireMinutes", 15)); } }
        public static TimeSpan NodeInterfaceIDCacheExpireTimeUnManaged { get { return TimeSpan.FromMinutes(GetInt("receiver", "unmanagedExpireMinutes", 5)); } }
        public static TimeSpan CompressionEngineTimeout { get { return TimeSpan.FromMinutes(GetInt("receiver", "compressionEngineTimeoutMinutes", 15)); } }
        public static int DatabaseDefaultTransactionPortion { get { return GetInt("database", "defaultTransactionPortion", 10000); } }
        public static bool NameResolvingEnabled { get { return GetBool("dns", "nameResolvingEnabled", true); } }
        public static bool CBQoSEnabled { get { return GetBool("cbqos", "enabled", false); } }
        /// <summary>
        /// These CBQoS numbers are returned raw; their unit is the one the key names.
        /// </summary>
        public static int CBQoSNTAPollInterval { get { return GetInt("cbqos", "pollIntervalSeconds", 300); } }
        public static bool CBQoSUseReplayFromFile { get { return GetBool("cbqos", "useReplayFromFile", false); } }
        public static int CbqosFlushInterval { get { return GetInt("cbqos", "flushIntervalSeconds", 60); } }
        public static int CbqosMaxResultsToFlush { get { return GetInt("cbqos", "maxResultsToFlush", 1000); } }
        public static int CbqosPollerChangeWatchInterval { get { return GetInt("cbqos", "pollerChangeWatchIntervalSeconds", 300); } }
    }
}
