/*
 * Groups string constants for reporting: chart type labels, whether a resource shows a chart, a
 * row type name for each kind of top report, and the top report names themselves. Callers compare
 * against these exact strings, so changing a value changes what matches.
 */
namespace ValteMex.Netflow.Reporting
{
    public static class ChartTypes
    {
        public const string Pie2D = "2D Pie Chart";
        public const string Pie3D = "3D Pie Chart";
        public const string Area = "Area Chart";
    }

    public static class ResourceStyles
    {
        public const string Chart = "Chart";
        public const string NoChart = "No Chart";
    }

    public static class TopReportType
    {
        /// <summary>
        /// Each value is a report name with the suffix "ReportRow". TypesOfService has no
        /// counterpart in TopReports, while TopReports adds Transmitter and Receiver, so the two
        /// lists cannot be mapped one to one.
        /// </summary>
        public const string Protocol = "ProtocolReportRow";
        public const string Application = "ApplicationReportRow";
        public const string Endpoint = "EndpointReportRow";
        public const string Domain = "DomainReportRow";
        public const string Country = "CountryReportRow";
        public const string IPAddressGroup = "IPAddressGroupReportRow";
        public const string TypesOfService = "TypesOfServiceReportRow";
        public const string Conversation = "ConversationReportRow";
    }

    public static class TopReports
    {
        public const string Protocol = "Protocol";
        public const string Application = "Application";
        public const string Endpoint = "Endpoint";
        public const string Domain = "Domain";
        public const string Country = "Country";
        /// <summary>
        /// The value is spelled "IpAddressGroup", which differs in casing from the constant name
        /// and from the IPAddressGroupReportRow value above.
        /// </summary>
        public const string IPAddressGroup = "IpAddressGroup";
        public const string Transmitter = "Transmitter";
        public const string Receiver = "Receiver";
        public const string Conversation = "Conversation";
    }
}
