using System.Collections.Generic;
using System.Net;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.NetFlow.Workflow
{
    /// <summary>
    /// Parses each received datagram through the packet factories and hands its flows to the
    /// processor of the exporting address, made once per address; an address of no managed node is
    /// reported and its datagrams dropped.
    /// </summary>
    internal class NetFlowPacketWorkflowManager : INetFlowPacketWorkflowManager
    {
        private readonly PacketFactoryHelper _packetFactory;
        private readonly IPacketProcessorFactory _processorFactory;
        private readonly IPacketEventHandler _events;
        private readonly CachedDetailsDataWriter _writer;
        private readonly Dictionary<IPAddress, NetFlowPacketProcessor> _processors = new Dictionary<IPAddress, NetFlowPacketProcessor>();
        private readonly HashSet<string> _suspended = new HashSet<string>();

        public NetFlowPacketWorkflowManager(PacketFactoryHelper packetFactory, IPacketProcessorFactory processorFactory, IPacketEventHandler events, CachedDetailsDataWriter writer)
        {
            _packetFactory = packetFactory;
            _processorFactory = processorFactory;
            _events = events;
            _writer = writer;
        }

        public bool ProcessPacket(RawFlowPacket packet)
        {
            lock (_suspended)
                if (_suspended.Count > 0)
                    return false;

            IFlowPacket flowPacket;
            if (!_packetFactory.TryParsePacket(packet, out flowPacket))
                return false;

            NetFlowPacketProcessor processor;
            lock (_processors)
            {
                if (!_processors.TryGetValue(packet.SourceAddress, out processor))
                {
                    processor = _processorFactory.CreatePacketProcessor(packet.SourceAddress);
                    _processors[packet.SourceAddress] = processor;
                }
            }

            if (processor == null)
            {
                SWPerfMonCounters.IncrementCounter("Packet Dropped: Unmanaged Node", 1);
                _events.UnmonitoredNodeWarning(this, new UnmonitoredNodeEventArgs(0, packet.SourceAddress.ToString()));
                return false;
            }
            processor.Process(flowPacket);
            return true;
        }

        public void Shutdown()
        {
            lock (_processors)
                foreach (NetFlowPacketProcessor processor in _processors.Values)
                    if (processor != null)
                        processor.Flush();
            _writer.Flush();
        }

        public int GetOldestIntervalInMemory(int nodeid)
        {
            return CachedDetailsData.GetOldestLiveInterval(nodeid);
        }

        public void SuspendPacketProcessing(string category)
        {
            lock (_suspended)
            {
                _suspended.Add(category);
                SWPerfMonCounters.SetCounterValue("Packet processing suspended", 1);
            }
        }

        public void ResumePacketProcessing(string category)
        {
            lock (_suspended)
            {
                _suspended.Remove(category);
                SWPerfMonCounters.SetCounterValue("Packet processing suspended", _suspended.Count > 0 ? 1 : 0);
            }
        }
    }
}
