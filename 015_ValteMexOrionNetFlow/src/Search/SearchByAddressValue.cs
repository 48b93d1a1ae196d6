namespace ValteMex.Orion.NetFlow.Search
{
    /// <summary>
    /// A row of the search-by-address index: an address seen on an interface.
    /// </summary>
    internal struct SearchByAddressValue
    {
        public SearchByAddressValue(int ipAddress, int interfaceID)
        {
            IPAddress = ipAddress;
            InterfaceID = interfaceID;
        }

        public int IPAddress { get; private set; }
        public int InterfaceID { get; private set; }
    }
}
