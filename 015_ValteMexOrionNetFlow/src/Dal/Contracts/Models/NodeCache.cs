/*
 * Caches nodes by ID behind one lock. On a miss it asks the provider, and it stores and returns a
 * node only when the provider gives back a non-null node with the same ID.
 */
using System.Collections.Generic;
using ValteMex.Orion.Core.Common.Models;
using ValteMex.Orion.NetFlow.SNMP;

namespace ValteMex.Orion.NetFlow.Dal.Contracts.Models
{
    /// <summary>
    /// The nodes read by the node provider, kept once found.
    /// </summary>
    internal class NodeCache : INodeCache
    {
        private readonly INpmNodeProvider _provider;
        private readonly Dictionary<int, Node> _nodes = new Dictionary<int, Node>();

        /// <summary>
        /// Uses NpmNodeProvider. The internal constructor lets another provider be passed in.
        /// </summary>
        public NodeCache()
            : this(new NpmNodeProvider())
        {
        }

        internal NodeCache(INpmNodeProvider provider)
        {
            _provider = provider;
        }

        public bool FindNodeAllowCacheRefresh(int nodeId, out Node node)
        {
            lock (_nodes)
            {
                if (_nodes.TryGetValue(nodeId, out node))
                    return true;
                node = _provider.GetNode(nodeId);
                // A null or mismatched node is not cached, so the next call for that ID asks the
                // provider again.
                if (node == null || node.Id != nodeId)
                {
                    node = null;
                    return false;
                }
                _nodes[nodeId] = node;
                return true;
            }
        }
    }
}
