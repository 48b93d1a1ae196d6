using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace ValteMex.Netflow.Reporting
{
    /// <summary>
    /// A report period by name: "Last 15 Minutes", "Last Hour", "Last N Minutes/Hours/Days/Months",
    /// "Today", "Yesterday", or absolute "start~end". A relative period ends now, or at
    /// OriginalEndTime once ReinitializeFromOriginalTime is called.
    /// </summary>
    public class TimePeriod
    {
        private static readonly Regex RelativeRegex = new Regex(@"^(LAST|PAST) ?(\d+) ?(MINUTE|HOUR|DAY|MONTH)S?$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>End of the first load of a progressive report; later loads keep to it.</summary>
        public static DateTime OriginalEndTime = DateTime.Now;

        private readonly string _periodName;

        public TimePeriod(string periodName)
        {
            if (string.IsNullOrEmpty(periodName))
                throw new ArgumentException("Missing time period name.");
            _periodName = periodName.Trim();
            Initialize(DateTime.Now);
        }

        public string PeriodName { get { return _periodName; } }
        public DateTime StartTime { get; private set; }
        public DateTime EndTime { get; private set; }
        /// <summary>The N of "Last N units"; 1 for "Last Hour", 0 for the other named periods.</summary>
        public int RelativeQuantity { get; private set; }
        public bool IsRelative { get; private set; }

        /// <summary>Number of intervals a progressive chart loads the period in.</summary>
        public int IntervalsCount
        {
            get { return TimePeriodSettingsHelper.GetIntervalsCount(this); }
        }

        public void ReinitializeFromOriginalTime()
        {
            if (IsRelative)
                Initialize(OriginalEndTime);
        }

        private void Initialize(DateTime now)
        {
            IsRelative = true;
            EndTime = now;
            Match match = RelativeRegex.Match(_periodName);
            if (match.Success)
            {
                int quantity = int.Parse(match.Groups[2].Value, CultureInfo.InvariantCulture);
                RelativeQuantity = quantity;
                switch (match.Groups[3].Value.ToUpperInvariant())
                {
                    case "MINUTE": StartTime = now.AddMinutes(-quantity); break;
                    case "HOUR": StartTime = now.AddHours(-quantity); break;
                    case "DAY": StartTime = now.AddDays(-quantity); break;
                    default: StartTime = now.AddMonths(-quantity); break;
                }
                return;
            }

            switch (_periodName.ToLowerInvariant())
            {
                case "last hour":
                case "past hour":
                    RelativeQuantity = 1;
                    StartTime = now.AddHours(-1);
                    return;
                case "today":
                    StartTime = now.Date;
                    return;
                case "yesterday":
                    StartTime = now.Date.AddDays(-1);
                    EndTime = now.Date;
                    return;
            }

            int separator = _periodName.IndexOf('~');
            if (separator < 0)
                throw new ArgumentException(string.Format("Invalid time period \"{0}\".", _periodName));
            IsRelative = false;
            StartTime = DateTime.Parse(_periodName.Substring(0, separator));
            EndTime = DateTime.Parse(_periodName.Substring(separator + 1));
            if (StartTime > EndTime)
                throw new ArgumentException(string.Format("Time period \"{0}\" ends before it starts.", _periodName));
        }
    }
}
