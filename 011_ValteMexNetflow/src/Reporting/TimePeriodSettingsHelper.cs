using System;
using System.Security.Principal;
using System.Text;
using ValteMex.Logging;
using ValteMex.Netflow.Reporting.DAL;
using ValteMex.Orion.Common;

namespace ValteMex.Netflow.Reporting
{
    /// <summary>
    /// Provides static methods to handle retention settings.
    /// </summary>
    public class TimePeriodSettingsHelper
    {
        private static readonly Log myLog = new Log();

        /// <summary>
        /// Checks whether specified period falls within retention settings.
        /// </summary>
        public static bool FallsWithinRetentionSetting(TimePeriod period)
        {
            int retainDays = 0;
            return FallsWithinRetentionSetting(period, ref retainDays);
        }

        /// <summary>
        /// Checks whether specified period falls within retention settings and retrieves retention settings (in days).
        /// </summary>
        private static bool FallsWithinRetentionSetting(TimePeriod period, ref int retainDays)
        {
            retainDays = NetflowSettingsDAL.GetDataRetentionDays();
            DateTime earliestAvailableData;

            // make sure to get the start of the previus day, so that we can only omit full days, and not seconds within the default report period start
            DateTime startSelectedDay = DateTimeBoundaryHelper.GetPreviousDayBoundary(0, DateTime.Now);
            earliestAvailableData = startSelectedDay.AddDays(-retainDays);
            // The 500 ms tolerance lets a start time just under the cutoff still count as within
            // retention.
            return period.StartTime.AddMilliseconds(500) >= earliestAvailableData;
        }

        /// <summary>
        /// Fixes the start time specified in a filter according to retention settings.
        /// </summary>
        public static TimePeriodFilter AdjustToRetentionSetting(TimePeriodFilter filter)
        {
            int retainDays = 0;
            if (FallsWithinRetentionSetting(filter.Period, ref retainDays))
            {
                return filter;
            }
            else
            {
                // A retention of zero or less leaves the filter unchanged.
                if (retainDays <= 0)
                {
                    return filter;
                }

                // We need to create a new TimePeriodFilter with start time = (now - (days to retain)).                    
                DateTime adjustedStartTime = DateTimeBoundaryHelper.GetPrevious15MinuteBoundary(DateTime.Now);
                adjustedStartTime = adjustedStartTime.AddDays(-retainDays);

                // The adjusted start is on a 15-minute boundary, not a day boundary. A period can
                // fail the day-based check above yet still start at or after this value, and then
                // it is kept as is.
                if (adjustedStartTime <= filter.Period.StartTime)
                {
                    return filter;
                }
                else if (adjustedStartTime > filter.Period.EndTime)
                {
                    return new TimePeriodFilter(string.Format("T:{0}~{1}", adjustedStartTime.ToString(), adjustedStartTime.AddDays(1).ToString()));
                }
                else
                {
                    return new TimePeriodFilter(string.Format("T:{0}~{1}", adjustedStartTime.ToString(), filter.Period.EndTime.ToString()));
                }
            }
        }

