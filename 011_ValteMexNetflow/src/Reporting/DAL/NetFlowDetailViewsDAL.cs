/*
 * Caches, per node, the oldest valid detail-view interval returned by
 * dbo.swsp_NetFlowGetViewMinimumInterval. It fetches a node's value on first request and again
 * once the cached entry is older than MaxAgeSeconds. All callers share one static dictionary
 * guarded by a ReaderWriterLock: lookups hold a reader lock, and Update upgrades it to a writer
 * lock for the refresh, then downgrades back before returning.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Threading;

using ValteMex.Orion.Common;

namespace ValteMex.Netflow.Reporting.DAL
{
    internal class NetFlowDetailViewsDAL
    {
        private static readonly Dictionary<long, DetailViewRecord> _viewIntervals = new Dictionary<long, DetailViewRecord>();
        private static readonly ReaderWriterLock _lock = new ReaderWriterLock();

        public static int MaxAgeSeconds = 30;

        public static int GetOldestDetailInterval(long nodeID)
        {
            const int LOCK_TIMEOUT = 250;

            // If the lock is not obtained within 250 ms, this throws instead of waiting longer.
            _lock.AcquireReaderLock(LOCK_TIMEOUT);
            try
            {
                if (_viewIntervals.ContainsKey(nodeID))
                {
                    TimeSpan age = DateTime.Now.Subtract(_viewIntervals[nodeID].LastUpdate);
                    // The comparison is strict: with MaxAgeSeconds 30, an entry refreshed 31
                    // seconds ago is reloaded, while one refreshed exactly 30 seconds ago is
                    // reused.
                    if (MaxAgeSeconds < age.TotalSeconds)
                        Update(nodeID);
                }
                else
                    Update(nodeID);

                return _viewIntervals[nodeID].OldestValidInterval;
            }
            finally
            {
                _lock.ReleaseReaderLock();
            }
        }


        private static void Update(long nodeID)
        {
            const int LOCK_TIMEOUT = 250;

            // This is only reached while the reader lock is held, and the downgrade in finally
            // returns it so the caller's ReleaseReaderLock stays balanced.
            LockCookie lc = _lock.UpgradeToWriterLock(LOCK_TIMEOUT);
            try
            {
                using (SqlCommand cmd = SqlHelper.GetStoredProcCommand("dbo.swsp_NetFlowGetViewMinimumInterval"))
                {
                    cmd.Parameters.AddWithValue("@NodeID", nodeID);

                    using (var reader = SqlHelper.ExecuteReader(cmd))
                    {
                        if (reader.Read())
                        {
                            DetailViewRecord newItem;
                            object obj = reader.GetValue(0);
                            // A null result becomes Int32.MaxValue.
                            if (obj != null && obj != DBNull.Value)
                                newItem.OldestValidInterval = reader.GetInt32(0);
                            else
                                newItem.OldestValidInterval = Int32.MaxValue;
                            newItem.LastUpdate = DateTime.Now;

                            _viewIntervals[nodeID] = newItem;
                        }
                        else
                            throw new InvalidOperationException(String.Format("No information found for NodeID {0}.", nodeID));
                    }
                }
            }
            finally
            {
                _lock.DowngradeFromWriterLock(ref lc);
            }
        }

        private struct DetailViewRecord
        {
            public int OldestValidInterval;
            public DateTime LastUpdate;
        }
    }
}
