/*
 * Formats a DateTime as sortable UTC text or as culture short text, or truncates it to whole
 * seconds.
 */
using System;
using System.Globalization;

namespace ValteMex.Netflow.Common.Utility
{
    public static class DateTimeExtensions
    {
        /// <summary>The time in UTC, as "yyyy-MM-ddTHH:mm:ss".</summary>
        public static string ToUtcSortableString(this DateTime time)
        {
            // ToUniversalTime treats an Unspecified Kind as local time.
            return time.ToUniversalTime().ToString(DateTimeFormatInfo.InvariantInfo.SortableDateTimePattern, DateTimeFormatInfo.InvariantInfo);
        }

        public static DateTime RemoveMilliseconds(this DateTime time)
        {
            // Subtracts the sub-second ticks and keeps Kind, so 12:00:05.7 becomes 12:00:05.
            return new DateTime(time.Ticks - time.Ticks % TimeSpan.TicksPerSecond, time.Kind);
        }

        /// <summary>Short date and short time of the current culture.</summary>
        public static string ToShortDateTimeString(this DateTime time)
        {
            // Both parts follow the current thread culture.
            return time.ToShortDateString() + " " + time.ToShortTimeString();
        }
    }
}
