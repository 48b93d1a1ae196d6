// Stand-in for the maker's SNMP library (ValteMex.Net.SNMP, not available): the BER encoding of SNMP v1/v2c messages
// (RFC 1157, RFC 3416) that the manager and the device share.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ValteMex.Net.SNMP
{
    internal static class Ber
    {
        public const byte Integer = 0x02, OctetString = 0x04, Null = 0x05, ObjectId = 0x06, Sequence = 0x30;
        public const byte GetRequest = 0xA0, GetNextRequest = 0xA1, Response = 0xA2, GetBulkRequest = 0xA5;
        public const byte EndOfMibView = 0x82;

        public static byte[] Tlv(byte tag, params byte[][] contents)
        {
            byte[] body = contents.SelectMany(c => c).ToArray();
            var result = new List<byte> { tag };
            if (body.Length < 0x80)
                result.Add((byte)body.Length);
            else
            {
                byte[] length = BitConverter.GetBytes(body.Length).Reverse().SkipWhile(b => b == 0).ToArray();
                result.Add((byte)(0x80 | length.Length));
                result.AddRange(length);
            }
            result.AddRange(body);
            return result.ToArray();
        }

        public static byte[] Int(long value)
        {
            var bytes = new List<byte>();
            do
            {
                bytes.Insert(0, (byte)value);
                value >>= 8;
            }
            while (value != 0 && value != -1);
            if (value == 0 && (bytes[0] & 0x80) != 0) bytes.Insert(0, 0);
            if (value == -1 && (bytes[0] & 0x80) == 0) bytes.Insert(0, 0xFF);
            return Tlv(Integer, bytes.ToArray());
        }

        public static byte[] Str(string value)
        {
            return Tlv(OctetString, Encoding.ASCII.GetBytes(value ?? string.Empty));
        }

        public static byte[] Oid(string oid)
        {
            uint[] arcs = oid.Trim('.').Split('.').Select(uint.Parse).ToArray();
            // BER writes 40 × first + second arc in base 128; here it is cut to one byte: 2.100
            // (180) becomes the lone byte 0xB4.
            var bytes = new List<byte> { (byte)(arcs[0] * 40 + arcs[1]) };
            foreach (uint arc in arcs.Skip(2))
            {
                var chunk = new List<byte> { (byte)(arc & 0x7F) };
                for (uint rest = arc >> 7; rest > 0; rest >>= 7)
                    chunk.Insert(0, (byte)(0x80 | (rest & 0x7F)));
                bytes.AddRange(chunk);
            }
            return Tlv(ObjectId, bytes.ToArray());
        }

        /// <summary>A message: version, community and a PDU of request ID, two integers and the variable bindings.</summary>
        public static byte[] Message(int version, string community, byte pduType, int requestId, int second, int third, IEnumerable<KeyValuePair<string, byte[]>> bindings)
        {
            byte[][] varBinds = bindings.Select(b => Tlv(Sequence, Oid(b.Key), b.Value)).ToArray();
            return Tlv(Sequence, Int(version), Str(community), Tlv(pduType, Int(requestId), Int(second), Int(third), Tlv(Sequence, varBinds)));
        }

        /// <summary>Reads one element at the position: its tag and contents; the position moves past it.</summary>
        public static byte Read(byte[] data, ref int position, out byte[] contents)
        {
            byte tag = data[position++];
            int length = data[position++];
            if ((length & 0x80) != 0)
            {
                int count = length & 0x7F;
                length = 0;
                for (int i = 0; i < count; i++)
                    length = (length << 8) | data[position++];
            }
            contents = new byte[length];
            Array.Copy(data, position, contents, 0, length);
            position += length;
            return tag;
        }

        public static long ToInt(byte[] contents)
        {
            long value = (contents.Length > 0 && (contents[0] & 0x80) != 0) ? -1 : 0;
            foreach (byte b in contents)
                value = (value << 8) | b;
            return value;
        }

        public static string ToOid(byte[] contents)
        {
            // BER reads a first value of 80 or more as arc 2; here 2.40 (120) reads back as 3.0.
            var arcs = new List<string> { (contents[0] / 40).ToString(), (contents[0] % 40).ToString() };
            ulong arc = 0;
            for (int i = 1; i < contents.Length; i++)
            {
                arc = (arc << 7) | (uint)(contents[i] & 0x7F);
                if ((contents[i] & 0x80) == 0)
                {
                    arcs.Add(arc.ToString());
                    arc = 0;
                }
            }
            return string.Join(".", arcs);
        }

        /// <summary>A value as text: strings as they are, numbers in decimal, OIDs dotted; null for no value.</summary>
        public static string ToText(byte tag, byte[] contents)
        {
            switch (tag)
            {
                // ASCII turns every byte above 0x7F into '?', although an SNMP octet string may
                // hold any bytes.
                case OctetString: return Encoding.ASCII.GetString(contents);
                case ObjectId: return ToOid(contents);
                case Integer: return ToInt(contents).ToString();
                case 0x41: case 0x42: case 0x43: case 0x46: return contents.Aggregate(0UL, (v, b) => (v << 8) | b).ToString();
                case 0x40: return string.Join(".", contents);
                default: return null;
            }
        }

        /// <summary>Splits a message into its version, community, PDU type, the PDU's three integers and its bindings.</summary>
        public static List<KeyValuePair<string, KeyValuePair<byte, byte[]>>> Parse(byte[] data, out int version, out string community, out byte pduType, out int requestId, out int second, out int third)
        {
            int position = 0;
            byte[] message, contents, pdu;
            Read(data, ref position, out message);
            position = 0;
            Read(message, ref position, out contents);
            version = (int)ToInt(contents);
            Read(message, ref position, out contents);
            community = Encoding.ASCII.GetString(contents);
            pduType = Read(message, ref position, out pdu);
            position = 0;
            Read(pdu, ref position, out contents);
            requestId = (int)ToInt(contents);
            Read(pdu, ref position, out contents);
            second = (int)ToInt(contents);
            Read(pdu, ref position, out contents);
            third = (int)ToInt(contents);
            byte[] list;
            Read(pdu, ref position, out list);
            var bindings = new List<KeyValuePair<string, KeyValuePair<byte, byte[]>>>();
            for (int i = 0; i < list.Length;)
            {
                byte[] binding, oid, value;
                Read(list, ref i, out binding);
                int j = 0;
                Read(binding, ref j, out oid);
                byte tag = Read(binding, ref j, out value);
                bindings.Add(new KeyValuePair<string, KeyValuePair<byte, byte[]>>(ToOid(oid), new KeyValuePair<byte, byte[]>(tag, value)));
            }
            return bindings;
        }
    }
}
