/*
 * Keeps one shared business-layer proxy behind a lock. The getter hands the proxy out only while
 * its state is Opened. Otherwise it clears the cached slot, closes the old proxy outside the lock
 * and returns null, and callers store a replacement through the setter.
 */
using System.ServiceModel;
using ValteMex.Netflow.Contracts;
using ValteMex.Logging;


namespace ValteMex.Netflow.Web
{
    internal class BusinessLayerCache
    {
        private static NTABusinessLayerProxy _cachedProxy = null;

        public static NTABusinessLayerProxy Channel
        {
            get
            {
                NTABusinessLayerProxy proxy;
                lock (_thisLock)
                {
                    if (_cachedProxy == null)
                    {
                        return null;
                    }

                    proxy = _cachedProxy;
                    if (proxy.State == CommunicationState.Opened)
                    {
                        return proxy;
                    }

                    _cachedProxy = null;
                }
                // Close is skipped for a Faulted channel, because Close on a faulted communication
                // object throws.
                if(proxy.State != CommunicationState.Faulted)
                    proxy.Close();
                return null;
            }

            set
            {
                lock (_thisLock)
                {
                    _cachedProxy = value;
                }
            }
        }

        private static readonly object _thisLock = new object();
    }
}
