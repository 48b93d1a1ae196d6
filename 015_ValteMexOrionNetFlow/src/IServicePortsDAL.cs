using System.Collections.Generic;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// The monitored service ports and multi-port applications, as ServicePortsDAL reads them.
    /// </summary>
    internal interface IServicePortsDAL
    {
        Dictionary<int, ServiceKey> EnumerateServicePorts();
        Dictionary<int, MultiPortApp> EnumerateMultiPortApps();
    }
}
