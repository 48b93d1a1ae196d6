using System;
using ValteMex.Netflow.Common;

namespace ValteMex.Netflow.Reporting
{
    /// <summary>
    /// The retention and percentage settings of the module (table NetFlowGlobalSettings), read
    /// through the cached global settings.
    /// </summary>
    public static class NetflowSettingsDAL
    {
        public static PercentageType GetPercentageType()
        {
            return (PercentageType)Enum.Parse(typeof(PercentageType), GlobalSettingsDALCached.GetGlobalSetting("PercentagesCalculationType", "Relative"), true);
        }

        /// <summary>Days the summarized data is kept.</summary>
        public static int GetDataRetentionDays()
        {
            return GetInt("RetainCompressedDataInDays", "30");
        }

        /// <summary>Minutes the one-minute detail data is kept before it is summarized.</summary>
        public static int GetSummary1Period()
        {
            return GetInt("RetainUncompressedDataIn15MinuteIncrements", "4") * 15;
        }

        /// <summary>Hours after which the 15-minute summaries are collapsed to hourly ones.</summary>
        public static int GetSummary2Period()
        {
            return GetInt("CollapseTrigger2InHours", "24");
        }

        /// <summary>Days after which the hourly summaries are collapsed to daily ones.</summary>
        public static int GetSummary3Period()
        {
            return GetInt("CollapseTrigger3InDays", "3");
        }

        private static int GetInt(string keyName, string defaultValue)
        {
            return Convert.ToInt32(GlobalSettingsDALCached.GetGlobalSetting(keyName, defaultValue));
        }
    }
}