        /// <summary>
        /// Based on the supplied <paramref name="filters"/> parameter, which includes an <see cref="IPeriodFilter"/>, add on the
        /// appropriate subquery of summary table UNION ANDs
        /// </summary>
        /// <param name="format">A value of Format, should include two data placeholders, first for table name, which will be required, and second may be empty, representing dynamic content such as winHint or orderBy clauses.</param>
        /// <param name="filters">IPeriodFilter</param>
        public static string FormatQueryForRetention(string format, FilterCollection filters)
        {
            int oldestDetailInterval = NetFlowDetailViewsDAL.GetOldestDetailInterval(filters.NetflowSource.NodeID);
            // Interval indexes count 15-minute steps from 1970. For example, 1970-01-01 01:00 is
            // index 4.
            int startOfIntervals = GetInterval(filters.Period.StartTime);
            int endOfIntervals = GetInterval(filters.Period.EndTime);

            StringBuilder sb = new StringBuilder();
            // The detail table is queried only if part of the period is at or after the oldest
            // detail interval. The format gets an empty second argument here.
            if ((oldestDetailInterval <= startOfIntervals) || (oldestDetailInterval <= endOfIntervals))
            {
                // the second placeholder is left empty
                sb.AppendFormat(format, string.Format("NetFlowDetail_{0} data", filters.NetflowSource.NodeID), string.Empty);
            }

            // set some variables used in determining the query sources
            DateTime now = DateTime.Now;
            // These thresholds are stored in shared static fields. Concurrent calls can overwrite
            // each other's values between this write and the reads below.
            summary2Interval = GetInterval(now.AddHours(-NetflowSettingsDAL.GetSummary2Period()));
            summary3Interval = GetInterval(DateTime.Now.AddDays(-NetflowSettingsDAL.GetSummary3Period()));

            // add summary table queries if detail entries are unavalable
            if (startOfIntervals < oldestDetailInterval)
            {
                // summary 1 - we're checking if there are detail entries, because we don't save detail records if there are no matching rows for a given aggregation                    
                if (endOfIntervals > summary2Interval)
                {
                    if (sb.Length > 0)
                    {
                        sb.AppendLine("    UNION ALL ");
                    }
                    sb.AppendFormat(format, "NetFlowSummary1 data", string.Empty);
                }

                // summary 2
                if ((startOfIntervals < summary2Interval) && (endOfIntervals > summary3Interval))
                {
                    if (sb.Length > 0)
                    {
                        sb.AppendLine("    UNION ALL ");
                    }
                    sb.AppendFormat(format, "NetFlowSummary2 data", string.Empty);
                }

                // summary 3
                if (startOfIntervals < summary3Interval)
                {
                    if (sb.Length > 0)
                    {
                        sb.AppendLine("    UNION ALL ");
                    }
                    sb.AppendFormat(format, "NetFlowSummary3 data", string.Empty);
                }
            }

            // The result can be empty if no source matches. Callers wrap it in "FROM ( ... )",
            // which then would not be valid SQL.
            return sb.ToString();
        }

