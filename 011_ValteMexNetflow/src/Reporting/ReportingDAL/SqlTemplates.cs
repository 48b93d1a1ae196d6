/*
 * Builds SQL that rounds flow start times down to the sampling interval.
 */
using System.Timers;
using ValteMex.Logging;
using ValteMex.Netflow.Reporting.ReportingBLL;

namespace ValteMex.Netflow.Reporting.ReportingDAL
{
    /// <summary>
    /// SQL statement templates.
    /// </summary>
    public static class SqlTemplates
    {
        /// <summary>
        /// With 15 sample minutes, 1440/15 = 96 buckets a day, so 10:37 floors to 10:30.
        /// </summary>
        public static string DT_FIELD = "CAST( (FLOOR( (CAST(StartTime AS float) + 5e-6) * (1440 / {0}) ) / (1440 / {0}))  AS smalldatetime) ";


        public static string GetDateTimeField(TimePeriod period)
        {
            return string.Format(DT_FIELD, TimePeriodSettingsHelper.GetSampleMinutes(period));
        }
    }

}
