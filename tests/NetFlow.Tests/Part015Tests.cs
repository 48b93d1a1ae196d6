using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ValteMex.Netflow.Common;
using ValteMex.Orion.NetFlow.AutoFlushing;
using ValteMex.Orion.NetFlow.DAL;
using ValteMex.Orion.NetFlow.InterfaceMappings;
using ValteMex.Orion.NetFlow.PropertyAccessors;
using ValteMex.Orion.NetFlow.Workflow;
using ValteMex.Orion.NetFlow;
using Xunit;

namespace NetFlow.Tests
{
    public class Part015Tests
    {
        private static readonly IPAddress Exporter = IPAddress.Loopback;

        /// <summary>Builds a datagram byte by byte, big-endian.</summary>
        private sealed class Datagram
        {
            public readonly List<byte> Bytes = new List<byte>();
            public Datagram U8(params int[] values) { foreach (int v in values) Bytes.Add((byte)v); return this; }
            public Datagram U16(params int[] values) { foreach (int v in values) U8(v >> 8, v); return this; }
            public Datagram U32(params long[] values) { foreach (long v in values) U8((int)(v >> 24), (int)(v >> 16), (int)(v >> 8), (int)v); return this; }
            public Datagram Add(Datagram other) { Bytes.AddRange(other.Bytes); return this; }
            public int Length { get { return Bytes.Count; } }
        }

        private static bool Parse(IFlowPacketFactory factory, Datagram datagram, out IFlowPacket packet)
        {
            byte[] bytes = datagram.Bytes.ToArray();
            return factory.TryConstructPacket(new ArrayFragment<byte>(bytes, 0, bytes.Length, 0), bytes.Length, Exporter, DateTime.Now, out packet);
        }

        // one 48-byte v1/v5 record: 10.0.0.1:1024 -> 192.168.1.2:80, TCP, ToS 16, if 3 -> 4, 7 packets, 1500 bytes
        private static Datagram NetFlowRecord(int protocol = 6, int destPort = 80, int inIf = 3)
        {
            return new Datagram().U8(10, 0, 0, 1).U8(192, 168, 1, 2).U8(0, 0, 0, 0).U16(inIf, 4).U32(7, 1500, 100, 200)
                .U16(1024, destPort).U8(0, 0x12, protocol, 16).U8(0, 0, 0, 0, 0, 0, 0, 0);
        }

        private static void AssertFlow(IFlowPDU pdu, long packets, long bytes)
        {
            Assert.Equal("10.0.0.1", pdu.SourceIPAddress);
            Assert.Equal("192.168.1.2", pdu.DestinationIPAddress);
            Assert.Equal(10000000001d, pdu.SourceIPAddressToDouble);
            Assert.Equal(1024, pdu.SourcePort);
            Assert.Equal(80, pdu.DestinationPort);
            Assert.Equal(6, pdu.IPProtocolType);
            Assert.Equal(16, pdu.TOS);
            Assert.Equal(3, pdu.InputIfIndex);
            Assert.Equal(4, pdu.OutputIfIndex);
            Assert.Equal(packets, pdu.NumberOfPackets);
            Assert.Equal(bytes, pdu.NumberOfLayer3Octets);
        }

        [Fact]
        public void NetFlowV1AndV5DatagramsComeOutAsFlows()
        {
            IFlowPacket packet;
            var v5 = new Datagram().U16(5, 1).U32(1000, 0, 0, 42).U8(0, 0).U16(0).Add(NetFlowRecord());
            Assert.True(Parse(new NetFlowV5PacketFactory(), v5, out packet));
            Assert.Equal(1, packet.PDURecordCount);
            Assert.Equal(42, packet.FlowSequence);
            AssertFlow(packet.GetPDU(0), 7, 1500);

            var v1 = new Datagram().U16(1, 1).U32(1000, 0, 0).Add(NetFlowRecord());
            Assert.False(Parse(new NetFlowV5PacketFactory(), v1, out packet));
            Assert.True(Parse(new NetFlowV1PacketFactory(), v1, out packet));
            AssertFlow(packet.Single(), 7, 1500);
        }

