using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using ValteMex.Netflow.Config;
using ValteMex.Netflow.Reporting;
using ValteMex.Logging;

namespace ValteMex.Netflow.Web
{
    /// <summary>
    /// Registry of the running background report queries of the top-N resources (011's SQL
    /// generation of reports), keyed by caller-supplied objects. A result is read once (IAsyncNTAResult.GetData), so
    /// each interval's data is merged into the entry's dataset, and the top rows' ids are kept for
    /// the next interval's query. The web generation has its own (ValteMex.Netflow.Web.Reporting).
    /// </summary>
    public static class AsyncResultManager
    {
        private static readonly Log log = new Log("AsyncResultManager");
        private static readonly Dictionary<object, ResourceResults> _results = new Dictionary<object, ResourceResults>();
        private static readonly ReaderWriterLock _myLock = new ReaderWriterLock();
        private static DateTime _lastCleanup = DateTime.Now;
        private static readonly TimeSpan _timeout = TimeSpan.FromMinutes(5);

        private class ResourceResults
        {
            public ReportingDS Dataset;
            public IAsyncNTAResult Result;
            public int Interval;
            public DateTime LastUpdate;
            public bool Live;
            public ArrayList TopXXObjects = new ArrayList();
        }

        /// <summary>Cancels the query before dropping the entry. An unknown key is ignored.</summary>
        public static void RemoveRequest(object key)
        {
            _myLock.AcquireWriterLock(250);
            try
            {
                if (_results.ContainsKey(key))
                {
                    _results[key].Result.Cancel();
                    _results.Remove(key);
                }
            }
            finally
            {
                _myLock.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// A known key keeps its merged dataset and ids (the next interval of a progressive load);
        /// only the query, the intervals left and the timestamp are replaced.
        /// </summary>
        public static object AddResult(IAsyncNTAResult result, object key, int interval)
        {
            if (result == null)
                throw new ArgumentNullException("result");

            _myLock.AcquireWriterLock(250);
            try
            {
                log.DebugFormat("Adding result {0} with key {1}", result, key);
                ResourceResults rr;
                if (!_results.TryGetValue(key, out rr))
                    _results.Add(key, rr = new ResourceResults());
                rr.Result = result;
                rr.Interval = interval;
                rr.LastUpdate = DateTime.Now;
            }
            finally
            {
                _myLock.ReleaseWriterLock();
            }
            return key;
        }

        /// <summary>Throws KeyNotFoundException for an unknown key.</summary>
        public static IAsyncNTAResult GetResult(object key)
        {
            _myLock.AcquireReaderLock(250);
            try
            {
                _results[key].LastUpdate = DateTime.Now;
                return _results[key].Result;
            }
            finally
            {
                _myLock.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Reads the completed query's data (once; a disposed query gives none), merges it into the
        /// entry's dataset and returns that with the intervals left. The entry stays. Throws
        /// KeyNotFoundException for an unknown key.
        /// </summary>
        public static KeyValuePair<ReportingDS, int> RemoveResult(object key, string resourceName)
        {
            _myLock.AcquireWriterLock(250);
            try
            {
                ResourceResults rr = _results[key];
                if (!rr.Result.IsDisposed)
                {
                    ReportingDS data = rr.Result.GetData(resourceName, rr.TopXXObjects);
                    if (rr.Dataset == null)
                        rr.Dataset = new ReportingDS();
                    rr.Dataset.Merge(data);
                }
                return new KeyValuePair<ReportingDS, int>(rr.Dataset, rr.Interval);
            }
            finally
            {
                _myLock.ReleaseWriterLock();
            }
        }

        /// <summary>The ids of the top rows read so far: the items the next interval's query asks for.</summary>
        public static ArrayList GetResultIDs(object key)
        {
            _myLock.AcquireReaderLock(250);
            try
            {
                return _results[key].TopXXObjects;
            }
            finally
            {
                _myLock.ReleaseReaderLock();
            }
        }

        /// <summary>Live entries are skipped by CleanUp. Unknown keys are ignored.</summary>
        public static void MarkResultAsLive(object key, bool live)
        {
            _myLock.AcquireWriterLock(500);
            try
            {
                if (_results.ContainsKey(key))
                {
                    _results[key].Live = live;
                    _results[key].LastUpdate = DateTime.Now;
                }
            }
            finally
            {
                _myLock.ReleaseWriterLock();
            }
        }

        public static TimeSpan ActivityTimeout
        {
            get { return _timeout; }
        }

        /// <summary>At most one sweep every 30 seconds, with the module's activity timeout (minutes).</summary>
        public static void CleanUp()
        {
            if (_lastCleanup.AddSeconds(30) < DateTime.Now)
                CleanUp(new TimeSpan(0, ModuleConfig.AsyncActivityTimeout, 0), true);
        }

        /// <summary>Cancels and drops the entries not live (with checkDate, only those idle longer than timeout).</summary>
        public static void CleanUp(TimeSpan timeout, bool checkDate)
        {
            _myLock.AcquireWriterLock(500);
            try
            {
                List<object> keysToRemove = new List<object>();
                foreach (KeyValuePair<object, ResourceResults> entry in _results)
                {
                    if (entry.Value.Live || (checkDate && entry.Value.LastUpdate.Add(timeout) >= DateTime.Now))
                        continue;
                    try
                    {
                        entry.Value.Result.Cancel();
                        keysToRemove.Add(entry.Key);
                    }
                    catch (Exception ex)
                    {
                        log.Error("Failure cancelling abandoned IAsyncNTAResult.", ex);
                    }
                }
                foreach (object key in keysToRemove)
                    _results.Remove(key);
            }
            finally
            {
                _lastCleanup = DateTime.Now;
                _myLock.ReleaseWriterLock();
            }
        }
    }
}
