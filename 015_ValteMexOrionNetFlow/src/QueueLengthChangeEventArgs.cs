using System;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// The new length of the received-packet queue.
    /// </summary>
    internal class QueueLengthChangeEventArgs : EventArgs
    {
        public readonly int QueueLength;

        public QueueLengthChangeEventArgs(int queueLength)
        {
            QueueLength = queueLength;
        }
    }
}
