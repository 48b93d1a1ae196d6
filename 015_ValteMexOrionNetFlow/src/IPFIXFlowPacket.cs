/*
 * Parses one IPFIX message (version 10) from a raw byte buffer into flow records. The constructor
 * checks the header, then walks the sets that follow it. Template sets (ID 2) go into a template
 * cache shared across packets, keyed by source address and observation domain. Data sets (ID above
 * 255) are cut into fixed-length records using a cached template, and each record becomes an
 * IPFIXFlowPDU holding a back-reference to this packet. A template therefore has to be processed,
 * from an earlier packet or earlier in this one, before a data set that uses it can be decoded.
 * Header properties are decoded from the buffer on every access.
 */
using log4net;
using ValteMex.Logging;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;

namespace ValteMex.Orion.NetFlow
{
    internal class IPFIXFlowPacket : IFlowPacket
    {
        private static readonly Log _log = new Log();

        /// <summary>
        /// Keys of the form "address-templateID" for invalid templates already reported. The list
        /// is static, so it is shared by every packet, and entries are only ever added here.
        /// </summary>
        private static List<string> raisedInvalidTemplateCache = new List<string>();

        /// <summary>
        /// Byte offsets inside the 16-byte IPFIX message header.
        /// </summary>
        internal static class MessageHeaderOffset
        {
            internal const int Version = 0;
            internal const int Length = 2;
            internal const int ExportTime = 4;
            internal const int SequenceNumber = 8;
            internal const int ObservationDomainID = 12;
            internal const int End = 16;
        }

        /// <summary>
        /// Every set starts with a 4-byte header holding its ID and its length. The length counts
        /// this header.
        /// </summary>
        internal static class DataSetHeaderOffset
        {
            internal const int SetID = 0;
            internal const int Length = 2;
            internal const int End = 4;
        }

        internal static class TemplateHeaderOffset
        {
            internal const int TemplateID = 0;
            internal const int FieldCount = 2;
            internal const int End = 4;
        }

        internal static class FieldSpecifierOffset
        {
            internal const int E = 0;
            internal const int ElementID = 0;
            internal const int FieldCount = 2;
            internal const int EnterpriseNumber = 4;
            internal const int End = 4;
            internal const int EndWithEnterprisenumber = 8;
        }

        ArrayFragment<byte> _rawBuffer;
        int _rawBufferLength;
        IPAddress _sourceAddress;
        DateTime _timeStamp;
        IPFIXTemplateCache _templateCache;
        /// <summary>
        /// Records decoded from data sets, in the order they appear in the message.
        /// </summary>
        List<IPFIXFlowPDU> _pdus = new List<IPFIXFlowPDU>(30);

        /// <summary>
        /// All parsing happens here. A bad version, a truncated buffer or a data set using an
        /// invalid template throws out of the constructor.
        /// </summary>
        public IPFIXFlowPacket(ArrayFragment<byte> rawBuffer, int bufferLength, IPAddress sourceAddress, IPFIXTemplateCache templateCache, DateTime timeStamp)
        {
            if (sourceAddress == null)
                throw new ArgumentNullException("sourceAddress");

            if (templateCache == null)
                throw new ArgumentNullException("templateCache");

            _rawBuffer = rawBuffer;
            _rawBufferLength = bufferLength;
            _sourceAddress = sourceAddress;
            _timeStamp = timeStamp;

            _templateCache = templateCache;

            // Version reads from _rawBuffer, so the buffer must be assigned before this check.
            if (Version != 10)
                throw new ArgumentOutOfRangeException("Incorrect version for IPFIX packet.");

            // PacketSize is the length field from the header. For example, a header length of 1500
            // with a bufferLength of 1400 is rejected.
            if (PacketSize > _rawBufferLength)
                throw new ArgumentOutOfRangeException("Raw buffer doesn't contain whole packet");

            // Template IDs are only unique within an observation domain, so this ID scopes every
            // cache lookup together with the source address.
            uint observationDomainID = CommonPacketHelper.DecodeUInt32(_rawBuffer, MessageHeaderOffset.ObservationDomainID);

            int offset = MessageHeaderOffset.End;
            while (offset < PacketSize)
            {
                ushort setID = CommonPacketHelper.DecodeUInt16(_rawBuffer, offset);
                ushort dataSetLength = CommonPacketHelper.DecodeUInt16(_rawBuffer, offset + DataSetHeaderOffset.Length);

                // A zero length would leave offset unchanged and loop forever.
                if (dataSetLength < 1)
                    break;

                // Set ID 2 carries templates. IDs 3 to 255 are skipped, and IDs above 255 are data
                // sets whose ID is the template ID.
                if (setID == 2)
                    ProcessTemplateDataSet(offset, observationDomainID);
                else
                {
                    if (setID != 3 && setID > 255)
                        ProcessFlowDataSet(offset, observationDomainID);
                }

                // Moves to the next set by the full set length, header included.
                offset += dataSetLength;
            }
        }

