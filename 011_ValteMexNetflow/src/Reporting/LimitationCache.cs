/*
 * Stores one list of limitation strings per user name, stamped with the local time it was stored,
 * behind a single lock so each add, freshness check or read runs as one step. Callers test an
 * entry's age with ContainsValidEntry and then read it with GetCachedEntry; these are two separate
 * locked calls, so the entry may be replaced in between.
 */
using System;
using System.Collections.Generic;

namespace ValteMex.Netflow.Reporting
{
    internal class LimitationCache
    {
        private Dictionary<string, CacheData> cache = new Dictionary<string, CacheData>();
        private object syncObject = new object();

        internal void AddToCache(string userName, IList<string> whereClause)
        {
            lock (this.syncObject)
            {
                CacheData cacheData = new CacheData();
                cacheData.TimeStamp = DateTime.Now;
                cacheData.Limitations = whereClause;

                // Dictionary.Add throws on an existing key, so any earlier entry for this user is
                // removed first; Remove on a missing key just returns false.
                this.cache.Remove(userName);
                this.cache.Add(userName, cacheData);
            }
        }

        internal bool ContainsValidEntry(string userName, TimeSpan timeSpan)
        {
            lock (this.syncObject)
            {
                CacheData cachedUser;
                // Strict less-than: with a 60 s span, an entry stored 59 s ago is valid and one
                // stored exactly 60 s ago is not.
                if (this.cache.TryGetValue(userName, out cachedUser) && DateTime.Now - cachedUser.TimeStamp < timeSpan)
                {
                    return true;
                }
                return false;
            }
        }

        internal IList<string> GetCachedEntry(string userName)
        {
            lock (this.syncObject)
            {
                CacheData data;
                // No age check here; a missing user and a stored null list both give null.
                if (this.cache.TryGetValue(userName, out data))
                {
                    return data.Limitations;
                }
                return null;
            }
        }

        private struct CacheData
        {
            public DateTime TimeStamp;
            public IList<string> Limitations;
        }
    }
}
