namespace ValteMex.Netflow.Strings
{
    /// <summary>
    /// Texts of the flow collector (015): licence refusals and interface-mapping events.
    /// </summary>
    public static partial class Resources
    {
        /// <summary>{0} link to the node.</summary>
        public static string NTALIBCODE_MM0_0 { get { return "Interface index mapping of node {0} has been updated."; } }
        /// <summary>{0} link to the node.</summary>
        public static string NTALIBCODE_MM0_1 { get { return "Interface index mapping of node {0} could not be read."; } }
        /// <summary>{0} host name.</summary>
        public static string NTALIBCODE_MM0_31 { get { return "The NetFlow Traffic Analyzer on {0} has no valid licence."; } }
        /// <summary>{0} host name.</summary>
        public static string NTALIBCODE_MM0_32 { get { return "The NetFlow Traffic Analyzer licence on {0} has expired."; } }
        public static string NTALIBCODE_MM0_33 { get { return "The NetFlow Traffic Analyzer licence does not match the installation type of the platform."; } }
        public static string NTALIBCODE_MM0_34 { get { return "The NetFlow Traffic Analyzer licence does not match the element count licensed to the platform."; } }
        public static string NTALIBCODE_MM0_36 { get { return "Node"; } }
        public static string NTALIBCODE_MM0_37 { get { return "Show node details"; } }
    }
}
