/*
 * Carries event data for NetFlow processing. One type wraps the flow packet to handle, and the
 * other holds a flag telling whether a flush queue crossed its limit.
 */
using System;

namespace ValteMex.Orion.NetFlow
{
    class ProcessPacketEventArgs : EventArgs
    {
        public readonly IFlowPacket Packet;
        public ProcessPacketEventArgs(IFlowPacket packet)
        {
            Packet = packet;
        }
    }
    
    class FlushQueueCrossLimitEventArgs : EventArgs
    {
        readonly bool _overLimit;
        public FlushQueueCrossLimitEventArgs(bool overLimit)
        {
            _overLimit = overLimit;
        }

        public bool OverLimit
        {
            get { return _overLimit; }
        }
    }
}
