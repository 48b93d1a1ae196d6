/*
 * Parses NetFlow V9 template FlowSets into V9Template objects and reads values out of flow records
 * laid out by them. ParseTemplateFlowSet walks the FlowSet, cuts out each template using its field
 * count, and builds a V9Template from each slice. The constructor walks the field descriptors,
 * adds up each field's offset inside a flow record, stores the known field types and checks their
 * lengths. A template stays valid only if the field lengths pass, the record length fits in a
 * ushort, and the map ends up with as many entries as V9TemplateField defines. GetField, GetOffset
 * and GetLength refuse invalid templates, and record bytes are read as big-endian.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// Represents a NetFlow V9 template
    /// </summary>
    /// <seealso cref="http://www.cisco.com/en/US/technologies/tk648/tk362/technologies_white_paper09186a00800a3db9.html"/>
    internal partial class V9Template : IFlowTemplate
    {
        // offsets into template
        private const int FLOWSET_LENGTH_OFFSET = 2;
        /// <summary>
        /// Starts false; the constructor sets it true and then clears it when any later check
        /// fails.
        /// </summary>
        private bool _isValid = false;

        // offsets into template field
        private const int TEMPLATE_ID_OFFSET = 0;
        private const int FIELD_COUNT_OFFSET = 2;

        /// <summary>
        /// The ID for this template.
        /// <para>
        /// A number greater than 255 (0 - 255 is reserved for flow set IDs)
        /// </para>
        /// </summary>
        public ushort TemplateID
        {
            get
	      {
                return _templateID;
                }
        }

        /// <summary>
        /// Indicates whether this template is valid; 
        /// <para>
        /// i.e. all fields have been recognized and lengths make sense
        /// </para>
        /// </summary>
        public bool IsValid
        {
            get
            {
                return _isValid;
            }
        }

        /// <summary>
        /// The length of a single flow record represented by this template
        /// </summary>
        public ushort FlowRecordLength
        {
            get
            {
                return _recordLength;
            }
        }

        public static IEnumerable<V9Template> ParseTemplateFlowSet(ArrayFragment<byte> buffer, int offset)
        {
            // A template FlowSet has ID 0, so a nonzero byte in either of the two ID bytes rejects
            // the buffer.
            if ((buffer[offset] | buffer[offset + 1]) != 0)
            {
                throw new ArgumentOutOfRangeException("buffer",
                    "FlowSet ID is nonzero.");
            }

            // peek length from FlowSet header
            int flowSetLength = (Convert.ToInt32(buffer[offset + FLOWSET_LENGTH_OFFSET]) << 8)
                                + buffer[offset + FLOWSET_LENGTH_OFFSET + 1];


            // The declared length counts the 4-byte FlowSet header, so templates start after it.
            // For example, with flowSetLength 28, one five-field template takes 4 + 4*5 = 24
            // bytes, which ends exactly at the limit.
            int current = offset + 2 /* flowset id */ + 2 /* flowset length */;

            List<V9Template> templates = new List<V9Template>();

            while (current < offset + flowSetLength)
            {
                // At least 4 bytes must remain, because GetTemplateLength reads the field count
                // from bytes 2 and 3 of the template header.
                if (current + 4 > offset + flowSetLength)
                {
                    throw new ArgumentException("Length of flow records does not match declared FlowSet length");
                }

                int templateLength = GetTemplateLength(buffer, current);

                // Stops a template from reaching past the declared FlowSet end into the following
                // data.
                if (current + templateLength > offset + flowSetLength)
                {
                    throw new ArgumentException("Length of flow records does not match declared FlowSet length");
                }

                templates.Add(new V9Template(new FlowBuffer(buffer, current,  templateLength)));

                current += templateLength;
            }

            if (current != offset + flowSetLength)
            {
                throw new ArgumentException("Length of flow records does not match declared FlowSet length");
            }

            return templates;
        }

        public V9Template(FlowBuffer buffer)
        {
            // IDs 0 to 255 are FlowSet IDs, so any smaller value means the buffer is not a
            // template record.
            _templateID = ReadUshort(buffer, TEMPLATE_ID_OFFSET);

            if (_templateID < 256)
            {
                throw new ArgumentOutOfRangeException(
                    "Invalid template ID; template IDs must be greater than 255.");
            }

            int fieldCount = ReadUshort(buffer, FIELD_COUNT_OFFSET);

            // templates do not validate until they are proven otherwise
            _isValid = true;

            // The first field descriptor follows the 2-byte template ID and the 2-byte field
            // count.
            int offset = TEMPLATE_ID_OFFSET + 2 /* template id */ + 2 /* field count */;

            // This is the position inside a flow record, not inside the template buffer.
            ushort currentOffset = 0;

            // This struct is reused for every field; because it is a value type, each Add stores a
            // separate copy.
            TemplateFieldInfo templateField = new TemplateFieldInfo();
            for (int i = 0; i < fieldCount; i++) // for each field defined in template, parse field data
            {
                ushort fieldType = ReadUshort(buffer, offset);
                templateField.Offset = currentOffset;
                offset += 2;
                templateField.Length = ReadUshort(buffer, offset);
                // This check runs before the ushort addition, which would wrap. For example, 65000
                // + 1000 marks the template invalid, and currentOffset wraps to 464.
                if (currentOffset + templateField.Length > ushort.MaxValue)
                {
                    _isValid = false;
                }
                currentOffset += templateField.Length;
                offset += 2;

                // Unknown field types are skipped, but both offsets have already moved past them,
                // so the offsets of later known fields stay correct.
                if (Enum.IsDefined(typeof(V9TemplateField), fieldType))
	            {
		            templateField.FieldType = (V9TemplateField)fieldType;
                    CheckFieldLength(templateField);
                    // Dictionary.Add throws ArgumentException if a template lists the same known
                    // field type twice.
                    _fieldMap.Add(templateField.FieldType, templateField);
	            }
            }

            _recordLength = currentOffset;

            // If any defined field type is missing, the template is invalid, so later lookups on a
            // valid template cannot miss a key.
            if (_fieldMap.Count != Enum.GetValues(typeof(V9TemplateField)).Length)
            {
                _isValid = false;
            }
        }

        private struct TemplateFieldInfo
        {
            public V9TemplateField FieldType;
            public ushort Offset;
            public ushort Length;
        }

        /// <summary>
        /// Checks field data to ensure lengths are set properly,
        /// particularly for fields that have "reduced-size encoding" (i.e. ones that can be less than 8 bytes)
        /// </summary>
        /// <param name="fieldInfo"></param>
        /// <remarks>
        /// Reference RFC 3954 and "FluxTable.pdf" as obtained from
        /// http://www.cisco.com/en/US/docs/ios/netflow/command/reference/nff_book_XML.html
        /// </remarks>
        private void CheckFieldLength(TemplateFieldInfo fieldInfo)
        {
            // The default range is 1 to 8 bytes because GetField packs each value into a 64-bit
            // integer.
            int minLength = 1;
            int maxLength = 8;

            switch (fieldInfo.FieldType)
            {
                case V9TemplateField.SourcePort:
                    minLength = 2;
                    break;
                case V9TemplateField.SourceAddress:
                    minLength = 4;
                    maxLength = 4;
                    break;
                case V9TemplateField.InterfaceRx:
                    minLength = 2;
                    break;
                case V9TemplateField.Bytes:
                    break;
                case V9TemplateField.Packets:
                    break;
                case V9TemplateField.Protocol:
                    break;
                case V9TemplateField.ToS:
                    break;
                case V9TemplateField.DestPort:
                    minLength = 2;
                    break;
                case V9TemplateField.DestAddress:
                    minLength = 4;
                    maxLength = 4;
                    break;
                case V9TemplateField.InterfaceTx:
                    minLength = 2;
                    break;
                default:
                    break;
            }

            // A bad length only clears the valid flag; it does not throw, so parsing continues.
            if ((fieldInfo.Length < minLength) || (fieldInfo.Length > maxLength))
            {
                _isValid = false;
            }
        }


        /// <summary>
        /// The field is read from a record buffer laid out by this template; the offset is relative
        /// to the start of the record.
        /// </summary>
        public ulong GetField(FlowBuffer buffer, V9TemplateField field)
        {
            if (!_isValid)
            {
                ThrowInvalid();
            }

            TemplateFieldInfo fieldInfo = _fieldMap[field];

            // note: currently this assumes big-endian data

            byte[] rawBytes = new byte[8];

            // ensure the length is correct by padding the data with zeros
            buffer.CopyTo(rawBytes, fieldInfo.Offset, fieldInfo.Length, 8 - fieldInfo.Length);

            // for easy conversion
            Array.Reverse(rawBytes);

            // The reversal turns the big-endian bytes into the order that BitConverter expects on
            // a little-endian host. For example, port bytes 01 BB padded to 00 00 00 00 00 00 01
            // BB become BB 01 00 ..., which reads as 0x01BB = 443.
            return BitConverter.ToUInt64(rawBytes, 0);
        }

        /// <summary>
        /// This returns the byte position of the field within one flow record.
        /// </summary>
        public ushort GetOffset(V9TemplateField field)
        {
            if (!_isValid)
            {
                this.ThrowInvalid();
            }

            return _fieldMap[field].Offset;
        }

        public ushort GetLength(V9TemplateField field)
        {
            if (!_isValid)
            {
                this.ThrowInvalid();
            }

            return _fieldMap[field].Length;
        }

        private Dictionary<V9TemplateField, TemplateFieldInfo> _fieldMap = new Dictionary<V9TemplateField, TemplateFieldInfo>();
        private readonly ushort _templateID;
        private readonly ushort _recordLength;

        /// <summary>
        /// Each overload reads two bytes, high byte first, from a different buffer type.
        /// </summary>
        private static ushort ReadUshort(FlowBuffer buffer, int offset)
        {
            return Convert.ToUInt16((Convert.ToUInt16(buffer[offset]) << 8) + buffer[offset + 1]);
        }

        private static ushort ReadUshort(byte[] buffer, int offset)
        {
            return Convert.ToUInt16((Convert.ToUInt16(Buffer.GetByte(buffer, offset)) << 8) + Buffer.GetByte(buffer, offset + 1));
        }

        private static ushort ReadUshort(ArrayFragment<byte> buffer, int offset)
        {
            return Convert.ToUInt16((Convert.ToUInt16(buffer.GetByte(offset)) << 8) + buffer.GetByte(offset + 1));
        }

        /// <summary>
        /// This is the total byte size of one template. For example, a field count of 3 gives 4 +
        /// 4*3 = 16 bytes.
        /// </summary>
        private static int GetTemplateLength(ArrayFragment<byte> buffer, int offset)
        {
            return 4 /* template id + field count aka the "header" */
                   + 4 * ReadUshort(buffer, offset + 2); // 4 = fieldType (2 bytes) + fieldLength (2 bytes) 
        }

        /// <summary>
        /// This is shared by the three accessors so that they fail the same way when the template
        /// is invalid.
        /// </summary>
        private void ThrowInvalid()
        {
            throw new InvalidOperationException("Cannot get fields from an invalid template.");
        }
    }
}
