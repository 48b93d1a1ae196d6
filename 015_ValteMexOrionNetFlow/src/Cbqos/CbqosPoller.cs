/*
 * Drives CBQoS SNMP polling for each node. Node add, remove and update requests are passed to the
 * poll job manager, and results, cancellations and failures from the SNMP listener are mapped back
 * to a node through the job GUID. Results go to the result manager only for jobs whose engine
 * still matches the node's engine in the monitored-node cache; the manager's ResultProcessed event
 * then reports success or failure. A locked set of failing nodes decides when a node's job is
 * reduced to the availability job and when it is restored to full polling. Results from jobs the
 * manager does not know cause the job to be removed.
 */
using System;
using ValteMex.Logging;
using ValteMex.Orion.Core.Jobs2;
using static ValteMex.Orion.NetFlow.DAL.CBQoSDAL;

namespace ValteMex.Orion.NetFlow.Cbqos
{
    internal class CbqosPoller : IDisposable
    {
        private static readonly Log Log = new Log();

        private readonly ISnmpJobResultsListener _jobResultListener;
        private readonly IPollJobManager _pollJobManager;
        private readonly ICbqosResultManager _resultManager;
        private readonly IMonitoredNodeCache _monitoredNodeCache;
        /// <summary>
        /// Holds nodes whose last response failed. Membership means the node's job has already been
        /// switched to the availability job, so repeated failures don't reissue that update. Every
        /// access locks the set itself.
        /// </summary>
        private readonly Set<int> _failedNodes = new Set<int>();

        /// <summary>
        /// Handlers are attached here rather than in Start, so processed results are handled from
        /// construction onward; Dispose detaches the same handlers.
        /// </summary>
        public CbqosPoller(ISnmpJobResultsListener jobResultListener, IPollJobManager pollJobManager, ICbqosResultManager resultManager, IMonitoredNodeCache monitoredNodeCache)
        {
            _jobResultListener = jobResultListener;
            _pollJobManager = pollJobManager;
            _monitoredNodeCache = monitoredNodeCache;

            _resultManager = resultManager;
            _resultManager.ResultProcessed += ResultProcessed;

            _jobResultListener.SnmpJobResultsReceived += SnmpJobResultsListener_ResultsReceived;
            _jobResultListener.SnmpJobCanceled += SnmpJobResultsListener_JobCanceled;
            _jobResultListener.SnmpJobFailed += SnmpJobResultsListener_JobFailed;
        }

        public void Start()
        {
            _jobResultListener.StartListening();
        }

        public void Stop()
        {
            _jobResultListener.StopListening();
        }

        public void AddNode(int nodeId)
        {
            _pollJobManager.AddPollJob(nodeId);
        }

        public void RemoveNode(int nodeId)
        {
            _pollJobManager.RemovePollJob(nodeId);
            // Clearing the failure mark means a node that is added again starts as not failing, so
            // its first failure switches it to the availability job again.
            lock (_failedNodes)
                if (_failedNodes.Contains(nodeId))
                    _failedNodes.Remove(nodeId);
        }

        public void UpdateNode(int nodeId)
        {
            _pollJobManager.UpdatePollJob(nodeId);
        }

        public void UpdateNodes()
        {
            _pollJobManager.UpdateAllPollJobs();
        }

        public bool IsNodeMonitored(int nodeId)
        {
            return _pollJobManager.ContainsPollJobForNode(nodeId);
        }

        /// <summary>
        /// A job that is found but was scheduled on another engine is dropped after a warning. A
        /// job that is not found at all is removed.
        /// </summary>
        private void SnmpJobResultsListener_ResultsReceived(Guid jobGuid, DateTime lastExecution, SnmpJobResults snmpResults)
        {
            Log.DebugFormat("Received SNMP results with CBQoS data, job GUID={0}.", jobGuid);

            PollerJob pollerJob;
            if (_pollJobManager.TryGetPollJobIndependentlyOnEngine(jobGuid, out pollerJob))
            {
                if (IsPollerJobScheduledOnValidEngine(pollerJob))
                {
                    ProcessResults(pollerJob.NodeID, jobGuid, snmpResults);
                }
            }
            else
            {
                UnknownJobResultReceived(jobGuid);
            }
        }

        /// <summary>
        /// A cancellation is handled exactly like a failed result: the node goes through the
        /// incorrect-response path.
        /// </summary>
        private void SnmpJobResultsListener_JobCanceled(Guid jobGuid, DateTime lastExecution)
        {
            Log.WarnFormat("CBQoS SNMP job canceled, GUID={0}", jobGuid);

            PollerJob pollerJob;
            if (_pollJobManager.TryGetPollJobIndependentlyOnEngine(jobGuid, out pollerJob))
            {
                if (IsPollerJobScheduledOnValidEngine(pollerJob))
                {
                    HandleIncorrectResponse(pollerJob.NodeID);
                }
            }
            else
            {
                UnknownJobResultReceived(jobGuid);
            }
        }

