/*
 * Interface mapping that passes a fixed OID and an empty Guid to the simple flow-to-SNMP base
 * class.
 */
using System;
using ValteMex.Orion.Core.Common.Models;
using ValteMex.Orion.NetFlow.SNMP;

namespace ValteMex.Orion.NetFlow.InterfaceMappings
{
    internal class InterfaceMappingNetStream : InterfaceMappingSimpleFlowToSnmp
    {
        public InterfaceMappingNetStream() : base("1.3.6.1.4.1.2011.5.25.110.1.2.1.2", Guid.Empty)
        {
        }
    }
}
