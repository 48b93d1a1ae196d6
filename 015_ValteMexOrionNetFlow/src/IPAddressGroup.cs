namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// An enabled IP address group: its ID and the range of sortable addresses it covers.
    /// </summary>
    internal class IPAddressGroup
    {
        public IPAddressGroup(int id, double ipRangeStart, double ipRangeEnd)
        {
            ID = id;
            IPRangeStart = ipRangeStart;
            IPRangeEnd = ipRangeEnd;
        }

        public int ID { get; private set; }
        public double IPRangeStart { get; private set; }
        public double IPRangeEnd { get; private set; }
    }
}
