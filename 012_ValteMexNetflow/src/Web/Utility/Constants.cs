/*
 * Holds shared web-layer constants: top-report names and row type names, data unit kinds, chart
 * type labels, area chart styles and resource style strings.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace ValteMex.Netflow.Web.Utility
{
    /// <summary>
    /// Top report names. IPAddressGroup's value is spelled "IpAddressGroup", and Transmitter and
    /// Receiver have no counterpart in TopReportType.
    /// </summary>
    public static class TopReports
    {
        public const string Protocol                   = "Protocol";
        public const string Application                = "Application";
        public const string Endpoint                   = "Endpoint";
        public const string Domain                     = "Domain";
        public const string Country                    = "Country";
        public const string IPAddressGroup             = "IpAddressGroup";
        public const string Transmitter                = "Transmitter";
        public const string Receiver                   = "Receiver";
        public const string Conversation               = "Conversation";
    }

    /// <summary>
    /// Each value is its member name followed by "ReportRow". TypesOfService appears only here.
    /// </summary>
    public static class TopReportType
    {
        public const string Protocol = "ProtocolReportRow";
        public const string Application = "ApplicationReportRow";
        public const string Endpoint = "EndpointReportRow";
        public const string Domain = "DomainReportRow";
        public const string Country = "CountryReportRow";
        public const string IPAddressGroup = "IPAddressGroupReportRow";
        public const string TypesOfService = "TypesOfServiceReportRow";
        public const string Conversation = "ConversationReportRow";
    }
    /// <summary>
    /// Units a value can be measured in. Unknown is 0, so an unset field reads as Unknown.
    /// </summary>
    public enum DataUnitType
    {
        Unknown = 0,
        Bytes = 1,
        BitsPerSecond = 2,
        Packets = 3,
        PacketsPerSecond = 4,
        Percentage = 5,
        Visitors = 6,
        VisitorsPerSecond = 7,
    }

    /// <summary>
    /// The values are human-readable labels with spaces, such as "3D Pie Chart".
    /// </summary>
    public static class ChartTypes
    {
        public const string Pie2D     = "2D Pie Chart";
        public const string Pie3D     = "3D Pie Chart";
        public const string Area      = "Area Chart";
    }

    /// <summary>
    /// Each style carries a DescriptionAttribute label that can be read through reflection.
    /// StackAreaChart is 0 and is therefore the default.
    /// </summary>
    public enum AreaChartType{
        [Description("Stack Area")]
        StackAreaChart      = 0,

        [Description("Stack Spline Area")]
        StackSplineAreaChart= 1,

        [Description("Stack Line")]
        StackLineChart      = 2,

        [Description("Line Chart")]
        LineChart           = 3,

        [Description("Spline")]
        SplineChart         = 4,

        [Description("Bar Chart")]
        BarChart            = 5,
    }

    /// <summary>
    /// Two style labels: "Chart" and "No Chart".
    /// </summary>
    public static class ResourceStyles
    {
        public const string Chart = "Chart";
        public const string NoChart = "No Chart";
    }
}
