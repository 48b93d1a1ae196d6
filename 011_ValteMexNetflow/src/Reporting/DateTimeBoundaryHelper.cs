using System;

namespace ValteMex.Netflow.Reporting
{
    public static class DateTimeBoundaryHelper
    {
        /// <summary>Midnight of the day <paramref name="daysBack"/> days before the day of <paramref name="time"/>.</summary>
        public static DateTime GetPreviousDayBoundary(int daysBack, DateTime time)
        {
            return time.Date.AddDays(-daysBack);
        }

        /// <summary>The last quarter hour at or before the time, e.g. 10:29:59 gives 10:15.</summary>
        public static DateTime GetPrevious15MinuteBoundary(DateTime time)
        {
            return time.Date.AddMinutes(Math.Floor(time.TimeOfDay.TotalMinutes / 15) * 15);
        }
    }
}
