/*
 * Event data that carries a single warning message string, set once in the constructor and exposed
 * read-only through WarningMessage.
 */
using System;

namespace ValteMex.Orion.NetFlow
{
    internal sealed class ListenerWarningEventArgs : EventArgs
    {
        private readonly string _warningMessage;

        public ListenerWarningEventArgs(string warningMessage)
        {
            _warningMessage = warningMessage;
        }

        public string WarningMessage
        {
            get { return _warningMessage; }
        }
    }
}
