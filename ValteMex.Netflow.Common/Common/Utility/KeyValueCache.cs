/*
 * Each entry keeps its UTC store time beside the value. Every read and write runs under a lock on
 * the one dictionary, and an entry found too old is dropped by the read that finds it.
 */
using System;
using System.Collections.Generic;

namespace ValteMex.Netflow.Common.Utility
{
    /// <summary>
    /// Thread-safe key/value store whose entries expire a fixed time after they are stored.
    /// </summary>
    public class KeyValueCache<TKey, TValue>
    {
        private readonly TimeSpan lifetime;
        private readonly Dictionary<TKey, KeyValuePair<DateTime, TValue>> items = new Dictionary<TKey, KeyValuePair<DateTime, TValue>>();

        public KeyValueCache(TimeSpan lifetime)
        {
            this.lifetime = lifetime;
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            lock (items)
            {
                KeyValuePair<DateTime, TValue> item;
                // An age equal to the lifetime already counts as expired; UTC keeps ages steady
                // across daylight saving shifts.
                if (items.TryGetValue(key, out item) && DateTime.UtcNow - item.Key < lifetime)
                {
                    value = item.Value;
                    return true;
                }
                // Also runs for missing keys, where Remove does nothing.
                items.Remove(key);
                value = default(TValue);
                return false;
            }
        }

        public void StoreValue(TKey key, TValue value)
        {
            lock (items)
                items[key] = new KeyValuePair<DateTime, TValue>(DateTime.UtcNow, value);
        }
    }
}
