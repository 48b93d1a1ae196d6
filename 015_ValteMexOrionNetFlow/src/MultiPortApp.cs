using System.Collections.Generic;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// An application monitored on several ports: its service key and the TCP/UDP ports assigned to it.
    /// </summary>
    internal class MultiPortApp
    {
        public MultiPortApp(ServiceKey serviceKey, List<int> ports)
        {
            ServiceKey = serviceKey;
            Ports = ports;
        }

        public ServiceKey ServiceKey { get; private set; }
        public List<int> Ports { get; private set; }
    }
}
