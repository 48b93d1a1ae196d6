namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// Event types of the module's own events in the event table (beside OrionEventType's 300-309).
    /// Partial: each user adds its constants.
    /// </summary>
    public static partial class NetFlowEventType
    {
        /// <summary>The count of top entities stored by the TopXX aggregation was changed.</summary>
        public const int TopXXCountChanged = 310;
    }
}
