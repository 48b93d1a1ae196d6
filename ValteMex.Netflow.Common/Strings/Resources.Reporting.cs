namespace ValteMex.Netflow.Strings
{
    /// <summary>Texts that the reporting builders (005) and the TopXX aggregation settings read.</summary>
    public static partial class Resources
    {
        public static string NTALIBCODE_VB1_8 { get { return "Enter a search string."; } }
        public static string NTALIBCODE_VB1_9 { get { return "The search string cannot consist of wildcards only."; } }
        /// <summary>{0} the search field.</summary>
        public static string NTALIBCODE_VB1_10 { get { return "Unknown search field '{0}'."; } }
        public static string UniqueVisitors_VisitorsCaption { get { return "Unique Visitors"; } }
        public static string NTALIBCODE_VB1_22 { get { return "Applications"; } }
        public static string NTALIBCODE_VB1_32 { get { return "Conversations"; } }
        public static string NTALIBCODE_VB1_38 { get { return "Endpoints"; } }
        /// <summary>{0} the new count, {1} the entity.</summary>
        public static string NTALIBCODE_MM0_8 { get { return "The number of top {1} stored by the TopXX aggregation was changed to {0}."; } }
    }
}
