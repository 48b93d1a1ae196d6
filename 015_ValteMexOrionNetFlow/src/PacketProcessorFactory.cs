/*
 * Builds a NetFlowPacketProcessor for an exporting address by looking up its node ID in Nodes,
 * giving every processor the same caches, event handler, flush delegate and interface mapper held
 * here. When no node row matches, the caller gets null instead of a processor.
 */
using System.Data;
using System.Net;
using ValteMex.Orion.Common;
using ValteMex.Orion.NetFlow.InterfaceMappings;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// Makes the processor of an exporting address: the managed node of that address (Nodes), with
    /// the shared caches; an address no node has gets none.
    /// </summary>
    internal class PacketProcessorFactory : IPacketProcessorFactory
    {
        private readonly INodeInterfaceCache _interfaces;
        private readonly IMonitoredProtocolCache _protocols;
        private readonly IMonitoredPortsProtocolsCache _ports;
        private readonly IToSCollection _typesOfService;
        private readonly IPacketEventHandler _events;
        private readonly FlushDelegate _flush;
        private readonly IPAddressCache _endpoints;
        private readonly IUnmonitoredPortStats _portStats;
        private readonly IInterfaceIndexMapper _mapper;

        public PacketProcessorFactory(INodeInterfaceCache interfaces, IMonitoredProtocolCache protocols, IMonitoredPortsProtocolsCache ports,
            IToSCollection typesOfService, IPacketEventHandler events, FlushDelegate flush, IPAddressCache endpoints, IUnmonitoredPortStats portStats, IInterfaceIndexMapper mapper)
        {
            _interfaces = interfaces;
            _protocols = protocols;
            _ports = ports;
            _typesOfService = typesOfService;
            _events = events;
            _flush = flush;
            _endpoints = endpoints;
            _portStats = portStats;
            _mapper = mapper;
        }

        public NetFlowPacketProcessor CreatePacketProcessor(IPAddress nodeIPAddress)
        {
            object nodeID;
            // With several nodes on one address, TOP 1 without ORDER BY returns any one of them.
            using (var cmd = SqlHelper.GetTextCommand("SELECT TOP 1 NodeID FROM Nodes WHERE IPAddress = @IPAddress"))
            {
                cmd.Parameters.Add("@IPAddress", SqlDbType.VarChar, 50).Value = nodeIPAddress.ToString();
                nodeID = SqlHelper.ExecuteScalar(cmd);
            }
            // Null stands for no matching node.
            if (nodeID == null)
                return null;
            // Each call makes a new processor; Convert.ToInt32 turns the boxed scalar into the
            // node ID, and the same string address is kept for the processor's interface lookups
            // and warnings.
            return new NetFlowPacketProcessor(System.Convert.ToInt32(nodeID), nodeIPAddress.ToString(), _interfaces, _protocols, _ports, _typesOfService, _events, _flush, _endpoints, _portStats, _mapper);
        }
    }
}