        [Fact]
        public void TruncatedAndUnknownDatagramsAreRefused()
        {
            IFlowPacket packet;
            var errors = new List<string>();
            var factory = new NetFlowV5PacketFactory();
            factory.Error += (s, e) => errors.Add(e.Message);
            // two records declared, one sent
            Assert.False(Parse(factory, new Datagram().U16(5, 2).U32(0, 0, 0, 0, 0).Add(NetFlowRecord()), out packet));
            Assert.Null(packet);
            Assert.Single(errors);
            // version 7 is no factory's
            var v7 = new Datagram().U16(7, 1).U32(0, 0, 0, 0, 0).Add(NetFlowRecord());
            Assert.False(Parse(factory, v7, out packet));
            Assert.False(Parse(new V9PacketFactory(), v7, out packet));
            Assert.False(Parse(new SFlowV5PacketFactory(), v7, out packet));
        }

        // template 256: bytes, packets, flows, protocol, tos, tcp flags, src port, src addr, in if, dst port, dst addr, out if
        private static Datagram V9Template()
        {
            return new Datagram().U16(0, 4 + 4 + 12 * 4, 256, 12)
                .U16(1, 4, 2, 4, 3, 4, 4, 1, 5, 1, 6, 1, 7, 2, 8, 4, 10, 2, 11, 2, 12, 4, 14, 2);
        }

        private static Datagram V9Data()
        {
            return new Datagram().U16(256, 4 + 31 + 1).U32(1500, 7, 1).U8(6, 16, 0x12).U16(1024).U8(10, 0, 0, 1)
                .U16(3, 80).U8(192, 168, 1, 2).U16(4).U8(0);
        }

        private static Datagram V9Header()
        {
            return new Datagram().U16(9, 1).U32(1000, 0, 1, 77);
        }

        [Fact]
        public void NetFlowV9DataIsReadThroughItsTemplateAndRefusedBeforeIt()
        {
            IFlowPacket packet;
            var factory = new V9PacketFactory();
            Assert.False(Parse(factory, V9Header().Add(V9Data()), out packet));
            Assert.True(Parse(factory, V9Header().Add(V9Template()).Add(V9Data()), out packet));
            AssertFlow(packet.Single(), 7, 1500);
            Assert.True(Parse(factory, V9Header().Add(V9Data()).Add(V9Data()), out packet));
            Assert.Equal(2, packet.PDURecordCount);
        }

        // a flow sample holding a raw Ethernet header record and an IPv4 record of another flow
        [Fact]
        public void SFlowV5DatagramComesOutAsFlows()
        {
            var frame = new Datagram().U8(0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 2).U16(0x0800)
                .U8(0x45, 16).U16(1500).U32(0).U8(64, 6).U16(0).U8(10, 0, 0, 1).U8(192, 168, 1, 2).U16(1024, 80);
            var header = new Datagram().U32(1, 1518, 0, frame.Length).Add(frame).U8(0, 0);
            var ipv4 = new Datagram().U32(100, 17).U8(10, 0, 0, 9).U8(10, 0, 0, 8).U32(53, 5353, 0, 8);
            var sample = new Datagram().U32(1, 7, 512, 0, 0, 3, 4, 2).U32(1, header.Length).Add(header).U32(3, ipv4.Length).Add(ipv4);
            var datagram = new Datagram().U32(5, 1).U8(127, 0, 0, 1).U32(0, 9, 1000, 1).U32(1, sample.Length).Add(sample);

            IFlowPacket packet;
            Assert.True(Parse(new SFlowV5PacketFactory(), datagram, out packet));
            Assert.Equal(2, packet.PDURecordCount);
            AssertFlow(packet.GetPDU(0), 512, 1500 * 512);
            IFlowPDU udp = packet.GetPDU(1);
            Assert.Equal("10.0.0.9", udp.SourceIPAddress);
            Assert.Equal(5353, udp.DestinationPort);
            Assert.Equal(17, udp.IPProtocolType);
            Assert.Equal(8, udp.TOS);
            Assert.Equal(100 * 512, udp.NumberOfLayer3Octets);
        }

