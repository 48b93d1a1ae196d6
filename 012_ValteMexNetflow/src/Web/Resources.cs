namespace ValteMex.Netflow.Web
{
    /// <summary>
    /// Texts the traffic analysis pages read. The module ships no resource file for these keys, so
    /// they hold short plain texts worked out from their callers.
    /// </summary>
    public static class Resources
    {
        // search fields (SearchDefinition)
        public static string NTALIBCODE_VB1_1 { get { return "Application Name"; } }
        public static string NTALIBCODE_VB1_2 { get { return "Port"; } }
        public static string NTALIBCODE_VB1_3 { get { return "Country"; } }
        public static string NTALIBCODE_VB1_4 { get { return "Domain"; } }
        public static string NTALIBCODE_VB1_5 { get { return "Hostname"; } }
        public static string NTALIBCODE_VB1_6 { get { return "IP Address"; } }
        public static string NTALIBCODE_VB1_7 { get { return "IP Address Group Name"; } }

        /// <summary>The CBQoS panels' message when there is no data.</summary>
        public static string NTALIBCODE_MK0_1 { get { return "No CBQoS data is available for this interface in the selected time period."; } }
    }
}
