using System;
using System.Net;

namespace ValteMex.NPM.Common
{
    internal static class HostHelper
    {
        /// <summary>
        /// Returns true when any address hostName resolves to is a loopback address or equals one
        /// of this machine's addresses. A null name throws ArgumentNullException and an empty name
        /// throws ArgumentException.
        /// </summary>
        public static bool IsLocal(string hostName)
        {
            if (hostName == null)
            {
                throw new ArgumentNullException("hostName");
            }

            if (hostName.Length == 0)
            {
                throw new ArgumentException("host name is empty", "hostName");
            }

            IPAddress[] serverAddresses;
            try
            {
                serverAddresses = Dns.GetHostAddresses(hostName);
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                // Add a special case for this typical situation:
                // The user enters the wrong machine name.
                // The corresponding DNS exception has the meaning
                // "the host could not be resolved".
                // Let's just return false in this case.
                if (ex.ErrorCode == 11001)  // WSAHOST_NOT_FOUND
                {
                    // A name that cannot be resolved is reported as not local rather than as an
                    // error. Every other socket error is rethrown.
                    return false;
                }

                throw;
            }

            // An empty string makes Dns return the addresses of the local machine.
            IPAddress[] localAddresses = Dns.GetHostAddresses(string.Empty);
            // we need to compare the source address to all identified addresses of the local machine
            foreach (var serverAddress in serverAddresses)
            {
                // we don't want to go further if socket address is a loopback address.
                if (IPAddress.IsLoopback(serverAddress))
                {
                    return true;
                }

                foreach (var localAddress in localAddresses)
                {
                    if (serverAddress.Equals(localAddress))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
