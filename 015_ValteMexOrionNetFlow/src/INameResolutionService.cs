using System;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// Resolves an address to a host name asynchronously, as DNSNameResolutionService does.
    /// </summary>
    internal interface INameResolutionService
    {
        IAsyncResult BeginResolveIpAddress(string ipAddress, AsyncCallback asyncCallback, object stateObject, bool useNetbios);
        string EndResolveIpAddress(IAsyncResult asyncResult);
    }
}