        [Fact]
        public void SFlowV4DatagramComesOutAsFlowsPastExtendedData()
        {
            var ipv4 = new Datagram().U32(1500, 6).U8(10, 0, 0, 1).U8(192, 168, 1, 2).U32(1024, 80, 0x12, 16);
            var sample = new Datagram().U32(1, 1, 7, 512, 0, 0, 3, 4, 2).Add(ipv4)
                .U32(2, 1, 1, 2, 3, 4, 2, 1).U8(10, 0, 0, 254).U32(24, 24);
            var datagram = new Datagram().U32(4, 1).U8(127, 0, 0, 1).U32(9, 1000, 2).Add(sample).Add(sample);

            IFlowPacket packet;
            Assert.False(Parse(new SFlowV5PacketFactory(), datagram, out packet));
            Assert.True(Parse(new SFlowPacketFactory(4), datagram, out packet));
            // the second sample repeats the first flow exactly
            AssertFlow(packet.Single(), 512, 1500 * 512);
        }

        // IPFIX template 256: bytes, packets, protocol, tos, src port, src addr, in if, dst port, dst addr, out if
        [Fact]
        public void IpfixDataIsReadThroughItsTemplate()
        {
            var template = new Datagram().U16(2, 48, 256, 10).U16(1, 4, 2, 4, 4, 1, 5, 1, 7, 2, 8, 4, 10, 2, 11, 2, 12, 4, 14, 2);
            var data = new Datagram().U16(256, 30).U32(1500, 7).U8(6, 16).U16(1024).U8(10, 0, 0, 1).U16(3, 80).U8(192, 168, 1, 2).U16(4);
            Func<Datagram[], Datagram> message = sets =>
            {
                var body = new Datagram();
                foreach (var set in sets) body.Add(set);
                return new Datagram().U16(10, 16 + body.Length).U32(0, 5, 1).Add(body);
            };

            IFlowPacket packet;
            var factory = new IPFIXFactory();
            // a data set before its template gives no flows
            Assert.True(Parse(factory, message(new[] { data }), out packet));
            Assert.Equal(0, packet.PDURecordCount);
            Assert.True(Parse(factory, message(new[] { template, data }), out packet));
            AssertFlow(packet.Single(), 7, 1500);
            Assert.True(Parse(factory, message(new[] { data, data }), out packet));
            Assert.Equal(2, packet.PDURecordCount);
        }

        /// <summary>Stands where the program puts the workflow manager; parses what the receiver hands on.</summary>
        private sealed class ReceivedPackets : INetFlowPacketWorkflowManager
        {
            public readonly List<IFlowPacket> Packets = new List<IFlowPacket>();
            public readonly ManualResetEvent Received = new ManualResetEvent(false);
            public bool ShutDown;

            public bool ProcessPacket(RawFlowPacket packet)
            {
                IFlowPacket flowPacket;
                Assert.Equal(IPAddress.Loopback, packet.SourceAddress);
                bool parsed = new NetFlowV5PacketFactory().TryConstructPacket(packet.RawPacket, packet.Size, packet.SourceAddress, packet.TimeStamp, out flowPacket);
                Packets.Add(flowPacket);
                Received.Set();
                return parsed;
            }

            public void Shutdown() { ShutDown = true; }
            public int GetOldestIntervalInMemory(int nodeid) { return -1; }
            public void SuspendPacketProcessing(string category) { }
            public void ResumePacketProcessing(string category) { }
        }

