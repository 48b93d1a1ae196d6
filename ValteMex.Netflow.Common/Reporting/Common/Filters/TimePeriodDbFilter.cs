/*
 * Holds a report's time window as UTC bounds, a sample size and two flags, and turns them into a
 * single filter id. The constructor stores the values unchanged. FilterID rebuilds the string from
 * the properties on every read. Only one window is held, so Include and Exclude throw.
 */
using System;
using System.Globalization;

namespace ValteMex.Netflow.Reporting.Common.Filters
{
    /// <summary>
    /// A time window as the database reads it: UTC bounds, the sample size of its data and
    /// whether pre-aggregated tables may answer it. Its id is
    /// "T:start~end,sampleMinutes,isLastInterval,canUseAggregated" (times UTC sortable, flags 0/1).
    /// </summary>
    public class TimePeriodDbFilter : ITimePeriodFilter
    {
        /// <summary>
        /// Quoted separators and InvariantCulture give the same text under every culture. No offset
        /// or "Z" is written, so the DateTime's Kind is lost.
        /// </summary>
        private const string Format = "yyyy'-'MM'-'dd'T'HH':'mm':'ss";

        /// <summary>
        /// The bounds are stored as given; nothing here converts them to UTC or checks their Kind.
        /// </summary>
        public TimePeriodDbFilter(DateTime startTimeUtc, DateTime endTimeUtc, int sampleMinutes, bool isLastInterval, bool canUseAggregated)
        {
            StartTime = startTimeUtc;
            EndTime = endTimeUtc;
            SampleMinutes = sampleMinutes;
            IsLastInterval = isLastInterval;
            CanUseAggregated = canUseAggregated;
        }

        public DateTime StartTime { get; private set; }
        public DateTime EndTime { get; private set; }
        public int SampleMinutes { get; private set; }
        /// <summary>The window ends the period, so its end bound is included.</summary>
        public bool IsLastInterval { get; private set; }
        public bool CanUseAggregated { get; private set; }

        public string FilterID
        {
            get
            {
                // For example, a sample size of 5 with IsLastInterval set and CanUseAggregated
                // clear gives "T:start~end,5,1,0".
                return string.Format(CultureInfo.InvariantCulture, "{0}{1}~{2},{3},{4},{5}", Prefix,
                    StartTime.ToString(Format, CultureInfo.InvariantCulture), EndTime.ToString(Format, CultureInfo.InvariantCulture),
                    SampleMinutes, IsLastInterval ? 1 : 0, CanUseAggregated ? 1 : 0);
            }
        }

        /// <summary>
        /// The complete id, prefix included, is the only element.
        /// </summary>
        public string[] FilterIDs { get { return new[] { FilterID }; } }
        public bool IsViewDefinition { get { return false; } }
        public bool IsExclusive { get { return false; } }
        public bool RequiresCorrelationJoin { get { return false; } }
        public bool IsBidirectional { get { return false; } }
        public string Prefix { get { return "T:"; } }

        /// <summary>
        /// A time id has no separate display name, so the id is returned unchanged.
        /// </summary>
        public string GetName(string id)
        {
            return id;
        }

        public void Include(string[] ids)
        {
            throw new NotImplementedException("Multiple-TimePeriod filters are not supported.");
        }

        public void Exclude(string[] ids)
        {
            throw new NotImplementedException("Multiple-TimePeriod filters are not supported.");
        }
    }
}
