namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// The sFlow factory the receiver uses: SFlowPacketFactory for version 5.
    /// </summary>
    internal class SFlowV5PacketFactory : SFlowPacketFactory
    {
        public SFlowV5PacketFactory() : base(5) { }
    }
}
