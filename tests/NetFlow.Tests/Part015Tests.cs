/*
 * Drives the NetFlow collector without its database. Hand-built NetFlow v1, v5 and v9, IPFIX, and
 * sFlow v4 and v5 datagrams go through the packet factories, a UDP receiver hands datagrams to a
 * workflow manager, and a packet processor filters flows through in-memory lookups and groups them
 * per time interval. Other tests run the CBQoS poll job chain and the job invoker against an
 * in-process job scheduler host, and cover interface index mapping, node change polling, SNMP
 * discovery against a local device, DNS resolution, licensing rules and duplicate-event
 * controllers. Nested classes implement the collector's interfaces in memory. Several tests point
 * ORION_CONNECTION_STRING at an unreachable server so that database calls fail.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Data.SqlClient;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Threading;
using ValteMex.JobEngine;
using ValteMex.JobEngine.Host;
using ValteMex.JobEngine.Serialization;
using ValteMex.Net.SNMP;
using ValteMex.Netflow.SNMPDiscovery;
using ValteMex.Netflow.Common;
using ValteMex.Netflow.Common.Licensing;
using ValteMex.Netflow.Contracts;
using ValteMex.Orion.Core.Common.Models;
using ValteMex.Orion.Core.Jobs2;
using ValteMex.Orion.NetFlow;
using ValteMex.Orion.NetFlow.AutoFlushing;
using ValteMex.Orion.NetFlow.Cbqos;
using ValteMex.Orion.NetFlow.DAL;
using ValteMex.Orion.NetFlow.InterfaceMappings;
using ValteMex.Orion.NetFlow.Interfaces;
using ValteMex.Orion.NetFlow.JobEngineSupport;
using ValteMex.Orion.NetFlow.Migration;
using ValteMex.Orion.NetFlow.PropertyAccessors;
using ValteMex.Orion.NetFlow.SNMP;
using ValteMex.Orion.NetFlow.Workflow;
using Xunit;
using AppContext = ValteMex.Orion.NetFlow.AppContext;

namespace NetFlow.Tests
{
    public class Part015Tests
    {
        /// <summary>
        /// Every datagram claims to come from loopback, and ReceivedPackets checks that the
        /// receiver reports that same source.
        /// </summary>
        private static readonly IPAddress Exporter = IPAddress.Loopback;

        /// <summary>Builds a datagram byte by byte, big-endian.</summary>
        private sealed class Datagram
        {
            public readonly List<byte> Bytes = new List<byte>();
            /// <summary>
            /// Each int is cast to byte, so only its low eight bits are kept: U8(0x3c) writes 0x3c,
            /// and U8(256) would write 0.
            /// </summary>
            public Datagram U8(params int[] values) { foreach (int v in values) Bytes.Add((byte)v); return this; }
            /// <summary>
            /// Writes the high byte first: U16(0x0800) writes 0x08 then 0x00, and U16(56) writes
            /// 0x00 then 0x38.
            /// </summary>
            public Datagram U16(params int[] values) { foreach (int v in values) U8(v >> 8, v); return this; }
            /// <summary>
            /// Writes four bytes, most significant first; any bits above 32 are dropped.
            /// </summary>
            public Datagram U32(params long[] values) { foreach (long v in values) U8((int)(v >> 24), (int)(v >> 16), (int)(v >> 8), (int)v); return this; }
            /// <summary>
            /// Appends another datagram's bytes. Every builder returns this, so fields chain in
            /// wire order.
            /// </summary>
            public Datagram Add(Datagram other) { Bytes.AddRange(other.Bytes); return this; }
            public int Length { get { return Bytes.Count; } }
        }

        /// <summary>
        /// Wraps the whole byte array as one fragment from offset 0, and stamps the packet with the
        /// loopback exporter and the current time.
        /// </summary>
        private static bool Parse(IFlowPacketFactory factory, Datagram datagram, out IFlowPacket packet)
        {
            byte[] bytes = datagram.Bytes.ToArray();
            return factory.TryConstructPacket(new ArrayFragment<byte>(bytes, 0, bytes.Length, 0), bytes.Length, Exporter, DateTime.Now, out packet);
        }

        // one 48-byte v1/v5 record: 10.0.0.1:1024 -> 192.168.1.2:80, TCP, ToS 16, if 3 -> 4, 7 packets, 1500 bytes
        private static Datagram NetFlowRecord(int protocol = 6, int destPort = 80, int inIf = 3)
        {
            // The field widths add up to 48: three addresses take 12 bytes, two interface indexes
            // 4, packets, bytes and two time fields 16, two ports 4, pad, TCP flags 0x12, protocol
            // and ToS 4, and eight zero bytes close the record.
            return new Datagram().U8(10, 0, 0, 1).U8(192, 168, 1, 2).U8(0, 0, 0, 0).U16(inIf, 4).U32(7, 1500, 100, 200)
                .U16(1024, destPort).U8(0, 0x12, protocol, 16).U8(0, 0, 0, 0, 0, 0, 0, 0);
        }

        /// <summary>
        /// Checks the fields every hand-built flow shares. Callers pass the packet and byte counts
        /// because sampled sFlow flows multiply them by the sampling rate.
        /// </summary>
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
            // A 24-byte v5 header: version 5, count 1, uptime 1000, seconds and nanoseconds 0,
            // flow sequence 42, engine type and id 0, and a 16-bit sampling field of 0.
            var v5 = new Datagram().U16(5, 1).U32(1000, 0, 0, 42).U8(0, 0).U16(0).Add(NetFlowRecord());
            Assert.True(Parse(new NetFlowV5PacketFactory(), v5, out packet));
            Assert.Equal(1, packet.PDURecordCount);
            Assert.Equal(42, packet.FlowSequence);
            AssertFlow(packet.GetPDU(0), 7, 1500);

            // A 16-byte v1 header: version 1, count 1 and three 32-bit time fields, with no
            // sequence. It is followed by the same 48-byte record used for v5.
            var v1 = new Datagram().U16(1, 1).U32(1000, 0, 0).Add(NetFlowRecord());
            Assert.False(Parse(new NetFlowV5PacketFactory(), v1, out packet));
            Assert.True(Parse(new NetFlowV1PacketFactory(), v1, out packet));
            // IFlowPacket is enumerable, so Single both fetches the flow and checks that there is
            // exactly one.
            AssertFlow(packet.Single(), 7, 1500);
        }

        [Fact]
        public void TruncatedAndUnknownDatagramsAreRefused()
        {
            IFlowPacket packet;
            var errors = new List<string>();
            var factory = new NetFlowV5PacketFactory();
            // Every Error raised is collected, and the truncated datagram below must raise exactly
            // one.
            factory.Error += (s, e) => errors.Add(e.Message);
            // two records declared, one sent
            Assert.False(Parse(factory, new Datagram().U16(5, 2).U32(0, 0, 0, 0, 0).Add(NetFlowRecord()), out packet));
            // A refused datagram leaves the out packet null rather than partly filled.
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
            // Flowset id 0 marks a template flowset. Its length 56 is 4 bytes of flowset header, 4
            // bytes for template id 256 and field count 12, and 4 bytes per field. The next line
            // lists (type, length) pairs whose lengths sum to 31 bytes.
            return new Datagram().U16(0, 4 + 4 + 12 * 4, 256, 12)
                .U16(1, 4, 2, 4, 3, 4, 4, 1, 5, 1, 6, 1, 7, 2, 8, 4, 10, 2, 11, 2, 12, 4, 14, 2);
        }

        private static Datagram V9Data()
        {
            // Flowset 256 is read through template 256, and its length 36 is 4 header bytes, 31
            // data bytes and 1 padding byte. Values follow the template's field order: bytes 1500,
            // packets 7, flows 1, protocol 6, ToS 16, flags 0x12, source port, source address,
            // input 3, destination port 80, destination address, output 4.
            return new Datagram().U16(256, 4 + 31 + 1).U32(1500, 7, 1).U8(6, 16, 0x12).U16(1024).U8(10, 0, 0, 1)
                .U16(3, 80).U8(192, 168, 1, 2).U16(4).U8(0);
        }

        private static Datagram V9Header()
        {
            // A 20-byte v9 header: version 9, count 1, uptime 1000, seconds 0, sequence 1, source
            // id 77.
            return new Datagram().U16(9, 1).U32(1000, 0, 1, 77);
        }

        [Fact]
        public void NetFlowV9DataIsReadThroughItsTemplateAndRefusedBeforeIt()
        {
            IFlowPacket packet;
            var factory = new V9PacketFactory();
            // With no template yet known to this factory, the data flowset cannot be read and the
            // datagram is refused.
            Assert.False(Parse(factory, V9Header().Add(V9Data()), out packet));
            Assert.True(Parse(factory, V9Header().Add(V9Template()).Add(V9Data()), out packet));
            AssertFlow(packet.Single(), 7, 1500);
            // The template parsed in the previous call stays with the factory, so a datagram of
            // two data flowsets yields two records even though its header count says 1.
            Assert.True(Parse(factory, V9Header().Add(V9Data()).Add(V9Data()), out packet));
            Assert.Equal(2, packet.PDURecordCount);
            // a router's template of the ten known fields alone (no flows, no TCP flags)
            var plain = new Datagram().U16(0, 4 + 4 + 10 * 4, 257, 10).U16(1, 4, 2, 4, 4, 1, 5, 1, 7, 2, 8, 4, 10, 2, 11, 2, 12, 4, 14, 2);
            var plainData = new Datagram().U16(257, 4 + 26 + 2).U32(1500, 7).U8(6, 16).U16(1024).U8(10, 0, 0, 1).U16(3, 80).U8(192, 168, 1, 2).U16(4).U8(0, 0);
            Assert.True(Parse(factory, V9Header().Add(plain).Add(plainData), out packet));
            AssertFlow(packet.Single(), 7, 1500);
        }

        // a flow sample holding a raw Ethernet header record and an IPv4 record of another flow
        [Fact]
        public void SFlowV5DatagramComesOutAsFlows()
        {
            // A 14-byte Ethernet header (two MACs and type 0x0800), then a 20-byte IPv4 header and
            // the two ports, 38 bytes in all. In the IPv4 header, 0x45 means version 4 with five
            // 32-bit words, followed by ToS 16, total length 1500 and protocol 6.
            var frame = new Datagram().U8(0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 2).U16(0x0800)
                .U8(0x45, 16).U16(1500).U32(0).U8(64, 6).U16(0).U8(10, 0, 0, 1).U8(192, 168, 1, 2).U16(1024, 80);
            // The raw header record body holds protocol 1, frame length 1518, 0 bytes stripped and
            // 38 header bytes. Two padding bytes follow so the 56-byte body ends on a 4-byte
            // boundary.
            var header = new Datagram().U32(1, 1518, 0, frame.Length).Add(frame).U8(0, 0);
            var ipv4 = new Datagram().U32(100, 17).U8(10, 0, 0, 9).U8(10, 0, 0, 8).U32(53, 5353, 0, 8);
            // Flow sample: sequence 1, source id 7, sampling rate 512, pool 0, drops 0, input 3,
            // output 4, and 2 records. Each record is preceded by its type (1 for raw header, 3
            // for IPv4) and its byte length.
            var sample = new Datagram().U32(1, 7, 512, 0, 0, 3, 4, 2).U32(1, header.Length).Add(header).U32(3, ipv4.Length).Add(ipv4);
            var datagram = new Datagram().U32(5, 1).U8(127, 0, 0, 1).U32(0, 9, 1000, 1).U32(1, sample.Length).Add(sample);

            IFlowPacket packet;
            Assert.True(Parse(new SFlowV5PacketFactory(), datagram, out packet));
            Assert.Equal(2, packet.PDURecordCount);
            // Counts are scaled by the sampling rate. One packet × 512 gives 512 packets, and the
            // bytes are the IP total length 1500 × 512, not the 1518-byte frame length.
            AssertFlow(packet.GetPDU(0), 512, 1500 * 512);
            IFlowPDU udp = packet.GetPDU(1);
            Assert.Equal("10.0.0.9", udp.SourceIPAddress);
            Assert.Equal(5353, udp.DestinationPort);
            Assert.Equal(17, udp.IPProtocolType);
            Assert.Equal(8, udp.TOS);
            // The IPv4 record's length of 100 is scaled the same way, to 100 × 512.
            Assert.Equal(100 * 512, udp.NumberOfLayer3Octets);
        }

        // a short sampled frame whose destination MAC starts 3c (its low nibble read as an IP header length is 48 bytes)
        [Fact]
        public void SFlowShortFrameComesOutAsFlowWhateverItsMac()
        {
            // The same 38-byte frame as above, with only the first destination MAC byte changed to
            // 0x3c, and a single record in the sample.
            var frame = new Datagram().U8(0x3c, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 2).U16(0x0800)
                .U8(0x45, 16).U16(1500).U32(0).U8(64, 6).U16(0).U8(10, 0, 0, 1).U8(192, 168, 1, 2).U16(1024, 80);
            var header = new Datagram().U32(1, 1518, 0, frame.Length).Add(frame).U8(0, 0);
            var sample = new Datagram().U32(1, 7, 512, 0, 0, 3, 4, 1).U32(1, header.Length).Add(header);
            var datagram = new Datagram().U32(5, 1).U8(127, 0, 0, 1).U32(0, 9, 1000, 1).U32(1, sample.Length).Add(sample);

            IFlowPacket packet;
            Assert.True(Parse(new SFlowV5PacketFactory(), datagram, out packet));
            // The flow must come from the IPv4 header that follows the Ethernet header, because a
            // 48-byte header length taken from the MAC would run past the 38-byte frame.
            AssertFlow(packet.Single(), 512, 1500 * 512);
        }

        [Fact]
        public void PacketFactoriesWithoutErrorListenerRefuseBrokenDatagrams()
        {
            IFlowPacket packet;
            // two records declared, one sent
            Assert.False(Parse(new NetFlowV1PacketFactory(), new Datagram().U16(1, 2).U32(0, 0, 0).Add(NetFlowRecord()), out packet));
            // Only 16 of the 20 v9 header bytes are present.
            Assert.False(Parse(new V9PacketFactory(), new Datagram().U16(9, 1).U32(1000, 0, 1), out packet));
        }

        [Fact]
        public void TemplateSchemaWithDescriptionKeepsTheRest()
        {
            var document = new System.Xml.XmlDocument();
            document.LoadXml("<FlowTemplateSchema><Description>routers</Description><Versions><Version>9</Version></Versions></FlowTemplateSchema>");
            // Description must deserialize alongside Versions, and SupportVersion answers from
            // those versions.
            var schema = (FlowTemplateSchema)new System.Xml.Serialization.XmlSerializer(typeof(FlowTemplateSchema)).Deserialize(new System.Xml.XmlNodeReader(document.DocumentElement));
            Assert.Equal("routers", schema.Description);
            Assert.True(schema.SupportVersion(9));
        }

        [Fact]
        public void SFlowV4DatagramComesOutAsFlowsPastExtendedData()
        {
            // sFlow v4 IPv4 packet data of 32 bytes: length 1500, protocol 6, the two addresses,
            // ports 1024 and 80, TCP flags 0x12, ToS 16.
            var ipv4 = new Datagram().U32(1500, 6).U8(10, 0, 0, 1).U8(192, 168, 1, 2).U32(1024, 80, 0x12, 16);
            var sample = new Datagram().U32(1, 1, 7, 512, 0, 0, 3, 4, 2).Add(ipv4)
                .U32(2, 1, 1, 2, 3, 4, 2, 1).U8(10, 0, 0, 254).U32(24, 24);
            var datagram = new Datagram().U32(4, 1).U8(127, 0, 0, 1).U32(9, 1000, 2).Add(sample).Add(sample);

            IFlowPacket packet;
            // The v5 factory refuses version 4, while SFlowPacketFactory built with 4 reads it.
            Assert.False(Parse(new SFlowV5PacketFactory(), datagram, out packet));
            Assert.True(Parse(new SFlowPacketFactory(4), datagram, out packet));
            // the second sample repeats the first flow exactly
            AssertFlow(packet.Single(), 512, 1500 * 512);
        }

        // IPFIX template 256: bytes, packets, protocol, tos, src port, src addr, in if, dst port, dst addr, out if
        [Fact]
        public void IpfixDataIsReadThroughItsTemplate()
        {
            // Set id 2 marks an IPFIX template set, and 48 = 4 bytes of set header + 4 of template
            // header + 10 × 4 field specifiers.
            var template = new Datagram().U16(2, 48, 256, 10).U16(1, 4, 2, 4, 4, 1, 5, 1, 7, 2, 8, 4, 10, 2, 11, 2, 12, 4, 14, 2);
            // Data set 256 is 30 bytes: 4 of header and 26 of values, with no padding.
            var data = new Datagram().U16(256, 30).U32(1500, 7).U8(6, 16).U16(1024).U8(10, 0, 0, 1).U16(3, 80).U8(192, 168, 1, 2).U16(4);
            Func<Datagram[], Datagram> message = sets =>
            {
                var body = new Datagram();
                foreach (var set in sets) body.Add(set);
                // The IPFIX header: version 10, a total length that includes this 16-byte header,
                // export time 0, sequence 5 and observation domain 1.
                return new Datagram().U16(10, 16 + body.Length).U32(0, 5, 1).Add(body);
            };

            IFlowPacket packet;
            var factory = new IPFIXFactory();
            // a data set before its template gives no flows
            Assert.True(Parse(factory, message(new[] { data }), out packet));
            // Unlike the v9 factory, the IPFIX factory accepts a message whose data it cannot yet
            // read and returns it with no records.
            Assert.Equal(0, packet.PDURecordCount);
            Assert.True(Parse(factory, message(new[] { template, data }), out packet));
            AssertFlow(packet.Single(), 7, 1500);
            // The template from the previous message is remembered, so two data sets give two
            // flows.
            Assert.True(Parse(factory, message(new[] { data, data }), out packet));
            Assert.Equal(2, packet.PDURecordCount);
        }

        /// <summary>Stands where the program puts the workflow manager; parses what the receiver hands on.</summary>
        private sealed class ReceivedPackets : INetFlowPacketWorkflowManager
        {
            /// <summary>
            /// Every delivered packet is kept, including a null one when parsing fails, so the test
            /// can inspect what the receiver passed on.
            /// </summary>
            public readonly List<IFlowPacket> Packets = new List<IFlowPacket>();
            /// <summary>
            /// Set after each packet so the test can block until one arrives.
            /// </summary>
            public readonly ManualResetEvent Received = new ManualResetEvent(false);
            public bool ShutDown;

            public bool ProcessPacket(RawFlowPacket packet)
            {
                IFlowPacket flowPacket;
                Assert.Equal(IPAddress.Loopback, packet.SourceAddress);
                // The raw packet carries its buffer fragment, size, source and time stamp, and the
                // same v5 factory used by the parsing tests reads it.
                bool parsed = new NetFlowV5PacketFactory().TryConstructPacket(packet.RawPacket, packet.Size, packet.SourceAddress, packet.TimeStamp, out flowPacket);
                Packets.Add(flowPacket);
                Received.Set();
                return parsed;
            }

            /// <summary>
            /// The receiver test asserts that stopping the receiver leads here.
            /// </summary>
            public void Shutdown() { ShutDown = true; }
            /// <summary>
            /// Returns -1 for any node, meaning no interval is held in memory.
            /// </summary>
            public int GetOldestIntervalInMemory(int nodeid) { return -1; }
            public void SuspendPacketProcessing(string category) { }
            public void ResumePacketProcessing(string category) { }
        }

        [Fact]
        public void ReceiverAppReceivesDatagramsOverLoopbackUdp()
        {
            var receiver = new ReceiverApp();
            var received = new ReceivedPackets();
            // Port 0 lets the system choose a free port, and LocalEndPoint then reports the port
            // actually bound, which the client sends to.
            receiver.Start(new IPEndPoint(IPAddress.Loopback, 0), received);
            try
            {
                byte[] datagram = new Datagram().U16(5, 1).U32(1000, 0, 0, 42).U8(0, 0).U16(0).Add(NetFlowRecord()).Bytes.ToArray();
                // The client is bound to loopback so the datagram's source matches what
                // ProcessPacket asserts.
                using (var client = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                    client.Send(datagram, datagram.Length, receiver.LocalEndPoint);
                // Waits up to five seconds for delivery; a timeout fails the test, but Stop still
                // runs.
                Assert.True(received.Received.WaitOne(5000));
            }
            finally
            {
                // Stop runs even when an assertion fails, so the listening socket does not outlive
                // the test.
                receiver.Stop();
            }
            AssertFlow(received.Packets.Single().GetPDU(0), 7, 1500);
            // Stopping the receiver shut its workflow manager down.
            Assert.True(received.ShutDown);

            // The program's workflow parses through PacketFactoryHelper, which reads the engine settings first:
            // without SQL Server the path stops there.
            Environment.SetEnvironmentVariable("ORION_CONNECTION_STRING", "Data Source=127.0.0.1,1;Connect Timeout=1;Initial Catalog=NetFlow;Integrated Security=false;User ID=x;Password=x;Enlist=false");
            Assert.ThrowsAny<SqlException>(() => new PacketFactoryHelper());
        }

        /// <summary>The lookups the processor asks and the port statistics it feeds (the program's are in SQL Server).</summary>
        private sealed class Lookups : INodeInterfaceCache, IMonitoredProtocolCache, IMonitoredPortsProtocolsCache, IToSCollection, IUnmonitoredPortStats, IInterfaceIndexMapper
        {
            /// <summary>
            /// Counters fed by the processor and by the scheduled refreshes; the tests read them
            /// after the calls.
            /// </summary>
            public int Monitored, Unmonitored, Refreshed;
            /// <summary>
            /// Holds the managed and unmanaged expiry times from the last cleanup call, in that
            /// order.
            /// </summary>
            public TimeSpan[] Expiries;
            public event EventHandler<UnmanagedNodeInterfaceWarningEventArgs> UnmanagedNodeInterfaceWarning;

            /// <summary>
            /// Index 5 gets no match, as an unmanaged interface would. Index 3 maps to interface id
            /// 30 and any other index to -1.
            /// </summary>
            public NodeInterfaceID FindNodeInterface(int nodeID, int interfaceIndex, string nodeIPAddress)
            {
                if (interfaceIndex == 5)
                    return null;
                return new NodeInterfaceID { NodeId = nodeID, InterfaceIndex = interfaceIndex, InterfaceId = interfaceIndex == 3 ? 30 : -1 };
            }

            /// <summary>
            /// TCP (6) and UDP (17) are monitored, and ICMP (1) is not.
            /// </summary>
            public bool IsProtocolMonitored(byte protocolID) { return protocolID == 6 || protocolID == 17; }
            /// <summary>
            /// Only TCP port 80 is monitored, so the port 8080 record falls outside.
            /// </summary>
            public bool IsProtocolForPortMonitored(int portId, int protocolId) { return portId == 80 && protocolId == 6; }
            /// <summary>
            /// DSCP 16 maps to ToS type id 2, and any other value is unknown.
            /// </summary>
            public bool TryFindType(byte dscp, out int id) { id = dscp == 16 ? 2 : 0; return dscp == 16; }
            public void CleanupInterfaceIDExpired(TimeSpan managed, TimeSpan unmanaged) { Expiries = new[] { managed, unmanaged }; }
            public void Load() { }
            public void Refresh() { Refreshed++; }
            /// <summary>
            /// The unmonitoredDropped count is not recorded.
            /// </summary>
            public void IncrementPDUCount(int monitored, int unmonitored, int unmonitoredDropped) { Monitored += monitored; Unmonitored += unmonitored; }
            public void IncrementMonitoredPDUCount() { Monitored++; }
            public void IncrementUnmonitoredPDUCount() { Unmonitored++; }
            public void StatUpdate() { }
            /// <summary>
            /// Flow interface 13 maps to SNMP index 3, and every other index maps to itself.
            /// </summary>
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
            // Node 7 at 127.0.0.1. Lookups fills every cache role, flushed intervals are added to
            // the list, and the IP address cache uses a FlowCorrelationDAL that meets the
            // unreachable server.
            var processor = new NetFlowPacketProcessor(7, "127.0.0.1", lookups, lookups, lookups, lookups, new ReceiverApp(), flushed.Add,
                new IPAddressCache(0, new FlowCorrelationDAL()), lookups, lookups);
            // kept twice, ICMP, port 8080, unmanaged and unmonitored interfaces, kept through the interface mapping
            var records = new[] { NetFlowRecord(), NetFlowRecord(), NetFlowRecord(protocol: 1), NetFlowRecord(destPort: 8080), NetFlowRecord(inIf: 5), NetFlowRecord(inIf: 13) };
            // A v5 header counting six records, with the records appended one after another.
            var datagram = new Datagram().U16(5, records.Length).U32(1000, 0, 0, 42).U8(0, 0).U16(0);
            foreach (var record in records) datagram.Add(record);
            byte[] bytes = datagram.Bytes.ToArray();
            // A whole minute, so the second call one minute later falls into the next interval.
            var minute = new DateTime(2026, 1, 1, 10, 0, 0);
            var fragment = new ArrayFragment<byte>(bytes, 0, bytes.Length, 0);

            // Three of the six records pass: the two plain ones and the one whose interface 13
            // maps to 3. The first interval stays in memory and nothing is flushed yet.
            Assert.Equal(3, processor.Process(new NetFlowPacket(fragment, bytes.Length, Exporter, minute)));
            Assert.Empty(flushed);
            Assert.Equal(new[] { 4, 1 }, new[] { lookups.Monitored, lookups.Unmonitored });
            // A packet in the next minute makes the processor hand the first interval to the flush
            // callback.
            Assert.Equal(3, processor.Process(new NetFlowPacket(fragment, bytes.Length, Exporter, minute.AddMinutes(1))));
            CachedDetailsData first = flushed.Single();
            Assert.Equal(Interval.FromDateTime(minute), first.Interval);
            // There is a single row key because the three kept flows share every key field and
            // were merged.
            NetFlowDetailRow row = first.DetailsData.Keys.Single();
            // Input interface 3 resolves to id 30. Output interface 4 gets -1 from Lookups, yet
            // the row holds 0.
            Assert.Equal(30, row.InterfaceIDRx);
            Assert.Equal(0, row.InterfaceIDTx);
            // TryFindType turned ToS 16 into type id 2.
            Assert.Equal(2, row.ToS);
            // Three merged flows of 7 packets each give 3 × 7 = 21.
            Assert.Equal(21, row.TotalPackets);
            Assert.Equal(CommonPacketHelper.IPAddressLongToInt(10000000001), row.SourceIPSort);

            // what the bulk copy reads
            using (var reader = new EnumerableDataReader<NetFlowDetailRow>(NetFlowDetailRowPropertyAccessor.Default, first.DetailsData.Keys))
            {
                // Column 6 is InterfaceIDRx, and column 10 holds the byte total as a float: 3 ×
                // 1500 = 4500. A second Read returns false because there is only one row.
                Assert.True(reader.Read());
                Assert.Equal("InterfaceIDRx", reader.GetName(6));
                Assert.Equal(30, reader.GetValue(6));
                Assert.Equal(4500f, reader.GetValue(10));
                Assert.False(reader.Read());
            }
            // the store meets the missing server, logs it and releases the interval
            new CachedDetailsDataWriter(new NetFlowDetailDAL()).Store(first);
            // After the failed store the first interval is released, leaving the following minute
            // as node 7's oldest live interval.
            Assert.Equal(Interval.FromDateTime(minute.AddMinutes(1)), CachedDetailsData.GetOldestLiveInterval(7));
        }

        /// <summary>The exporters' nodes (the program finds them in Nodes): none until one is set.</summary>
        private sealed class Exporters : IPacketProcessorFactory
        {
            /// <summary>
            /// Null until the test sets it, meaning no node matches the exporter.
            /// </summary>
            public NetFlowPacketProcessor Processor;
            public NetFlowPacketProcessor CreatePacketProcessor(IPAddress nodeIPAddress) { return Processor; }
        }

        [Fact]
        public void CachesAreRefreshedOnScheduleAndAnUnknownExporterIsLookedUpAgainAfterItsExpiry()
        {
            var lookups = new Lookups();
            // Registers the cache tasks by name with the shared Scheduler, and the loop then runs
            // each once instead of waiting for its schedule.
            ReceiverApp.ScheduleRefreshes(lookups, lookups, lookups, lookups);
            foreach (string task in new[] { "RefreshMonitoredProtocols", "RefreshMonitoredPortsProtocols", "RefreshTypesOfService", "CleanupInterfaceIDExpired" })
                Scheduler.Instance[task].Run();
            // Three refresh tasks each call Refresh on the same Lookups object.
            Assert.Equal(3, lookups.Refreshed);
            // Cleanup passes 15 minutes for managed interface ids and 5 for unmanaged ones.
            Assert.Equal(new[] { TimeSpan.FromMinutes(15), TimeSpan.FromMinutes(5) }, lookups.Expiries);

            var exporters = new Exporters();
            // An unknown exporter is remembered for 300 ms before the factory is asked again.
            var workflow = new NetFlowPacketWorkflowManager(null, exporters, new ReceiverApp(), null, TimeSpan.FromMilliseconds(300));
            Assert.Null(workflow.FindProcessor(Exporter));
            exporters.Processor = new NetFlowPacketProcessor(7, "127.0.0.1", lookups, lookups, lookups, lookups, new ReceiverApp(), null, null, lookups, lookups);
            // Still null: the miss from the first lookup is cached, so the newly set processor is
            // not seen yet.
            Assert.Null(workflow.FindProcessor(Exporter));
            // 400 ms passes the 300 ms expiry, so the next lookup asks the factory again.
            Thread.Sleep(400);
            Assert.Same(exporters.Processor, workflow.FindProcessor(Exporter));
        }

        /// <summary>The test host has no entry assembly to find the file beside, so the DAL reads the shipped file here.</summary>
        private sealed class ShippedSchemas : ITemplateSchemaDAL
        {
            public IEnumerable<IFlowTemplateSchema> GetTemplateSchemas()
            {
                // GetTemplatesFromFile is non-public, so it is found and invoked through
                // reflection with an explicit path.
                var read = typeof(TemplateSchemaDAL).GetMethod("GetTemplatesFromFile", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                // CodeBase is a file URI, and LocalPath turns it into a path whose directory holds
                // the test assembly and the schema file beside it.
                string file = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(new Uri(typeof(Part015Tests).Assembly.CodeBase).LocalPath), "NetflowTemplateSchemas.xml");
                return (IEnumerable<IFlowTemplateSchema>)read.Invoke(new TemplateSchemaDAL(), new object[] { file });
            }
        }

        [Fact]
        public void TemplateSchemasAnswerFromTheShippedFile()
        {
            // Gives the shared manager its schema source before any lookup.
            TemplateSchemaManager.InitializeInstance(new ShippedSchemas());
            byte[] bytes = V9Template().Bytes.ToArray();
            // Parses the template flowset starting at offset 0 of the fragment; it holds exactly
            // one template.
            V9Template template = ValteMex.Orion.NetFlow.V9Template.ParseTemplateFlowSet(new ArrayFragment<byte>(bytes, 0, bytes.Length, 0), 0).Single();

            IFlowTemplateSchema schema;
            Assert.True(TemplateSchemaManager.Instance.TryGetTemplateSchema(template, out schema));
            // The schema matched for this v9 template also lists version 10.
            Assert.True(schema.SupportVersion(10));
            // Element 8 (source address) is known for version 9 and element 3 (flows) is not;
            // version 5 does not know element 8.
            Assert.True(TemplateSchemaManager.Instance.IsKnownElement(9, 8));
            Assert.False(TemplateSchemaManager.Instance.IsKnownElement(9, 3));
            Assert.False(TemplateSchemaManager.Instance.IsKnownElement(5, 8));
        }

        // the collector's jobs beside the packet path
        private static readonly string SchedulerAddress = "net.tcp://localhost:" + FreePort() + "/jobscheduler";

        /// <summary>
        /// Binds a listener to port 0, reads the port the system assigned and releases it again.
        /// The scheduler address therefore names a port with no listener, and the WCF configuration
        /// test relies on that.
        /// </summary>
        private static int FreePort()
        {
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Every licence property is settable, so a test can build exactly the state a rule checks.
        /// </summary>
        private sealed class Licence : ILicensing
        {
            public bool HasValidLicense { get; set; }
            public bool Expired { get; set; }
            public bool IsEvaluationOrTempKey { get; set; }
            public int TimeRemaining { get; set; }
            public int LicenseLimit { get; set; }
            public InstallTypes InstallType { get; set; }
            public DateTime Expiration { get; set; }
        }

        private sealed class Engine : IEngineHelper
        {
            /// <summary>
            /// Always reports the main engine, id 1, at loopback; GetEngineIp ignores its argument.
            /// </summary>
            public bool IsThisMainEngine { get { return true; } }
            public string PrimaryEngineIP { get { return "127.0.0.1"; } }
            public int CurrentEngineID { get { return 1; } }
            public string GetEngineIp(int engineId) { return "127.0.0.1"; }
        }

        private sealed class Nodes : INpmNodeProvider
        {
            public Node GetNode(int npmNodeId)
            {
                // Every node is an SNMP v2 node on loopback served by engine 1, so its legacy
                // engine name comes out as ENGINE1.
                var node = new Node { Id = npmNodeId, IpAddress = "127.0.0.1", EngineID = 1, ObjectSubType = "SNMP", SNMPVersion = SNMPVersion.SNMP2 };
                node.ReadOnlyCredentials.CommunityString = "public";
                return node;
            }

            public string GetLegacyEngineName(int engineId) { return "ENGINE" + engineId; }
        }

        private sealed class CbqosStore : ICbqosDAL
        {
            public readonly List<CbqosResult> Collected = new List<CbqosResult>();
            /// <summary>
            /// Poll jobs keyed by job guid; StorePollJob overwrites any entry with the same guid.
            /// </summary>
            public readonly Dictionary<Guid, ValteMex.Orion.NetFlow.DAL.CBQoSDAL.PollerJob> Jobs = new Dictionary<Guid, ValteMex.Orion.NetFlow.DAL.CBQoSDAL.PollerJob>();
            public void CollectData(CbqosResult[] data) { Collected.AddRange(data); }
            public void StorePollJob(int nodeId, int engineId, Guid pollJobGuid) { Jobs[pollJobGuid] = new ValteMex.Orion.NetFlow.DAL.CBQoSDAL.PollerJob(nodeId, engineId, pollJobGuid); }
            public void RemovePollJob(int nodeId, int engineId) { }
            /// <summary>
            /// Returns a copy, so callers do not change the stored jobs.
            /// </summary>
            public Dictionary<Guid, ValteMex.Orion.NetFlow.DAL.CBQoSDAL.PollerJob> GetAllPollJobs() { return new Dictionary<Guid, ValteMex.Orion.NetFlow.DAL.CBQoSDAL.PollerJob>(Jobs); }
        }

        private sealed class MonitoredNodes : IMonitoredNodeCache
        {
            /// <summary>
            /// Node 7 is the only CBQoS node and the only one with an engine id, which is 1.
            /// </summary>
            public IEnumerable<int> GetAllCbqosMonitoredNodeIds() { return new[] { 7 }; }
            public bool TryGetNodeEngineID(int nodeId, out int engineId) { engineId = 1; return nodeId == 7; }
        }

        private sealed class MappingStore : INetFlowIfIndexMappingDAL
        {
            /// <summary>
            /// Set when the mapper writes, which happens on a pool thread.
            /// </summary>
            public readonly ManualResetEvent Flushed = new ManualResetEvent(false);
            public Dictionary<int, int> Stored;
            public Dictionary<int, Dictionary<int, int>> GetAllIfIndexMappings() { return new Dictionary<int, Dictionary<int, int>>(); }
            /// <summary>
            /// Keeps the very dictionary passed in, and the test checks that it is the same
            /// instance.
            /// </summary>
            public void InsertOrUpdateIndexMappingForNode(int nodeId, Dictionary<int, int> indexMapping) { Stored = indexMapping; Flushed.Set(); }
            public void RemoveIndexMappingForNode(int nodeId) { }
        }

        private sealed class CollectorServices : ICollectorServicesDAL
        {
            public string Updated;
            public void UpdatedCollectorService(string serverName, string port) { Updated = serverName + ":" + port; }
            public void DeleteCollectorService(string serverName) { }
        }

        private static SnmpResult Walk(SnmpRequest request, params string[] suffixesAndValues)
        {
            // Reports success with the request's id and turns each suffix/value pair into one OID
            // under the request's OID. Arguments must come in pairs, because an odd count makes
            // the last suffix index past the end of the array.
            var result = new SnmpResult { RequestID = request.RequestID, ResultType = SnmpResultType.Success };
            for (int i = 0; i < suffixesAndValues.Length; i += 2)
                result.OIDs.Add(new SnmpOID(request.OID + "." + suffixesAndValues[i], suffixesAndValues[i + 1], null));
            return result;
        }

        /// <summary>What a CBQoS router answers to every request of the poll job: one policy on one interface, one class map.</summary>
        private static SnmpJobResults RouterAnswer(SnmpCbqosRequests requests)
        {
            // Maps column OIDs to suffix/value pairs. Suffix 1044.1061 yields PolicyIndex 1044 and
            // ObjectsIndex 1061 in the processed statistics, and config index 1029 carries the
            // class map name VOICE.
            var answers = new Dictionary<string, string[]>
            {
                { "1.3.6.1.4.1.9.9.166.1.1.1.1.2", new[] { "1044", "3" } },
                { "1.3.6.1.4.1.9.9.166.1.1.1.1.3", new[] { "1044", "2" } },
                { "1.3.6.1.4.1.9.9.166.1.1.1.1.4", new[] { "1044", "1" } },
                { "1.3.6.1.4.1.9.9.166.1.5.1.1.2", new[] { "1044.1044", "1025", "1044.1061", "1029" } },
                { "1.3.6.1.4.1.9.9.166.1.5.1.1.3", new[] { "1044.1044", "1", "1044.1061", "2" } },
                { "1.3.6.1.4.1.9.9.166.1.5.1.1.4", new[] { "1044.1044", "0", "1044.1061", "1044" } },
                { "1.3.6.1.4.1.9.9.166.1.6.1.1.1", new[] { "1025", "WAN-OUT" } },
                { "1.3.6.1.4.1.9.9.166.1.6.1.1.2", new[] { "1025", "" } },
                { "1.3.6.1.4.1.9.9.166.1.7.1.1.1", new[] { "1029", "VOICE" } },
                { "1.3.6.1.4.1.9.9.166.1.7.1.1.2", new[] { "1029", "" } },
                { "1.3.6.1.4.1.9.9.166.1.7.1.1.3", new[] { "1029", "2" } },
                { "1.3.6.1.4.1.9.9.166.1.15.1.1.6", new[] { "1044.1061", "123456" } },
                { "1.3.6.1.4.1.9.9.166.1.15.1.1.10", new[] { "1044.1061", "120000" } },
                { "1.3.6.1.4.1.9.9.166.1.15.1.1.17", new[] { "1044.1061", "3456" } },
            };
            var results = new SnmpJobResults { RetrieveTime = new DateTime(2026, 12, 14, 7, 0, 0) };
            // Each request of the job gets its canned walk; a request whose OID is not in the
            // table throws KeyNotFoundException.
            foreach (SnmpRequest request in requests.AllRequests)
                results.Results.Add(Walk(request, answers[request.OID]));
            return results;
        }

        /// <summary>The job engine's scheduler at the test's address (the program names its endpoint in its configuration).</summary>
        private sealed class SchedulerProxy : JobSchedulerProxyBase
        {
            /// <summary>
            /// One channel factory shared by every proxy, with no transport security, aimed at the
            /// free port chosen above.
            /// </summary>
            private static readonly ChannelFactory<IJobScheduler> factory = new ChannelFactory<IJobScheduler>(new NetTcpBinding(SecurityMode.None), SchedulerAddress);
            protected override ChannelFactory<IJobScheduler> JobFactory { get { return factory; } }
        }

        private sealed class SchedulerFactory : JobSchedulerFactoryBase
        {
            public override IJobSchedulerProxy CreateProxy() { return new SchedulerProxy(); }
        }

        private static ServiceContainer SchedulerServices()
        {
            var services = new ServiceContainer();
            // Registers only the scheduler factory, and the job engine test initializes
            // ServiceLocator with this container.
            services.AddService<IJobSchedulerFactory>(new SchedulerFactory());
            return services;
        }

        [Fact]
        public void LicenceManagerRefusesWithTheStandInAndKeepsItsRules()
        {
            // The application context's licence manager has no valid licence, so the check throws
            // and the business layer reports the product as unlicensed.
            var refused = Assert.Throws<NetFlowLicenseException>(() => AppContext.LicenseManagerInstance.CheckLicenseStatus());
            Assert.Contains("no valid licence", refused.Message);
            Assert.False(new NTABusinessLayerService(new DALProvider()).GetLicenseInfo().IsLicensed);

            var expired = new LicenseManager(new Licence { HasValidLicense = true, Expired = true });
            Assert.Contains("expired", Assert.Throws<NetFlowLicenseException>(() => expired.CheckLicenseStatus()).Message);

            // A valid licence is still refused for the INTEGRATED install type, and for UNDEFINED
            // below.
            var wrongInstall = new LicenseManager(new Licence { HasValidLicense = true, InstallType = InstallTypes.INTEGRATED });
            Assert.Contains("installation type", Assert.Throws<NetFlowLicenseException>(() => wrongInstall.CheckLicenseStatus()).Message);

            var undefined = new LicenseManager(new Licence { HasValidLicense = true, InstallType = InstallTypes.UNDEFINED });
            Assert.Throws<NetFlowLicenseException>(() => undefined.CheckLicenseStatus());

            int daysLeft = -1;
            // An evaluation licence passes the check but raises TrialLicenseReminder with the
            // remaining days.
            var evaluation = new LicenseManager(new Licence { HasValidLicense = true, IsEvaluationOrTempKey = true, TimeRemaining = 12 });
            evaluation.TrialLicenseReminder += (sender, e) => daysLeft = e.DaysLeft;
            evaluation.CheckLicenseStatus();
            Assert.Equal(12, daysLeft);

            // Package ids map to element limits, and an unknown id gives 0.
            Assert.Equal(500, LicenseEnforcement.GetElementsSupportedForNTAPackageID("OR:5612"));
            Assert.Equal(1000000, LicenseEnforcement.GetElementsSupportedForNTAPackageID("OR:5615"));
            Assert.Equal(0, LicenseEnforcement.GetElementsSupportedForNTAPackageID("OR:9999"));
        }

        [Fact]
        public void CbqosPollJobAsksTheClassMapTablesAndResultsBecomeClassMapStatistics()
        {
            var requests = new SnmpCbqosRequests();
            var listener = new PollingJobsEventsCbqosV2(new SnmpJobResultsFileSerializer(Path.GetTempPath()), new Engine());
            var factory = new CbqosPollJobFactory(listener, requests, new Nodes());
            Node node;
            ScheduledJob job = factory.CreatePollJob(7, new RSACryptoServiceProvider(1024), TimeSpan.FromMinutes(5), out node);
            // The job's detail configuration is the XML form of SnmpJobConfiguration.
            var configuration = (SnmpJobConfiguration)SerializationHelper<SnmpJobConfiguration>.FromXml(job.Job.JobDetailConfiguration);
            Assert.Equal("net.pipe://localhost/orion/nta/pollingjobseventscbqosv2", job.NotificationAddress);
            Assert.Equal("ENGINE1", job.Job.LegacyEngine);
            Assert.Equal("127.0.0.1", configuration.IpAddress);
            Assert.Contains(configuration.Requests, r => r.OID == "1.3.6.1.4.1.9.9.166.1.15.1.1.10");
            // Splitting on the shared OID prefix gives one piece more than the number of times the
            // prefix occurs. Skip(1) and Single therefore require the availability job to ask for
            // exactly one OID under it.
            Assert.Single(factory.CreateAvailablityPollJob(7, new RSACryptoServiceProvider(1024), out node).Job.JobDetailConfiguration
                .Split(new[] { "1.3.6.1.4.1.9.9.166." }, StringSplitOptions.None).Skip(1));

            // the chain the controller builds: poll job on the job engine, results at the events service, processing
            var store = new CbqosStore();
            // The scheduler host runs in this process, and InProcessFactory hands it to the poll
            // job manager without WCF.
            var engine = new JobSchedulerHost();
            var pollJobs = new PollJobManager(new InProcessFactory(engine), factory, store, new Engine());
            // Connects the events listener to the poll job manager before any results arrive.
            listener.SetJobSchedulerHostProvider(pollJobs);
            var processor = new CbqosResultProcessor(requests, store);
            var pool = new NetFlowThreadPool();
            // Result processing runs on the thread pool, which the test shuts down at the end.
            var manager = new CbqosResultManager(pool, processor, new CbqosFlushingStrategy(10));
            var poller = new CbqosPoller(listener, pollJobs, manager, new MonitoredNodes());
            var processed = new ManualResetEvent(false);
            bool any = false;
            // The handler runs on a pool thread: the event lets the test wait, and any records
            // whether results were found.
            manager.ResultProcessed += (nodeId, anyResults) => { any = anyResults; processed.Set(); };
            // Adding the node schedules one poll job on the engine and stores its guid.
            poller.AddNode(7);
            Assert.Equal(1, engine.JobCount);
            Assert.True(poller.IsNodeMonitored(7));
            Guid jobId = store.Jobs.Keys.Single();
            IJobEventsNotification events = listener;
            // Results for a job guid the poller never created are dropped, so nothing is processed
            // within 200 ms.
            events.JobResults(Guid.NewGuid(), DateTime.Now, "Results", SerializationHelper<SnmpJobResults>.ToXmlString(RouterAnswer(requests)));
            Assert.False(processed.WaitOne(200));
            // Results carrying the stored job's guid reach the processor.
            events.JobResults(jobId, DateTime.Now, "Results", SerializationHelper<SnmpJobResults>.ToXmlString(RouterAnswer(requests)));
            Assert.True(processed.WaitOne(5000));
            Assert.True(any);
            poller.RemoveNode(7);
            Assert.Equal(0, engine.JobCount);

            // The same answer is now processed directly, without the engine.
            CbqosResult result = processor.ProcessResults(7, RouterAnswer(requests));
            Assert.True(result.IsValid);
            Assert.Equal("VOICE", result.ClassMapConfigTable.Single().ClassMapName);
            CbqosClassMapStat post = result.ClassMapStatsTable.Single(s => s.StatDescr == "cbQosCMPostPolicyByte64");
            // The post-policy counter keeps the two parts of its suffix as policy and object
            // indexes, along with its value.
            Assert.Equal(new[] { "1044", "1061", "120000" }, new[] { post.PolicyIndex, post.ObjectsIndex, post.StatValue });
            // Three statistics, one for each counter column the answer fills.
            Assert.Equal(3, result.ClassMapStatsTable.Count);

            // Only the config index column has answered, so there is no statistics table.
            var availability = new SnmpJobResults { Results = { Walk(requests.ConfigIndexRequest, "1044.1044", "1025") } };
            Assert.Null(processor.ProcessResults(7, availability).ClassMapStatsTable);
            // An error on the config index request gives a null result.
            var noCbqos = new SnmpJobResults { Results = { new SnmpResult { RequestID = requests.ConfigIndexRequest.RequestID, ResultType = SnmpResultType.Error } } };
            Assert.Null(processor.ProcessResults(7, noCbqos));
            // Stops the pool's threads so they do not outlive the test.
            pool.Shutdown();
        }

        /// <summary>
        /// The stand-in job engine is called in this process (a WCF host here would leave Mono's
        /// service model in a state that crashes later tests); its notifications are played to the
        /// events service as the engine sends them.
        /// </summary>
        private sealed class InProcessProxy : IJobSchedulerProxy
        {
            private readonly IJobScheduler engine;
            public InProcessProxy(IJobScheduler engine) { this.engine = engine; }
            public Guid AddJob(ScheduledJob job) { return engine.AddJob(job); }
            public void UpdateJob(Guid jobId, ScheduledJob job, bool executeImmediately) { engine.UpdateJob(jobId, job, executeImmediately); }
            public void RemoveJob(Guid jobId) { engine.RemoveJob(jobId); }
            public void RemoveJobs(Guid[] jobIds) { engine.RemoveJobs(jobIds); }
            public string GetPublicKey() { return engine.GetPublicKey(); }
            public bool PolicyExists(string policyId) { return engine.PolicyExists(policyId); }
            public void AddPolicy(System.Xml.XmlElement policy) { engine.AddPolicy(policy); }
            public void UpdatePolicy(System.Xml.XmlElement policy) { engine.UpdatePolicy(policy); }
            /// <summary>
            /// The engine belongs to the test, so disposing a proxy leaves it running.
            /// </summary>
            public void Dispose() { }
        }

        private sealed class InProcessFactory : JobSchedulerFactoryBase
        {
            private readonly IJobScheduler engine;
            public InProcessFactory(IJobScheduler engine) { this.engine = engine; }
            /// <summary>
            /// Each proxy forwards to the same engine instance.
            /// </summary>
            public override IJobSchedulerProxy CreateProxy() { return new InProcessProxy(engine); }
        }

        [Fact]
        public void JobEngineTakesThePolicyAndRunsOneOffJobsForTheInvoker()
        {
            // With the WCF factory aimed at the unused port, configuring fails with
            // JobSchedulerProxyException.
            ServiceLocator.Initialize(SchedulerServices());
            Assert.Throws<JobSchedulerProxyException>(() => JobEngineConfiguration.ConfigureJobEngine());

            var engine = new JobSchedulerHost();
            var services = new ServiceContainer();
            var factory = new InProcessFactory(engine);
            services.AddService<IJobSchedulerFactory>(factory);
            ServiceLocator.Initialize(services);
            JobEngineConfiguration.ConfigureJobEngine();
            // Called twice: the second call must succeed even though the policy already exists.
            JobEngineConfiguration.ConfigureJobEngine();
            Assert.True(engine.PolicyExists("OrionNtaPolicy"));
            // Configuring stored the engine's public key on the factory.
            Assert.NotNull(factory.PublicKey);

            // Job results are delivered by calling the events service directly, as the engine's
            // notification would.
            IJobEventsNotification events = new JobInvokerEventsService<SnmpJobResults>();
            string results = SerializationHelper<SnmpJobResults>.ToXmlString(new SnmpJobResults { Results = { new SnmpResult { ResultType = SnmpResultType.Success } } });
            using (var invoker = new JobInvoker())
            {
                int received = 0;
                // The key 5 travels with the job to the result callback, which computes 5 × 10 + 1
                // result = 51.
                Guid jobId = invoker.InvokeJob<int, SnmpJobResults>(5, new JobDescription { TypeName = "test.job" }, "Results",
                    (key, r) => { received = key * 10 + r.Results.Count; return null; }, null, null);
                Assert.Equal(1, engine.JobCount);
                // A result for an unknown job guid leaves the job pending.
                events.JobResults(Guid.NewGuid(), DateTime.Now, "Results", results);
                Assert.Equal(1, invoker.PendingJobCount);
                events.JobResults(jobId, DateTime.Now, "Results", results);
                // After the result for jobId has been handled, waiting returns 0 well within the
                // five-second limit.
                Assert.Equal(0, invoker.WaitForResults(TimeSpan.FromSeconds(5)));
                Assert.Equal(51, received);
                // A completed job is no longer known to the invoker, so RemoveJob returns false.
                Assert.False(invoker.RemoveJob(jobId));

                // The failure callback turns the engine's error text into an exception, and
                // WaitForResults throws it.
                Guid failing = invoker.InvokeJob<int, SnmpJobResults>(6, new JobDescription { TypeName = "test.job" }, "Results", (k, r) => null,
                    (k, error) => new InvalidOperationException(error), null);
                events.JobFailed(failing, DateTime.Now, "agent timed out");
                Assert.Equal("agent timed out", Assert.Throws<InvalidOperationException>(() => invoker.WaitForResults(TimeSpan.FromSeconds(5))).Message);
            }
            // A pending job that is removed leaves the invoker and the engine, so a second removal
            // on the engine faults with JobNotFoundFault.
            var pending = new JobInvoker();
            Guid removed = pending.InvokeJob<int, SnmpJobResults>(7, new JobDescription { TypeName = "test.job" }, "Results", (k, r) => null, null, null);
            Assert.True(pending.RemoveJob(removed));
            Assert.Equal(0, pending.PendingJobCount);
            Assert.Throws<FaultException<JobNotFoundFault>>(() => engine.RemoveJob(removed));
        }

        [Fact]
        public void InterfaceIndexesOfFlowsMapToTheSnmpIndexesTheDeviceReports()
        {
            var netStream = new InterfaceMappingNetStream();
            // Request ids are fixed per mapping type: equal for two NetStream instances and
            // different from Alcatel's.
            Assert.Equal(netStream.RequestId, new InterfaceMappingNetStream().RequestId);
            Assert.NotEqual(netStream.RequestId, new InterfaceMappingAlcatel().RequestId);
            // Two mapping types are registered.
            Assert.Equal(2, InterfaceMappingsSnmpProcessor.InterfaceMappingTypes.Count);

            // Suffix x is not a number and is left out of the mapping, while 17 and 18 map to 3
            // and 4.
            SnmpResult answer = Walk(netStream.GetSnmpRequest(), "17", "3", "18", "4", "x", "9");
            Dictionary<int, int> mapping = netStream.BuildInterfaceMappingFromSnmpResult(answer);
            Assert.Equal(new Dictionary<int, int> { { 17, 3 }, { 18, 4 } }, mapping);

            var store = new MappingStore();
            var pool = new NetFlowThreadPool();
            // An enabled mapper that writes through the store on the pool, with an empty node
            // state dictionary.
            var mapper = new InterfaceIndexMapper(true, store, pool, new Dictionary<int, AutoAddNetflowSourceMappingState>(), null);
            mapper.AddOrUpdateInterfaceMappingForNode(7, mapping);
            // The write is asynchronous, so the test waits for the store's event.
            Assert.True(store.Flushed.WaitOne(5000));
            Assert.Same(mapping, store.Stored);
            Assert.Equal(4, mapper.GetSnmpInterfaceIndex(7, 18));
            // An index with no mapping comes back unchanged.
            Assert.Equal(99, mapper.GetSnmpInterfaceIndex(7, 99));
            // A disabled mapper returns the flow index as is and needs no store or pool.
            Assert.Equal(18, new InterfaceIndexMapper(false, null, null, null, null).GetSnmpInterfaceIndex(7, 18));
            pool.Shutdown();
        }

        /// <summary>The nodes query's answers, one table per poll.</summary>
        private sealed class NodeRows : IQueryChangeDataProvider
        {
            /// <summary>
            /// One table per poll, oldest first.
            /// </summary>
            public readonly Queue<object[][]> Polls = new Queue<object[][]>();
            public System.Data.IDataReader GetDataReader(string sqlQuery)
            {
                var table = new System.Data.DataTable();
                table.Columns.Add("NodeID", typeof(int));
                table.Columns.Add("IP_Address", typeof(string));
                // While more than one table is queued, each poll takes the next one; after that,
                // the last table is answered on every later poll. The lock covers the poller's
                // thread reading while the test enqueues.
                lock (Polls)
                    foreach (object[] row in Polls.Count > 1 ? Polls.Dequeue() : Polls.Peek())
                        table.Rows.Add(row);
                return table.CreateDataReader();
            }
        }

        [Fact]
        public void SnmpPollerHearsOfAddedChangedAndRemovedNodes()
        {
            var rows = new NodeRows();
            // First poll: nodes 1 and 2. Second poll: node 2 with a new address, node 3 added and
            // node 1 gone.
            rows.Polls.Enqueue(new[] { new object[] { 1, "10.0.0.1" }, new object[] { 2, "10.0.0.2" } });
            rows.Polls.Enqueue(new[] { new object[] { 2, "10.0.0.20" }, new object[] { 3, "10.0.0.3" } });
            var changed = new List<int>();
            var removed = new List<int>();
            var secondPoll = new ManualResetEvent(false);
            var notifier = new NodeInterfaceChangeNotifier(1, rows);
            notifier.NodeChangedOrAdded += (sender, e) => { lock (changed) changed.Add(e.NodeId); };
            // The lock on changed guards both lists, and the removal of node 1 marks the end of
            // the second poll.
            notifier.NodeRemoved += (sender, e) => { lock (changed) removed.Add(e.NodeId); secondPoll.Set(); };
            notifier.Start();
            try
            {
                Assert.True(secondPoll.WaitOne(5000));
            }
            finally
            {
                notifier.Stop();
            }
            // Nodes 1 and 2 from the first poll, then 2 for its changed address and 3 as new.
            Assert.Equal(new[] { 1, 2, 2, 3 }, changed);
            Assert.Equal(new[] { 1 }, removed);
        }

        /// <summary>The nodes query: the database is unreachable at the first poll, then answers.</summary>
        private sealed class UnreachableOnce : IQueryChangeDataProvider
        {
            private int polls;
            public System.Data.IDataReader GetDataReader(string sqlQuery)
            {
                // Only the first poll fails, since polls counts every call.
                if (polls++ == 0)
                    throw new InvalidOperationException("no database");
                var table = new System.Data.DataTable();
                table.Columns.Add("NodeID", typeof(int));
                table.Columns.Add("IP_Address", typeof(string));
                table.Rows.Add(1, "10.0.0.1");
                return table.CreateDataReader();
            }
        }

        [Fact]
        public void SnmpPollerWatchOutlivesAFailedPoll()
        {
            var added = new ManualResetEvent(false);
            var notifier = new NodeInterfaceChangeNotifier(1, new UnreachableOnce());
            notifier.NodeChangedOrAdded += (sender, e) => added.Set();
            notifier.Start();
            try
            {
                // The notifier must keep polling after the exception and report node 1 on a later
                // poll.
                Assert.True(added.WaitOne(5000));
            }
            finally
            {
                notifier.Stop();
            }
        }

        [Fact]
        public void CustomPollerDiscoveryAsksTheDeviceWhetherItHasTheTable()
        {
            // The device answers the system name scalar and one row under the table column, at
            // index 1044.
            var values = new Dictionary<string, string> { { "1.3.6.1.2.1.1.5.0", "router" }, { "1.3.6.1.4.1.9.9.166.1.1.1.1.2.1044", "3" } };
            // SnmpDevice answers on its own port and is disposed at the end of the block.
            using (var device = new SnmpDevice("public", values))
            {
                var node = new ValteMex.NPM.Common.Models.Node { IpAddress = "127.0.0.1", SNMPPort = (uint)device.Port, SNMPVersion = ValteMex.NPM.Common.Models.SNMPVersion.SNMP2c };
                node.ReadOnlyCredentials.CommunityString = "public";
                var discovery = new SNMPDiscovery();
                // A table counts as supported when a row exists under it.
                Assert.True(discovery.SupportsOID(node, "1.3.6.1.4.1.9.9.166.1.1.1.1.2", SNMPQueryType.TableMIB));
                Assert.True(discovery.SupportsOID(node, "1.3.6.1.2.1.1.5.0", SNMPQueryType.Get));
                Assert.False(discovery.SupportsOID(node, "1.3.6.1.4.1.9.9.109", SNMPQueryType.TableMIB));
                node.SNMPVersion = ValteMex.NPM.Common.Models.SNMPVersion.SNMP1;
                // SNMP v1 does not find the missing subtree either.
                Assert.False(discovery.SupportsOID(node, "1.3.6.1.4.1.9.9.109", SNMPQueryType.Get));
                node.SNMPVersion = ValteMex.NPM.Common.Models.SNMPVersion.None;
                // A node with no SNMP version is refused with ArgumentException.
                Assert.Throws<ArgumentException>(() => discovery.SupportsOID(node, "1.3.6.1.2.1.1.5.0", SNMPQueryType.Get));
            }
        }

        /// <summary>The queue of addresses to resolve and the stored names (SQL Server in the program).</summary>
        private sealed class Names : INetFlowAddressToResolveDAL, IFlowCorrelationDAL
        {
            public readonly List<DNSObject> Stored = new List<DNSObject>();
            public void AddAddresses(IList<IPAddressToResolve> ipAddresses) { }
            public void AddUpdateAddresses(IList<IPAddressToResolve> ipAddresses) { }
            /// <summary>
            /// Throws, so the test fails if the single-address path is used.
            /// </summary>
            public bool TryGetNextAddressToResolve(out double ipAddress, out DNSFunction function) { throw new NotSupportedException(); }
            public bool TryGetNextXAddressesToResolve(Dictionary<double, DNSFunction> addresses, int count) { addresses[127000000001] = DNSFunction.Scan; return Stored.Count == 0; }
            public void InsertActiveEndpoints(System.Data.IDataReader reader, bool fireTrigger) { }
            public void UpdateActiveEndpoints(System.Data.IDataReader reader) { }
            public void UpdateHost(DNSObject dnsObject) { }
            public void InsertHost(DNSObject dnsObject) { }
            public void UpdateHosts(IList<DNSObject> dnsObjects) { Stored.AddRange(dnsObjects); }
            public void InsertHosts(IList<DNSObject> dnsObjects) { }
            public void CheckExpired(TimeSpan checkTreshold) { }
        }

        [Fact]
        public void EndpointNamesResolveThroughTheSystemResolverAndAreStored()
        {
            var names = new Names();
            // One address is resolved through the system resolver and stored.
            Assert.Equal(1, CollectorJobs.ResolveNames(names, new DNSNameResolutionService(), names, TimeSpan.FromDays(7), TimeSpan.FromDays(2)));
            DNSObject host = names.Stored.Single();
            Assert.Equal("127.0.0.1", host.IPAddress);
            Assert.False(string.IsNullOrEmpty(host.Hostname));
            Assert.NotEqual("127.0.0.1", host.Hostname);
            // The seven-day span sets the cache lifetime, so the expiration lands more than six
            // days ahead.
            Assert.True(host.CacheExpiration > DateTime.Now.AddDays(6));
            // Once a host is stored, Names reports no more work and the run returns 0.
            Assert.Equal(0, CollectorJobs.ResolveNames(names, new DNSNameResolutionService(), names, TimeSpan.FromDays(7), TimeSpan.FromDays(2)));
        }

        /// <summary>
        /// The start hosts the service over WCF (CollectorJobs.HostBusinessLayer); its operations are
        /// called on the service: on Mono a call dispatched to it leaves a completed transaction scope
        /// on a pool thread, which later database calls of other tests would meet.
        /// </summary>
        [Fact]
        public void BusinessLayerServiceHandsCollectorChangesToItsDal()
        {
            var services = new CollectorServices();
            // Registers the collector services DAL on the provider, and the service forwards the
            // update to it.
            var service = new NTABusinessLayerService(new DALProvider().Add<ICollectorServicesDAL>(services));
            service.UpdatedCollectorService("COLLECTOR1", "2055");
            Assert.Equal("COLLECTOR1:2055", services.Updated);
            // Without that DAL registered, the call fails with InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => new NTABusinessLayerService(new DALProvider()).DeleteCollectorService("COLLECTOR1"));
            // Must complete without throwing.
            service.ResetUnknownTrafficNotifications("admin");
        }

        private sealed class CountryReader : IIP2CountryReader
        {
            /// <summary>
            /// Two ranges with a gap between them: 10 to 19 and 30 to 39.
            /// </summary>
            private readonly Queue<IP2Country> rows = new Queue<IP2Country>(new[] { new IP2Country(10, 19, "US", "United States"), new IP2Country(30, 39, "CZ", "Czechia") });
            /// <summary>
            /// Returns null once the rows run out.
            /// </summary>
            public IP2Country ReadCountry() { return rows.Count > 0 ? rows.Dequeue() : null; }
            public void Dispose() { }
        }

        [Fact]
        public void CountriesAndRepeatedWarningsFollowTheirRules()
        {
            var countries = new IP2CountryCollection(new CountryReader());
            // The lower bound 10 is inclusive and 35 falls in the second range, while 25 in the
            // gap and 5 below the first range get the shared Empty instance.
            Assert.Equal("US", countries.GetCountry(10).CountryCode);
            Assert.Equal("CZ", countries.GetCountry(35).CountryCode);
            Assert.Same(IP2Country.Empty, countries.GetCountry(25));
            Assert.Same(IP2Country.Empty, countries.GetCountry(5));

            var events = new EventDuplicationController(TimeSpan.FromHours(1));
            // Within one hour only the first raise is allowed until Reset.
            Assert.True(events.CanRaise());
            Assert.False(events.CanRaise());
            events.Reset();
            Assert.True(events.CanRaise());
            var work = new WorkDuplicationController(TimeSpan.FromHours(1));
            // Work is tracked per key: key 1 is refused the second time, and key 2 is new.
            Assert.True(work.CanWork(1));
            Assert.False(work.CanWork(1));
            Assert.True(work.CanWork(2));
            // With a zero window nothing is held back.
            Assert.True(new WorkDuplicationController(TimeSpan.Zero).CanWork(3));
        }

        [Fact]
        public void CollapseAndMigrationMeetTheMissingDatabaseAsTheCodeDoes()
        {
            var collapse = new CollapseSummaryLevel(2, new ValteMex.Orion.NetFlow.NetFlowSummaryDAL(), new Dictionary<string, object>());
            // Level 2 is accepted and level 1 is out of range.
            Assert.Throws<ArgumentOutOfRangeException>(() => new CollapseSummaryLevel(1, null, null));
            // Without a database, collapsing fails.
            Assert.ThrowsAny<Exception>(() => collapse.CollapseFlows());
            collapse.Enabled = false;
            // Once disabled, it returns 0 without trying the database.
            Assert.Equal(0, collapse.CollapseFlows());

            // the end is raised on failure too: the run's log tells an aborted run from a completed one
            var log = new log4net.Appender.MemoryAppender();
            // The memory appender is attached to the repository of the logging assembly so the
            // migration's log lines are captured.
            var repository = (log4net.Repository.Hierarchy.Hierarchy)log4net.LogManager.GetRepository(typeof(ValteMex.Logging.Log).Assembly);
            log4net.Config.BasicConfigurator.Configure(repository, log);
            var migration = new MigrationDatabaseHelper(5, 1000, 20, 10);
            bool? completed = null;
            // completed is set when the end event fires: true only if no error has been logged by
            // then.
            migration.MigrationCompleted += (sender, e) => completed = !log.GetEvents().Any(l => l.Level >= log4net.Core.Level.Error);
            migration.StartMigration(new ManualResetEvent(false));
            // Detaches the appender so later tests log as before.
            repository.Root.RemoveAppender(log);
            // The event fired although the run aborted, and an error had been logged before it.
            Assert.Equal(false, completed);
            Assert.Contains(log.GetEvents(), l => l.RenderedMessage == "Postponed migration has aborted!");
        }
    }
}