        void ProcessTemplateDataSet(int offset, uint observationDomainID)
        {
            var templateList = IPFIXTemplate.ResolveTemplateDataSet(_rawBuffer, offset);

            foreach (var tmpl in templateList)
            {
                // Invalid templates are still stored in the cache, so a later data set that uses
                // one throws in ProcessFlowDataSet.
                _templateCache.UpdateTemplate(tmpl, _sourceAddress, observationDomainID);
                if (!tmpl.Valid)
                    FireWarningInvalidTemplate(tmpl.TemplateID);
            }
        }

        void ProcessFlowDataSet(int offset, uint observationDomainID)
        {
            ushort templateID = CommonPacketHelper.DecodeUInt16(_rawBuffer, offset);
            ushort dataSetLength = CommonPacketHelper.DecodeUInt16(_rawBuffer, offset + DataSetHeaderOffset.Length);

            IPFIXTemplate template = null;

            // If no template is cached, the data set is skipped without error and its records are
            // not decoded.
            if (_templateCache.TryGetTemplate(_sourceAddress, observationDomainID, templateID, out template))
            {
                if (template.Valid)
                {
                    // Trailing bytes shorter than one record are ignored. Example: with
                    // dataSetLength 52 and FlowDataLength 16, records start at 4, 20 and 36, and
                    // the next start, 52, fails because 52 + 16 > 52.
                    for (int flowDataOffset = DataSetHeaderOffset.End; flowDataOffset + template.FlowDataLength <= dataSetLength; flowDataOffset += template.FlowDataLength)
                    {
                        FlowBuffer flowBuffer = new FlowBuffer(_rawBuffer, offset + flowDataOffset, template.FlowDataLength);
                        IPFIXFlowPDU pdu = new IPFIXFlowPDU(flowBuffer, template, this);
                        _pdus.Add(pdu);
                    }
                }
                else
                    throw new IPFIXTemplateException(templateID, "Invalid template");
            }
        }
        /// <summary>
        /// Logs and writes an event once per device and template ID for the life of the process.
        /// </summary>
        private void FireWarningInvalidTemplate(ushort templateID)
        {
            // The key leaves out the observation domain, so the same template ID from two domains
            // of one device is reported once.
            string key = string.Format("{0}-{1}", _sourceAddress, templateID);
            if (!raisedInvalidTemplateCache.Contains(key))
            {
                // new InvalidTemplate, info to LOG
                raisedInvalidTemplateCache.Add(key);

                string msg = string.Format("NetFlow Receiver Service [{0}] encountered an invalid IPFIX template with ID {1} from device {2}.", Environment.MachineName.ToUpperInvariant(), templateID, _sourceAddress);
                _log.InfoFormat(msg);
                OrionEventTable.WriteEvent(msg, OrionEventType.InvalidTemplate);
            }
        }

        /// <summary>
        /// Reads the same header field as SequenceNumber, widened to long.
        /// </summary>
        public long FlowSequence
        {
            get
            {
                return CommonPacketHelper.DecodeUInt32(_rawBuffer, IPFIXFlowPacket.MessageHeaderOffset.SequenceNumber);
            }
        }

        /// <summary>
        /// PDUNumber is a zero-based index into the decoded records. An out-of-range value throws
        /// from the list.
        /// </summary>
        public IFlowPDU GetPDU(int PDUNumber)
        {
            return _pdus[PDUNumber];
        }

        public int PacketSize
        {
            get
            {
                return CommonPacketHelper.DecodeUInt16(_rawBuffer, IPFIXFlowPacket.MessageHeaderOffset.Length);
            }
        }

        public DateTime PacketTimeStamp
        {
            get { return _timeStamp; }
            set { _timeStamp = value; }
        }

        public int PDURecordCount
        {
            get
            {
                return _pdus.Count;
            }
        }

        /// <summary>
        /// Comes from the address the packet was received from, not from its content.
        /// </summary>
        public long ReportingIP
        {
            get
            {
                return CommonPacketHelper.IPAddressToLong(_sourceAddress);
            }
        }

        public string ReportingIPAsString
        {
            get
            {
                return _sourceAddress.ToString();
            }
        }

        /// <summary>
        /// Returns the IPFIX export time header field. The setter discards assigned values.
        /// </summary>
        public long SysUpTime
        {
            get
            {
                return CommonPacketHelper.DecodeUInt32(_rawBuffer, IPFIXFlowPacket.MessageHeaderOffset.ExportTime);
            }

            set
            {
                // nop
            }
        }

        public int Version
        {
            get
            {
                return CommonPacketHelper.DecodeUInt16(_rawBuffer, IPFIXFlowPacket.MessageHeaderOffset.Version);
            }
        }

        public uint SequenceNumber
        {
            get
            {
                return CommonPacketHelper.DecodeUInt32(_rawBuffer, IPFIXFlowPacket.MessageHeaderOffset.SequenceNumber);
            }
        }
                
        /// <summary>
        /// Yields records in the order they were parsed.
        /// </summary>
        public IEnumerator<IFlowPDU> GetEnumerator()
        {
            for (int i = 0; i < _pdus.Count; i++)
                yield return _pdus[i];
        }

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
