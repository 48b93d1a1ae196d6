/*
 * Keeps a process-wide cache of reverse DNS results keyed by IP address string, backed by a
 * CacheBlock and filled through an IDnsResolver. The single instance is built once in the static
 * constructor. Every read checks the global on-demand cache setting first. When caching is
 * disabled, lookups miss and Resolve still calls the resolver but stores nothing.
 */
using System;
using System.Net;
using ValteMex.Netflow.DAL;

namespace ValteMex.Netflow.Web.DNS
{
    /// <summary>
    /// DNS in-memory cache client.
    /// This class is not thread-safe. You must handle its synchronization in your code, if you want to use member methods in multithread environment.
    /// </summary>
    public class DnsCache
    {
        private IDnsResolver _resolver;
        private ICacheBlock<string, IDnsResult> _cache;
        /// <summary>
        /// Created once by the static constructor; derived classes can reach it but cannot replace
        /// it, since it is readonly.
        /// </summary>
        protected static readonly DnsCache _instance;

        static DnsCache()
        {
            // These settings are passed unchanged to the CacheBlock named "DNSCache"; hits do not
            // extend an entry's lifetime because KeepAliveOnHit is false.
            CacheBlockSetting setting = new CacheBlockSetting();
            setting.MaxSize = 1000;
            setting.BlockInitialSize = 100;
            setting.MaxBlocks = 3;
            setting.RotationInterval = 4;
            setting.KeepAliveOnHit = false;

            var cache = new CacheBlock<string, IDnsResult>("DNSCache", setting);
            _instance = new DnsCache(new DnsResolver(), cache);
        }

        /// <summary>
        /// Both dependencies are required, and the handlers are attached to the cache passed in
        /// here, so a derived class can supply its own resolver and cache.
        /// </summary>
        protected DnsCache(IDnsResolver resolver, ICacheBlock<string, IDnsResult> cache)
        {
            if (resolver == null)
            {
                throw new ArgumentNullException("resolver");
            }

            if (cache == null)
            {
                throw new ArgumentNullException("cache");
            }

            _resolver = resolver;
            _cache = cache;

            cache.OnNewItem += CacheBlockOnNewItem;
            cache.OnDropBlock += CacheBlockOnDropBlock;
        }

        public static DnsCache Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Returns true only when the text parses as an IP address, i.e. the value is still a raw
        /// address rather than a name. Null or empty returns false.
        /// </summary>
        public static bool NeedResolve(string hostname)
        {
            if (string.IsNullOrEmpty(hostname))
            {
                return false;
            }

            IPAddress addr;
            return IPAddress.TryParse(hostname, out addr);
        }

        private void CacheBlockOnNewItem(object sender, CacheBlockNewItemEventArgs args)
        {
        }

        private void CacheBlockOnDropBlock(object sender, CacheBlockDropBlockEventArgs args)
        {
        }

        public bool TryGet(string ipAddress, out IDnsResult result)
        {
            result = null;

            if (!Enabled)
            {
                return false;
            }

            return _cache.TryGet(ipAddress, out result);
        }

        public bool Exist(string ipAddress)
        {
            if (!Enabled)
            {
                return false;
            }

            return _cache.Exist(ipAddress);
        }

        /// <summary>
        /// On a hit, result comes from the cache and the resolver is not called. On a miss, the
        /// resolver's answer is returned even when caching is disabled, but it is stored only while
        /// Enabled is true.
        /// </summary>
        public void Resolve(string ipAddress, out IDnsResult result)
        {
            if (TryGet(ipAddress, out result)) return;

            _resolver.Resolve(ipAddress, out result);

            if (!Enabled)
            {
                return;
            }
            
            _cache.Add(ipAddress, result);
        }

        public void Remove(string ipAddress)
        {
            // Unlike the lookups, removal does not check Enabled, so entries can be dropped even
            // while the cache is switched off.
            _cache.Remove(ipAddress);
        }

        public bool Enabled
        {
            // Read from global settings on every access, so toggling the setting takes effect
            // without rebuilding the cache.
            get { return GlobalSettingsDAL.DnsOnDemandServerCacheEnabled; }
        }
    }
}