        [Fact]
        public void ReceiverAppReceivesDatagramsOverLoopbackUdp()
        {
            var receiver = new ReceiverApp();
            var received = new ReceivedPackets();
            receiver.Start(new IPEndPoint(IPAddress.Loopback, 0), received);
            try
            {
                byte[] datagram = new Datagram().U16(5, 1).U32(1000, 0, 0, 42).U8(0, 0).U16(0).Add(NetFlowRecord()).Bytes.ToArray();
                using (var client = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                    client.Send(datagram, datagram.Length, receiver.LocalEndPoint);
                Assert.True(received.Received.WaitOne(5000));
            }
            finally
            {
                receiver.Stop();
            }
            AssertFlow(received.Packets.Single().GetPDU(0), 7, 1500);
            Assert.True(received.ShutDown);

            // The program's workflow parses through PacketFactoryHelper, which reads the engine settings first:
            // without SQL Server the path stops there.
            Environment.SetEnvironmentVariable("ORION_CONNECTION_STRING", "Data Source=127.0.0.1,1;Connect Timeout=1;Initial Catalog=NetFlow;Integrated Security=false;User ID=x;Password=x;Enlist=false");
            Assert.ThrowsAny<SqlException>(() => new PacketFactoryHelper());
        }

        /// <summary>The lookups the processor asks and the port statistics it feeds (the program's are in SQL Server).</summary>
        private sealed class Lookups : INodeInterfaceCache, IMonitoredProtocolCache, IMonitoredPortsProtocolsCache, IToSCollection, IUnmonitoredPortStats, IInterfaceIndexMapper
        {
            public int Monitored, Unmonitored;
            public event EventHandler<UnmanagedNodeInterfaceWarningEventArgs> UnmanagedNodeInterfaceWarning;

            public NodeInterfaceID FindNodeInterface(int nodeID, int interfaceIndex, string nodeIPAddress)
            {
                if (interfaceIndex == 5)
                    return null;
                return new NodeInterfaceID { NodeId = nodeID, InterfaceIndex = interfaceIndex, InterfaceId = interfaceIndex == 3 ? 30 : -1 };
            }

            public bool IsProtocolMonitored(byte protocolID) { return protocolID == 6 || protocolID == 17; }
            public bool IsProtocolForPortMonitored(int portId, int protocolId) { return portId == 80 && protocolId == 6; }
            public bool TryFindType(byte dscp, out int id) { id = dscp == 16 ? 2 : 0; return dscp == 16; }
            public void CleanupInterfaceIDExpired(TimeSpan managed, TimeSpan unmanaged) { }
            public void Load() { }
            public void Refresh() { }
            public void IncrementPDUCount(int monitored, int unmonitored, int unmonitoredDropped) { Monitored += monitored; Unmonitored += unmonitored; }
            public void IncrementMonitoredPDUCount() { Monitored++; }
            public void IncrementUnmonitoredPDUCount() { Unmonitored++; }
            public void StatUpdate() { }
            public int GetSnmpInterfaceIndex(int nodeId, int flowInterfaceIndex) { return flowInterfaceIndex == 13 ? 3 : flowInterfaceIndex; }
            public void AddOrUpdateInterfaceMappingForNode(int nodeId, Dictionary<int, int> indexMapping) { }
            public void RemoveInterfaceMappingForNode(int nodeId) { }
            public bool ContainsInterfaceMappingForNode(int nodeId) { return false; }
            public void GetIfMappingAndUpdateStateDictAsync(int nodeId) { }
            public bool ContainsInterfaceMappingIndexForNode(int nodeId, int flowInterfaceIndex) { return false; }
        }

        [Fact]
        public void ProcessorKeepsMonitoredFlowsAndStoresThemPerInterval()
        {
            Environment.SetEnvironmentVariable("ORION_CONNECTION_STRING", "Data Source=127.0.0.1,1;Connect Timeout=1;Initial Catalog=NetFlow;Integrated Security=false;User ID=x;Password=x;Enlist=false");
            var lookups = new Lookups();
            var flushed = new List<CachedDetailsData>();
            var processor = new NetFlowPacketProcessor(7, "127.0.0.1", lookups, lookups, lookups, lookups, new ReceiverApp(), flushed.Add,
                new IPAddressCache(0, new FlowCorrelationDAL()), lookups, lookups);
            // kept twice, ICMP, port 8080, unmanaged and unmonitored interfaces, kept through the interface mapping
            var records = new[] { NetFlowRecord(), NetFlowRecord(), NetFlowRecord(protocol: 1), NetFlowRecord(destPort: 8080), NetFlowRecord(inIf: 5), NetFlowRecord(inIf: 13) };
            var datagram = new Datagram().U16(5, records.Length).U32(1000, 0, 0, 42).U8(0, 0).U16(0);
            foreach (var record in records) datagram.Add(record);
            byte[] bytes = datagram.Bytes.ToArray();
            var minute = new DateTime(2026, 1, 1, 10, 0, 0);
            var fragment = new ArrayFragment<byte>(bytes, 0, bytes.Length, 0);

            Assert.Equal(3, processor.Process(new NetFlowPacket(fragment, bytes.Length, Exporter, minute)));
            Assert.Empty(flushed);
            Assert.Equal(new[] { 4, 1 }, new[] { lookups.Monitored, lookups.Unmonitored });
            Assert.Equal(3, processor.Process(new NetFlowPacket(fragment, bytes.Length, Exporter, minute.AddMinutes(1))));
            CachedDetailsData first = flushed.Single();
            Assert.Equal(Interval.FromDateTime(minute), first.Interval);
            NetFlowDetailRow row = first.DetailsData.Keys.Single();
            Assert.Equal(30, row.InterfaceIDRx);
            Assert.Equal(0, row.InterfaceIDTx);
            Assert.Equal(2, row.ToS);
            Assert.Equal(21, row.TotalPackets);
            Assert.Equal(CommonPacketHelper.IPAddressLongToInt(10000000001), row.SourceIPSort);

            // what the bulk copy reads
            using (var reader = new EnumerableDataReader<NetFlowDetailRow>(NetFlowDetailRowPropertyAccessor.Default, first.DetailsData.Keys))
            {
                Assert.True(reader.Read());
                Assert.Equal("InterfaceIDRx", reader.GetName(6));
                Assert.Equal(30, reader.GetValue(6));
                Assert.Equal(4500f, reader.GetValue(10));
                Assert.False(reader.Read());
            }
            // the store meets the missing server, logs it and releases the interval
            new CachedDetailsDataWriter(new NetFlowDetailDAL()).Store(first);
            Assert.Equal(Interval.FromDateTime(minute.AddMinutes(1)), CachedDetailsData.GetOldestLiveInterval(7));
        }

        /// <summary>The test host has no entry assembly to find the file beside, so the DAL reads the shipped file here.</summary>
        private sealed class ShippedSchemas : ITemplateSchemaDAL
        {
            public IEnumerable<IFlowTemplateSchema> GetTemplateSchemas()
            {
                var read = typeof(TemplateSchemaDAL).GetMethod("GetTemplatesFromFile", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                string file = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(new Uri(typeof(Part015Tests).Assembly.CodeBase).LocalPath), "NetflowTemplateSchemas.xml");
                return (IEnumerable<IFlowTemplateSchema>)read.Invoke(new TemplateSchemaDAL(), new object[] { file });
            }
        }

        [Fact]
        public void TemplateSchemasAnswerFromTheShippedFile()
        {
            TemplateSchemaManager.InitializeInstance(new ShippedSchemas());
            byte[] bytes = V9Template().Bytes.ToArray();
            V9Template template = ValteMex.Orion.NetFlow.V9Template.ParseTemplateFlowSet(new ArrayFragment<byte>(bytes, 0, bytes.Length, 0), 0).Single();

            IFlowTemplateSchema schema;
            Assert.True(TemplateSchemaManager.Instance.TryGetTemplateSchema(template, out schema));
            Assert.True(schema.SupportVersion(10));
            Assert.True(TemplateSchemaManager.Instance.IsKnownElement(9, 8));
            Assert.False(TemplateSchemaManager.Instance.IsKnownElement(9, 3));
            Assert.False(TemplateSchemaManager.Instance.IsKnownElement(5, 8));
        }
    }
}