        private void SnmpJobResultsListener_JobFailed(Guid jobGuid, DateTime lastExecution, string errorMessage)
        {
            Log.WarnFormat("CBQoS SNMP job failed, GUID={0}. {1}", jobGuid, errorMessage);

            PollerJob pollerJob;
            if (_pollJobManager.TryGetPollJobIndependentlyOnEngine(jobGuid, out pollerJob))
            {
                if (IsPollerJobScheduledOnValidEngine(pollerJob))
                {
                    HandleIncorrectResponse(pollerJob.NodeID);
                }
            }
            else
            {
                UnknownJobResultReceived(jobGuid);
            }
        }

        /// <summary>
        /// Returns false when the node is missing from the monitored-node cache or when its cached
        /// engine differs from the job's. For example, a job with EngineID 2 for a node now cached
        /// on engine 3 is skipped.
        /// </summary>
        private bool IsPollerJobScheduledOnValidEngine(PollerJob pollerJob)
        {
            int realEngineID;

            if (!_monitoredNodeCache.TryGetNodeEngineID(pollerJob.NodeID, out realEngineID) || pollerJob.EngineID != realEngineID)
            {
                Log.WarnFormat("Received job result from job which was scheduler on other engine than it's current engine, NodeID={0}, Job's EngineID={1}. Skipping.",
                               pollerJob.NodeID, pollerJob.EngineID);

                return false;
            }

            return true;
        }

        private void ProcessResults(int nodeId, Guid jobGuid, SnmpJobResults results)
        {
            Log.DebugFormat("Processing results for CBQoS job with Node (Id={0}).", nodeId);
            _resultManager.AddResult(nodeId, results);
        }

        /// <summary>
        /// Handler for the result manager's ResultProcessed event; the success flag chooses which
        /// path updates the failure set.
        /// </summary>
        private void ResultProcessed(int nodeId, bool success)
        {
            if (success)
                HandleCorrectResponse(nodeId);
            else
                HandleIncorrectResponse(nodeId);
        }

        /// <summary>
        /// Only a node found in the failure set counts as recovered, and only that node has its job
        /// updated back to full polling, outside the lock. A node that was not failing causes no
        /// job change.
        /// </summary>
        private void HandleCorrectResponse(int nodeId)
        {
            Log.DebugFormat("CBQoS job for Node (Id={0}) responded successfully.", nodeId);
            bool recovered = false;
            lock (_failedNodes)
            {
                if (_failedNodes.Contains(nodeId))
                {
                    recovered = true;
                    _failedNodes.Remove(nodeId);
                }
            }
            if (recovered)
            {
                Log.WarnFormat("Node (Id={0}) responded with CBQoS index data, now change job to poll all CBQoS data.", nodeId);
                _pollJobManager.UpdatePollJob(nodeId);
            }
        }

        /// <summary>
        /// currentlyFailing is true only when the node was not yet in the set, which marks its
        /// first failure since its last success. Only then is the job replaced with the
        /// availability job; further failures in a row only log.
        /// </summary>
        private void HandleIncorrectResponse(int nodeId)
        {
            Log.DebugFormat("CBQoS job for Node (Id={0}) responded unsuccessfully.", nodeId);

            bool currentlyFailing;
            lock (_failedNodes)
            {
                currentlyFailing = !_failedNodes.Contains(nodeId);
                if (currentlyFailing)
                    _failedNodes.Add(nodeId);
            }

            Log.InfoFormat("Node (Id={0}) is not CBQoS capable or didn't respond with correct data..", nodeId);
            if(currentlyFailing)
            {
                Log.WarnFormat("CBQoS poller will now only poll this device (Id={0}) for CBQoS index data.", nodeId);
                _pollJobManager.UpdateAvailabilityPollJob(nodeId);
            }
        }
        
        /// <summary>
        /// The job is removed by GUID because no node can be found for it.
        /// </summary>
        private void UnknownJobResultReceived(Guid jobGuid)
        {
            Log.WarnFormat("Received SNMP results from unknown job, removing. (GUID='{0}')", jobGuid);
            _pollJobManager.RemovePollJob(jobGuid);
        }

        #region IDisposable Members

        /// <summary>
        /// Handlers are detached before the listener is stopped and disposed, so nothing raised
        /// during shutdown reaches this poller's handlers.
        /// </summary>
        public void Dispose()
        {
            _resultManager.ResultProcessed -= ResultProcessed;

            _jobResultListener.SnmpJobResultsReceived -= SnmpJobResultsListener_ResultsReceived;
            _jobResultListener.SnmpJobCanceled -= SnmpJobResultsListener_JobCanceled;
            _jobResultListener.SnmpJobFailed -= SnmpJobResultsListener_JobFailed;

            Stop();

            _jobResultListener.Dispose();
        }

        #endregion
    }
}
