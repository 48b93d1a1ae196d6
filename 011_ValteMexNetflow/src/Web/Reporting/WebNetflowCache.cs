/*
 * Adapts the ASP.NET application cache to INetflowCache. Each value is stored inside a
 * NetflowCacheItem together with its callback. An entry gets either an absolute or a sliding
 * expiration, plus an optional dependency on other cache keys. Get and Remove unwrap the stored
 * value. When ASP.NET evicts an entry, the reason is translated and passed to the item's remove
 * callback, if it has one. One shared instance is created lazily from the first HttpContext
 * supplied.
 */
using System;
using System.Web;
using System.Web.Caching;

namespace ValteMex.Netflow.Web.Reporting
{
    using System.Collections;
    using Netflow.Common.Caching;

    public class WebNetflowCache : INetflowCache 
    {
        private static object syncLocker = new Object();
        private static ValteMex.Logging.Log log = new ValteMex.Logging.Log();

        private static WebNetflowCache instance = null;

        /// <summary>
        /// The lock ensures the instance is created once. The first caller's HttpContext fixes
        /// which cache is used, and contexts passed later are ignored.
        /// </summary>
        public static WebNetflowCache Instance(HttpContext httpContext)
        {
            lock (syncLocker)
            {
                if (instance == null)
                {
                    instance = new WebNetflowCache(httpContext);
                }
                return instance;
            }
        }

        Cache cache;

        private WebNetflowCache(HttpContext httpContext)
        {
            this.cache = httpContext.Cache;
        }
        
        /// <summary>
        /// Maps the four ASP.NET reasons one to one. Any other value throws NotSupportedException.
        /// </summary>
        protected NetflowCacheItemRemovedReason GetNetflowCacheItemRemovedReason(CacheItemRemovedReason reason)
        {
            switch(reason)
            {
                case CacheItemRemovedReason.DependencyChanged:
                    return NetflowCacheItemRemovedReason.DependencyChanged;
                case CacheItemRemovedReason.Expired:
                    return NetflowCacheItemRemovedReason.Expired;
                case CacheItemRemovedReason.Removed:
                    return NetflowCacheItemRemovedReason.Removed;
                case CacheItemRemovedReason.Underused:
                    return NetflowCacheItemRemovedReason.Underused;
                default:
                    throw new NotSupportedException();

            }
        }

        /// <summary>
        /// Runs when ASP.NET evicts an entry. It assumes the value is a NetflowCacheItem, which is
        /// what SetInternal stores.
        /// </summary>
        protected void ItemRemovedCallback(string key, object itemValue, CacheItemRemovedReason reason)
        {
            NetflowCacheItem cacheItem = (NetflowCacheItem) itemValue;
            object operationalValue = cacheItem.Value;
            NetflowCacheItemRemovedReason netflowCacheReason = GetNetflowCacheItemRemovedReason(reason);

            if (log.IsDebugEnabled)
            {
                log.DebugFormat("Remove: key=[{0}], value={1}, reason={2}", key, cacheItem.Value, netflowCacheReason);
            }

            if (cacheItem.OnRemoveCallback != null)
            {
                cacheItem.OnRemoveCallback(key, operationalValue, netflowCacheReason);
            }
        }

        #region INetflowCache Members

        public int Count
        {
            // Counts every entry in the shared ASP.NET cache, including entries not stored through
            // this class.
            get { return cache.Count; }
        }

        public void Set(string key, string[] associatedKeys, object value, DateTime absoluteExpiration, NetflowCacheItemUpdateCallback onUpdateCallback)
        {
            // NoSlidingExpiration here, and NoAbsoluteExpiration in the other overload, keep the
            // two kinds of expiration apart. ASP.NET rejects an item that has both.
            SetInternal(key, associatedKeys, value, absoluteExpiration, Cache.NoSlidingExpiration, onUpdateCallback);
        }

        public void Set(string key, string[] associatedKeys, object value, TimeSpan slidingExpiration, NetflowCacheItemUpdateCallback onUpdateCallback)
        {
            SetInternal(key, associatedKeys, value, Cache.NoAbsoluteExpiration, slidingExpiration, onUpdateCallback);
        }

        protected void SetInternal(string key, string[] associatedKeys, object value, DateTime absoluteExpiration, TimeSpan slidingExpiration, NetflowCacheItemUpdateCallback onUpdateCallback)
        {
            if (log.IsDebugEnabled)
            {
                log.DebugFormat("Set: key=[{0}], value={1}, absoluteExpiration = {2}, slidingExpiration={3}, updateCallback={4}", key, value, absoluteExpiration, slidingExpiration, onUpdateCallback != null);
            }

            NetflowCacheItem cacheItem = new NetflowCacheItem() { Value = value, OnUpdateCallback = onUpdateCallback };
            CacheDependency cacheDependency = GetCacheDependency (associatedKeys);

            // Insert replaces any item already stored under key. The replaced item's removal
            // callback fires with reason Removed.
            cache.Insert(key, cacheItem, cacheDependency, absoluteExpiration, slidingExpiration, CacheItemPriority.Normal, ItemRemovedCallback);
        }

        protected CacheDependency GetCacheDependency (string[] associatedKeys)
        {
            if (associatedKeys == null)
            {
                return null;
            }
            else
            {
                // With files null, the dependency watches only the listed cache keys. Removing or
                // changing any of them evicts this item with reason DependencyChanged. Null keys
                // mean no dependency.
                return new CacheDependency(null, associatedKeys);
            }
        }

        public object Get(string key)
        {
            NetflowCacheItem cachedItem = (NetflowCacheItem) cache.Get(key);
            
            if (log.IsDebugEnabled)
            {
                log.DebugFormat("Get: key=[{0}], successfull={1}", key, (cachedItem != null));
            }

            // A missing or expired key returns null, so a stored null value and an absent key look
            // the same.
            if (cachedItem == null)
            {
                return cachedItem;
            }

            return cachedItem.Value;
        }

        public object Remove(string key)
        {
            NetflowCacheItem cachedItem = (NetflowCacheItem) cache.Remove(key);

            if (cachedItem == null)
            {
                return cachedItem;
            }

            return cachedItem.Value;
        }

        public IEnumerator GetEnumerator()
        {
            // Enumerates the raw cache entries, whose values are NetflowCacheItem wrappers rather
            // than unwrapped values.
            return cache.GetEnumerator();
        }

        #endregion
    }
}
