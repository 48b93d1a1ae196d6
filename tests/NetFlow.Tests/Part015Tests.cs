using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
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
            return factory.TryConstructPacket(new ArrayFragment<byte>(bytes), bytes.Length, Exporter, DateTime.Now, out packet);
        }

        // one 48-byte v1/v5 record: 10.0.0.1:1024 -> 192.168.1.2:80, TCP, ToS 16, if 3 -> 4, 7 packets, 1500 bytes
        private static Datagram NetFlowRecord()
        {
            return new Datagram().U8(10, 0, 0, 1).U8(192, 168, 1, 2).U8(0, 0, 0, 0).U16(3, 4).U32(7, 1500, 100, 200)
                .U16(1024, 80).U8(0, 0x12, 6, 16).U8(0, 0, 0, 0, 0, 0, 0, 0);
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
    }
}
