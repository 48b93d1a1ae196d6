/*
 * Exception carrying the protocol name and version number that could not be handled. Both values
 * are set once by the internal constructor and are readable only inside the assembly.
 */
using System;

namespace ValteMex.Orion.NetFlow
{
    class UnsupportedProtocolVersionException : Exception
    {
        private readonly string protocol;
        private readonly int version;

        internal int Version
        {
            get { return version; }
        }

        internal string Protocol
        {
            get { return protocol; }
        }

        internal UnsupportedProtocolVersionException(string protocol, int version)
        {
            this.protocol = protocol;
            this.version = version;
        }
    }
}
