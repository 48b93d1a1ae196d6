namespace ValteMex.Netflow.Strings
{
    public static partial class Resources
    {
        // entity names of the top-N storage settings (AggregatedEntityDAL)
        public static string NTALIBCODE_VB1_22 { get { return "Applications"; } }
        public static string NTALIBCODE_VB1_32 { get { return "Conversations"; } }
        public static string NTALIBCODE_VB1_38 { get { return "Endpoints"; } }

        /// <summary>{0} the new count, {1} the entity name: the event text of a changed top-N storage count.</summary>
        public static string NTALIBCODE_MM0_8 { get { return "The number of top {1} stored was changed to {0}."; } }
    }
}
