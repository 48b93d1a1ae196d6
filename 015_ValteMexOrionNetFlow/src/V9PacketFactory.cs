/*
 * Builds NetFlow V9 packets from raw buffers and returns false rather than throwing when the first
 * two bytes do not decode to version 9 or when construction fails. One template cache per factory
 * instance is passed to every V9FlowPacket, so templates from earlier packets are available to
 * later ones.
 */
using System;
using System.Net;
using ValteMex.Logging;

namespace ValteMex.Orion.NetFlow
{
    class V9PacketFactory : IFlowPacketFactory
    {
        private static readonly Log _log = new Log();

        private readonly V9TemplateCache templateCache = new V9TemplateCache();

        #region IFlowPacketFactory Members
        public event EventHandler<PacketConstructedEventArgs> PacketConstructed;

        public event ReceiverExceptionEventHandler Error;

        public bool TryConstructPacket(ArrayFragment<byte> rawBuffer, int length, IPAddress sourceAddress, DateTime timeStamp, out IFlowPacket packet)
        {
            packet = null;
            UInt16 version = CommonPacketHelper.DecodeUInt16(rawBuffer, 0);
            if (version != 9)
            {
                return false;
            }

            try
            {
                packet = new V9FlowPacket(rawBuffer, length, sourceAddress, templateCache, timeStamp);
            }
            catch (InvalidV9TemplateException exc)
            {
                // Template failures are only logged as warnings and are not raised through Error.
                // packet stays null because the constructor threw before the assignment.
                _log.Warn(exc.Message);
                return false;
            }
            catch (Exception exc)
            {
                // Copying the handler to a local keeps it from becoming null between the check and
                // the call.
                ReceiverExceptionEventHandler error = Error;
                if (error != null)
                {
                    error(this, new ReceiverExceptionEventArgs(String.Format("Exception caught in V9PacketFactory: {0}", exc.Message)));
                }
                return false;
            }

            if (PacketConstructed != null)
            {
                PacketConstructed(this, new PacketConstructedEventArgs(packet.PDURecordCount, packet.PacketSize));
            }

            return true;
        }
        #endregion
    }
}
