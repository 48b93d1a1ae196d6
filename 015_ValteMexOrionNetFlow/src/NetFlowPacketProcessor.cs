using System;
using ValteMex.Orion.Common;
using ValteMex.Orion.NetFlow.AutoFlushing;
using ValteMex.Orion.NetFlow.InterfaceMappings;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// Turns the flows of one exporting node into detail rows of the packet's interval. A flow is
    /// kept when its protocol is monitored, its TCP/UDP ports are monitored for that protocol and one
    /// of its interfaces (mapped to the SNMP index) is a monitored flow source; the row carries the interfaces' IDs and the
    /// type of service; its addresses go to the active endpoints and its port to the monitored-port
    /// statistics. When the interval changes, the rows gathered so far are handed on to flush.
    /// </summary>
    internal class NetFlowPacketProcessor
    {
        private readonly int _nodeID;
        private readonly string _nodeIP;
        private readonly INodeInterfaceCache _interfaces;
        private readonly IMonitoredProtocolCache _protocols;
        private readonly IMonitoredPortsProtocolsCache _ports;
        private readonly IToSCollection _typesOfService;
        private readonly IPacketEventHandler _events;
        private readonly FlushDelegate _flush;
        private readonly IPAddressCache _endpoints;
        private readonly IUnmonitoredPortStats _portStats;
        private readonly IInterfaceIndexMapper _mapper;
        private readonly object _sync = new object();
        private CachedDetailsData _current;

        public NetFlowPacketProcessor(int nodeID, string nodeIP, INodeInterfaceCache interfaces, IMonitoredProtocolCache protocols,
            IMonitoredPortsProtocolsCache ports, IToSCollection typesOfService, IPacketEventHandler events, FlushDelegate flush, IPAddressCache endpoints, IUnmonitoredPortStats portStats, IInterfaceIndexMapper mapper)
        {
            _nodeID = nodeID;
            _nodeIP = nodeIP;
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

        public int NodeID
        {
            get { return _nodeID; }
        }

        /// <summary>Returns the number of flows kept.</summary>
        public int Process(IFlowPacket packet)
        {
            int interval = Interval.FromDateTime(packet.PacketTimeStamp);
            int kept = 0;
            lock (_sync)
            {
                if (_current != null && _current.Interval != interval)
                    FlushCurrent();
                if (_current == null)
                    _current = new CachedDetailsData(_nodeID, interval, _sync);

                foreach (IFlowPDU pdu in packet)
                {
                    NetFlowDetailRow row = CreateRow(pdu, packet.PacketTimeStamp);
                    if (row != null)
                    {
                        _current.Add(row);
                        _endpoints.Update(row.SourceIPSort);
                        _endpoints.Update(row.DestIPSort);
                        kept++;
                    }
                }
            }
            SWPerfMonCounters.IncrementCounter("PDUs Processed", kept);
            return kept;
        }

        /// <summary>Hands on the rows gathered so far.</summary>
        public void Flush()
        {
            lock (_sync)
                FlushCurrent();
        }

        private void FlushCurrent()
        {
            CachedDetailsData data = _current;
            _current = null;
            if (data != null)
                _flush(data);
        }

        private NetFlowDetailRow CreateRow(IFlowPDU pdu, DateTime startTime)
        {
            byte protocol = pdu.IPProtocolType;
            if (!_protocols.IsProtocolMonitored(protocol))
            {
                SWPerfMonCounters.IncrementCounter("PDU Dropped: Unmonitored Protocol", 1);
                _events.UnmonitoredProtocolWarning(this, new UnmonitoredProtocolWarningEventArgs(protocol));
                return null;
            }

            bool hasPorts = protocol == (byte)ProtocolNumbers.TCP || protocol == (byte)ProtocolNumbers.UDP;
            if (hasPorts && !_ports.IsProtocolForPortMonitored(pdu.SourcePort, protocol) && !_ports.IsProtocolForPortMonitored(pdu.DestinationPort, protocol))
            {
                _portStats.IncrementPDUCount(0, 1, 1);
                return null;
            }
            _portStats.IncrementMonitoredPDUCount();

            bool unmanaged = false;
            int rx = FindInterface(pdu.InputIfIndex, ref unmanaged);
            int tx = FindInterface(pdu.OutputIfIndex, ref unmanaged);
            if (rx <= 0 && tx <= 0)
            {
                SWPerfMonCounters.IncrementCounter(unmanaged ? "PDU Dropped: Unmanaged Interface" : "PDU Dropped: Unmonitored Interface", 1);
                return null;
            }

            int tos;
            _typesOfService.TryFindType((byte)(pdu.TOS & 0xFC), out tos);

            return new NetFlowDetailRow
            {
                StartTime = startTime,
                SourceIPSort = CommonPacketHelper.IPAddressLongToInt((long)pdu.SourceIPAddressToDouble),
                SourcePort = hasPorts ? pdu.SourcePort : 0,
                DestIPSort = CommonPacketHelper.IPAddressLongToInt((long)pdu.DestinationIPAddressToDouble),
                DestPort = hasPorts ? pdu.DestinationPort : 0,
                ToS = tos,
                InterfaceIDRx = Math.Max(rx, 0),
                InterfaceIDTx = Math.Max(tx, 0),
                Protocol = protocol,
                TotalPackets = pdu.NumberOfPackets,
                TotalBytes = pdu.NumberOfLayer3Octets,
            };
        }

        /// <summary>
        /// The monitored interface's ID; 0 for index 0, SpecialValues.NotMonitored for an interface
        /// that is no monitored flow source, and 0 with unmanaged set for an index the node lacks.
        /// </summary>
        private int FindInterface(int interfaceIndex, ref bool unmanaged)
        {
            if (interfaceIndex == 0)
                return 0;
            NodeInterfaceID found = _interfaces.FindNodeInterface(_nodeID, _mapper.GetSnmpInterfaceIndex(_nodeID, interfaceIndex), _nodeIP);
            if (found == null)
            {
                unmanaged = true;
                _events.UnmanagedInterfaceWarning(this, new UnmanagedInterfaceWarningEventArgs(_nodeID, interfaceIndex, _nodeIP));
                return 0;
            }
            if (found.InterfaceId == (int)SpecialValues.NotMonitored)
                _events.UnmonitoredInterfaceWarning(this, new UnmonitoredInterfaceNodeWarningEventArgs(found.InterfaceId, interfaceIndex, _nodeIP, found.InterfaceName));
            return found.InterfaceId;
        }
    }
}
