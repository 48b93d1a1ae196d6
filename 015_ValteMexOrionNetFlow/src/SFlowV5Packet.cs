/*
 * Parses one sFlow version 5 datagram in its constructor into a list of SFlowPDU records that are
 * exposed through IFlowPacket. A running offset walks the buffer with big-endian 32-bit reads,
 * each one checked against the buffer length. The walk covers the header fields, then each sample,
 * then each flow record inside flow samples. Non-flow samples are skipped by their declared
 * length; each record is turned into a PDU by SFlowPDU.Create. An unsupported or malformed packet,
 * or one that yields no PDUs, makes the constructor throw.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.IO;
using ValteMex.Logging;

namespace ValteMex.Orion.NetFlow
{
	/// <summary>
	/// sFlow version 4 - RFC 3176
	/// sFlow version 5 - http://www.sflow.org/developers/sflow_version_5.txt
	/// </summary>
	internal sealed class SFlowV5Packet : IFlowPacket
	{
		/// <summary>
		/// Sequence and uptime are read as unsigned 32-bit values, so numbers above int.MaxValue stay
		/// positive.
		/// </summary>
		public long FlowSequence { get { return flowSequence; } }

		private long flowSequence;

		#region IEnumerable<IFlowPDU> Members

		public IEnumerator<IFlowPDU> GetEnumerator()
		{
			foreach (var PDU in PDUs)
				yield return PDU;
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#endregion


		#region IFlowPacket Members

		/// <summary>
		/// An index outside 0 to PDURecordCount-1 throws ArgumentOutOfRangeException, as List
		/// indexing does.
		/// </summary>
		public IFlowPDU GetPDU(int PDUNumber)
		{
			return PDUs[PDUNumber];
		}

		public int PacketSize { get { return _bufferLength; } }

		public DateTime PacketTimeStamp { get { return _timeStamp; } }

		public int PDURecordCount { get { return PDUs.Count; } }

		public long ReportingIP { get { return reportingIP; } }
		public string ReportingIPAsString { get { return reportingIPAsString; } }

		public long SysUpTime { get { return sysUpTime; } }

		/// <summary>
		/// ParsePacket also compares the header version against this constant, so only version 5
		/// datagrams parse.
		/// </summary>
		public int Version { get { return 5; } }

		public NetFlowType FlowType { get { return NetFlowType.SFlow; } }

		#endregion 

		#region Data Members

		private readonly ArrayFragment<byte> rawPacket;
		private readonly int _bufferLength;
		private readonly long reportingIP;
		private readonly string reportingIPAsString;
		private long sysUpTime;
		private readonly DateTime _timeStamp;
		private List<SFlowPDU> PDUs;

		#endregion

		#region Implementation

		private static readonly Log log = new Log();

		private static long IPAddressToLong(IPAddress ipAddressToConvert)
		{
			if (ipAddressToConvert.AddressFamily == AddressFamily.InterNetwork)
			{
				byte[] ipData = ipAddressToConvert.GetAddressBytes();
				return (Convert.ToUInt32(ipData[0]) << 24) +
					(Convert.ToUInt32(ipData[1]) << 16) +
					(Convert.ToUInt32(ipData[2]) << 8) +
					Convert.ToUInt32(ipData[3]);
			}
			return 0;
		}

		/// <summary>
		/// The offset advances by 4 only after the bounds-checked read succeeds.
		/// </summary>
		private int ReadInt(ref int index)
		{
			int retVal = ReadInt(index);
			index += sizeof(Int32);
			return retVal;
		}

		private void EnsureWithinPacket(int offset, int length, string fieldName)
		{
			// The length test is written as a subtraction so that a huge offset plus length cannot
			// wrap past int.MaxValue and slip through. For example, offset 100 with length
			// int.MaxValue would overflow as a sum but fails here.
			if (offset < 0 || length < 0 || offset > _bufferLength || length > _bufferLength - offset)
			{
				throw new ArgumentException(
					string.Format(
						"Invalid sFlow {0} (offset {1}, length {2}, packet size {3})",
						fieldName, offset, length, _bufferLength),
					"RawPacket");
			}
		}

		private int ReadInt(int index)
		{
			EnsureWithinPacket(index, sizeof(Int32), "field");
			// Bytes 00 00 00 05 give 5. A first byte of 0x80 or more gives a negative int, which
			// is why sequence, uptime and egress interface are cast to uint by their callers.
			return (Convert.ToInt32(rawPacket[index]) << 24) +
			(Convert.ToInt32(rawPacket[index + 1]) << 16) +
			(Convert.ToInt32(rawPacket[index + 2]) << 8) +
			Convert.ToInt32(rawPacket[index + 3]);
		}

		private void ParsePacket()
		{
			// RFC 3176
			// xml draft: http://www.sflow.org/developers/sflow_version_5.txt

			//
			// Skipping all non-fixed fields
			//

			int offset = 0; // The beginning of the packet

			// Check sFlow version
			int sFlowVersion = ReadInt(ref offset);
			if (sFlowVersion != Version)
			{
				throw new UnsupportedProtocolVersionException("SFlow", sFlowVersion);
			}

			// Skip IP address
			AddressType addressType = (AddressType)ReadInt(ref offset);
			// The agent address is skipped, not stored: 4 bytes for IPv4, 16 for IPv6. Any other
			// type aborts parsing.
			switch (addressType)
			{
			case AddressType.IP_V4:
				offset += sizeof(Int32);
				break;
			case AddressType.IP_V6:
				offset += sizeof(Int32) * 4;
				break;
			default:
				throw new ArgumentException(
					string.Format(
						"Unsupported sFlow packet IP version of Agent ({0})",
						addressType),
					"RawPacket");
			}
			
			// Skip sub agent id
			offset += sizeof(Int32);

			// Read Flow Sequence
			flowSequence = (uint)ReadInt(ref offset); 
			// Read uptime
			sysUpTime = (uint)ReadInt(ref offset);

			// Read Number of Samples in this datagram
			int numFlowSamples = ReadInt(ref offset);

			// A zero or negative sample count is rejected before any sample is read.
			if (numFlowSamples < 1)
			{
				throw new ArgumentException(
					string.Format(
						"Invalid number of sFlow flow Samples ({0})",
						numFlowSamples),
					"RawPacket");
			}

			// Parse all Flow Samples
			ParseSamples(offset, numFlowSamples);

			// The list can be empty even after valid samples, because records with a null PDU or
			// with both interfaces zero are dropped.
			if (this.PDUs.Count < 1)
			{
				string msg = "sFlow packet hasn't neither IPv4 Data nor Raw Header IPv4 records.";
				log.Debug(msg);
				throw new ArgumentException(msg, "RawPacket");
			}
		}

		private void ParseSamples(int offset, int sampleCount)
		{
			PDUs = new List<SFlowPDU>();

			// Iterate by FlowSample(s)
			for (int sampleIndex = 0; sampleIndex < sampleCount; ++sampleIndex)
			{
				SampleType sampleFormat = (SampleType)ReadInt(ref offset);
				int sampleLength = ReadInt(ref offset);
				// The declared length is checked before use, so a non-flow sample cannot be
				// skipped past the buffer end.
				EnsureWithinPacket(offset, sampleLength, "sample length");

				switch (sampleFormat)
				{
				case SampleType.SFLFLOW_SAMPLE:
					break;
				case SampleType.SFLFLOW_SAMPLE_EXPANDED:
					break;
				default:
					{
						log.Debug(string.Format(
							"Ignored counter sample in sFlow packet. Sample Data Format = {0}",
							sampleFormat));
						offset += sampleLength;
						continue;
					}
				}

				// Reading fields: sample sequence number, source id
				offset += sizeof(int)*2;
				// Expanded samples carry one more 32-bit word before the sampling rate, which is
				// skipped here as well.
				if (sampleFormat == SampleType.SFLFLOW_SAMPLE_EXPANDED)
				{
					offset += sizeof(int);
				}

				// ==-- Flow Sample expanded fields --==

				// Reading samping rate
				int samplingRate = ReadInt(ref offset);

				// Skip: sample pool, # dropped
				offset += sizeof(int)*2;

				// Reading "input" interface
				int inputInterface;
				// Expanded samples store a format word and the index separately. Compact samples
				// keep only the low 30 bits, so 0x40000005 becomes 5.
				if (sampleFormat == SampleType.SFLFLOW_SAMPLE_EXPANDED)
				{
					offset += sizeof(Int32); // Skip format
					inputInterface = ReadInt(ref offset);
				}
				else
				{
					// 32 bit; { ingressInterface = interface | 3 },
					//   where the two leading bits indicate the format of the remaining 30 bits
					inputInterface = ReadInt(ref offset) & 0x3FFFFFFF;
				}

				// Reading "output" interface
				int outputInterface;
				if (sampleFormat == SampleType.SFLFLOW_SAMPLE_EXPANDED)
				{
					offset += sizeof(int); // Skip format
					outputInterface = ReadInt(ref offset);
				}
				else
				{
					// If the top bit is set, the output interface becomes 0; for example
					// 0x80000003 gives 0. Otherwise all 32 bits are kept unmasked.
					uint egressInterfaceUnsigned = (uint)ReadInt(ref offset);
					outputInterface = egressInterfaceUnsigned >> 31 == 1 ? 0 : (int)egressInterfaceUnsigned;
				}

				// Reading number of flow records
				int recordsCount = ReadInt(ref offset);

				// 0x3FFFFFFF marks traffic internal to the agent
				if (inputInterface == 0x3FFFFFFF && outputInterface == 0x3FFFFFFF)
				{
					log.DebugFormat(
						"sFlow PDU with internal traffic detected. reportIP = {0}. in = {1}. out = {2}",
						this.reportingIP,
						inputInterface,
						outputInterface);
				}

				// The special value is mapped to 0 only after the internal-traffic log, so the log
				// still sees the raw values.
				if (inputInterface == 0x3FFFFFFF)
				{
					inputInterface = 0;
				}

				if (outputInterface == 0x3FFFFFFF)
				{
					outputInterface = 0;
				}

				// The offset is passed by reference so the next sample's header is read where this
				// sample's records end.
				ParseRecords(ref offset, recordsCount, samplingRate, inputInterface, outputInterface);
			}
		}

		/// <summary>
		/// Each record is bounds-checked and given a buffer view of exactly its declared length.
		/// The offset then advances by that length, however much SFlowPDU.Create actually read. A
		/// PDU is kept only if at least one interface is nonzero, so internal traffic mapped to 0
		/// on both sides is dropped.
		/// </summary>
		private void ParseRecords(ref int offset, int recordsCount, long samplingRate, int inputInterface, int outputInterface)
		{
			// Iterate by Flow Records(s)
			for (int recordIndex = 0; recordIndex < recordsCount; ++recordIndex)
			{
				FlowRecordType recordFormat = (FlowRecordType)ReadInt(ref offset);
				int recordLength = ReadInt(ref offset);
				EnsureWithinPacket(offset, recordLength, "record length");

				FlowBuffer ms = new FlowBuffer(rawPacket, offset, recordLength);
				SFlowPDU pdu = SFlowPDU.Create(ms, reportingIP, samplingRate, inputInterface, outputInterface, sysUpTime, recordFormat);
				if (pdu != null)
				{
					if (inputInterface > 0 || outputInterface > 0)
					{
						this.PDUs.Add(pdu);
					}
				}

				offset += recordLength;
			}

			// Duplicate removal runs over the whole list collected so far, once per flow sample.
			SFlowCommon.RemoveDuplicatePDUs(this.PDUs);
		}


		#endregion

		public SFlowV5Packet(ArrayFragment<byte> RawPacket, int bufferLength, IPAddress ReportingIPAddress, DateTime timeStamp)
		{
			const int minimalPacketSize = 28;

			// Packets shorter than the fixed minimum are rejected before any field is read.
			if (bufferLength < minimalPacketSize)
				throw new ArgumentException("Invalid sFlow packet size", "RawPacket");
			if (ReportingIPAddress == null)
				throw new ArgumentNullException("ReportingIPAddress");

			this.rawPacket = RawPacket;
			this._bufferLength = bufferLength;
			this._timeStamp = timeStamp;
			// The reporting address is converted before parsing because ParseRecords passes it to
			// every PDU it creates.
			this.reportingIP = IPAddressToLong(ReportingIPAddress);
			this.reportingIPAsString = ReportingIPAddress.ToString();

			ParsePacket();
		}
	}
}
