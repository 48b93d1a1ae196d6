/*
 * Maps virtual paths to physical ones and picks a chart sample granularity from a period's length.
 * The two sampling methods use the same thresholds: one returns a label and the other the same
 * interval in minutes, so any change must be made to both.
 */
using System;
using System.Web;
using ValteMex.Netflow.Reporting;

namespace ValteMex.Netflow.Web
{
    internal class OrionWebHelper
    {
        public static string MapPath(string serverPath)
        {
			// Any failure, including a call with no current HTTP context, yields an empty string
			// rather than an exception.
			try
			{
				return HttpContext.Current.Server.MapPath(serverPath);
			}
			catch (Exception)
			{
				return string.Empty;
			}
        }

        /// <summary>
        /// Bounds are inclusive and tested from smallest up, so exactly 6 hours gives "15M", a
        /// 2-day span gives "2H", and a negative span gives "1M".
        /// </summary>
        public static string GetSampleSize(TimePeriod period)
        {
            TimeSpan timeSpan = ((DateTime)period.EndTime).Subtract((DateTime)period.StartTime);
            if (timeSpan.TotalMinutes <= 60)
            {
                return "1M";
            }
            if (timeSpan.TotalHours <= 6)
            {
                return "15M";
            }
            if (timeSpan.TotalHours <= 24)
            {
                return "30M";
            }
            if (timeSpan.TotalDays <= 3)
            {
                return "2H";
            }
            if (timeSpan.TotalDays <= 7)
            {
                return "6H";
            }
            if (timeSpan.TotalDays <= 31)
            {
                return "12H";
            }
            return "1D";
        }

        /// <summary>
        /// Returns minutes matching GetSampleSize, e.g. 2 days → 120, the "2H" label.
        /// </summary>
        public static int GetSampleMinutes(TimePeriod period)
        {
            TimeSpan timeSpan = ((DateTime)period.EndTime).Subtract((DateTime)period.StartTime);

            if (timeSpan.TotalMinutes <= 60)
            {
                return 1;
            }
            if (timeSpan.TotalHours <= 6)
            {
                return 15;
            }
            if (timeSpan.TotalHours <= 24)
            {
                return 30;
            }
            if (timeSpan.TotalDays <= 3)
            {
                return 120;
            }
            if (timeSpan.TotalDays <= 7)
            {
                return 360;
            }
            if (timeSpan.TotalDays <= 31)
            {
                return 720;
            }
            return 1440;
        }
    }
}
