namespace ValteMex.Orion.NetFlow.SNMP
{
    /// <summary>
    /// The listener of the SNMP poller's job results.
    /// </summary>
    internal partial class SnmpPoller
    {
        private SnmpJobEventsV2 listener;
    }
}
