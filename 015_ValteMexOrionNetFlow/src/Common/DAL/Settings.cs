using System;
using ValteMex.Netflow.Common;

namespace ValteMex.Orion.NetFlow.Common.DAL
{
    /// <summary>
    /// Settings of the flow store: the collector's tuning settings, and the global settings of the
    /// database that the store's limits depend on.
    /// </summary>
    internal static class Settings
    {
        public static int GetInt(string section, string key, int defaultValue)
        {
            return ValteMex.Orion.NetFlow.Settings.GetInt(section, key, defaultValue);
        }

        /// <summary>How many 15-minute detail tables are kept uncompressed (global setting).</summary>
        public static int RetainUncompressedDataIn15MinuteIncrements
        {
            get
            {
                int value;
                return int.TryParse(GlobalSettingsDALCached.GetGlobalSetting("RetainUncompressedDataIn15MinuteIncrements", "4"), out value) ? value : 4;
            }
        }
    }
}
