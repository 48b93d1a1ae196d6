using System.Collections.Generic;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// The queue of addresses waiting for name resolution, as NetFlowAddressToResolveDAL keeps it.
    /// </summary>
    internal interface INetFlowAddressToResolveDAL
    {
        void AddAddresses(IList<IPAddressToResolve> ipAddresses);
        void AddUpdateAddresses(IList<IPAddressToResolve> ipAddresses);
        bool TryGetNextAddressToResolve(out double ipAddress, out DNSFunction function);
        bool TryGetNextXAddressesToResolve(Dictionary<double, DNSFunction> addressesToResolve, int rowsToFetchForNameResolutionCount);
    }
}
