namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// Events the collector writes to the event table (OrionEventTable); 0 is no event.
    /// </summary>
    internal enum OrionEventType
    {
        NetFlowReceiverServiceStarted = 300,
        NetFlowReceiverServiceStopped = 301,
        MissingNetFlowNode = 302,
        UnmonitoredNetFlowInterface = 303,
        MissingNetFlowInterface = 304,
        UnmanagedNetFlowInterface = 305,
        InvalidTemplate = 306,
        NetFlowLicensing = 307,
        PacketQueueWarning = 308,
        Critical = 309,
    }
}
