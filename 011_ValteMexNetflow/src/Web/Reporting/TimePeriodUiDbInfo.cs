using System;
using System.Collections.Generic;

namespace ValteMex.Netflow.Web.Reporting
{
    /// <summary>
    /// How a report period is read from the database: the sample size of its chart (from the
    /// period's length, as the SQL generation's GetSampleMinutes tiers) and the intervals a
    /// progressive chart loads it in, one per started day. A relative period (ending now) may be
    /// answered from the pre-aggregated tables.
    /// </summary>
    public class TimePeriodUiDbInfo
    {
        public class Interval
        {
            public DateTime StartTime { get; set; }
            public DateTime EndTime { get; set; }
            public int SampleMinutes { get; set; }
        }

        public TimePeriodUiDbInfo(DateTime startTime, DateTime endTime, bool isRelative)
        {
            StartTime = startTime;
            EndTime = endTime;
            CanUseAggregated = isRelative;
            int sampleMinutes = GetSampleMinutes(endTime - startTime);
            var intervals = new List<Interval>();
            for (DateTime start = startTime; start < endTime; start = start.AddDays(1))
                intervals.Add(new Interval { StartTime = start, EndTime = start.AddDays(1) < endTime ? start.AddDays(1) : endTime, SampleMinutes = sampleMinutes });
            Intervals = intervals.ToArray();
        }

        public DateTime StartTime { get; private set; }
        public DateTime EndTime { get; private set; }
        public Interval[] Intervals { get; private set; }
        public int IntervalsCount { get { return Intervals.Length; } }
        public bool IsProgressive { get { return Intervals.Length > 1; } }
        public bool CanUseAggregated { get; private set; }

        private static int GetSampleMinutes(TimeSpan length)
        {
            if (length.TotalHours <= 1) return 1;
            if (length.TotalHours <= 6) return 15;
            if (length.TotalHours <= 24) return 30;
            if (length.TotalDays <= 3) return 120;
            if (length.TotalDays <= 7) return 360;
            if (length.TotalDays <= 31) return 720;
            return 1440;
        }
    }
}
