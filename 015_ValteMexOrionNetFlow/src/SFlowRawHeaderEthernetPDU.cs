using System;

namespace ValteMex.Orion.NetFlow
{
    internal class SFlowRawHeaderEthernetPDU : SFlowRawHeaderPDU
    {
        /// <summary>
        /// Constructor
        /// </summary>
        private SFlowRawHeaderEthernetPDU(FlowBuffer headerBuffer, long reportingIPAddress, long sampleRate, int inputInterface, int outputInterface, long sysUpTime,
            SFlowRawHeaderPDU ipInformation)
            : base(headerBuffer, reportingIPAddress, sampleRate, inputInterface, outputInterface, sysUpTime)
        {
            if (ipInformation == null)
                throw new ArgumentNullException("ipInformation");
            _IpInformation = ipInformation;
        }

        /// <summary>
        /// Returns null for frames too short, non-IP, IPv6, IPX or malformed; only IPv4 yields an
        /// object.
        /// </summary>
        internal static SFlowRawHeaderEthernetPDU CreateHeaderEthernet(FlowBuffer headerBuffer, long reportingIPAddress, long sampleRate, int inputInterface, int outputInterface, long sysUpTime)
        {
            int offset = 0;
            int headerLenght = headerBuffer.Length;

            //----------------------------------------
            //  Decode Ethernet MAC header
            //----------------------------------------
            if (headerBuffer.Length < 14)
                return null;
            else
            {
                // we are ignoring the MAC addresses; they are 6 byte each.
                offset += 6; // DstAddr;
                offset += 6; // SrcAddr;
            }
            // Bytes 12 and 13 hold either an EtherType or, at 1500 or below, an 802.3 length.
            UInt16 frameType = headerBuffer.GetUInt16(offset);
            offset += 2;

            // Decode 802.1Q VLAN tag
            UInt16 vlan = 0;
            // A 802.1Q tag inserts 4 bytes: 2 of tag control, then the real EtherType.
            if(frameType == 0x8100)
            {
                vlan = headerBuffer.GetUInt16(offset);
                offset += 2;
                frameType = headerBuffer.GetUInt16(offset);
                offset += 2;
            }

            //----------------------------------------
            //  Decode IEEE 802.3 header 
            //----------------------------------------

            if(headerBuffer.Length < 34)
                return null;

            // Discard raw IPX frames (checksum 0xFFFF followed by a plausible IPX length)
            if((frameType == 0x0200) || (frameType == 0x0201) || (frameType == 0x0600))
            {
                // Raw IPX over 802.3 has no LLC header and starts with checksum 0xFFFF, so the
                // length/type field is followed by that pattern.
                bool ipxChecksum = (headerBuffer[offset] == 0xFF) &&
                                   (headerBuffer[offset + 1] == 0xFF);
                UInt16 ipxLength = headerBuffer.GetUInt16(offset + 2);
                if(ipxChecksum && (ipxLength >= 30) && (ipxLength <= 576))
                    return null;
            }

            // Test for IEEE 802.3 length field (as opposed to Ethernet type field) .
            // For this test, compare the value to the maximum possible Ethernet
            // type field value.
            if(frameType <= 1500)
            {
                // Hand off to 802.3 decode.
                // 802.3 + 802.2 LLC, Length is < 0x600
                if((headerBuffer[offset] == 0xAA) &&
                    (headerBuffer[offset + 1] == 0xAA) &&
                    (headerBuffer[offset + 2] == 0x03))
                {
                    // LLC header AA AA 03 announces a SNAP header that carries the EtherType.
                    offset += 3; //DSAP + SSAP +Control = AAAA[03];
                    // SNAP
                    if((headerBuffer[offset + 0] != 0) ||
                        (headerBuffer[offset + 1] != 0) ||
                        (headerBuffer[offset + 2] != 0))
                        return null; //Not SNAP, discard
                    // Only a zero OUI is accepted, meaning the next 2 bytes are a standard
                    // EtherType.
                    offset += 3; // OUI bytes
                    frameType = headerBuffer.GetUInt16(offset);  //Ethertype
                    offset += 2;
                }
                else if((headerBuffer[offset] == 0x06) &&
                         (headerBuffer[offset + 1] == 0x06) &&
                         ((headerBuffer[offset + 2] & 0x1) > 0)) // the " & 0x01" on Control looks for the RFC1042 Ethertype 
                {
                    // LLC SAP 0x06 carries IP directly, so the EtherType is set to IPv4.
                    offset += 3; //DSAP(06) + SSAP(06) +Control = AAAA[03() or the & 0x01 on Control
                    frameType = 0x800; // IP = 0x800
                }
                else
                {
                    // Any other LLC payload cannot be decoded.
                    return null;
                }


            }

            //----------------------------------------
            //  Decode IP or IPX header.
            //----------------------------------------
            SFlowRawHeaderPDU ipPDU = null;
            FlowBuffer ipBufferVector = null;
            
            //IP
            if(frameType == 0x0800)
            {
                //----------------------------------------
                // IPv4 Frame
                //----------------------------------------

                // Check for minimum size. The IP datagram should have at least 
                // 20 bytes of header, not including the Link Layer Header. On 
                // the 802.3 example, the datagram is at 14 bytes, but the total 
                // datagram including MAc,Type is 34 bytes.
                if((headerLenght - offset) < 20)
                { return null; }

                // First byte has 4 bits of version that must be 0x04, and 4 
                // bits of header length in 32-bit words.
                if((headerBuffer[offset] >> 4) != 4)
                {// Bad frame, discard
                    // The high nibble of the first IP byte is the version; anything but 4 is
                    // dropped.
                    return null;
                }

                // Get the minimum size of the IP header, don't know if we will 
                // get options yet, so ignore any additional bytes of options
                // (Ether has over 60 bytes so I could see some IP options preceeding
                // UDP lata)
                if((headerBuffer[offset] & 0xf) < 5)
                {// Bad length, discard
                    // The low nibble is the header length in 32-bit words; below 5 it is shorter
                    // than the 20-byte minimum.
                    return null;
                }

                // The IPv4 decoder receives a view starting at the IP header, so its offsets are
                // relative to that point.
                ipBufferVector = new FlowBuffer(headerBuffer, offset, headerBuffer.Length - offset);

                ipPDU = new SFlowRawHeaderIPv4PDU(ipBufferVector, reportingIPAddress, sampleRate, inputInterface, outputInterface, sysUpTime);
            }
            else if(frameType == 0x86dd)
            {
                //----------------------------------------
                // IPv6 Frame
                //----------------------------------------
                if((headerBuffer[offset] >> 4) != 6)
                {// version not equal to 6, drop it as Ipv6
                    // IPv6 frames are checked for version but never decoded, so they end as null
                    // below.
                    return null;
                }

                // We do not have Ipv6 Flows yet so will not be able to read 
                //them so I will serve a null for now
            }


            if(ipPDU == null)
                return null;

            // All address, port and protocol properties below delegate to the wrapped IPv4
            // decoder.
            return new SFlowRawHeaderEthernetPDU(ipBufferVector, reportingIPAddress, sampleRate, inputInterface, outputInterface, sysUpTime, ipPDU);
        }

