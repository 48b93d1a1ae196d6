namespace ValteMex.Netflow.Strings
{
    /// <summary>
    /// Texts of the traffic analysis module. The module ships no resource file for these keys, so
    /// they hold short plain texts worked out from their callers. Partial: each part adds its keys.
    /// </summary>
    public static partial class Resources
    {
        /// <summary>{0} start, {1} end of an absolute time period.</summary>
        public static string NTALIBCODE_MK_TP_AbsoluteTimePeriodFormat { get { return "{0} - {1}"; } }
        public static string NTALIBCODE_MK_TP_LastHour { get { return "Last Hour"; } }
        public static string NTALIBCODE_MK_TP_Today { get { return "Today"; } }
        /// <summary>{0} count, {1} unit, e.g. "Last 5 Hours".</summary>
        public static string NTALIBCODE_MK_TP_LastFormat { get { return "Last {0} {1}"; } }
        public static string NTALIBCODE_MK_TP_Minutes { get { return "Minutes"; } }
        public static string NTALIBCODE_MK_TP_Hours { get { return "Hours"; } }
        public static string NTALIBCODE_MK_TP_Days { get { return "Days"; } }
        public static string NTALIBCODE_MK_TP_Months { get { return "Months"; } }
        public static string NTALIBCODE_MK_TP_Years { get { return "Years"; } }
    }
}
