/*
 * Caches the results of reads from an AggregatedEntityDAL for the reporting layer. The top
 * flushing count per entity name and the oldest and newest age per AggregatedEntity are each
 * looked up in a KeyValueCache first. On a miss, the inner DAL is queried and the result stored.
 * The setter goes straight to the inner DAL and leaves the cache alone, so a count read earlier
 * can still be served from the cache until that entry is dropped.
 */
using System;
using ValteMex.Logging;
using ValteMex.Netflow.Common.Utility;
using ValteMex.Orion.NetFlow.DAL;
using ValteMex.Orion.NetFlow.Interfaces;

namespace ValteMex.Netflow.Reporting.DAL
{
    internal class AggregatedEntityDALCached : IAggregatedEntityDAL
    {
        private static readonly Log log = new Log();
        private readonly IAggregatedEntityDAL aggregatedEntityDal = new AggregatedEntityDAL();
        /// <summary>
        /// Both caches are built with a 60-second time span; the oldest and newest ages share this
        /// one cache, told apart by the key suffix.
        /// </summary>
        private readonly KeyValueCache<string, DateTime> entityAgeCache = new KeyValueCache<string, DateTime>(TimeSpan.FromSeconds(60));
        private readonly KeyValueCache<string, int> entityTopFlushingCountCache = new KeyValueCache<string, int>(TimeSpan.FromSeconds(60));

        public int GetTopFlushingCountForEntity(string entityName)
        {
            int topFlushingCount;
            // A miss loads the value from the database and stores it, so later calls with the same
            // name are answered from the cache.
            if (!entityTopFlushingCountCache.TryGetValue(entityName, out topFlushingCount))
            {
                log.DebugFormat("Top flushing count for entity {0} not found in cache, reading from DB.", entityName);
                topFlushingCount = aggregatedEntityDal.GetTopFlushingCountForEntity(entityName);
                entityTopFlushingCountCache.StoreValue(entityName, topFlushingCount);
            }
            else
            {
                log.DebugFormat("Top flushing count for entity {0} found in cache, returning value {1}.", entityName, topFlushingCount);
            }
            return topFlushingCount;
        }

        /// <summary>
        /// No cache entry is written or removed here.
        /// </summary>
        public bool SetTopFlushingCountForEntity(string entityName, int value, bool logToEventLog)
        {
            return aggregatedEntityDal.SetTopFlushingCountForEntity(entityName, value, logToEventLog);
        }

        public DateTime OldestEntityAge(AggregatedEntity entity)
        {
            // The suffix keeps the two ages of one entity apart in the shared cache. An entity
            // whose string form is X is stored under "XOldest" here and under "XNewest" in
            // NewestEntityAge.
            string entityString = entity + "Oldest";
            DateTime age;
            if (!entityAgeCache.TryGetValue(entityString, out age))
            {
                log.DebugFormat("Oldest entity age for {0} not found in cache, reading from DB.", entity);
                age = aggregatedEntityDal.OldestEntityAge(entity);
                entityAgeCache.StoreValue(entityString, age);
            }
            else
            {
                log.DebugFormat("Oldest entity age for {0} found in cache, returning value {1}.", entity, age);
            }
            return age;
        }

        public DateTime NewestEntityAge(AggregatedEntity entity)
        {
            string entityString = entity + "Newest";
            DateTime age;
            if (!entityAgeCache.TryGetValue(entityString, out age))
            {
                log.DebugFormat("Newest entity age for {0} not found in cache, reading from DB.", entity);
                age = aggregatedEntityDal.NewestEntityAge(entity);
                entityAgeCache.StoreValue(entityString, age);
            }
            else
            {
                log.DebugFormat("Newest entity age for {0} found in cache, returning value {1}.", entity, age);
            }
            return age;
        }
    }
}
