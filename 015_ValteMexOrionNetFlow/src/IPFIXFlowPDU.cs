/*
 * Wraps one IPFIX flow record as an IFlowPDU. Every property asks the template to read its field
 * from the buffer on each access, so nothing is cached. ReportingIP is the one value taken from
 * the packet. IPv4 addresses come from the template as unsigned integers and are turned into
 * dotted strings or a decimal-packed number by reversing their bytes.
 */
using System;
using System.Net;

namespace ValteMex.Orion.NetFlow
{
    internal class IPFIXFlowPDU : IFlowPDU
    {
        private readonly IPFIXFlowPacket _packet;
        private readonly IPFIXTemplate _template;
        private readonly FlowBuffer _buffer;

        /// <summary>
        /// All three arguments are required; a null one throws ArgumentNullException.
        /// </summary>
        public IPFIXFlowPDU(FlowBuffer buffer, IPFIXTemplate template, IPFIXFlowPacket packet)
        {
            if (buffer == null)
                throw new ArgumentNullException("buffer");
            if (template == null)
                throw new ArgumentNullException("template");
            if (packet == null)
                throw new ArgumentNullException("packet");

            _buffer = buffer;
            _packet = packet;
            _template = template;
        }

        public override string ToString()
	    {
		    if (_template != null)
		    {
			    var str = new System.Text.StringBuilder();
			    // Lists every IPFIXElementID in enum order with the value the template returns for
			    // it.
			    foreach (IPFIXElementID id in Enum.GetValues(typeof(IPFIXElementID)))
			    {
				    str.AppendFormat("ID: {0}, Value:{1}\n", (ushort)id, _template.GetField(_buffer, id));
			    }
			    return str.ToString();
		    }
    	    return base.ToString();
	    }

        public string DestinationIPAddress
        {
            get { return ConvertIPAddrToString((uint) _template.GetField(_buffer, IPFIXElementID.DestAddress)); }
        }

        public double DestinationIPAddressToDouble
        {
            get { return ConvertIPAddrToDouble((uint) _template.GetField(_buffer, IPFIXElementID.DestAddress)); }
        }

        public long DestinationIPAddressToLong
        {
            get { return (long) _template.GetField(_buffer, IPFIXElementID.DestAddress); }
        }

        public int DestinationPort
        {
            get { return (int) _template.GetField(_buffer, IPFIXElementID.DestPort); }
        }

        public int InputIfIndex
        {
            get
            {
                return (int) _template.GetField(_buffer,  IPFIXElementID.InterfaceRx);
            }
        }

        public byte IPProtocolType
        {
            get { return (byte) _template.GetField(_buffer, IPFIXElementID.Protocol); }
        }

        public long NumberOfLayer3Octets
        {
            get { return (long) _template.GetField(_buffer, IPFIXElementID.Bytes); }
        }

        public long NumberOfPackets
        {
            get { return (long) _template.GetField(_buffer, IPFIXElementID.Packets); }
        }

        public int OutputIfIndex
        {
            get { return (int)_template.GetField(_buffer, IPFIXElementID.InterfaceTx); }
        }

        public long ReportingIP
        {
            get { return _packet.ReportingIP; }
        }

        public string SourceIPAddress
        {
            get { return ConvertIPAddrToString((uint)_template.GetField(_buffer, IPFIXElementID.SourceAddress)); }
        }

        public double SourceIPAddressToDouble
        {
            get { return ConvertIPAddrToDouble((uint)_template.GetField(_buffer, IPFIXElementID.SourceAddress)); }
        }

        public long SourceIPAddressToLong
        {
            get { return (long)_template.GetField(_buffer, IPFIXElementID.SourceAddress); }
        }

        public int SourcePort
        {
            get { return (int) _template.GetField(_buffer, IPFIXElementID.SourcePort); }
        }

        public byte TOS
        {
            get { return (byte) _template.GetField(_buffer, IPFIXElementID.ToS); }
        }

        private static string ConvertIPAddrToString(uint addr)
        {
            // IPAddress reads the bytes most significant first, so on a little-endian host
            // 0xC0A80001 becomes the bytes C0 A8 00 01 and prints as 192.168.0.1.
            var ip = new IPAddress(GetReversedBytes(addr));
            return ip.ToString();
        }
        
        private static double ConvertIPAddrToDouble(uint addr)
        {
            var bytes = GetReversedBytes(addr);

		    return (Convert.ToDouble(bytes[0]) * 1000*1000*1000) +
            (Convert.ToDouble(bytes[1]) * 1000*1000) +
            (Convert.ToDouble(bytes[2]) * 1000) +
            Convert.ToDouble(bytes[3]);
        }

        private static long ConvertIPAddrToLong(uint addr)
        {
            var bytes = GetReversedBytes(addr);
            return BitConverter.ToUInt32(bytes, 0);
        }

        private static byte[] GetReversedBytes(uint bytes)
        {
            // BitConverter.GetBytes uses the host byte order; reversing gives
            // most-significant-first order on little-endian hosts.
            var copy = BitConverter.GetBytes(bytes);
            Array.Reverse(copy);
            return copy;
        }
    }
}
