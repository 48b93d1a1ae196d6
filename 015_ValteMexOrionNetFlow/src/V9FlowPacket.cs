/*
 * Parses a NetFlow v9 datagram once, in the constructor: it walks the FlowSets after the header,
 * feeds template FlowSets into the shared template cache and turns each record of a data FlowSet
 * into a V9FlowPDU kept in a list. Header fields are decoded from the buffer on each access.
 * Because the cache is updated during the walk, a template earlier in the datagram serves data
 * FlowSets later in it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// A NetFlow v9 datagram: a 20-byte header (version, count, uptime, seconds, sequence, source
    /// ID) and FlowSets. Template FlowSets (ID 0) update the cache; data FlowSets (ID 256 and up)
    /// are read through the cached template of the same sender and source ID.
    /// </summary>
    internal class V9FlowPacket : IFlowPacket
    {
        private const int HeaderLength = 20;

        private readonly ArrayFragment<byte> _rawBuffer;
        private readonly int _packetSize;
        private readonly IPAddress _sourceAddress;
        private readonly DateTime _timeStamp;
        private readonly List<IFlowPDU> _pdus = new List<IFlowPDU>();

        public V9FlowPacket(ArrayFragment<byte> rawBuffer, int bufferLength, IPAddress sourceAddress, V9TemplateCache templateCache, DateTime timeStamp)
        {
            if (sourceAddress == null)
                throw new ArgumentNullException("sourceAddress");
            if (templateCache == null)
                throw new ArgumentNullException("templateCache");
            // The length must cover a full header and stay within the buffer fragment.
            if (bufferLength < HeaderLength || bufferLength > rawBuffer.Count)
                throw new ArgumentException("The datagram is shorter than a NetFlow v9 header.", "bufferLength");

            _rawBuffer = rawBuffer;
            _packetSize = bufferLength;
            // Set before the walk, since each PDU made below takes ReportingIP, which reads this
            // address.
            _sourceAddress = sourceAddress;
            _timeStamp = timeStamp;

            // Templates are cached per sender address and this source ID from byte 16 of the
            // header.
            uint sourceID = CommonPacketHelper.DecodeUInt32(rawBuffer, 16);
            int offset = HeaderLength;
            // Stops when fewer than 4 bytes remain, too few for a FlowSet header; such trailing
            // bytes are ignored.
            while (offset + 4 <= bufferLength)
            {
                ushort flowSetID = CommonPacketHelper.DecodeUInt16(rawBuffer, offset);
                int flowSetLength = CommonPacketHelper.DecodeUInt16(rawBuffer, offset + 2);
                // The length includes the 4-byte FlowSet header, so a smaller one, 0 above all,
                // would never advance the walk. Templates cached from earlier FlowSets stay cached
                // when this throws.
                if (flowSetLength < 4 || offset + flowSetLength > bufferLength)
                    throw new ArgumentException("A FlowSet does not fit in the datagram.", "bufferLength");

                if (flowSetID == 0)
                {
                    foreach (V9Template template in V9Template.ParseTemplateFlowSet(rawBuffer, offset))
                        templateCache.UpdateTemplate(template, sourceAddress, sourceID);
                }
                else if (flowSetID > 255)
                {
                    V9Template template;
                    if (!templateCache.TryGetTemplate(sourceAddress, sourceID, flowSetID, out template))
                        throw new InvalidV9TemplateException(string.Format("No template {0} received yet from {1}, source ID {2}.", flowSetID, sourceAddress, sourceID));
                    if (!template.IsValid)
                        throw new InvalidV9TemplateException(string.Format("Template {0} from {1} is not valid.", flowSetID, sourceAddress));

                    // Records follow the 4-byte FlowSet header; bytes too few for a record are padding.
                    for (int record = offset + 4; record + template.FlowRecordLength <= offset + flowSetLength && template.FlowRecordLength > 0; record += template.FlowRecordLength)
                        _pdus.Add(new V9FlowPDU(new FlowBuffer(rawBuffer, record, template.FlowRecordLength), template, ReportingIP));
                }
                // FlowSet ID 1 (options templates) and the other reserved IDs are skipped.
                offset += flowSetLength;
            }
        }

        public int Version
        {
            // Read from the buffer and not compared with 9 here.
            get { return CommonPacketHelper.DecodeUInt16(_rawBuffer, 0); }
        }

        public long FlowSequence
        {
            get { return CommonPacketHelper.DecodeUInt32(_rawBuffer, 12); }
        }

        public long SysUpTime
        {
            get { return CommonPacketHelper.DecodeUInt32(_rawBuffer, 4); }
        }

        public IFlowPDU GetPDU(int PDUNumber)
        {
            // PDUs are numbered in datagram order; an index outside 0 to PDURecordCount - 1 makes
            // the list throw.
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
