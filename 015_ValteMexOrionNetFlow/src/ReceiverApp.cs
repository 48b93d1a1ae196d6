/*
 * Receives flow datagrams over UDP and hands them to the workflow manager on a second thread.
 * Start wires the caches, the detail writer and the packet processors together, schedules their
 * refreshes and binds the socket. The receive thread checks out a pooled buffer for each datagram
 * and enqueues it; the processing thread dequeues each one, passes it on and checks the buffer
 * back in. Stop coordinates the two threads through the _stopping flag, the socket close and a
 * marker packet. The IPacketEventHandler members turn packet-path events into performance
 * counters, log lines or event-table entries.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ValteMex.Logging;
using ValteMex.Orion.Common;
using ValteMex.Orion.NetFlow.Workflow;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// The collector's receiver: listens for flow datagrams on the engine's UDP port (2055 unless the
    /// engine settings name another) at the address of the ListenAddress setting, receives each into
    /// a pooled buffer and queues it; a second thread hands the queue to the workflow manager. It
    /// also answers the warnings of the packet path, each written to the event table once until
    /// ResetUnknownTrafficNotifications.
    /// </summary>
    public class ReceiverApp : IPacketEventHandler
    {
        /// <summary>
        /// Initial capacity of a node's flow cache for one interval.
        /// </summary>
        public static int FlowCacheInitialSize = 1000;

        private const int DefaultNetFlowPort = 2055;
        /// <summary>
        /// One segment holds a whole datagram, since a UDP payload never exceeds 65535 bytes.
        /// </summary>
        private const int SegmentSize = 65536;
        private const int SegmentsPerPool = 256;

        private static readonly Log _log = new Log();

        /// <summary>
        /// Keys of warnings already written; each key is prefixed by its kind, so an address
        /// reported as an unmanaged node and as an interface owner gives two keys.
        /// </summary>
        private readonly HashSet<string> _notified = new HashSet<string>();
        private readonly BlockingQueue<RawFlowPacket> _queue = new BlockingQueue<RawFlowPacket>();
        private IBufferMemoryPoolManager _pool;
        private INetFlowPacketWorkflowManager _workflow;
        private Socket _socket;
        private Thread _receiveThread;
        private Thread _processThread;
        /// <summary>
        /// Written by Stop and read by both threads on every loop, hence volatile.
        /// </summary>
        private volatile bool _stopping;

        /// <summary>
        /// Starts receiving on this host's engine port, with the caches of the database and the
        /// interface mapping of the collector's jobs (CollectorJobs.Start runs first).
        /// </summary>
        public void Start()
        {
            // The engine settings may override the default port; the setting's value is converted
            // to a string first, whatever type the settings hold.
            TemplateSchemaManager.InitializeInstance(new DAL.TemplateSchemaDAL());
            int port = DefaultNetFlowPort;
            object value;
            if (FlowEnginesDAL.FindEngineSettings(AppContext.HostName).TryGetValue("NetFlowPort", out value))
                int.TryParse(Convert.ToString(value), out port);

            var writer = new CachedDetailsDataWriter(new NetFlowDetailDAL());
            var typesOfService = new ToSCollection(new TypeOfServiceDAL());
            typesOfService.Load();
            var endpoints = new IPAddressCache();
            var portStats = new UnmonitoredPortStats(AppContext.HostName);
            // Port statistics are updated once a minute, independent of the cache refresh
            // interval.
            Scheduler.Instance.Add(new ScheduledTask("UnmonitoredPortStats", state => portStats.StatUpdate(), null, TimeSpan.FromMinutes(1)));
            var interfaces = new NodeInterfaceCache();
            var protocols = new MonitoredProtocolCache(new MonitoredProtocolDAL());
            var ports = new MonitoredPortsProtocolsCache(new MonitoredPortsProtocolsDAL());
            ScheduleRefreshes(interfaces, protocols, ports, typesOfService);
            var processors = new PacketProcessorFactory(interfaces, protocols, ports, typesOfService, this, writer.Add, endpoints, portStats, CollectorJobs.InterfaceMapper);
            var workflow = new NetFlowPacketWorkflowManager(new PacketFactoryHelper(), processors, this, writer, Settings.NodeInterfaceIDCacheExpireTimeUnManaged);
            // When the address cache's flush queue crosses its limit, packet processing is
            // suspended under the name "IPAddressCache" and resumed under the same name once it
            // falls back, so this source's suspension is tracked separately from others.
            endpoints.FlushQueueCrossLimitEventHandler += (sender, e) =>
            {
                if (e.OverLimit) workflow.SuspendPacketProcessing("IPAddressCache"); else workflow.ResumePacketProcessing("IPAddressCache");
            };
            // IPAddress.Parse throws if ListenAddress is not a valid address, and then nothing is
            // bound.
            Start(new IPEndPoint(IPAddress.Parse(Properties.Settings.Default.ListenAddress), port), workflow);
        }

        /// <summary>
        /// Has the scheduler read the monitored protocols, ports and types of service again when they
        /// change in the database, and forget the expired interfaces, so that a running collector sees changes.
        /// </summary>
        internal static void ScheduleRefreshes(INodeInterfaceCache interfaces, IMonitoredProtocolCache protocols, IMonitoredPortsProtocolsCache ports, IToSCollection typesOfService)
        {
            // All four tasks share the CacheRefreshTimer interval; the interface cleanup passes
            // both expiry times, so managed and unmanaged entries can expire at different ages.
            Scheduler.Instance.Add(new ScheduledTask("RefreshMonitoredProtocols", state => protocols.Refresh(), null, Settings.CacheRefreshTimer));
            Scheduler.Instance.Add(new ScheduledTask("RefreshMonitoredPortsProtocols", state => ports.Refresh(), null, Settings.CacheRefreshTimer));
            Scheduler.Instance.Add(new ScheduledTask("RefreshTypesOfService", state => typesOfService.Refresh(), null, Settings.CacheRefreshTimer));
            Scheduler.Instance.Add(new ScheduledTask("CleanupInterfaceIDExpired", state => interfaces.CleanupInterfaceIDExpired(Settings.NodeInterfaceIDCacheExpireTime, Settings.NodeInterfaceIDCacheExpireTimeUnManaged), null, Settings.CacheRefreshTimer));
        }

        /// <summary>
        /// Sets the state both threads use before either thread starts. Binding to port 0 lets the
        /// system choose a free port, which LocalEndPoint then reports.
        /// </summary>
        internal void Start(IPEndPoint endPoint, INetFlowPacketWorkflowManager workflow)
        {
            _workflow = workflow;
            _pool = new BufferMemoryPoolManager(SegmentsPerPool, SegmentSize);
            _stopping = false;
            _socket = new Socket(endPoint.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
            _socket.Bind(endPoint);
            _log.InfoFormat("Receiving flows on UDP {0}.", _socket.LocalEndPoint);

            // Both threads are background threads, so they don't keep the process alive if Stop is
            // never called.
            _processThread = new Thread(ProcessPackets) { Name = "PacketProcessor", IsBackground = true };
            _processThread.Start();
            _receiveThread = new Thread(ReceivePackets) { Name = "Receiver", IsBackground = true };
            _receiveThread.Start();
        }

        internal IPEndPoint LocalEndPoint
        {
            get { return (IPEndPoint)_socket.LocalEndPoint; }
        }

        /// <summary>
        /// Stops receiving, processes what is queued and flushes the flows held in memory.
        /// </summary>
        public void Stop()
        {
            // Calling Stop before Start, or a second time, does nothing, because _socket is only
            // set from Start up to the end of Stop.
            if (_socket == null)
                return;
            // The flag is set before the socket closes, so the exception Close causes in
            // ReceiveFrom is read as shutdown and not reported as a listener warning.
            _stopping = true;
            _socket.Close();
            // Joining the receiver first means no datagram can be enqueued after the marker below.
            _receiveThread.Join();
            // Wakes the processing thread, which may be blocked in Dequeue; with _stopping set, it
            // takes this marker as the signal to end.
            _queue.Enqueue(default(RawFlowPacket));
            _processThread.Join();
            // Runs only after the processing thread has ended, so Shutdown never overlaps a
            // ProcessPacket call.
            _workflow.Shutdown();
            _socket = null;
        }

        private void ReceivePackets()
        {
            while (!_stopping)
            {
                // From here on the segment belongs to this datagram: it goes back to the pool
                // either on a failed receive or in ProcessPackets after processing.
                ArrayFragment<byte> segment = _pool.Checkout();
                EndPoint remote = new IPEndPoint(IPAddress.Any, 0);
                int read;
                try
                {
                    // remote is filled in with the sender's address, which becomes the packet's
                    // source address.
                    read = _socket.ReceiveFrom(segment.Array, segment.Offset, segment.Count, SocketFlags.None, ref remote);
                }
                catch (Exception ex)
                {
                    _pool.Checkin(segment);
                    // Once stopping, the failure comes from the closed socket and ends the loop.
                    // Otherwise it becomes a warning, and the distinct text of each message is
                    // written to the event table only once.
                    if (_stopping)
                        break;
                    ((IPacketEventHandler)this).ListenerWarning(this, new ListenerWarningEventArgs("Receiving a datagram failed: " + ex.Message));
                    continue;
                }

                ((IPacketEventHandler)this).PacketReceived(read);
                // Enqueue returns the queue length after the add, which feeds the queue-length
                // counter.
                int length = _queue.Enqueue(new RawFlowPacket(segment, read, ((IPEndPoint)remote).Address));
                ((IPacketEventHandler)this).PacketQueueLengthChanged(this, new QueueLengthChangeEventArgs(length));
            }
        }

        private void ProcessPackets()
        {
            while (true)
            {
                RawFlowPacket packet = _queue.Dequeue();
                // A packet without a source address carries no buffer and is only a marker; if it
                // arrives while not stopping it is skipped.
                if (packet.SourceAddress == null)
                {
                    if (_stopping)
                        break;
                    continue;
                }
                try
                {
                    _workflow.ProcessPacket(packet);
                }
                catch (Exception ex)
                {
                    // A failure in one datagram is logged and the loop goes on with the next.
                    _log.Error("Processing a datagram from " + packet.SourceAddress + " failed.", ex);
                }
                finally
                {
                    // Returns the buffer whether processing succeeded or threw, so a bad datagram
                    // doesn't drain the pool.
                    _pool.Checkin(packet.RawPacket);
                }
            }
        }

        /// <summary>
        /// Lets every warning about unknown traffic be written again.
        /// </summary>
        public void ResetUnknownTrafficNotifications(string accountId)
        {
            lock (_notified)
                _notified.Clear();
            _log.InfoFormat("Unknown traffic notifications reset by {0}.", accountId);
        }

        /// <summary>
        /// Only adding the key is locked; the log and event write happen outside the lock. A key
        /// that is already present returns at once, so each warning is written once until
        /// ResetUnknownTrafficNotifications clears the set.
        /// </summary>
        private void NotifyOnce(string key, string message, OrionEventType eventType)
        {
            lock (_notified)
                if (!_notified.Add(key))
                    return;
            _log.Warn(message);
            // A failed write is only logged; its key stays in the set, so that warning is not
            // tried again until the next reset.
            try
            {
                OrionEventTable.WriteEvent(message, eventType);
            }
            catch (Exception ex)
            {
                _log.Error("The event could not be written.", ex);
            }
        }

        void IPacketEventHandler.PacketReceived(int readBytes)
        {
            // Both counters go up by one per datagram; the byte count passed in is not used.
            SWPerfMonCounters.IncrementCounter("Packets Per Second", 1);
            SWPerfMonCounters.IncrementCounter("Packets Received", 1);
        }

        void IPacketEventHandler.PacketQueueLengthChanged(object sender, QueueLengthChangeEventArgs args)
        {
            SWPerfMonCounters.SetCounterValue("Raw Packet Queue Length", args.QueueLength);
        }

        void IPacketEventHandler.ListenerWarning(object sender, ListenerWarningEventArgs args)
        {
            NotifyOnce("listener:" + args.WarningMessage, args.WarningMessage, OrionEventType.PacketQueueWarning);
        }

        void IPacketEventHandler.UnmonitoredNodeWarning(object sender, UnmonitoredNodeEventArgs args)
        {
            NotifyOnce("node:" + args.NodeIP, string.Format("NetFlow Receiver Service [{0}] is receiving flows from {1}, which is no managed node.", AppContext.HostName, args.NodeIP), OrionEventType.MissingNetFlowNode);
        }

        void IPacketEventHandler.UnmonitoredInterfaceWarning(object sender, UnmonitoredInterfaceNodeWarningEventArgs args)
        {
            // The key joins node address and interface index, so each interface of a node is
            // reported once, whatever its name or stream type.
            NotifyOnce("interface:" + args.NodeIP + ":" + args.InterfaceIndex, string.Format("NetFlow Receiver Service [{0}] is receiving {1} flows for interface {2} (index {3}) of {4}, which is not monitored.", AppContext.HostName, args.StreamType, args.InterfaceName, args.InterfaceIndex, args.NodeIP), OrionEventType.UnmonitoredNetFlowInterface);
        }

        void IPacketEventHandler.UnmanagedInterfaceWarning(object sender, UnmanagedInterfaceWarningEventArgs args)
        {
            NotifyOnce("unmanaged:" + args.NodeIP + ":" + args.InterfaceIndex, string.Format("NetFlow Receiver Service [{0}] is receiving flows for interface index {1} of {2}, which is not managed.", AppContext.HostName, args.InterfaceIndex, args.NodeIP), OrionEventType.UnmanagedNetFlowInterface);
        }

        void IPacketEventHandler.UnmonitoredProtocolWarning(object sender, UnmonitoredProtocolWarningEventArgs args)
        {
            // Dropped protocols are only logged at debug level, never written to the event table.
            _log.DebugFormat("Flow of unmonitored protocol {0} dropped.", args.Protocol);
        }

        void IPacketEventHandler.InterfaceAdded(object sender, UnmonitoredInterfaceNodeWarningEventArgs args)
        {
            _log.InfoFormat("Interface {0} (index {1}) of {2} added.", args.InterfaceName, args.InterfaceIndex, args.NodeIP);
        }
    }
}
