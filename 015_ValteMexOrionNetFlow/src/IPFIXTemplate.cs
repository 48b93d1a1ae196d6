/*
 * Parses an IPFIX template record into a map from each recognised element ID to that field's
 * length and byte offset within a data record, then uses the map to read field values out of data
 * records. ResolveTemplateDataSet walks a template set and builds templates one after another,
 * stepping by each template's Length. A template counts as Valid only when it holds every defined
 * IPFIXElementID.
 */
using System;
using System.Collections.Generic;

namespace ValteMex.Orion.NetFlow
{
    class IPFIXTemplate
    {
        private readonly Dictionary<IPFIXElementID, TemplateFieldInfo> _elements = new Dictionary<IPFIXElementID, TemplateFieldInfo>();

        private ushort _templateid;

        private bool _valid;

        private int _length;

        private int _flowDataLength;

        public ushort TemplateID { get { return _templateid; } }

        public bool Valid { get { return _valid; } }

        public int Length { get { return _length; } }

        public int FlowDataLength { get { return _flowDataLength; } }

        public int Count { get { return _elements.Count; } }

        public IPFIXTemplate(FlowBuffer buffer)
        {
            _templateid = buffer.GetUInt16(0);

            int fieldCount = buffer.GetUInt16(2);
            UInt16 elementID; UInt16 elementLength;
            int offset = 4;
            _flowDataLength = 0;

            for (int i = 0; i < fieldCount; ++i)
            {

                TemplateFieldInfo fieldInfo;
                // A set top bit means the specifier carries a 4-byte enterprise number, so it is 8
                // bytes long instead of 4 (see the offset step below).
                fieldInfo.E = (buffer[offset] >> 7) != 0;
                elementID = buffer.GetUInt16(offset);
                elementID &= 0x7FFF;
                fieldInfo.ElementID = (IPFIXElementID)elementID;

                elementLength = buffer.GetUInt16(offset + 2);
                fieldInfo.Length = elementLength;
                // Offsets add up over every field, including unrecognised ones, so recognised
                // fields keep their true position. For example, lengths 4, 2 and 4 give offsets 0,
                // 4 and 6 and a FlowDataLength of 10.
                fieldInfo.Offset = _flowDataLength;
                _flowDataLength += fieldInfo.Length;

                if( !fieldInfo.E)
                {
                    offset += 4;
                }
                else
                {
                    offset += 8;
                }

                // Unrecognised IDs are skipped. A recognised ID that appears twice makes Add
                // throw.
                if(Enum.IsDefined(typeof(IPFIXElementID), fieldInfo.ElementID))
                {
                    _elements.Add(fieldInfo.ElementID, fieldInfo);
                }
            }

            // The byte size of the whole template record, including its 4-byte header.
            // ResolveTemplateDataSet uses it to find the next template.
            _length = offset;
            _valid = _elements.Count == Enum.GetValues(typeof(IPFIXElementID)).Length;
        }

        public ulong GetField(FlowBuffer buffer, IPFIXElementID elementID)
        {
            TemplateFieldInfo info;
            // An element the template lacks reads as 0, which cannot be told apart from a real
            // zero.
            if( !_elements.TryGetValue(elementID, out info))
                return 0;

            if (info.Length > 8)
                throw new NotSupportedException("Element Size: " + info.Length);

            byte[] result = new byte[8];
            // IPFIX values are in network byte order. Reversing the padded 8-byte array puts them
            // in the order BitConverter reads on a little-endian host.
            buffer.CopyTo(result, info.Offset, info.Length, 8 - info.Length);
            Array.Reverse(result);
            return BitConverter.ToUInt64(result, 0);
        }

        public static IList<IPFIXTemplate> ResolveTemplateDataSet(ArrayFragment<byte> rawBuffer, int offset)
        {
            List<IPFIXTemplate> list = new List<IPFIXTemplate>();

            UInt16 setLength = CommonPacketHelper.DecodeUInt16(rawBuffer, offset + 2);
            int readOffset = 4; // Start at 4 after set header (ID, Length)

            // setLength is measured from the set start, so the loop continues only while the
            // 4-byte set header plus a template header fit.
            while (readOffset + 8 <= setLength)
            {
                // The buffer runs to the end of rawBuffer, not just to the end of this set.
                IPFIXTemplate template = new IPFIXTemplate(new FlowBuffer(rawBuffer, (offset + readOffset), rawBuffer.Count - (offset + readOffset)));

                list.Add(template);
                readOffset += template.Length;
            }
            return list;
        }

        internal struct TemplateFieldInfo
        {
            public bool E;
            public IPFIXElementID ElementID;
            public UInt16 Length;
            public int Offset; // start offset location in template
        }
    }

}
