using System;
using System.EnterpriseServices;
using ValteMex.Logging;
using ValteMex.Netflow.Reporting;

namespace NetflowCOMInterop
{
    /// <summary>
    /// Static helpers for the ASP host and for chart sampling.
    /// </summary>
    class OrionWebHelper
    {
        /// <summary>
        /// Maps an IIS virtual path to a physical file path
        /// This method is intended to be called in a web context only!
        /// </summary>
        /// <param name="serverPath">Virtual path of a file;
        /// the same value you'd pass to the Server.MapPath()
        /// method in ASP.NET</param>
        /// <returns>Mapped server path or an empty string if the path
        /// couldn't be mapped</returns>        
        public static string MapPath(string serverPath)
        {
            try
            {
                // Reads the classic ASP Server object from the COM+ context; this only succeeds
                // inside an ASP request.
                ASPTypeLibrary.Server sess = (ASPTypeLibrary.Server)ContextUtil.GetNamedProperty("Server");
                return sess.MapPath(serverPath);
            }
            catch (Exception)
            {
                // Any failure, including being called outside ASP, maps to an empty string instead
                // of an exception.
                return string.Empty;
            }
        }

        /// <summary>
        /// Chooses chart resolution from the period length. The bounds are inclusive, so exactly 6
        /// hours gives "10M" and exactly 31 days gives "12H"; anything longer gives "1D".
        /// </summary>
        public static string GetSampleSize(TimePeriod period)
        {
            TimeSpan duration = period.EndTime.Subtract(period.StartTime);

            if (duration.TotalMinutes <= 60)  // Show 1 minute resolution on charts when looking at last hour
                return "1M"; // 1 Minute
            else if (duration.TotalHours <= 6)
                return "10M"; // 10 Minutes
            else if (duration.TotalHours <= 24)
                return "30M"; // 30 Minutes
            else if (duration.TotalDays <= 3)
                return "1H"; // 1 Hour
            else if (duration.TotalDays <= 7)
                return "6H"; // 6 Hours
            else if (duration.TotalDays <= 31)
                return "12H"; // 12 Hours

            return "1D"; // 1 Day
        }

        /// <summary>
        /// Must stay in step with GetSampleSize: the same thresholds expressed in minutes, for
        /// example "6H" is 360. The bucket formula divides 1440 by this value.
        /// </summary>
        public static int GetSampleMinutes(TimePeriod period)
        {
            TimeSpan duration = period.EndTime.Subtract(period.StartTime);

            if (duration.TotalMinutes <= 60)
                return 1;
            else if (duration.TotalHours <= 6)
                return 10;
            else if (duration.TotalHours <= 24)
                return 30;
            else if (duration.TotalDays <= 3)
                return 60;
            else if (duration.TotalDays <= 7)
                return 360;
            else if (duration.TotalDays <= 31)
                return 720;

            return 1440; // 1 Day
        }
    }
}
