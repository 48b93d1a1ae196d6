/*
 * Pairs an IP address with its resolved host name; the constructor takes the address first.
 */
namespace ValteMex.Netflow.Web
{
    public class DNSResolvedEventArgs
    {
        public string HostName { get; private set; }
        public string IPAddress { get; private set; }

        public DNSResolvedEventArgs(string ipAddress, string hostName)
        {
            IPAddress = ipAddress;
            HostName = hostName;
        }
    }
}
