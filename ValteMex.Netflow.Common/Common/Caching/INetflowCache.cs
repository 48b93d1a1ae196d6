using System;
using System.Collections;

namespace ValteMex.Netflow.Common.Caching
{
    /// <summary>
    /// A cache of values by key; an item may depend on other keys and expires absolutely or after
    /// a sliding time.
    /// </summary>
    public interface INetflowCache : IEnumerable
    {
        int Count { get; }
        void Set(string key, string[] associatedKeys, object value, DateTime absoluteExpiration, NetflowCacheItemUpdateCallback onUpdateCallback);
        void Set(string key, string[] associatedKeys, object value, TimeSpan slidingExpiration, NetflowCacheItemUpdateCallback onUpdateCallback);
        object Get(string key);
        object Remove(string key);
    }
}
