/*
 * Collects CBQoS SNMP poll results, converts them in the background and writes them out in
 * periodic batches. AddResult queues each raw result to a three-thread work group. There the
 * result processor converts it, and valid results are appended to a shared list guarded by _lock.
 * A scheduled task drains that list, orders the results by receive time and groups them per node.
 * It then drops any result not newer than the last time already accepted for that node and hands
 * the rest to the flushing strategy, whose groups a single-thread work group writes one at a time.
 * A performance counter tracks how many accepted results still wait to be flushed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Amib.Threading;
using ValteMex.Logging;
using ValteMex.Netflow.Common;
using ValteMex.Netflow.Common.Licensing;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Common.PerfStack;
using ValteMex.Orion.Core.Jobs2;
using ValteMex.Orion.NetFlow.Interfaces;

namespace ValteMex.Orion.NetFlow.Cbqos
{
    internal class CbqosResultManager : ICbqosResultManager
    {
        /// <summary>
        /// Upper bound on processing work items that run at the same time.
        /// </summary>
        private const int ProcessingThreadsCount = 3;

        private static readonly Log Log = new Log();

        private readonly ICbqosResultProcessor _resultProcessor;
        private readonly IScheduler _scheduler;
        private readonly ISmartThreadPool _threadPool;
        private readonly ICbqosFlushingStrategy _flushingStrategy;
        

        private readonly List<CbqosResult> _results;
        /// <summary>
        /// Newest ReceivedTime accepted per node ID, guarded by _lastFlushTimeLock; it is set when
        /// a result passes the filter, before that result is actually written.
        /// </summary>
        private readonly Dictionary<int, DateTime> _lastFlushTime;
        private readonly IWorkItemsGroup _processingGroup;
        private readonly IWorkItemsGroup _flushingGroup;
        private readonly object _lock = new object();
        private readonly object _lastFlushTimeLock = new object();

        /// <summary>
        /// Raised after each processed result with the node ID and whether the processor returned
        /// anything, so an invalid result still reports true; it is not raised when processing
        /// throws.
        /// </summary>
        public event Action<int, bool> ResultProcessed;

        public CbqosResultManager(ISmartThreadPool threadPool, ICbqosResultProcessor resultProcessor, ICbqosFlushingStrategy flushingStrategy)
        {
            _threadPool = threadPool;
            _resultProcessor = resultProcessor;
            _flushingStrategy = flushingStrategy;

            _lastFlushTime = new Dictionary<int, DateTime>();
            _results = new List<CbqosResult>();
            
            var processingGroupInfo = new WIGStartInfo
            {
                FillStateWithArgs = true,
                PostExecuteWorkItemCallback = PostProcessCallback
            };
            
            _processingGroup = _threadPool.CreateWorkItemsGroup(ProcessingThreadsCount, processingGroupInfo);

            var flushingGroupInfo = new WIGStartInfo
            {
                FillStateWithArgs = true,
                PostExecuteWorkItemCallback = PostFlushCallback
            };

            // A concurrency of one means flush groups are written strictly one at a time.
            _flushingGroup = _threadPool.CreateWorkItemsGroup(1, flushingGroupInfo);

            _scheduler = Orion.NetFlow.Scheduler.Instance;
            // Each instance registers its own FlushResults task on the shared scheduler, running
            // every Settings.CbqosFlushInterval seconds.
            _scheduler.Add(new ScheduledTask("FlushResultsTask", FlushResults, null, TimeSpan.FromSeconds(Settings.CbqosFlushInterval), true, true));
        }

        public void AddResult(int nodeId, SnmpJobResults results)
        {
            if (results == null)
            {
                throw new ArgumentNullException("results");
            }
            // This only queues the work; conversion runs on a pool thread and its exceptions
            // surface in PostProcessCallback.
            _processingGroup.QueueWorkItem(ProcessResults, nodeId, results);
        }

        private CbqosResult[] GetAndRemoveResults()
        {
            // Copying and clearing under the same lock that ProcessResults uses to add means a
            // result arriving during a flush lands in either this batch or the next, never between
            // them.
            lock (_lock)
            {
                var results = _results.ToArray();
                _results.Clear();
                return results;
            }
        }

        private void ProcessResults(int nodeId, SnmpJobResults results)
        {
            Log.InfoFormat("Processing {0} results for nodeID: {1}", results.Results.Count, nodeId);
            var processedResults = _resultProcessor.ProcessResults(nodeId, results);

            bool anyProcessedResults = processedResults != null;
            if (anyProcessedResults)
            {
                // Only valid results enter the flush queue and the counter; an invalid one is
                // logged as an error unless the raw results belong to an availability job, in
                // which case it is dropped silently.
                if (processedResults.IsValid)
                {
                    lock (_lock)
                    {
                        SWPerfMonCounters.IncrementCounter("CBQoS Results to flush queue length");
                        _results.Add(processedResults);
                    }
                }
                else
                {
                    var availabilityJob = _resultProcessor.IsAvailabilityJob(results);
                    if (!availabilityJob)
                    {
                        Log.ErrorFormat("Received incomplete or corrupted CBQoS result from node {0}. Ignoring.", nodeId);
                    }
                }
            }

            if (ResultProcessed != null)
            {
                ResultProcessed(nodeId, anyProcessedResults);
            }
        }

        private void PostProcessCallback(IWorkItemResult wir)
        {
            if (wir.Exception != null)
            {
                Log.ErrorFormat("Error during CBQoS result processing. {0}", wir.Exception);
            }
        }

        private void FlushResults(object state)
        {
            CbqosResult[] results = GetAndRemoveResults();
            // An empty queue makes the tick a no-op.
            if (results != null && results.Length > 0)
            {
                Log.DebugFormat("CBQoS poller - begin flushing {0} results to DB.", results.Length);

                Dictionary<int, List<CbqosResult>> sortedResults = SortResultsByNodeAndTime(results);

                // Must run after the sort: each node's list is in ascending time, so the stored
                // last time advances through the list and a repeated timestamp inside one batch is
                // dropped too.
                RemoveResultsOlderThanLastFlush(sortedResults);

                var resultGroups = _flushingStrategy.GroupResultsToFlush(sortedResults);
                if (resultGroups != null)
                {
                    foreach (var result in resultGroups)
                    {
                        _flushingGroup.QueueWorkItem(FlushResult, result);
                    }
                }
            }
        }

        private void RemoveResultsOlderThanLastFlush(Dictionary<int, List<CbqosResult>> nodeResults)
        {
            foreach (int nodeId in nodeResults.Keys)
            {
                List<CbqosResult> results = nodeResults[nodeId];
                results.RemoveAll(IsResultOlderThanLastFlush);
            }
        }

        private bool IsResultOlderThanLastFlush(CbqosResult result)
        {
            if (!UpdateAndCheckLastFlushTime(result.NodeId, result.ReceivedTime))
            {
                // Discarded results were counted when queued, so the counter is lowered here to
                // keep it equal to the results still pending.
                SWPerfMonCounters.DecrementCounter("CBQoS Results to flush queue length");

                Log.WarnFormat("CBQoS results flushing - received results older than last flush for node {0}. Discarding.", result.NodeId);
                return true;
            }
            return false;
        }

        private Dictionary<int, List<CbqosResult>> SortResultsByNodeAndTime(CbqosResult[] results)
        {
            // Sorts the freshly copied array in place by ReceivedTime ascending; the grouping
            // below keeps that order inside each node's list.
            Array.Sort(results, (res1, res2) => res1.ReceivedTime.CompareTo(res2.ReceivedTime));
            var resultsByNode = new Dictionary<int, List<CbqosResult>>();

            foreach (CbqosResult result in results)
            {
                List<CbqosResult> nodeResults;
                if (resultsByNode.ContainsKey(result.NodeId))
                {
                    nodeResults = resultsByNode[result.NodeId];
                }
                else
                {
                    nodeResults = new List<CbqosResult>();
                    resultsByNode[result.NodeId] = nodeResults;
                }
                nodeResults.Add(result);
            }

            return resultsByNode;
        }

        private bool UpdateAndCheckLastFlushTime(int nodeId, DateTime receivedTime)
        {
            lock (_lastFlushTimeLock)
            {
                // Example: with node 5 stored at 10:00 and a batch of 09:59, 10:00, 10:05, the
                // first two return false and are discarded, while 10:05 returns true and becomes
                // the stored time; a node seen for the first time always passes.
                if (_lastFlushTime.ContainsKey(nodeId) && receivedTime <= _lastFlushTime[nodeId])
                {
                    return false;
                }
                _lastFlushTime[nodeId] = receivedTime;
            }
            return true;
        }

        private void FlushResult(CbqosResult[] result)
        {
            try
            {
                _resultProcessor.FlushResult(result);
            }
            finally
            {
                // Inside finally, so the counter drops by the group size even when the write
                // throws; the exception then reaches PostFlushCallback.
                SWPerfMonCounters.DecrementCounter("CBQoS Results to flush queue length", result.Length);
            }
        }

        private void PostFlushCallback(IWorkItemResult wir)
        {
            if (wir.Exception != null)
            {
                Log.ErrorFormat("Error during CBQoS result flushing. {0}", wir.Exception);
            }
        }
    }
}
