/*
 * Turns a raw datagram into an IPFIX packet when its first two bytes read 10, and shares one
 * template cache across every packet it builds. Template errors are logged as warnings, and other
 * exceptions go to the Error event; both return false. A packet that is built raises
 * PacketConstructed with its record count and size.
 */
using System;
using System.Net;
using ValteMex.Logging;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// IPFIX (version 10) packet factory; keeps the templates of all senders.
    /// </summary>
    internal class IPFIXFactory : IFlowPacketFactory
    {
        private static readonly Log _log = new Log();

        private readonly IPFIXTemplateCache templateCache = new IPFIXTemplateCache();

        public event EventHandler<PacketConstructedEventArgs> PacketConstructed;

        public event ReceiverExceptionEventHandler Error;

        public bool TryConstructPacket(ArrayFragment<byte> rawBuffer, int length, IPAddress sourceAddress, DateTime timeStamp, out IFlowPacket packet)
        {
            packet = null;
            // Any other version returns false at once, with packet null and no event raised.
            if (CommonPacketHelper.DecodeUInt16(rawBuffer, 0) != 10)
                return false;

            try
            {
                packet = new IPFIXFlowPacket(rawBuffer, length, sourceAddress, templateCache, timeStamp);
            }
            catch (IPFIXTemplateException exc)
            {
                _log.Warn(exc.Message);
                return false;
            }
            catch (Exception exc)
            {
                if (Error != null)
                    Error(this, new ReceiverExceptionEventArgs(String.Format("Exception caught in IPFIXFactory: {0}", exc.Message)));
                return false;
            }

            if (PacketConstructed != null)
                PacketConstructed(this, new PacketConstructedEventArgs(packet.PDURecordCount, packet.PacketSize));

            return true;
        }
    }
}
