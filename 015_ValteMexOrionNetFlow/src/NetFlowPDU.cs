using System;

namespace ValteMex.Orion.NetFlow
{
	/// <summary>
	/// Reads fields straight from one fixed 48-byte flow record, all multi-byte values big-endian.
	/// </summary>
	class NetFlowPDU : IFlowPDU
	{
		private long _reportingIPAddress;
		private int _flowVersion;
		private FlowBuffer buffer;

		/// <summary>
		/// Constructor - initializes datamembers
		/// </summary>
		/// <param name="buffer">datagram buffer</param>
        /// <param name="reportingIP">the ip address of the router</param>
        /// <param name="flowVersion">the flow version of the NetFlow PDU</param>
        public NetFlowPDU(FlowBuffer buffer, long reportingIP, int flowVersion)
		{
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }
            // Every field offset below assumes exactly 48 bytes, up to index 45 for the version 5
            // masks.
            if (buffer.Length != 48)
            {
                throw new ArgumentException("invalid buffer length", "buffer");
            }

			this.buffer = buffer;
            _reportingIPAddress = reportingIP;
			_flowVersion = flowVersion;
		}

		#region Implementation of IFlowPDU

        /// <summary>
		/// IP Adress of the reporting source
		/// </summary>
		public long ReportingIP
		{
			get { return _reportingIPAddress; }
		}
        /// <summary>
		/// Returns the source IP Address converted to a long
		/// </summary>
		public long SourceIPAddressToLong
		{
			get
			{
				return (Convert.ToUInt32(buffer[0]) << 24) + (Convert.ToUInt32(buffer[1]) << 16) + (Convert.ToUInt32(buffer[2]) << 8) + Convert.ToUInt32(buffer[3]);
			}
		}

        public double SourceIPAddressToDouble
        {
            get
            {
                return Convert.ToDouble(buffer[0]) * 1000000000 + Convert.ToDouble(buffer[1]) * 1000000 + Convert.ToDouble(buffer[2]) * 1000 + Convert.ToDouble(buffer[3]);
            }
        }

		/// <summary>
		/// Returns the source IP string
		/// </summary>
		public string SourceIPAddress
		{
			get
			{
				return string.Format("{0}.{1}.{2}.{3}", buffer[0], buffer[1], buffer[2], buffer[3]);
			}
		}

        /// <summary>
		/// Returns the destination IP Address converted to a long
		/// </summary>
		public long DestinationIPAddressToLong
		{
			get
			{
				return (Convert.ToUInt32(buffer[4]) << 24) + (Convert.ToUInt32(buffer[5]) << 16) + (Convert.ToUInt32(buffer[6]) << 8) + Convert.ToUInt32(buffer[7]);
			}
		}

        public double DestinationIPAddressToDouble
        {
            get
            {
                return Convert.ToDouble(buffer[4]) * 1000000000 + Convert.ToDouble(buffer[5]) * 1000000 + Convert.ToDouble(buffer[6]) * 1000 + Convert.ToDouble(buffer[7]);
            }
        }

		/// <summary>
		/// Returns the destination IP string
		/// </summary>
		public string DestinationIPAddress
		{
			get
			{
				return string.Format("{0}.{1}.{2}.{3}", buffer[4], buffer[5], buffer[6], buffer[7]);
			}
		}

        /// <summary>
        /// Returns the next hop IP address as a long
        /// </summary>
        public long NextHopIPAddressToLong
        {
            get
            {
                return (Convert.ToUInt32(buffer[8]) << 24) + (Convert.ToUInt32(buffer[9]) << 16) + (Convert.ToUInt32(buffer[10]) << 8) + Convert.ToUInt32(buffer[11]);
            }
        }

		/// <summary>
		/// Returns the next hope ip string
		/// </summary>
		public string NextHopIPAddress
		{
            get { return string.Format("{0}.{1}.{2}.{3}", buffer[8], buffer[9], buffer[10], buffer[11]); }
		}
       

		/// <summary>
		/// Returns the input snmp if of the router
		/// </summary>
		public int InputIfIndex
		{
			// Two-byte interface index, range 0 to 65535.
			get { return (Convert.ToInt32(buffer[12]) << 8) + Convert.ToInt32(buffer[13]); }
		}

