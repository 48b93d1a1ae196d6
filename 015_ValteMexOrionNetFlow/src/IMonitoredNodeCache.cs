using System.Collections.Generic;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// The monitored flow-source nodes: which have CBQoS enabled and which engine polls each.
    /// </summary>
    internal interface IMonitoredNodeCache
    {
        IEnumerable<int> GetAllCbqosMonitoredNodeIds();
        bool TryGetNodeEngineID(int nodeId, out int engineId);
    }
}
