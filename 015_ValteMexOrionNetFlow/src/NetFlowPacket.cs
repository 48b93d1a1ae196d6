/*
 * Parses a NetFlow v1 or v5 datagram once, in the constructor. It checks the version and the
 * declared record count against the buffer length, then wraps each 48-byte record as a PDU over a
 * slice of the same buffer. Header fields such as version, uptime and sequence are decoded from
 * the buffer on each read rather than stored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// A NetFlow v1 or v5 datagram: a 16-byte (v1) or 24-byte (v5) header with version, record
    /// count, uptime and (v5) sequence, followed by fixed 48-byte flow records.
    /// </summary>
    internal class NetFlowPacket : IFlowPacket
    {
        private const int RecordLength = 48;

        private readonly ArrayFragment<byte> _rawBuffer;
        private readonly int _packetSize;
        private readonly IPAddress _sourceAddress;
        private readonly DateTime _timeStamp;
        private readonly List<IFlowPDU> _pdus;

        public NetFlowPacket(ArrayFragment<byte> rawBuffer, int bufferLength, IPAddress sourceAddress, DateTime timeStamp)
        {
            if (sourceAddress == null)
                throw new ArgumentNullException("sourceAddress");

            _rawBuffer = rawBuffer;
            _packetSize = bufferLength;
            _sourceAddress = sourceAddress;
            _timeStamp = timeStamp;

            int headerLength;
            // An unknown version throws before the count is read, so only v1 and v5 reach the
            // length check.
            switch (Version)
            {
                case 1:
                    headerLength = 16;
                    break;
                case 5:
                    headerLength = 24;
                    break;
                default:
                    throw new UnsupportedProtocolVersionException("NetFlow", Version);
            }

            int count = CommonPacketHelper.DecodeUInt16(rawBuffer, 2);
            // For v5 with 30 records the buffer must hold at least 24 + 30 × 48 = 1464 bytes; the
            // second test keeps bufferLength within the fragment.
            if (bufferLength < headerLength + count * RecordLength || bufferLength > rawBuffer.Count)
                throw new ArgumentException("The datagram is shorter than its header declares.", "bufferLength");

            _pdus = new List<IFlowPDU>(count);
            long reportingIP = ReportingIP;
            for (int i = 0; i < count; i++)
                _pdus.Add(new NetFlowPDU(new FlowBuffer(rawBuffer, headerLength + i * RecordLength, RecordLength), reportingIP, Version));
        }

        public int Version
        {
            get { return CommonPacketHelper.DecodeUInt16(_rawBuffer, 0); }
        }

        public long FlowSequence
        {
            // Only v5 has a sequence, at offset 16; v1 gives 0.
            get { return Version == 5 ? CommonPacketHelper.DecodeUInt32(_rawBuffer, 16) : 0; }
        }

        public long SysUpTime
        {
            get { return CommonPacketHelper.DecodeUInt32(_rawBuffer, 4); }
        }

        public IFlowPDU GetPDU(int PDUNumber)
        {
            // An index outside 0..PDURecordCount−1 throws from the list.
            return _pdus[PDUNumber];
        }

        public int PacketSize
        {
            get { return _packetSize; }
        }

        public DateTime PacketTimeStamp
        {
            get { return _timeStamp; }
        }

        public int PDURecordCount
        {
            get { return _pdus.Count; }
        }

        public long ReportingIP
        {
            get { return CommonPacketHelper.IPAddressToLong(_sourceAddress); }
        }

        public string ReportingIPAsString
        {
            get { return _sourceAddress.ToString(); }
        }

        public IEnumerator<IFlowPDU> GetEnumerator()
        {
            return _pdus.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
