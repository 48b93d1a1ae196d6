namespace ValteMex.Orion.NetFlow
{
    public static partial class NetFlowEventType
    {
        /// <summary>An interface index mapping of a node was found, changed or dropped.</summary>
        public const int INTERFACE_MAPPINGS = 311;
    }
}
