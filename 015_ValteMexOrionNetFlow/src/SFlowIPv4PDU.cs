/*
 * Reads the fields of a fixed 32-byte sFlow IPv4 record from its buffer, each one decoded when
 * asked for.
 */
namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// An sFlow sampled IPv4 record (the same layout in v4 and v5): length, protocol, source and
    /// destination address, source and destination port, TCP flags and ToS, each a 32-bit word.
    /// </summary>
    internal class SFlowIPv4PDU : SFlowPDU
    {
        public SFlowIPv4PDU(FlowBuffer buffer, long reportingIPAddress, long sampleRate, int inputInterface, int outputInterface, long sysUpTime)
            : base(buffer, reportingIPAddress, sampleRate, inputInterface, outputInterface, sysUpTime)
        {
            // Eight 4-byte words make 32 bytes; a shorter buffer would leave ToS at offset 28
            // unreadable.
            if (buffer.Length < 32)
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
        /// The length is read as unsigned and multiplied by the sampling rate to estimate the
        /// traffic; a length of 1500 at rate 512 gives 768000.
        /// </summary>
        public override long NumberOfLayer3Octets { get { return (long)(uint)buffer.GetInt(0) * sampleRate; } }
        public override byte IPProtocolType { get { return (byte)buffer.GetInt(4); } }
        public override string SourceIPAddress { get { return Dotted(8); } }
        public override double SourceIPAddressToDouble { get { return ToDouble(8); } }
        public override long SourceIPAddressToLong { get { return (uint)buffer.GetInt(8); } }
        public override string DestinationIPAddress { get { return Dotted(12); } }
        public override double DestinationIPAddressToDouble { get { return ToDouble(12); } }
        public override long DestinationIPAddressToLong { get { return (uint)buffer.GetInt(12); } }
        /// <summary>
        /// Each port field takes a whole 32-bit word, and the full word is returned as is.
        /// </summary>
        public override int SourcePort { get { return buffer.GetInt(16); } }
        public override int DestinationPort { get { return buffer.GetInt(20); } }
        /// <summary>
        /// Only the low byte of the ToS word is kept.
        /// </summary>
        public override byte TOS { get { return (byte)buffer.GetInt(28); } }
    }
}
