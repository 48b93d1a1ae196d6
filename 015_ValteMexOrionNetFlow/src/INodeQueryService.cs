/*
 * Resolves the caption of a node's interface from its index.
 */
using ValteMex.Netflow.Common;

namespace ValteMex.Orion.NetFlow
{
    internal interface INodeQueryService
    {
        string GetInterfaceCaption(int nodeId, int interfaceIndex);
    }
}
