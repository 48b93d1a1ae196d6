/*
 * Keeps one process-wide table of asynchronous report results, keyed by objects the caller chooses
 * and guarded by a single reader-writer lock. A caller registers a running result with AddResult,
 * then polls it with ExistResult or GetResult. Each RemoveResult call drains the new data the
 * result has produced and merges it into a dataset kept for that key. Entries leave the table only
 * through RemoveRequest, Clear or CleanUp, and each of these cancels the result before removing
 * its entry. CleanUp skips entries marked live.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Threading;
using System.Collections.Concurrent;
using ValteMex.Netflow.Config;
using ValteMex.Netflow.Web.Reporting;
using ValteMex.Logging;

namespace ValteMex.Netflow.Web.Reporting
{
    public class AsyncResultManager
    {
        private static readonly Log log = new Log("AsyncResultManager");
        /// <summary>
        /// Maps each key to its entry. Outside CompleteResults, every access takes _myLock, and
        /// CompleteResults runs only inside RemoveResult's writer lock.
        /// </summary>
        private static readonly Dictionary<object, ResourceResults> _results = new Dictionary<object, ResourceResults>();
        
        /// <summary>
        /// Each acquire passes a timeout in milliseconds. If the lock is not obtained in time,
        /// ReaderWriterLock throws ApplicationException. Each acquire sits before its try block, so
        /// no release is attempted in that case.
        /// </summary>
        private static readonly ReaderWriterLock _myLock = new ReaderWriterLock();
        /// <summary>
        /// CleanUp() compares against this value and skips a pass when the previous one ended less
        /// than 30 seconds ago.
        /// </summary>
        private static DateTime _lastCleanup = DateTime.Now;
        private static TimeSpan _timeout = TimeSpan.FromMinutes(5);

        /// <summary>
        /// One entry per key. It holds the running result and the dataset built from its drained
        /// data. It also holds the interval that RemoveResult returns, the last-touched time used
        /// by the timeout, and a Live flag that keeps CleanUp away from the entry.
        /// </summary>
        private class ResourceResults
        {
            public ValteMex.Netflow.Reporting.Common.ReportingDS Dataset;
            public IAsyncNTAResult Result;
            public int Interval = 0;
            public DateTime LastUpdate;
            public bool Live;
            public System.Collections.ArrayList TopXXObjects = new ArrayList();
        }

        public static void RemoveRequest(object key)
        {
            // A missing key is ignored. For an existing key the result is cancelled before the
            // entry is removed, so if Cancel throws, the entry stays in the table.
            _myLock.AcquireWriterLock(250);

            try
            {
                if (_results.ContainsKey(key))
                {
                    log.DebugFormat("Removing result {0} with key {1}", _results[key], key);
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
        /// Returns the key it was given. For an existing key, only the result, interval and
        /// timestamp are replaced. The entry keeps its Dataset, TopXXObjects and Live flag, and the
        /// previous result is not cancelled. A null result is rejected before any lock is taken.
        /// </summary>
        public static object AddResult(IAsyncNTAResult result, object key, int interval)
        {
            if (result == null)
            {
                throw new ArgumentNullException("result");
            }

            _myLock.AcquireWriterLock(250);

            try
            {
                log.DebugFormat("Adding result {0} with key {1}", result, key);

                //but check to see if the key exists..
                if (_results.ContainsKey(key))
                {
                    _results[key].Result = result;
                    _results[key].LastUpdate = DateTime.Now;
                    _results[key].Interval = interval;
                }
                else
                {
                    ResourceResults rr = new ResourceResults();
                    rr.Dataset = null;
                    rr.Result = result;
                    rr.Interval = interval;
                    rr.LastUpdate = DateTime.Now;

                    _results.Add(key, rr);
                }

            }
            finally {
                 _myLock.ReleaseWriterLock();
            }


            return key;
        }

        public static bool ExistResult(object key)
        {
            bool temp = false;

            _myLock.AcquireReaderLock(250);

            try
            {
                temp = _results.ContainsKey(key);
            }
            finally
            {
                _myLock.ReleaseReaderLock();
            }

            return temp;
        }

        /// <summary>
        /// An unknown key throws KeyNotFoundException. Reading a result also refreshes LastUpdate,
        /// so an entry that is being polled does not time out.
        /// </summary>
        public static IAsyncNTAResult GetResult(object key)
        {
            IAsyncNTAResult result;

            _myLock.AcquireReaderLock(250);

            try
            {
                log.DebugFormat("Acquiring result with key {0}", key);
                result = _results[key].Result;
                _results[key].LastUpdate = DateTime.Now;
            }
            finally
            {
                _myLock.ReleaseReaderLock();
            }


            return result;
        }

        /// <summary>
        /// Creates the key's dataset on the first merge and merges each later batch into it, so
        /// repeated drains build up one growing ReportingDS.
        /// </summary>
        private static Netflow.Reporting.Common.ReportingDS CompleteResults(object key, Netflow.Reporting.Common.ReportingDS data)
        {
            //merge results <resource results> & IASyncResult
            Netflow.Reporting.Common.ReportingDS returnedDS = _results[key].Dataset;

            //create a new dataset
            if (returnedDS == null)
            {
                returnedDS = new Netflow.Reporting.Common.ReportingDS();
                _results[key].Dataset = returnedDS;
            }


            returnedDS.Merge(data);

            return returnedDS;

        }

        /// <summary>
        /// The entry stays in the table. Returns the accumulated dataset together with the stored
        /// interval. dataSourceChanged stays true when data was drained or when the result is
        /// disposed; a disposed result leaves the stored dataset unchanged. It becomes false only
        /// when a result that is not disposed yields null. An unknown key throws
        /// KeyNotFoundException.
        /// </summary>
        public static KeyValuePair<ValteMex.Netflow.Reporting.Common.ReportingDS, int> RemoveResult(object key, string resourceName, out bool dataSourceChanged)
        {
            Netflow.Reporting.Common.ReportingDS returnedDS = null;
            dataSourceChanged = true;

            _myLock.AcquireWriterLock(250);

            int interval;

            try
            {
                log.DebugFormat("Removing result with key {0}", key);

                interval = _results[key].Interval;

                returnedDS = _results[key].Dataset;

                if (!_results[key].Result.IsDisposed)
                {
                    Netflow.Reporting.Common.ReportingDS temp = _results[key].Result.GetAndEraseData();
                    if (temp != null)
                    {
                        returnedDS = CompleteResults(key, temp);

                    }
                    else
                    {
                        dataSourceChanged = false;
                    }
                }

            }
            finally
            {
                _myLock.ReleaseWriterLock();
            }

            KeyValuePair<ValteMex.Netflow.Reporting.Common.ReportingDS, int> returnValue = new KeyValuePair<Netflow.Reporting.Common.ReportingDS, int>(returnedDS, interval);

            return returnValue;
        }

        /// <summary>
        /// ModuleConfig.AsyncActivityTimeout is read as minutes. Example: with a value of 5, an
        /// entry that is not live and was last touched 6 minutes ago is cancelled and removed.
        /// </summary>
        public static void CleanUp()
        {
            if (_lastCleanup.AddSeconds(30) < DateTime.Now)
            {
                CleanUp(new TimeSpan(0, ModuleConfig.AsyncActivityTimeout, 0), true);
            }
        }

        /// <summary>
        /// With checkDate false, every entry that is not live is removed whatever its age. Live
        /// entries are never removed here.
        /// </summary>
        public static void CleanUp(TimeSpan timeout, bool checkDate)
        {
            log.DebugFormat("Doing cleanup with timeout {0}", timeout);

            _myLock.AcquireWriterLock(500);

            try
            {
                // Keys are collected during the loop and removed afterwards, because changing a
                // Dictionary while enumerating it throws InvalidOperationException.
                List<object> keysToRemove = new List<object>();

                foreach (KeyValuePair<object, ResourceResults> resourceResults in _results)
                {
                    if (!resourceResults.Value.Live)
                    {
                        {
                            if (!checkDate || resourceResults.Value.LastUpdate.AddSeconds(timeout.TotalSeconds) < DateTime.Now)
                            {
                                log.DebugFormat("Found abandoned result with key {0}", resourceResults.Key);

                                // The key is added only after Cancel succeeds. An entry whose
                                // cancel throws is logged and left for a later pass.
                                try
                                {
                                    resourceResults.Value.Result.Cancel();
                                    keysToRemove.Add(resourceResults.Key);
                                }
                                catch (Exception ex)
                                {
                                    log.Error("Failure cancelling abandoned IAsyncNTAResult.", ex);
                                }

                            }

                        }
                    }
                }

                foreach (object key in keysToRemove)
                {
                    _results.Remove(key);
                }
            }
            finally
            {
                // Set in finally, so even a failed pass holds off the next throttled pass for 30
                // seconds.
                _lastCleanup = DateTime.Now;
                _myLock.ReleaseWriterLock();
            }
        }



        public static int Count
        {
            get {
                _myLock.AcquireReaderLock(250);

                try
                {
                    return _results.Count;
                }
                finally 
                {
                    _myLock.ReleaseReaderLock();
                }
                
            }
        }

        public static TimeSpan ActivityTimeout
        {
            get { return _timeout; }
            set { _timeout = value; }
        }

        public static System.Collections.ArrayList GetResultIDs(object key)
        {
            _myLock.AcquireReaderLock(250);

            try
            {
                // Returns the entry's own list, so a caller's changes to it stay with the entry.
                return _results[key].TopXXObjects;
            }
            finally
            {
                _myLock.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// If any Cancel throws, the exception propagates and no entry is removed.
        /// </summary>
        public static void Clear()
        {
            _myLock.AcquireWriterLock(500);

            try
            {
                foreach (ResourceResults rr in _results.Values)
                {
                    rr.Result.Cancel();
                }
                _results.Clear();
            }
            finally
            {
                _myLock.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Matches on the prefix of key.ToString(). If a Cancel throws, no entry is removed, even
        /// though earlier matches were already cancelled.
        /// </summary>
        public static void Clear(string objectprefix)
        {
            _myLock.AcquireWriterLock(500);

            try
            {
                List<object> keysToRemove = new List<object>();

                foreach (KeyValuePair<object, ResourceResults> results in _results)
                {
                    if (results.Key.ToString().StartsWith(objectprefix))
                    {
                        keysToRemove.Add(results.Key);
                        results.Value.Result.Cancel();
                    }
                }

                foreach (object key in keysToRemove)
                {
                    _results.Remove(key);
                }
            }
            finally
            {
                _myLock.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Live true keeps CleanUp from removing the entry. Either value also refreshes LastUpdate.
        /// A missing key is ignored.
        /// </summary>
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
    }
}
