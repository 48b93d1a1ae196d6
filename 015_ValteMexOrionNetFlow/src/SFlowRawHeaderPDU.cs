/*
 * Base for sFlow sampled raw packet headers. CreateHeader reads the header protocol, skips the
 * 16-byte sampled-header preamble and hands the rest to the Ethernet or IPv4 subclass, returning
 * null for other protocols. The constructor rejects buffers no longer than the IP header length
 * they declare.
 */
using System;

// PDU - Protocol Data Unit

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// This abstract class provides simple access to the sFlow RawHeader header
    /// </summary>
    internal abstract class SFlowRawHeaderPDU : SFlowPDU
    {
        public SFlowRawHeaderPDU(FlowBuffer headerBuffer, long reportingIPAddress, long sampleRate, int inputInterface, int outputInterface, long sysUpTime) : base(headerBuffer, reportingIPAddress, sampleRate, inputInterface, outputInterface, sysUpTime)
        {
            // The low nibble of the first byte is the IPv4 header length in 32-bit words. For
            // example, 0x45 gives 5 * 4 = 20 bytes, so the buffer must exceed 20 bytes.
            Int32 IPHdrLength = (System.Convert.ToInt32(headerBuffer[0]) & 0x0f) * 4;
            if (headerBuffer.Length <= IPHdrLength)
            {
                throw new ArgumentException("invalid buffer length", "buffer");
            }
        }

        internal static SFlowRawHeaderPDU CreateHeader(FlowBuffer buffer,  long ReportingIPAddress, long SampleRate, int InputInterface, int OutputInterface, long sysUpTime)
        {
            SFLHeader_protocol protocol = (SFLHeader_protocol)buffer.GetInt(0);
            FlowBuffer temp;            

            if (protocol == SFLHeader_protocol.SFLHEADER_ETHERNET_ISO8023)
            {
                // Offset 12 holds the captured header length, which must fit in the bytes after
                // the 16-byte preamble. With buffer.Length 144, 128 is accepted and 129 is
                // rejected.
                int len = buffer.GetInt(0xC); 
                if (len < 0 || len > buffer.Length - 16)
                {
                    throw new ArgumentException("invalid header length", "buffer");
                }
                temp = new FlowBuffer(buffer, 16, len);
                return SFlowRawHeaderEthernetPDU.CreateHeaderEthernet(temp, ReportingIPAddress, SampleRate, InputInterface, OutputInterface, sysUpTime);

            }
            else if (protocol == SFLHeader_protocol.SFLHEADER_IPv4)
            {
                if (buffer.Length < 16)
                {
                    throw new ArgumentException("invalid buffer length", "buffer");
                }
                // Unlike the Ethernet case, this takes everything after the preamble rather than a
                // declared length.
                temp = new FlowBuffer(buffer, 16, buffer.Length - 16);
                return new SFlowRawHeaderIPv4PDU(temp, ReportingIPAddress, SampleRate, InputInterface, OutputInterface, sysUpTime);                                
            }
            else
            {
                // Callers must handle null for unsupported protocols.
                return null;
            }
        }
    }
}
