using ValteMex.Netflow.Common;
using Strings = ValteMex.Netflow.Strings.Strings;

namespace ValteMex.Orion.NetFlow
{
    internal interface INodeQueryService
    {
        /// <summary>
        /// interfaceIndex is the SNMP index on the node, not the index found in the flow.
        /// </summary>
        string GetInterfaceCaption(int nodeId, int interfaceIndex);
    }
}
