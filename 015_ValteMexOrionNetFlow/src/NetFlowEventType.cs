namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// Event types of the collector's own events beside OrionEventType (the event table's codes).
    /// </summary>
    internal static class NetFlowEventType
    {
        /// <summary>An interface index mapping of a node was found, changed or dropped.</summary>
        public const int INTERFACE_MAPPINGS = 310;
    }
}
