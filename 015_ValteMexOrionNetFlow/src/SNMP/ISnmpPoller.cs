/*
 * Disposable SNMP poller exposing its job manager, its endpoint address, and request descriptions
 * per node and job type.
 */
using System;
using ValteMex.Orion.NetFlow.Cbqos;

namespace ValteMex.Orion.NetFlow.SNMP
{
    public interface ISnmpPoller : IDisposable
    {
        SnmpJobRequestDescription GetSnmpRequestDescriptionForNodeAndType(int nodeId, int jobTypeId);

        ISnmpPollJobManager PollJobManager { get; }

        string GetEndpointAddress();
    }
}
