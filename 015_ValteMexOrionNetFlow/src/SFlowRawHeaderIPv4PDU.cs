/*
 * Decodes the fields of an IPv4 header captured in an sFlow sample, reading each straight from the
 * captured bytes when asked for; ports come from the TCP or UDP header after the IP header.
 */
namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// A sampled IPv4 header: ToS at byte 1, total length at 2, protocol at 9, addresses at 12 and
    /// 16; TCP and UDP ports follow the header (its length from the low nibble of byte 0).
    /// </summary>
    internal class SFlowRawHeaderIPv4PDU : SFlowRawHeaderPDU
    {
        private readonly int _headerLength;

        public SFlowRawHeaderIPv4PDU(FlowBuffer headerBuffer, long reportingIPAddress, long sampleRate, int inputInterface, int outputInterface, long sysUpTime)
            : base(headerBuffer, reportingIPAddress, sampleRate, inputInterface, outputInterface, sysUpTime)
        {
            // The low nibble counts 4-byte words, so a first byte of 0x45 gives 5 * 4 = 20; IP
            // options make it larger.
            _headerLength = (headerBuffer[0] & 0x0f) * 4;
            // 20 bytes is the least that holds every fixed field read here, up to the destination
            // address at 16 to 19.
            if (headerBuffer.Length < 20)
                throw new System.ArgumentException("invalid buffer length", "buffer");
        }

        private string Dotted(int offset)
        {
            return string.Format("{0}.{1}.{2}.{3}", buffer[offset], buffer[offset + 1], buffer[offset + 2], buffer[offset + 3]);
        }

        private double ToDouble(int offset)
        {
            return buffer[offset] * 1000000000.0 + buffer[offset + 1] * 1000000.0 + buffer[offset + 2] * 1000.0 + buffer[offset + 3];
        }

        /// <summary>
        /// offset 0 is the source port and 2 the destination port. The result is 0 for protocols
        /// without ports or when the capture ends too soon: with a 20-byte header and 22 captured
        /// bytes, the source port at 20 is read but the destination port, needing 24 bytes, gives
        /// 0.
        /// </summary>
        private int Port(int offset)
        {
            bool hasPorts = IPProtocolType == (byte)ProtocolNumbers.TCP || IPProtocolType == (byte)ProtocolNumbers.UDP;
            return hasPorts && buffer.Length >= _headerLength + offset + 2 ? buffer.GetUInt16(_headerLength + offset) : 0;
        }

        public override byte TOS { get { return buffer[1]; } }
        /// <summary>
        /// The 16-bit total length times the sampling rate; 60 bytes at rate 100 gives 6000.
        /// </summary>
        public override long NumberOfLayer3Octets { get { return buffer.GetUInt16(2) * sampleRate; } }
        public override byte IPProtocolType { get { return buffer[9]; } }
        public override string SourceIPAddress { get { return Dotted(12); } }
        public override double SourceIPAddressToDouble { get { return ToDouble(12); } }
        public override long SourceIPAddressToLong { get { return (uint)buffer.GetInt(12); } }
        public override string DestinationIPAddress { get { return Dotted(16); } }
        public override double DestinationIPAddressToDouble { get { return ToDouble(16); } }
        public override long DestinationIPAddressToLong { get { return (uint)buffer.GetInt(16); } }
        public override int SourcePort { get { return Port(0); } }
        public override int DestinationPort { get { return Port(2); } }
    }
}
