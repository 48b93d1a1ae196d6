/*
 * A packet reaches a processor only when no suspension category is active, the packet factory
 * parses it and its source address maps to a processor, and only then does the call return true.
 * Processors and lookup times share one lock, and suspension categories have another. Shutdown
 * flushes each non-null processor, then the details writer.
 */
using System;
using System.Collections.Generic;
using System.Net;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.NetFlow.Workflow
{
    /// <summary>
    /// Parses each received datagram through the packet factories and hands its flows to the
    /// processor of the exporting address, made once per address; an address of no managed node is
    /// reported and its datagrams dropped, and looked up again once the unmanaged expiry has passed.
    /// </summary>
    internal class NetFlowPacketWorkflowManager : INetFlowPacketWorkflowManager
    {
        private readonly PacketFactoryHelper _packetFactory;
        private readonly IPacketProcessorFactory _processorFactory;
        private readonly IPacketEventHandler _events;
        private readonly CachedDetailsDataWriter _writer;
        /// <summary>
        /// Holds null for an address the factory gave no processor, so a known unmanaged address
        /// can be told apart from one never seen.
        /// </summary>
        private readonly Dictionary<IPAddress, NetFlowPacketProcessor> _processors = new Dictionary<IPAddress, NetFlowPacketProcessor>();
        /// <summary>
        /// Time of the last factory call for each address; it is read only when the stored
        /// processor is null.
        /// </summary>
        private readonly Dictionary<IPAddress, DateTime> _lookedUp = new Dictionary<IPAddress, DateTime>();
        /// <summary>
        /// Because this is a set, suspending the same category twice is undone by one resume.
        /// </summary>
        private readonly HashSet<string> _suspended = new HashSet<string>();
        private readonly TimeSpan _unmanagedExpiry;

        public NetFlowPacketWorkflowManager(PacketFactoryHelper packetFactory, IPacketProcessorFactory processorFactory, IPacketEventHandler events, CachedDetailsDataWriter writer, TimeSpan unmanagedExpiry)
        {
            _packetFactory = packetFactory;
            _processorFactory = processorFactory;
            _events = events;
            _writer = writer;
            _unmanagedExpiry = unmanagedExpiry;
        }

        public bool ProcessPacket(RawFlowPacket packet)
        {
            // Checked before parsing, so suspended packets cost no parse. The lock is released
            // before processing, so a suspend that arrives mid-packet stops only later packets.
            lock (_suspended)
                if (_suspended.Count > 0)
                    return false;

            IFlowPacket flowPacket;
            // A packet that fails to parse is rejected with no counter increment and no warning.
            if (!_packetFactory.TryParsePacket(packet, out flowPacket))
                return false;

            NetFlowPacketProcessor processor = FindProcessor(packet.SourceAddress);
            if (processor == null)
            {
                SWPerfMonCounters.IncrementCounter("Packet Dropped: Unmanaged Node", 1);
                // Raised for each dropped datagram, not once per address.
                _events.UnmonitoredNodeWarning(this, new UnmonitoredNodeEventArgs(0, packet.SourceAddress.ToString()));
                return false;
            }
            processor.Process(flowPacket);
            return true;
        }

        internal NetFlowPacketProcessor FindProcessor(IPAddress address)
        {
            NetFlowPacketProcessor processor;
            lock (_processors)
            {
                // && binds before ||, so the factory is called for an unseen address, or for a
                // null entry whose lookup is older than the expiry. With a five-minute expiry, a
                // null looked up at t is reused until t+5min and retried on the first packet after
                // that.
                if (!_processors.TryGetValue(address, out processor) || processor == null && DateTime.Now - _lookedUp[address] > _unmanagedExpiry)
                {
                    processor = _processorFactory.CreatePacketProcessor(address);
                    _processors[address] = processor;
                    _lookedUp[address] = DateTime.Now;
                }
            }
            return processor;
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
