/*
 * Supplies lower time bounds for three summary levels of netflow data and caches each one in
 * static fields for 30 seconds. Level 1 is the caller's time minus a configured number of
 * 15-minute increments. Levels 2 and 3 come from a database query that picks the later of the last
 * summarized interval date and the time minus a collapse trigger setting. The static Get*Period
 * methods reach the instance methods through one shared static instance, and Reset clears the
 * cache timestamps so the next call queries again.
 */
using System;
using ValteMex.Netflow.Common;
using ValteMex.Orion.Common;
using System.Data.SqlClient;

namespace ValteMex.Netflow.Reporting.DAL
{
    public class SummaryTimeoutsDAL : ISummaryTimeoutsDAL
    {
        /// <summary>
        /// {0} selects the Last...Interval column (Hourly or Daily), {1} completes the
        /// CollapseTrigger key and {2} is the DATEADD unit; the CASE returns the later of the two
        /// dates.
        /// </summary>
        private const string NetflowSummaryBoundsQueryFormat =
@"
SELECT 
	CASE WHEN 
		(SELECT 
		dbo.GetIntervalIndexDate(Last{0}Interval, 15) 
		FROM NetflowSummaryState) 

	> 	
		(SELECT DATEADD({2}, -CAST(Value AS INT), @Now)
		FROM NetFlowGlobalSettings
		WHERE KeyName LIKE 'CollapseTrigger{1}')
	THEN
		(SELECT 
		dbo.GetIntervalIndexDate(Last{0}Interval, 15) 
		FROM NetflowSummaryState)
	ELSE
		(SELECT DATEADD({2}, -CAST(Value AS INT), @Now)
		FROM NetFlowGlobalSettings
		WHERE KeyName LIKE 'CollapseTrigger{1}')
	END
";
        /// <summary>
        /// MinValue makes the first call of each getter refresh, since MinValue plus 30 seconds
        /// lies before any current time.
        /// </summary>
        private static DateTime summary1UpdateTime = DateTime.MinValue;
        private static DateTime summary2UpdateTime = DateTime.MinValue;
        private static DateTime summary3UpdateTime = DateTime.MinValue;

        private static DateTime summary1Interval;
        private static DateTime summary2Interval;
        private static DateTime summary3Interval;

        private static ISummaryTimeoutsDAL summaryTimeoutsDAL = new SummaryTimeoutsDAL();

        internal static void Reset()
        {
            summary1UpdateTime = DateTime.MinValue;
            summary2UpdateTime = DateTime.MinValue;
            summary3UpdateTime = DateTime.MinValue;
        }

        public static DateTime GetSummary2Period(DateTime now)
        {
            // Freshness is judged by DateTime.Now rather than by now, so within 30 seconds a call
            // with a different now still gets the cached bound.
            if (summary2UpdateTime.AddSeconds(30) < DateTime.Now)
            {
                summary2Interval = summaryTimeoutsDAL.NetflowSummary2LowerTimeBound(now);
                summary2UpdateTime = DateTime.Now;
            }
            return summary2Interval;
        }

        public static DateTime GetSummary3Period(DateTime now)
        {
            if (summary3UpdateTime.AddSeconds(30) < DateTime.Now)
            {
                summary3Interval = summaryTimeoutsDAL.NetflowSummary3LowerTimeBound(now);
                summary3UpdateTime = DateTime.Now;
            }
            return summary3Interval;
        }

        public static DateTime GetSummary1Period(DateTime now)
        {
            if (summary1UpdateTime.AddSeconds(30) < DateTime.Now)
            {
                summary1Interval = summaryTimeoutsDAL.NetflowSummary1LowerTimeBound(now);
                summary1UpdateTime = DateTime.Now;
            }
            return summary1Interval;
        }

        public DateTime NetflowSummary1LowerTimeBound(DateTime now)
        {
            // Example: a setting of "4" gives now minus 4 * 15 = 60 minutes; a non-numeric setting
            // makes int.Parse throw.
            return now.AddMinutes(-int.Parse(GlobalSettingsDAL.GetGlobalSetting("RetainUncompressedDataIn15MinuteIncrements", "4")) * 15);
        }

        public DateTime NetflowSummary2LowerTimeBound(DateTime now)
        {
            return GetSummaryTimeBound("Hourly", "2InHours", "HOUR", now);
        }

        public DateTime NetflowSummary3LowerTimeBound(DateTime now)
        {
            return GetSummaryTimeBound("Daily", "3InDays", "DAY", now);
        }

        private DateTime GetSummaryTimeBound(string intervalName, string collapseTriggerName, string timeUnit, DateTime now)
        {
            using (SqlCommand dbCommand = SqlHelper.GetTextCommand(string.Format(NetflowSummaryBoundsQueryFormat, intervalName, collapseTriggerName, timeUnit)))
            {
                dbCommand.Parameters.AddWithValue("@Now", now);
                object oResult = SqlHelper.ExecuteScalar(dbCommand);
                // A missing CollapseTrigger row makes the comparison unknown, so the CASE takes
                // the ELSE branch, and that branch is NULL as well.
                if (oResult.Equals(DBNull.Value))
                {
                    throw new Exception(string.Format("The CollapseTrigger{0} setting is missing in database", collapseTriggerName, intervalName));
                }

                return (DateTime) oResult;
            }
        }
    }
}
