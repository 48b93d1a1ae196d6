/*
 * Wraps an asynchronous IPv4 host lookup from DnsHelper in a name-resolution service. The begin
 * call passes the address, callback, state and NetBIOS flag straight through, and the end call
 * reduces the finished lookup to a host name.
 */
using System;
using System.Net;
namespace ValteMex.Orion.NetFlow
{
    class DNSNameResolutionService : INameResolutionService
    {
        public IAsyncResult BeginResolveIpAddress(string ipAddress, AsyncCallback asyncCallback, object stateObject, bool useNetbios)
        {
            return DnsHelper.BeginGetIPv4HostEntry(ipAddress, asyncCallback, stateObject, useNetbios);
                
        }
        public string EndResolveIpAddress(IAsyncResult asyncResult)
        {
            IPHostEntry result = DnsHelper.EndGetIPv4HostEntry(asyncResult);
            // A null host entry gives an empty string, so callers get no name rather than a null.
            if (result != null)
            {
                return result.HostName;
            }
            else
            {
                return String.Empty;
            }
        }
    }
}
