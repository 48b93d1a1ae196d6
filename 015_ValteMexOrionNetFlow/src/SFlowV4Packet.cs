/*
 * Decodes an sFlow v2 or v4 datagram into its IPv4 flow records as it is built, so a bad packet
 * throws from the constructor. Parse walks the packet with a running offset through the header,
 * each flow sample, its packet data and its extended records, skipping any part it doesn't keep.
 * Kept records are built from views into the same buffer, deduplicated, then served by index or by
 * enumeration.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using ValteMex.Logging;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// sFlow version 2 or 4 (RFC 3176). Records carry no lengths, so each part is decoded to find
    /// the next; a counter sample ends the parse, as its size depends on its counter type.
    /// </summary>
    internal sealed class SFlowV4Packet : IFlowPacket
    {
        private static readonly Log log = new Log();

        private const int PacketHeader = 1, PacketIPv4 = 2, PacketIPv6 = 3;
        private const int ExtendedSwitch = 1, ExtendedRouter = 2, ExtendedGateway = 3, ExtendedUser = 4, ExtendedUrl = 5;

        private readonly int _version;
        private readonly ArrayFragment<byte> _rawPacket;
        private readonly FlowBuffer _buffer;
        private readonly int _bufferLength;
        private readonly IPAddress _reportingAddress;
        private readonly DateTime _timeStamp;
        private readonly List<SFlowPDU> _pdus = new List<SFlowPDU>();
        private long _flowSequence;
        private long _sysUpTime;

        /// <summary>
        /// The expected version is given by the caller and must match the one in the packet.
        /// </summary>
        public SFlowV4Packet(int version, ArrayFragment<byte> rawPacket, int bufferLength, IPAddress reportingIPAddress, DateTime timeStamp)
        {
            if (reportingIPAddress == null)
                throw new ArgumentNullException("reportingIPAddress");
            _version = version;
            _rawPacket = rawPacket;
            _bufferLength = bufferLength;
            _buffer = new FlowBuffer(rawPacket, 0, bufferLength);
            _reportingAddress = reportingIPAddress;
            _timeStamp = timeStamp;
            Parse();
        }

        /// <summary>
        /// Reads the 32-bit word at offset and moves offset past it; every field in this format is
        /// word-aligned.
        /// </summary>
        private int ReadInt(ref int offset)
        {
            int value = _buffer.GetInt(offset);
            offset += 4;
            return value;
        }

        private void SkipAddress(ref int offset)
        {
            // An IPv6 address takes 16 bytes; any other type is read as IPv4 and takes 4.
            int length = (AddressType)ReadInt(ref offset) == AddressType.IP_V6 ? 16 : 4;
            offset += length;
        }

        private void SkipString(ref int offset)
        {
            int length = ReadInt(ref offset);
            // The string is padded to whole words: a length of 5 skips 8 bytes and a length of 8
            // skips 8.
            offset += (length + 3) & ~3;
        }

        private void Parse()
        {
            int offset = 0;
            int version = ReadInt(ref offset);
            if (version != _version)
                throw new UnsupportedProtocolVersionException("SFlow", version);
            SkipAddress(ref offset);
            _flowSequence = (uint)ReadInt(ref offset);
            _sysUpTime = (uint)ReadInt(ref offset);
            int samples = ReadInt(ref offset);
            // Computed once and passed to every record built from this packet.
            long reportingIP = ReportingIP;

            for (int sample = 0; sample < samples; sample++)
            {
                if ((SampleType)ReadInt(ref offset) != SampleType.SFLFLOW_SAMPLE)
                {
                    log.Debug("Counter sample in sFlow v4 packet; the rest of the packet is ignored.");
                    // Counter samples are neither decoded nor skipped, so any flow sample after
                    // one is lost too.
                    break;
                }
                offset += 8; // sequence number, source id
                long samplingRate = (uint)ReadInt(ref offset);
                offset += 8; // sample pool, drops
                int input = ReadInt(ref offset);
                uint output = (uint)ReadInt(ref offset);
                // An output value with its top bit set is not taken as an interface index and
                // counts as 0: 0x80000003 gives 0, while 3 stays 3.
                int outputInterface = output >> 31 == 1 ? 0 : (int)output;

                SFlowPDU pdu = null;
                switch (ReadInt(ref offset))
                {
                    case PacketHeader:
                        var protocol = (SFLHeader_protocol)ReadInt(ref offset);
                        offset += 4; // frame length
                        int headerLength = ReadInt(ref offset);
                        // The record reads the header bytes in place through this view of the
                        // packet buffer; headers of other protocols build no record, though their
                        // bytes are still skipped.
                        var header = new FlowBuffer(_buffer, offset, headerLength);
                        if (protocol == SFLHeader_protocol.SFLHEADER_ETHERNET_ISO8023)
                            pdu = SFlowRawHeaderEthernetPDU.CreateHeaderEthernet(header, reportingIP, samplingRate, input, outputInterface, _sysUpTime);
                        else if (protocol == SFLHeader_protocol.SFLHEADER_IPv4)
                            pdu = new SFlowRawHeaderIPv4PDU(header, reportingIP, samplingRate, input, outputInterface, _sysUpTime);
                        // The captured header is padded to whole words: a length of 129 moves the
                        // offset 132 bytes.
                        offset += (headerLength + 3) & ~3;
                        break;
                    case PacketIPv4:
                        pdu = new SFlowIPv4PDU(new FlowBuffer(_buffer, offset, 32), reportingIP, samplingRate, input, outputInterface, _sysUpTime);
                        offset += 32;
                        break;
                    case PacketIPv6:
                        // IPv6 samples are skipped whole and produce no record.
                        offset += 56;
                        break;
                    default:
                        throw new ArgumentException("Unknown sFlow packet data type.", "rawPacket");
                }

                // Extended records have to be walked even though none is kept, because the next
                // sample starts after them.
                int extended = ReadInt(ref offset);
                for (int i = 0; i < extended; i++)
                {
                    switch (ReadInt(ref offset))
                    {
                        case ExtendedSwitch:
                            offset += 16;
                            break;
                        case ExtendedRouter:
                            SkipAddress(ref offset);
                            offset += 8;
                            break;
                        case ExtendedGateway:
                            offset += 12; // as, src_as, src_peer_as
                            int paths = ReadInt(ref offset);
                            for (int p = 0; p < paths; p++)
                            {
                                offset += 4; // path type
                                int count = ReadInt(ref offset);
                                offset += 4 * count;
                            }
                            // Only version 4 adds communities and local preference to the gateway
                            // record; version 2 ends after the AS paths.
                            if (_version >= 4)
                            {
                                int communities = ReadInt(ref offset);
                                offset += 4 * communities;
                                offset += 4; // localpref
                            }
                            break;
                        case ExtendedUser:
                            SkipString(ref offset);
                            SkipString(ref offset);
                            break;
                        case ExtendedUrl:
                            offset += 4;
                            SkipString(ref offset);
                            break;
                        default:
                            throw new ArgumentException("Unknown sFlow extended data type.", "rawPacket");
                    }
                }

                // A sample whose input and output interface are both 0 or less is dropped, as is
                // one that built no record.
                if (pdu != null && (input > 0 || outputInterface > 0))
                    _pdus.Add(pdu);
            }
            // Runs after all samples, so a duplicate spread over two samples of the same packet is
            // removed as well.
            SFlowCommon.RemoveDuplicatePDUs(_pdus);

            // Also throws for a packet holding only counter samples, IPv6 samples or samples
            // without interfaces.
            if (_pdus.Count < 1)
                throw new ArgumentException("sFlow packet has no IPv4 flow records.", "rawPacket");
        }

        public long FlowSequence { get { return _flowSequence; } }
        public IFlowPDU GetPDU(int PDUNumber) { return _pdus[PDUNumber]; }
        /// <summary>
        /// The received length, not the size of the pooled buffer.
        /// </summary>
        public int PacketSize { get { return _bufferLength; } }
        public DateTime PacketTimeStamp { get { return _timeStamp; } }
        public int PDURecordCount { get { return _pdus.Count; } }
        public long ReportingIP { get { return CommonPacketHelper.IPAddressToLong(_reportingAddress); } }
        public string ReportingIPAsString { get { return _reportingAddress.ToString(); } }
        public long SysUpTime { get { return _sysUpTime; } }
        public int Version { get { return _version; } }

        public IEnumerator<IFlowPDU> GetEnumerator()
        {
            foreach (var pdu in _pdus)
                yield return pdu;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
