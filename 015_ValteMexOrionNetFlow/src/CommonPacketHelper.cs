/*
 * Decodes big-endian unsigned integers from byte arrays or ArrayFragment views, and converts IPv4
 * addresses between a packed 32-bit value and a decimal form in which each octet takes three
 * digits. The 32-bit and 64-bit decoders are built from DecodeUInt16, and the first bytes in the
 * buffer are the most significant. IPAddressLongToInt unpacks the decimal form that
 * IPAddressIntToLong produces.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace ValteMex.Orion.NetFlow
{
	static class CommonPacketHelper
	{
		public static ushort DecodeUInt16(byte[] buffer, int offset)
		{
			// The offset points at the high byte, so bytes 0x01, 0x02 decode to 258.
			// Buffer.GetByte throws if offset + 1 falls outside the array.
			return (ushort)((Convert.ToUInt16(Buffer.GetByte(buffer, offset)) << 8) + Convert.ToUInt16(Buffer.GetByte(buffer, offset + 1)));
		}

		public static ushort DecodeUInt16(ArrayFragment<byte> buffer, int offset)
		{
			return (ushort)((Convert.ToUInt16(buffer.GetByte(offset)) << 8) + Convert.ToUInt16(buffer.GetByte(offset + 1)));
		}

		public static uint DecodeUInt32(byte[] buffer, int offset)
		{
			return ((Convert.ToUInt32(DecodeUInt16(buffer, offset)) << 16) + DecodeUInt16(buffer, offset + 2));
		}

		public static uint DecodeUInt32(ArrayFragment<byte> buffer, int offset)
		{
			return ((Convert.ToUInt32(DecodeUInt16(buffer, offset)) << 16) + DecodeUInt16(buffer, offset + 2));
		}

		public static ulong DecodeUInt64(byte[] buffer, int offset)
		{
			return ((Convert.ToUInt64(DecodeUInt32(buffer, offset)) << 32) + DecodeUInt32(buffer, offset + 4));
		}

		public static long IPAddressToLong(IPAddress ipAddressToConvert)
		{
			if (ipAddressToConvert.AddressFamily == AddressFamily.InterNetwork)
			{
				byte[] addressBytes = ipAddressToConvert.GetAddressBytes();
				return (Convert.ToUInt32(addressBytes[0]) << 24) + (Convert.ToUInt32(addressBytes[1]) << 16) + (Convert.ToUInt32(addressBytes[2]) << 8) + Convert.ToUInt32(addressBytes[3]);
			}

			return 0;
		}

        public static int IPAddressLongToInt(long input)
        {
            if (input > 255255255255)
                throw new ArgumentOutOfRangeException("Value need to be IPV4");
            
            long output = 0;
            long rest = input;
            long block = 0;

            block = (long)((double)rest * 0.000000001);
            output = output + (block << 24);
            rest = rest - block * 1000000000;

            block = (long)((double)rest * 0.000001);
            output = output + (block << 16);
            rest = rest - block * 1000000;

            block = (long)((double)rest * 0.001);
            output = output + (block << 8);
            rest = rest - block * 1000;

            output = output + rest;
            return (int)Convert.ToUInt32(output);
        }

        public static long IPAddressIntToLong(int value)
        {
            double output = 0;
            long input = value;

            output = output + ((input >> 24) & 0xFF) * 1000000000;
            output = output + ((input >> 16) & 0xFF) * 1000000;
            output = output + ((input >> 8) & 0xFF) * 1000;
            output = output + (input & 0xFF);

            return (long)output;
        }
	}
}
