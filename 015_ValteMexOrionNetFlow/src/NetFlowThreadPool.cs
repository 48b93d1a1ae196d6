using Amib.Threading;
using ValteMex.Orion.NetFlow.Interfaces;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// The collector's thread pool: the thread-pool library's pool as the CBQoS and interface-mapping
    /// jobs ask for it.
    /// </summary>
    internal class NetFlowThreadPool : SmartThreadPool, ISmartThreadPool
    {
    }
}
