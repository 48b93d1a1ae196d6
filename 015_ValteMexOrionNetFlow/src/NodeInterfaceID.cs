namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// A node's interface as flows name it: the node, the interface's index on the node and, when the
    /// interface is managed, its ID (SpecialValues.NotMonitored when it is not a monitored flow source).
    /// </summary>
    internal class NodeInterfaceID
    {
        public int NodeId { get; set; }
        public int InterfaceId { get; set; }
        public int InterfaceIndex { get; set; }
        public string InterfaceName { get; set; }
        public string IPAddress { get; set; }
    }
}
