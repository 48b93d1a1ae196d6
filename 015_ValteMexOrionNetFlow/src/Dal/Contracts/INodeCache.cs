using ValteMex.Orion.Core.Common.Models;

namespace ValteMex.Orion.NetFlow.Dal.Contracts
{
    /// <summary>
    /// Nodes by their ID; a node not yet known is looked up again.
    /// </summary>
    internal interface INodeCache
    {
        bool FindNodeAllowCacheRefresh(int nodeId, out Node node);
    }
}
