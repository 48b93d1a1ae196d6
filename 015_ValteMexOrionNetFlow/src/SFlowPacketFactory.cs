/*
 * Builds sFlow packet objects from raw datagram bytes for the one sFlow version chosen at
 * construction (2, 4 or 5). TryConstructPacket reads the version from the first four bytes and
 * rejects any other version. It maps versions 2 and 4 to SFlowV4Packet and version 5 to
 * SFlowV5Packet. A parsing exception becomes the Error event and a false return, while a
 * successful build raises PacketConstructed with the packet's record count and size.
 */
using System;
using System.Net;

namespace ValteMex.Orion.NetFlow
{
    internal class SFlowPacketFactory : IFlowPacketFactory
    {

        public event EventHandler<PacketConstructedEventArgs> PacketConstructed;
        public event ReceiverExceptionEventHandler Error;

        private readonly int supportedVersion;

        public SFlowPacketFactory(int version)
        {
            // Any other version throws ArgumentException, so each factory instance accepts exactly
            // one version.
            switch (version)
            {
                case 2:
                case 4:
                case 5:
                    {
                        this.supportedVersion = version;
                        break;
                    }

                default:
                    {
                        throw new ArgumentException("supplied version is not supported", "version");
                    }
            }
        }

        public bool TryConstructPacket(ArrayFragment<byte> rawBuffer, int bufferLength, IPAddress sourceAddress, DateTime timeStamp, out IFlowPacket packet)
        {
            packet = null;

            // Reads the first four bytes as a big-endian 32-bit integer; for example, bytes 00 00
            // 00 05 give 5.
            var versionVal = ((System.Convert.ToInt32(rawBuffer[0])) << 24) + (System.Convert.ToInt32(rawBuffer[1]) << 16) + (System.Convert.ToInt32(rawBuffer[2]) << 8) + (System.Convert.ToInt32(rawBuffer[3]));

            // A buffer of another version is refused quietly, without raising Error.
            if (versionVal != supportedVersion)
            {
                return false;
            }

            // determine packet structure
            try
            {
                switch (versionVal)
                {
                    case 2:
                        {
                            // Version 2 uses the version-4 parser, which is told the actual
                            // version number.
                            packet = new SFlowV4Packet(2, rawBuffer, bufferLength, sourceAddress, timeStamp);
                            break;
                        }
                    case 4:
                        {
                            packet = new SFlowV4Packet(4, rawBuffer, bufferLength, sourceAddress, timeStamp);
                            break;
                        }
                    case 5:
                        {
                            packet = new SFlowV5Packet(rawBuffer, bufferLength, sourceAddress, timeStamp);
                            break;
                        }
                    default:
                        {
                            return false;
                        }
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is passed to subscribers, and the caller just sees
                // false.
                OnErrorRaised(new ReceiverExceptionEventArgs(string.Format("Exception caught in SFlowPacketFactory: {0}", ex.Message)));
                return false;
            }

            // fire event
            if (PacketConstructed != null)
                PacketConstructed(this, new PacketConstructedEventArgs(packet.PDURecordCount, packet.PacketSize));

            // PacketConstructed is raised only after a packet was built, not for a rejected
            // buffer.
            return true;
        }

        protected virtual void OnErrorRaised(ReceiverExceptionEventArgs e)
        {
            // With no subscribers, raising Error does nothing.
            if (Error != null)
                Error(this, e);
        }

    }
}
