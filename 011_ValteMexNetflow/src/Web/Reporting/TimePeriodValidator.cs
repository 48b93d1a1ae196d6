/*
 * Checks four user-entered strings for an absolute reporting period: start date, start time, end
 * date and end time, parsed in the current culture. A valid period also returns the display name
 * and title that TimePeriodUiFilter computes. An invalid period returns empty names, or null names
 * when any input is null.
 */
using System;
using System.Globalization;
using ValteMex.Logging;
using ValteMex.Netflow.Web.Reporting.Filters;

namespace ValteMex.Netflow.Web.Reporting
{
    public static class TimePeriodValidator
    {
        static Log log = new Log();

        public static TimePeriodValidationResult ValidateAbsoluteTimePeriod(string startDateString, string startTimeString, string endDateString, string endTimeString)
        {
            log.DebugFormat("ValidateTime enter. StartDate={0}, StartTime={1}, EndDate={2}, EndTime={3}", startDateString, startTimeString, endDateString, endTimeString);

            if (startDateString == null || startTimeString == null || endDateString == null || endTimeString == null)
                return new TimePeriodValidationResult(false, null, null);

            bool isValid = false;
            string name = string.Empty;
            string nameTitle = string.Empty;

            startDateString = startDateString.Trim();
            startTimeString = startTimeString.Trim();
            endDateString = endDateString.Trim();
            endTimeString = endTimeString.Trim();

            DateTime startDate, startTime, endDate, endTime;
            IFormatProvider culture = CultureInfo.CurrentCulture;

            // After trimming, exact parsing with "d" and "t" accepts only the culture's short date
            // and short time patterns. The first parse that fails skips the rest and leaves the
            // result invalid.
            if (DateTime.TryParseExact(startDateString, "d", culture, DateTimeStyles.AssumeLocal, out startDate)
                && DateTime.TryParseExact(startTimeString, "t", culture, DateTimeStyles.AssumeLocal, out startTime)
                && DateTime.TryParseExact(endDateString, "d", culture, DateTimeStyles.AssumeLocal, out endDate)
                && DateTime.TryParseExact(endTimeString, "t", culture, DateTimeStyles.AssumeLocal, out endTime))
            {
                // The date parts come from the date strings and the hour and minute from the time
                // strings. Seconds are always zero.
                DateTime startDateTime = new DateTime(startDate.Year, startDate.Month, startDate.Day, startTime.Hour,
                                    startTime.Minute, 0, DateTimeKind.Local);

                DateTime endDateTime = new DateTime(endDate.Year, endDate.Month, endDate.Day, endTime.Hour,
                                    endTime.Minute, 0, DateTimeKind.Local);

                // Equal endpoints count as valid, for example a start and an end both at 10:30 on
                // the same day.
                if (endDateTime >= startDateTime)
                {
                    isValid = true;
                    TimePeriodUiFilter tmpAbsoluteTimePeriod = new TimePeriodUiFilter(startDateTime, endDateTime);
                    name = tmpAbsoluteTimePeriod.PeriodName;
                    nameTitle = tmpAbsoluteTimePeriod.PeriodNameTitle;
                }
            }

            return new TimePeriodValidationResult(isValid, name, nameTitle);
        }
    }
}