        /// <summary>
        /// Rewrites a query over the node's detail table (NetflowDetail_N) as the UNION ALL of the
        /// same query over the detail and summary tables that hold the period, as
        /// FormatQueryForRetention chooses them. Callers sum and group the result again. Each
        /// part of the union (a TOP ... ORDER BY part among them) is read as a derived table.
        /// </summary>
        public static string TransformSimpleSQLForSummary(string sql, FilterCollection filters)
        {
            sql = " SELECT * FROM ( " + System.Text.RegularExpressions.Regex.Replace(sql, @"\bUNION\s+ALL\b", " ) AS part UNION ALL SELECT * FROM ( ",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase) + " ) AS part ";
            string format = System.Text.RegularExpressions.Regex.Replace(sql.Replace("{", "{{").Replace("}", "}}"),
                @"NetflowDetail_" + filters.NetflowSource.NodeID + @"\b", "{0}", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            return FormatQueryForRetention(format, filters);
        }

        /// <summary>
        /// Based on the supplied period, add on the
        /// appropriate subquery of summary table UNION ANDs
        /// </summary>
        /// <param name="format">Should include three placeholders: table name, dynamic content and table alias.</param>
        private static string FormatQueryForRetentionExtended(string format, string firstTableName, TimePeriod period, int oldestDetailInterval)
        {
            int startOfIntervals = GetInterval(period.StartTime);
            int endOfIntervals = GetInterval(period.EndTime);

            StringBuilder sb = new StringBuilder();
            if ((oldestDetailInterval <= startOfIntervals) || (oldestDetailInterval <= endOfIntervals))
            {
                string dynamicContent = string.Empty;
                // The alias argument {2} is always "data" here, so the format can refer to the
                // alias in joins or columns.
                sb.AppendFormat(format, string.Format("{0} data", firstTableName), dynamicContent, "data");
            }

            // set some variables used in determining the query sources
            var now = DateTime.Now;
            summary2Interval = GetInterval(now.AddHours(-NetflowSettingsDAL.GetSummary2Period()));
            summary3Interval = GetInterval(DateTime.Now.AddDays(-NetflowSettingsDAL.GetSummary3Period()));

            // add summary table queries if detail entries are unavalable
            if (startOfIntervals < oldestDetailInterval)
            {
                // summary 1 - we're checking if there are detail entries, because we don't save detail records if there are no matching rows for a given aggregation
                if (endOfIntervals > summary2Interval)
                {
                    if (sb.Length > 0)
                    {
                        sb.AppendLine("    UNION ALL ");
                    }
                    // Summary tables are read WITH(nolock), so totals may include uncommitted
                    // rows. The detail table is not given this hint.
                    sb.AppendFormat(format, "NetFlowSummary1 data WITH(nolock)", "", "data");
                }

                // summary 2
                if ((startOfIntervals < summary2Interval) && (endOfIntervals > summary3Interval))
                {
                    if (sb.Length > 0)
                    {
                        sb.AppendLine("    UNION ALL ");
                    }
                    sb.AppendFormat(format, "NetFlowSummary2 data WITH(nolock)", "", "data");
                }

                // summary 3
                if (startOfIntervals < summary3Interval)
                {
                    if (sb.Length > 0)
                    {
                        sb.AppendLine("    UNION ALL ");
                    }
                    sb.AppendFormat(format, "NetFlowSummary3 data WITH(nolock)", "", "data");
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Based on the supplied <paramref name="filters"/> parameter, which includes an <see cref="IPeriodFilter"/>, add on the
        /// appropriate subquery of summary table UNION ANDs
        /// </summary>
        /// <param name="format">Should include three placeholders: table name, dynamic content and table alias.</param>
        public static string FormatQueryForRetentionExtended(string format, FilterCollection filters)
        {
            int oldestDetailInterval = NetFlowDetailViewsDAL.GetOldestDetailInterval(filters.NetflowSource.NodeID);
            string firstTableName = string.Format("NetFlowDetail_{0}", filters.NetflowSource.NodeID);
            return FormatQueryForRetentionExtended(format, firstTableName, filters.Period, oldestDetailInterval);
        }

        public static string FormatQueryForRetentionExtended(string format, string firstTableName, TimePeriodFilter period)
        {
            var mostRecentDetailTime = DateTime.Now.AddMinutes(-NetflowSettingsDAL.GetSummary1Period());
            // Seconds and milliseconds are cut off so the boundary is a whole minute before its
            // 15-minute interval index is taken.
            mostRecentDetailTime = new DateTime(mostRecentDetailTime.Year, mostRecentDetailTime.Month, mostRecentDetailTime.Day, mostRecentDetailTime.Hour, mostRecentDetailTime.Minute, 0, 0);
            return FormatQueryForRetentionExtended(format, firstTableName, period.Period, period.GetIntervalIndex(mostRecentDetailTime, 15));
        }

        /// <summary>
        /// Used to help determine availability of detail and summary data.
        /// </summary>
        private static DateTime EPOCH = DateTime.Parse("1970-01-01T00:00:00");

        private static int summary2Interval;
        private static int summary3Interval;

        /// <summary>
        /// Calculates the NetFlowDetail interval for the given <see cref="DateTime"/>, 00:00:00 hours corresponds to 0, 01:00:00 hours to four, etc.
        /// </summary>
        /// <param name="time">The 15-minute interval boundary <see cref="DateTime"/> to convert to the 15-minute interval index</param>
        public static int GetInterval(DateTime time)
        {
            // Truncating toward zero floors times after the epoch. For example, 00:14:59 gives
            // index 0 and 00:15 gives 1.
            return (int)(time.Subtract(EPOCH).TotalMinutes / 15);
        }

        /// <summary>
        /// Gets appropriate inteval length for TimeSeries charting.
        /// </summary>
        public static int GetIntervalMinutes(TimePeriod period)
        {
            return (int)Math.Round(GetIntervalLength(period).TotalMinutes);
        }

        /// <summary>
        /// Gets the most appropriate time-span for the specified <see cref="TimePeriod"/>
        /// interval in number of minutes.
        /// </summary>
        public static int GetSampleMinutes(TimePeriod period)
        {
            // The tiers below map the span length to a sample size. For example, a 5-hour span
            // uses 15 minutes and a 10-day span uses 720.
            TimeSpan interval = period.EndTime - period.StartTime;

            if (interval.TotalMinutes <= NetflowSettingsDAL.GetSummary1Period())
                return 1;

            if (interval.TotalHours <= 6)
                return 15;

            if (interval.TotalHours <= 24)
                return 30;

            if (interval.TotalDays <= 3)
                return 120;

            if (interval.TotalDays <= 7)
                return 360;

            if (interval.TotalDays <= 31)
                return 720;

            return 1440;
        }

        private static int ChartIntervals
        {
            get { return ValteMex.Netflow.Config.ModuleConfig.MaxChartIntervals; }
        }

        /// <summary>
        /// Gets interval length.
        /// This length can be used co convert DateTime to interval index and vice versa.
        /// </summary>
        public static TimeSpan GetIntervalLength(TimePeriod period)
        {
            //select summary1
            DateTime summary1 = DateTime.Now.AddMinutes(-NetflowSettingsDAL.GetSummary1Period());
            DateTime summary2 = DateTime.Now.AddHours(-NetflowSettingsDAL.GetSummary2Period());
            DateTime summary3 = DateTime.Now.AddDays(-NetflowSettingsDAL.GetSummary3Period());
            summary1 = new DateTime(summary1.Year, summary1.Month, summary1.Day, summary1.Hour, summary1.Minute, 0, 0);
            summary2 = new DateTime(summary2.Year, summary2.Month, summary2.Day, summary2.Hour, summary2.Minute, 0, 0);
            summary3 = new DateTime(summary3.Year, summary3.Month, summary3.Day, summary3.Hour, summary3.Minute, 0, 0);

            TimeSpan intervalLength = new TimeSpan(0, 0, 1, 0);

            // The base step depends on which data tier the start falls in: 1 day for summary3, 1
            // hour for summary2, 15 minutes for summary1, and 1 minute for detail.
            if (period.StartTime < summary3)
                intervalLength = new TimeSpan(1, 0, 0, 0);
            if (summary3 <= period.StartTime && period.StartTime < summary2)
                intervalLength = new TimeSpan(0, 1, 0, 0);
            if (summary2 <= period.StartTime && period.StartTime < summary1)
                intervalLength = new TimeSpan(0, 0, 15, 0);

            TimeSpan totalLength = period.EndTime.Subtract(period.StartTime);

            TimeSpan step = intervalLength;
            // The step grows by whole base steps until the span fits in ChartIntervals+1 steps.
            // For example, a 15-minute base with 100 intervals over 48 hours gives 30 minutes,
            // since 2880 / 101 is about 28.5.
            while (intervalLength.TotalMinutes * (ChartIntervals + 1) < totalLength.TotalMinutes)
                intervalLength = intervalLength.Add(step);

            return intervalLength;
        }

        /// <summary>
        /// Gets the number of intervals in the specified period.
        /// </summary>
        public static int GetIntervalsCount(TimePeriod period)
        {
            TimeSpan length = GetIntervalLength(period);
            TimeSpan totalLength = period.EndTime.Subtract(period.StartTime);
            // Integer division floors the count, and the +1 counts the interval that contains the
            // end time.
            int intervals = (int)(totalLength.TotalMinutes / length.TotalMinutes);
            return intervals + 1;
        }

    }
}
