/*
 * Holds report name strings as compile-time constants, so they can be used in switch cases and
 * attribute arguments.
 */
namespace ValteMex.Netflow.Web.Utility
{
    public static class ReportType
    {
        /// <summary>
        /// Only the Node and Interface values have no spaces; the rest share a spaced prefix.
        /// </summary>
        public const string Node = "NetFlowNodeDetails";
        public const string Interface = "NetFlowInterfaceDetails";
        public const string Application = "NetFlow Application";
        public const string Endpoint = "NetFlow Endpoint";
        public const string Protocol = "NetFlow Protocol";
        public const string IPGroup = "NetFlow IP Address Group";
        public const string TypeOfService = "NetFlow Type Of Service";
        public const string Country = "NetFlow Country";
        public const string Domain = "NetFlow Domain";
    }
}
