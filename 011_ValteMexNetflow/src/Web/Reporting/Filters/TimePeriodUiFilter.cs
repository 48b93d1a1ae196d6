/*
 * Turns a time-period text into a concrete start, end and span for reporting filters. The text can
 * be a "Last 15 Minutes" style phrase, a keyword, or a start~end pair of sortable timestamps.
 * Every constructor and Parse funnel into ParseName, which picks a relative or absolute branch and
 * sets EndTime and TimeRange. It then derives StartTime, the stored PeriodName and the
 * "T:"-prefixed FilterID, and checks that start precedes end. Relative periods are measured back
 * from an injectable clock, and DbInfo lazily attaches database information shared through a
 * static cache keyed by the period's bounds.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using ValteMex.Logging;
using ValteMex.Netflow.Common.Utility;
using ValteMex.Netflow.Reporting.Common.Filters;

namespace ValteMex.Netflow.Web.Reporting.Filters
{
    /// <summary>
    /// Thrown by the filter-ID constructor when the ID does not begin with the "T:" prefix; the
    /// rejected ID is kept in FilterId.
    /// </summary>
    public class TimePeriodUiInvalidFilterIdException : Exception
    {
        public TimePeriodUiInvalidFilterIdException(string filterId)
            : base(string.Format("Invalid format for TimePeriodUiFilter: '{0}'", filterId))
        {
            FilterId = filterId;
        }

        public string FilterId { get; private set; }
    }

    /// <summary>
    /// Thrown when a period name fits none of the relative phrases, keywords or start~end forms, or
    /// when its end timestamp cannot be parsed.
    /// </summary>
    public class TimePeriodUiInvalidPeriodNameException : Exception
    {
        public TimePeriodUiInvalidPeriodNameException(string periodName)
            : base(string.Format("Invalid format for TimePeriod Name: '{0}'", periodName))
        {
            PeriodName = periodName;
        }

        public string PeriodName { get; private set; }
    }

    public class TimePeriodUiFilter : ITimePeriodFilter
    {
        private static readonly Log log = new Log();
        /// <summary>
        /// Static, so every filter instance shares one cache, built with a 60-second span.
        /// </summary>
        private static readonly KeyValueCache<string, TimePeriodUiDbInfo> dbInfoCache = new KeyValueCache<string, TimePeriodUiDbInfo>(TimeSpan.FromSeconds(60));
        /// <summary>
        /// Clock used for relative periods; the internal constructors let a caller supply it in
        /// place of DateTime.Now.
        /// </summary>
        private readonly Func<DateTime> now;
        /// <summary>
        /// Backing field for PeriodNameTitle, filled on first read.
        /// </summary>
        private string timePeriodTitle;

        public TimePeriodUiFilter(string filterID)
            : this(filterID, () => DateTime.Now)
        {
        }

        /// <summary>
        /// The prefix check is case-insensitive, so "t:Last 1 Hours" is accepted, and only the text
        /// after the prefix is parsed.
        /// </summary>
        internal TimePeriodUiFilter(string filterID, Func<DateTime> nowFnc)
        {
            now = nowFnc;
            FiltersNameProvider = null;

            if (string.IsNullOrEmpty(filterID))
            {
                throw new ArgumentException("Missing filter ID.");
            }

            if (filterID.StartsWith(Prefix, StringComparison.InvariantCultureIgnoreCase))
            {
                ParseName(filterID.Substring(Prefix.Length));
            }
            else
            {
                throw new TimePeriodUiInvalidFilterIdException(filterID);
            }
        }

        public TimePeriodUiFilter(DateTime startTime, DateTime endTime)
            : this(startTime, endTime, () => DateTime.Now)
        {
        }

        /// <summary>
        /// The bounds are checked first, then written as "start~end" and re-parsed, so this path
        /// yields the same PeriodName and FilterID as parsing that text directly.
        /// </summary>
        internal TimePeriodUiFilter(DateTime startTime, DateTime endTime, Func<DateTime> nowFnc)
        {
            now = nowFnc;
            ValidateStartTimeEndTime(startTime, endTime);

            string name = string.Format("{0}~{1}", startTime.ToUtcSortableString(), endTime.ToUtcSortableString());
            ParseName(name);
        }

        private TimePeriodUiFilter()
        {
            now = () => DateTime.Now;
        }

        /// <summary>
        /// Unlike the filter-ID constructor, this takes a bare period name with no "T:" prefix and
        /// always uses DateTime.Now as the clock.
        /// </summary>
        public static TimePeriodUiFilter Parse(string periodName)
        {
            var t = new TimePeriodUiFilter();
            t.ParseName(periodName);
            return t;
        }

        public IFiltersNameProvider FiltersNameProvider { get; private set; }

        /// <summary>
        /// Per-instance lock that makes the lazy DbInfo creation run once per filter even with
        /// concurrent readers.
        /// </summary>
        private object dbInfoLock = new object();
        private TimePeriodUiDbInfo dbInfo;

        /// <summary>
        /// Gets the database information - temp table, etc.
        /// </summary>
        public TimePeriodUiDbInfo DbInfo
        {
            get
            {
                lock (dbInfoLock)
                {
                    if (dbInfo == null)
                    {
                        // The key combines start, end and the relative flag, so two filters with
                        // identical bounds and kind receive the same TimePeriodUiDbInfo object
                        // from the cache. Once assigned, dbInfo is kept for the life of this
                        // instance.
                        var key = string.Format("{0}-{1},{2}", StartTime, EndTime, IsRelative);
                        log.Debug("DbInfo is not created for this filter, key: " + key);

                        if (! dbInfoCache.TryGetValue(key, out dbInfo))
                        {
                            dbInfo = new TimePeriodUiDbInfo(StartTime, EndTime, IsRelative);
                            dbInfoCache.StoreValue(key, dbInfo);
                            log.Debug("DbInfo created and stored in cache.");
                        }
                        else
                        {
                            log.Debug("DbInfo returned from cache.");
                        }
                    }
                    return dbInfo;
                }
            }
        }

        public DateTime StartTime { get; private set; }
        public DateTime EndTime { get; private set; }
        public TimeSpan TimeRange { get; private set; }

        public string PeriodName { get; private set; }

        public RelativeTimePeriodInfo RelativeTimePeriodInfo { get; private set; }

        public string PeriodNameTitle
        {
            // Computed on first read and then reused; if StartTime or EndTime were later changed,
            // the title would not follow.
            get { return timePeriodTitle ?? (timePeriodTitle = TimePeriodI18nHelper.GetLocalizedTitle(this)); }
        }

        public string PeriodNameAbsoluteUtc
        {
            // Always the absolute start~end form, even for relative filters, whose PeriodName
            // keeps the phrase instead.
            get { return StartTime.ToUtcSortableString() + "~" + EndTime.ToUtcSortableString(); }
        }


        public bool IsRelative { get; private set; }

        /// <summary>
        /// Returns a bool rather than an ordering: true only when both bounds match exactly,
        /// regardless of IsRelative or the period name.
        /// </summary>
        public bool CompareTo(TimePeriodUiFilter value)
        {
            if (value.StartTime.CompareTo(StartTime) == 0 && value.EndTime.CompareTo(EndTime) == 0)
            {
                return true;
            }
            return false;
        }

        #region ITimePeriodFilter Members

        /// <summary>
        /// Whether the filter is based on a database table.
        /// </summary>
        public bool IsViewDefinition
        {
            get { return false; }
        }

        /// <summary>
        /// Gets the full filter ID with prefix.
        /// </summary>
        public string FilterID { get; private set; }

        public string[] FilterIDs
        {
            // Always a single-element array holding this filter's own ID.
            get { return new[] {FilterID}; }
        }

        /// <summary>
        /// Gets whether the filter is a negative filter (NOT IN).
        /// </summary>
        public bool IsExclusive
        {
            get { return false; }
        }

        public bool RequiresCorrelationJoin
        {
            get { return false; }
        }

        /// <summary>
        /// Gets the Filter ID prefix.
        /// </summary>
        public string Prefix
        {
            get { return "T:"; }
        }

        /// <param name="ids">The IDs to include.</param>
        /// <remarks>Multiple filters are not supported.</remarks>
        public void Include(string[] ids)
        {
            throw new NotImplementedException("Multiple-TimePeriod filters are not supported.");
        }

        /// <param name="ids">The IDs to exclude.</param>
        /// <remarks>Multiple filters are not supported.</remarks>
        public void Exclude(string[] ids)
        {
            throw new NotImplementedException("Multiple-TimePeriod filters are not supported.");
        }

        public string GetName(string id)
        {
            throw new NotImplementedException("What it should returns??");
        }

        /// <summary>
        /// Gets if this filter represent a bidirectional filter for filtering bidirectional layers only, direction is attached to the name/id
        /// </summary>
        public bool IsBidirectional
        {
            get { return false; }
        }

        #endregion

        private void ParseName(string periodName)
        {
            log.Debug("Parsing name: " + periodName);

            // Accepts LAST or PAST, an optional space, a number, an optional space, and a plural
            // unit, matched case-insensitively against the whole string. For example, "Last 15
            // Minutes" and "past15hours" both match.
            var relativeRegex = new Regex(@"^((LAST)|(PAST)) ?(\d+) ?((MINUTES)|(HOURS)|(DAYS)|(MONTHS)|(YEARS))$",
                                          RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
            if(relativeRegex.IsMatch(periodName))
            {
                // Because the pattern is anchored at both ends, replacing the whole match with
                // "$4" leaves only the number. For "Last 15 Minutes" that gives 15 and, on the
                // next line, "Minutes". A number too large for an int makes Convert.ToInt32 throw.
                var timevalue = Convert.ToInt32(relativeRegex.Replace(periodName, "$4"));
                var timefield = relativeRegex.Replace(periodName, "$5");

                SetRelativePeriod(periodName, timefield, timevalue);
            } else
            {
                // Names the regex rejects, including "last hour" because it has no number, fall
                // through to these fixed keywords and the start~end form.
                switch(periodName.ToLowerInvariant())
                {
                    case "today":
                        SetRelativePeriod(periodName, "day", 0);
                        break;
                    case "yesterday":
                        // "yesterday" is stored as a fixed 24-hour window ending at the current
                        // moment. Being non-relative, its PeriodName becomes the absolute
                        // start~end text.
                        EndTime = now();
                        TimeRange = TimeSpan.FromHours(24);
                        IsRelative = false;
                        break;

                    case "last hour":
                    case "past hour":
                    case "lasthour":
                    case "pasthour":
                        SetRelativePeriod(periodName, "hours", 1);
                        // Replaces the Generic info set by SetRelativePeriod so these spellings
                        // are marked as the LastHour type.
                        this.RelativeTimePeriodInfo = new RelativeTimePeriodInfo(RelativeTimePeriodType.LastHour, RelativeTimePeriodUnit.Hours, 1);
                        break;

                        default:
                        if(periodName.Contains("~"))
                        {
                            // Splits at the first "~" only, so any further "~" stays in the end
                            // part and makes it fail to parse.
                            var start = periodName.Substring(0, periodName.IndexOf("~"));
                            var end = periodName.Substring(periodName.IndexOf("~") + 1);
                            DateTime st;
                            // Both parts must match the invariant sortable pattern exactly. With
                            // AssumeUniversal and no AdjustToUniversal, the parsed UTC values are
                            // returned converted to local time.
                            if(DateTime.TryParseExact(start, DateTimeFormatInfo.InvariantInfo.SortableDateTimePattern, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.AssumeUniversal, out st))
                            {
                                DateTime et;
                                if(DateTime.TryParseExact(end, DateTimeFormatInfo.InvariantInfo.SortableDateTimePattern, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.AssumeUniversal, out et))
                                {
                                    // Only the span and end are stored; StartTime is rebuilt from
                                    // them after the switch.
                                    TimeRange = et - st;
                                    EndTime = et;
                                    IsRelative = false;
                                } else
                                {
                                    throw new TimePeriodUiInvalidPeriodNameException(periodName);
                                }
                            } else
                            {
                                throw new InvalidTimeZoneException("Absolute time period has to be in sortable UTC format: UtcSortableStartTime~UtcSortableEndTime");
                            }
                        } else
                        {
                            throw new TimePeriodUiInvalidPeriodNameException(periodName);
                        }
                        break;
                }
            }

            // The end is trimmed first and the start taken from it, so both bounds share the same
            // sub-second part and differ by exactly TimeRange.
            EndTime = EndTime.RemoveMilliseconds();
            StartTime = EndTime.Subtract(TimeRange);

            // Relative filters keep the phrase so re-parsing it later measures from the new
            // current time. Absolute ones store the bounds so they re-parse to the same window.
            if (IsRelative)
            {
                PeriodName = periodName;
            }
            else
            {
                PeriodName = StartTime.ToUtcSortableString() + "~" + EndTime.ToUtcSortableString();
            }

            FilterID = Prefix + PeriodName;
            // A start~end pair with equal or reversed times gives a zero or negative TimeRange,
            // and this check rejects it.
            ValidateStartTimeEndTime(StartTime, EndTime);

            log.Debug("Period parsed as: " + PeriodNameAbsoluteUtc);
        }

        /// <summary>
        /// Shared check for both construction paths: neither bound may be DateTime.MinValue or
        /// MaxValue, and the start must be strictly earlier than the end.
        /// </summary>
        private void ValidateStartTimeEndTime(DateTime startTime, DateTime endTime)
        {
            if (startTime == DateTime.MinValue || startTime == DateTime.MaxValue)
            {
                throw new ArgumentException("Invalid startTime");
            }

            if (endTime == DateTime.MinValue || endTime == DateTime.MaxValue)
            {
                throw new ArgumentException("Invalid endTime");
            }

            if (startTime >= endTime)
            {
                throw new InvalidOperationException("EndTime has to be greater than StartTime");
            }
        }

        private void SetRelativePeriod(string periodName, string timeField, int timeValue)
        {
            // The clock is read once, so the range calculation and EndTime use the same instant.
            DateTime now = this.now.Invoke();
            RelativeTimePeriodType periodType = RelativeTimePeriodType.Generic;
            RelativeTimePeriodUnit periodUnit = RelativeTimePeriodUnit.Minutes;
            switch(timeField.ToLowerInvariant())
            {
                case "minutes":
                case "minute":
                    TimeRange = new TimeSpan(0, 0, timeValue, 0);
                    periodUnit = RelativeTimePeriodUnit.Minutes;
                    break;
                case "hours":
                case "hour":
                    TimeRange = new TimeSpan(0, timeValue, 0, 0);
                    periodUnit = RelativeTimePeriodUnit.Hours;
                    break;
                case "days":
                case "day":
                    // A zero count is the "today" case: the range runs from midnight to now, e.g.
                    // 14 hours 30 minutes at 14:30. At 00:00 it covers the whole previous 24 hours
                    // instead of an empty span.
                    if(timeValue == 0)
                    {
                        if(now.Hour != 0 || now.Minute != 0)
                        {
                            TimeRange = new TimeSpan(now.Hour, now.Minute, 0); // Calculate time since midnight (today).
                        } else
                        {
                            TimeRange = new TimeSpan(24, 0, 0); // show whole day if its midnight now
                        }
                        periodType = RelativeTimePeriodType.Today;
                    } else
                    {
                        // For "Last 7 Days" this is a 7-day span ending now.
                        TimeRange = new TimeSpan(timeValue, 0, 0, 0);
                        periodUnit = RelativeTimePeriodUnit.Days;
                    }
                    break;
                case "months":
                case "month":
                    // The range is the time since midnight on day 1 of the current month, plus the
                    // full length of each earlier month counted. For March 15 at 10:00 with "last
                    // 2 months", it is 14 days plus February's days, plus 10 hours.
                    var hours = now.Hour;
                    var minutes = now.Minute;
                    var days = now.Day - 1;
                    var year = now.Year;
                    var month = now.Month;
                    // Runs timeValue - 1 times, stepping back one month each time and wrapping
                    // January to December of the previous year. For "Last 2 Months" on January 10,
                    // it adds December's 31 days to the 9 elapsed, giving 40 days.
                    for(int i = 1; i < timeValue; i++)
                    {
                        if((--month) == 0)
                        {
                            month = 12;
                            year -= 1;
                        }
                        days += DateTime.DaysInMonth(year, month);
                    }
                    // At 00:00 on the 1st, "Last 1 Months" would otherwise be empty, so it becomes
                    // the length of the previous month, e.g. 31 days on January 1.
                    if(days == 0 && hours == 0 && minutes == 0)
                        days = DateTime.DaysInMonth(now.AddMonths(-1).Year, now.AddMonths(-1).Month); // show whole previous month if its midnight on the first now
                    TimeRange = new TimeSpan(days, hours, minutes, 0);
                    periodUnit = RelativeTimePeriodUnit.Months;
                    break;

                case "years":
                case "year":
                    throw new NotImplementedException("Years");

                default:
                    throw new TimePeriodUiInvalidPeriodNameException(periodName);
            }

            EndTime = now;
            IsRelative = true;

            // Unit stays Minutes unless a branch changes it, so the "today" case records the Today
            // type with the Minutes unit and a value of 0.
            this.RelativeTimePeriodInfo = new RelativeTimePeriodInfo(periodType, periodUnit, timeValue);
        }
    }
}
