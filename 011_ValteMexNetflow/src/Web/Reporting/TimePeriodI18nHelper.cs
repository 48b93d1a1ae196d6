/*
 * Builds localized display titles for time period filters from resource strings. GetLocalizedTitle
 * chooses between relative and absolute periods. A relative period goes through a switch on its
 * type, and the Generic type goes on to a second switch on its unit. Enum values not covered by
 * either switch throw instead of producing a title.
 */
using System;
using ValteMex.Netflow.Common.Utility;
using ValteMex.Netflow.Strings;
using ValteMex.Netflow.Web.Reporting.Filters;

namespace ValteMex.Netflow.Web.Reporting
{
    public static class TimePeriodI18nHelper
    {
        public static string GetLocalizedTitle(TimePeriodUiFilter timePeriodFilter)
        {
            if (timePeriodFilter == null)
            {
                throw new ArgumentNullException("timePeriodFilter");
            }

            // Relative filters are titled from RelativeTimePeriodInfo alone and DbInfo is not
            // read; absolute ones fill the format with the start and end times as short date-time
            // strings.
            if (timePeriodFilter.IsRelative)
            {
                return GetLocalizedRelativeTimePeriodTitle(
                    timePeriodFilter.RelativeTimePeriodInfo);
            }
            return String.Format(
                Resources.NTALIBCODE_MK_TP_AbsoluteTimePeriodFormat,
                timePeriodFilter.DbInfo.StartTime.ToShortDateTimeString(),
                timePeriodFilter.DbInfo.EndTime.ToShortDateTimeString());
        }

        public static string GetLocalizedRelativeTimePeriodTitle(RelativeTimePeriodInfo relativeTimePeriodInfo)
        {
            if (relativeTimePeriodInfo == null)
            {
                throw new ArgumentNullException("relativeTimePeriodInfo");
            }

            // LastHour and Today ignore Value and Unit; Generic with Value 7 and Days fills
            // LastFormat with 7 and the localized days string.
            switch (relativeTimePeriodInfo.Type)
            {
                case RelativeTimePeriodType.LastHour:
                    return Resources.NTALIBCODE_MK_TP_LastHour;

                case RelativeTimePeriodType.Today:
                    return Resources.NTALIBCODE_MK_TP_Today;

                case RelativeTimePeriodType.Generic:
                    return String.Format(Resources.NTALIBCODE_MK_TP_LastFormat,
                        relativeTimePeriodInfo.Value,
                        GetLocalizedRelativeTimePeriodUnit(relativeTimePeriodInfo.Unit));

                default:
                    // Unknown types raise InvalidOperationException, while an unknown unit raises
                    // ArgumentException from the unit lookup.
                    throw new InvalidOperationException("unknown relative type period type");
            }
        }

        public static string GetLocalizedRelativeTimePeriodUnit(RelativeTimePeriodUnit unit)
        {
            // Each supported unit maps to one resource string; Value is not used, so plural forms
            // come only from the resources.
            switch (unit)
            {
                case RelativeTimePeriodUnit.Minutes:
                    return Resources.NTALIBCODE_MK_TP_Minutes;
                case RelativeTimePeriodUnit.Hours:
                    return Resources.NTALIBCODE_MK_TP_Hours;
                case RelativeTimePeriodUnit.Days:
                    return Resources.NTALIBCODE_MK_TP_Days;
                case RelativeTimePeriodUnit.Months:
                    return Resources.NTALIBCODE_MK_TP_Months;
                case RelativeTimePeriodUnit.Years:
                    return Resources.NTALIBCODE_MK_TP_Years;

                default:
                    throw new ArgumentException("invalid relative time period unit", "unit");
            }
        }
    }
}
