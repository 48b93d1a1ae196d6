/*
 * Looks up a node model by ID and an engine's legacy name.
 */
using ValteMex.Orion.Core.Common.Models;

namespace ValteMex.Orion.NetFlow.SNMP
{
    interface INpmNodeProvider
    {
        Node GetNode(int npmNodeId);
        string GetLegacyEngineName(int engineId);
    }
}