		/// <summary>
		/// Returns the output snmp if of the router
		/// </summary>
		public int OutputIfIndex
		{
			get { return (Convert.ToInt32(buffer[14]) << 8) + Convert.ToInt32(buffer[15]); }
		}

		/// <summary>
		/// Returns the number of packets
		/// </summary>
		public long NumberOfPackets
		{
			get { return (Convert.ToUInt32(buffer[16]) << 24) + (Convert.ToUInt32(buffer[17]) << 16) + (Convert.ToUInt32(buffer[18]) << 8) + Convert.ToUInt32(buffer[19]); }
		}

		/// <summary>
		/// Returns the number of layer3 octets (packet data)
		/// </summary>
		public long NumberOfLayer3Octets
		{
			get { return (Convert.ToUInt32(buffer[20]) << 24) + (Convert.ToUInt32(buffer[21]) << 16) + (Convert.ToUInt32(buffer[22]) << 8) + Convert.ToUInt32(buffer[23]); }
		}

		/// <summary>
		/// Returns the running time of the router at the start of the flow capture
		/// </summary>
		public long SysUpTimeAtFlowStart
		{
			get { return (Convert.ToUInt32(buffer[24]) << 24) + (Convert.ToUInt32(buffer[25]) << 16) + (Convert.ToUInt32(buffer[26]) << 8) + Convert.ToUInt32(buffer[27]); }
		}
		
		/// <summary>
		/// Returns the running time of the router at the end of the flow capture
		/// </summary>
		public long SysupTimeAtFlowEnd
		{
			get { return (Convert.ToUInt32(buffer[28]) << 24) + (Convert.ToUInt32(buffer[29]) << 16) + (Convert.ToUInt32(buffer[30]) << 8) + Convert.ToUInt32(buffer[31]); }
		}

		/// <summary>
		/// Source port number for TCP or UDP traffic
		/// </summary>
		public int SourcePort
		{
			get { return (Convert.ToInt32(buffer[32]) << 8) + Convert.ToInt32(buffer[33]); }
		}

		/// <summary>
		/// Destination port number for the TCP or UDP traffic
		/// </summary>
		public int DestinationPort
		{
			get { return (Convert.ToInt32(buffer[34]) << 8) + Convert.ToInt32(buffer[35]); }
		}

		/// <summary>
		/// Protcol of the flow
		/// </summary>
		public byte IPProtocolType
		{
			get
			{
				// Bytes 36 and 37 are not read here except as the version 5 flags byte.
				return buffer[38];
			}
		}

		/// <summary>
		/// The TCP/IP Type of Service
		/// </summary>
		public byte TOS
		{
			get { return buffer[39]; }
		}

		/// <summary>
		/// The cumulation of TCP Flags for the session.
		/// </summary>		
		public byte CumulativeTCPFlags
		{
			get
			{
				// The TCP flags byte sits at a different offset in version 1 and version 5
				// records; any other version throws instead of returning a guessed byte.
				switch (_flowVersion)
				{
					case 1:
						return buffer[40];
					case 5:
						return buffer[37];
					default:
						throw new ApplicationException("Invalid flow type");
				}
			}
		}

		/// <summary>
		/// the source Autonomous system number
		/// </summary>
		public int SourceAS
		{
			get
			{
				// Only version 5 records carry AS numbers and masks; other versions report 0.
				switch (_flowVersion)
				{
					case 5:
						return (Convert.ToInt32(buffer[40]) << 8) + Convert.ToInt32(buffer[41]);
					default:
						return 0;
				}
			}
		}

		/// <summary>
		/// The destination Autonomous system number
		/// </summary>
		public int DestinationAS
		{
			get
			{
				switch (_flowVersion)
				{
					case 5:
						return (Convert.ToInt32(buffer[42]) << 8) + Convert.ToInt32(buffer[43]);
					default:
						return 0;
				}
			}
		}

		/// <summary>
		/// Show the number of bits in the network part of the IP address
		/// </summary>
		public byte SourceAddressMask
		{
			get
			{
				switch (_flowVersion)
				{
					case 5:
						return buffer[44];
					default:
						return 0;
				}
			}
		}

		/// <summary>
		/// Show the number of bits in the network part of the IP address
		/// </summary>
		public byte DestinationAddressMask
		{
			get
			{
				switch (_flowVersion)
				{
					case 5:
						return buffer[45];
					default:
						return 0;
				}
			}
		}
	 	#endregion
	}
}