        private SFlowRawHeaderPDU _IpInformation;

        #region Properties
        public override string DestinationIPAddress
        {
            get
            {
                return _IpInformation.DestinationIPAddress;
            }
        }

        public override double DestinationIPAddressToDouble
        {
            get
            {
                return _IpInformation.DestinationIPAddressToDouble;
            }
        }
        public override long DestinationIPAddressToLong
        {
            get
            {
                return _IpInformation.DestinationIPAddressToLong;
            }
        }

        public override int DestinationPort
        {
            get
            {
                return _IpInformation.DestinationPort;
            }
        }

        public override byte IPProtocolType
        {
            get
            {
                return _IpInformation.IPProtocolType;
            }
        }

        public override long NumberOfLayer3Octets
        {
            get
            {
                return _IpInformation.NumberOfLayer3Octets;
            }
        }

        public override string SourceIPAddress
        {
            get
            {
                return _IpInformation.SourceIPAddress;
            }
        }

		public override double SourceIPAddressToDouble
		{
			get
			{
				return _IpInformation.SourceIPAddressToDouble;
			}
		}


        public override long SourceIPAddressToLong
        {
            get
            {
                return _IpInformation.SourceIPAddressToLong;
            }
        }

        public override int SourcePort
        {
            get
            {
                return _IpInformation.SourcePort;
            }
        }

        public override byte TOS
        {
            get
            {
                return _IpInformation.TOS;
            }
        }
        #endregion //Properties

    }
}
