/*
 * Pairs an SNMP request, tagged by a request GUID, with parsing its result into an integer index
 * map.
 */
using System;
using System.Collections.Generic;
using ValteMex.Orion.Core.Jobs2;
using ValteMex.Orion.NetFlow.Cbqos;

namespace ValteMex.Orion.NetFlow.InterfaceMappings
{
    interface IInterfaceMappingType
    {
        Guid RequestId { get; }
        SnmpRequest GetSnmpRequest();
        Dictionary<int, int> BuildInterfaceMappingFromSnmpResult(SnmpResult snmpResult);
    }
}
