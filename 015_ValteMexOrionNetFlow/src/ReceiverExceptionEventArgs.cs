using System;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// Carries the message of an error met while receiving or parsing a datagram.
    /// </summary>
    internal class ReceiverExceptionEventArgs : EventArgs
    {
        public readonly string Message;

        public ReceiverExceptionEventArgs(string message)
        {
            Message = message;
        }
    }
}
