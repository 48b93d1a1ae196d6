/*
 * Configures one of the two summary collapses. Level 2 uses 15-minute ranges triggered after an
 * age in hours, and level 3 uses one-hour ranges triggered after an age in days. Both ages come
 * from the engine settings, with fallbacks of 24 hours and 3 days. The last interval processed is
 * read from and written to a global setting whose key carries the level, so each level keeps its
 * own progress. The write runs on the caller's connection and transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// The summary collapses the start schedules: level 2 gathers the one-minute flows of level 1 into
    /// 15-minute intervals once they are CollapseTrigger2InHours old (24 by default); level 3 gathers
    /// those into hours once they are CollapseTrigger3InDays old (3 by default). The last interval
    /// collapsed is kept in the global setting LastIntervalProcessedLevel2/3.
    /// </summary>
    internal class CollapseSummaryLevel : CollapseSummary
    {
        private readonly int _level;

        public CollapseSummaryLevel(int level, NetFlowSummaryDAL summaryDAL, Dictionary<string, object> settings)
            : base(summaryDAL, settings)
        {
            // Every property below chooses only by _level == 2, so any other value would otherwise
            // be treated as level 3.
            if (level != 2 && level != 3)
                throw new ArgumentOutOfRangeException("level", level, "Flows are collapsed into level 2 or 3.");
            _level = level;
        }

        public override int Level
        {
            get { return _level; }
        }

        protected override TimeSpan CollapseRange
        {
            get { return _level == 2 ? TimeSpan.FromMinutes(15) : TimeSpan.FromHours(1); }
        }

        protected override TimeSpan AgeToTrigger
        {
            // The setting is turned to text and parsed, so a stored 12 gives
            // TimeSpan.FromHours(12) for level 2. A missing or non-numeric value gives 24 hours,
            // or 3 days for level 3.
            get { return _level == 2 ? TimeSpan.FromHours(SettingOrDefault("CollapseTrigger2InHours", 24)) : TimeSpan.FromDays(SettingOrDefault("CollapseTrigger3InDays", 3)); }
        }

        private string LastIntervalKey
        {
            // Gives LastIntervalProcessedLevel2 or LastIntervalProcessedLevel3, so the two levels
            // never share progress.
            get { return "LastIntervalProcessedLevel" + _level; }
        }

        private int SettingOrDefault(string key, int defaultValue)
        {
            object value;
            int result;
            // Falls back to the default when the settings are null, the key is absent or the value
            // does not parse as an int; Convert.ToString turns a null value into an empty string,
            // which fails to parse.
            return _settings != null && _settings.TryGetValue(key, out value) && int.TryParse(Convert.ToString(value), out result) ? result : defaultValue;
        }

        protected override int GetLastIntervalProcessed()
        {
            int interval;
            // A missing or non-numeric global setting reads as 0.
            return int.TryParse(GlobalSettingsDAL.GetGlobalSetting(LastIntervalKey), out interval) ? interval : 0;
        }

        protected override void UpdateLastIntervalProcessed(int lastIntervalProcessed, SqlConnection connection, SqlTransaction transaction)
        {
            using (SqlCommand cmd = SqlHelper.GetTextCommand("EXEC dbo.swsp_netflowSetGlobalSetting @KeyName, @Value"))
            {
                cmd.Parameters.Add("@KeyName", SqlDbType.VarChar, 100).Value = LastIntervalKey;
                // Stored as text to match the parse in GetLastIntervalProcessed; it runs on the
                // given connection and transaction, so it is part of the caller's transaction.
                cmd.Parameters.Add("@Value", SqlDbType.VarChar, 100).Value = lastIntervalProcessed.ToString();
                SqlHelper.ExecuteNonQuery(cmd, connection, transaction);
            }
        }
    }
}
