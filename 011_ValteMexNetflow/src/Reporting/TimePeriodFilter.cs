/*
 * Wraps a TimePeriod parsed from a "T:" filter id and turns it into SQL range tests on StartTime.
 * FilterSQL covers the whole period. Progressive charts set Interval, and the interval methods
 * call GetIntervalStart, which steps from the period start by
 * TimePeriodSettingsHelper.GetIntervalLength and stops at the period end. From it they build the
 * current or previous interval's range, or its start as text.
 */
using System;
using System.Globalization;

namespace ValteMex.Netflow.Reporting
{
    /// <summary>
    /// The time period of a FilterCollection ("T:Last 15 Minutes"). For progressive charts the
    /// period is cut into Period.IntervalsCount intervals; Interval picks the current one (1-based).
    /// </summary>
    public class TimePeriodFilter : INetflowFilter
    {
        private const string DefaultPeriod = "Last 15 Minutes";
        private const string SqlTimeFormat = "yyyy'-'MM'-'dd'T'HH':'mm':'ss";
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1);

        private readonly TimePeriod _period;

        public TimePeriodFilter()
            : this("T:" + DefaultPeriod)
        {
        }

        public TimePeriodFilter(string filterID)
        {
            if (filterID == null || !filterID.StartsWith("T:", StringComparison.InvariantCultureIgnoreCase))
                throw new ArgumentException(string.Format("Invalid time period filter ID \"{0}\".", filterID));
            // The prefix test ignores case and Substring(2) drops the prefix. TimePeriod trims the
            // rest, so "t: Last Hour " gives FilterID "T:Last Hour".
            _period = new TimePeriod(filterID.Substring(2));
        }

        public TimePeriod Period { get { return _period; } }
        public int Interval { get; set; }

        public string FilterID { get { return "T:" + _period.PeriodName; } }
        public string FilterName { get { return _period.PeriodName; } }
        public string[] FilterIDs { get { return new[] { _period.PeriodName }; } }
        public bool IsViewDefinition { get { return false; } }
        public bool IsExclusive { get { return false; } }
        public bool RequiresCorrelationJoin { get { return false; } }
        public string Prefix { get { return "T:"; } }

        public string GetName(string id)
        {
            // Building a TimePeriod checks the name and trims it; an unknown name throws
            // ArgumentException.
            return new TimePeriod(id).PeriodName;
        }

        public void Include(string[] ids)
        {
            throw new NotImplementedException("Multiple-TimePeriod filters are not supported.");
        }

        public void Exclude(string[] ids)
        {
            throw new NotImplementedException("Multiple-TimePeriod filters are not supported.");
        }

        /// <summary>Flows that start within the period; the period has no direction.</summary>
        public string FilterSQL(bool ingress, bool egress)
        {
            return GetTimeSQL(_period.StartTime, _period.EndTime);
        }

        public string GetIntervalFilterSQL()
        {
            // Ranges are half-open, from the start of Interval up to the start of Interval + 1, so
            // adjacent intervals never share a row.
            return GetTimeSQL(GetIntervalStart(Interval), GetIntervalStart(Interval + 1));
        }

        public string GetPreviousIntervalFilterSQL()
        {
            // For Interval 1, this covers the interval-length span just before the period, because
            // GetIntervalStart(0) is not clamped at the start.
            return GetTimeSQL(GetIntervalStart(Interval - 1), GetIntervalStart(Interval));
        }

        public string GetIntervalStartTime()
        {
            return GetIntervalStart(Interval).ToString(SqlTimeFormat, CultureInfo.InvariantCulture);
        }

        public string GetPreviousIntervalStartTime()
        {
            return GetIntervalStart(Interval - 1).ToString(SqlTimeFormat, CultureInfo.InvariantCulture);
        }

        /// <summary>Index of the <paramref name="minutes"/>-long step since 1970 that holds the time.</summary>
        public int GetIntervalIndex(DateTime time, int minutes)
        {
            // Whole minutes since 1970 are divided by the step and truncated. 90 minutes after the
            // epoch with 15-minute steps gives 90 / 15 = 6, and 104 minutes gives 6.93, which
            // truncates to 6.
            return (int)(time.Subtract(Epoch).TotalMinutes / minutes);
        }

        /// <summary>Interval 1 starts with the period; no interval ends after the period.</summary>
        private DateTime GetIntervalStart(int interval)
        {
            TimeSpan length = TimePeriodSettingsHelper.GetIntervalLength(_period);
            // Take a 60-minute period with 15-minute intervals. Interval 3 starts at start + 30
            // minutes, and interval 5 starts exactly at the end. Any later interval is clamped to
            // the end, so its range is empty.
            DateTime start = _period.StartTime.AddTicks(length.Ticks * (interval - 1));
            return start > _period.EndTime ? _period.EndTime : start;
        }

        private static string GetTimeSQL(DateTime start, DateTime end)
        {
            // Both times go in as culture-free quoted literals to whole seconds, so fractions of a
            // second are dropped.
            return string.Format(CultureInfo.InvariantCulture, " (StartTime >= '{0}' AND StartTime < '{1}')",
                start.ToString(SqlTimeFormat, CultureInfo.InvariantCulture), end.ToString(SqlTimeFormat, CultureInfo.InvariantCulture));
        }
    }
}
