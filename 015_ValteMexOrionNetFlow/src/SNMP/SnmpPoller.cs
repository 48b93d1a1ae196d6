/*
 * Coordinates SNMP poll jobs for a set of processors registered by job type. Init checks that the
 * job scheduler is reachable and retries on a 20-second timer until it is. It then reconciles
 * stored jobs with the nodes monitored on this engine and starts the results listener and the node
 * change notifier. Listener events are routed by job GUID to the matching enabled processor once
 * the node's current engine matches the job's; results for unknown jobs or disabled processors
 * cause the job to be removed. Node removal and change events go to every enabled processor, and a
 * removal also deletes that processor's job for the node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Threading;
using System.Timers;
using ValteMex.Logging;
using ValteMex.Netflow.Common;
using ValteMex.Netflow.Strings;
using ValteMex.Orion.Core.Jobs2;
using ValteMex.Orion.NetFlow.Interfaces;

namespace ValteMex.Orion.NetFlow.SNMP
{
    internal partial class SnmpPoller : ISnmpPoller, IDisposable
    {
        private static readonly Log log = new Log();

        /// <summary>
        /// Keyed by ProcessorID but looked up by job type ID in GetSnmpProcessor, so a processor's
        /// ID is the job type it handles.
        /// </summary>
        private Dictionary<int, SnmpProcessorBase> processors;
        private SnmpPollJobManager pollJobManager;

        private readonly IEngineHelper engineHelper;
        private NodeInterfaceChangeNotifier nodeInterfaceChangeNotifier;
        private System.Timers.Timer initTimer;
        
        private IMonitoredNodeCache monitoredNodeCache;

        public ISnmpPollJobManager PollJobManager
        {
            get { return pollJobManager; }
        }

        public SnmpPoller(IEngineHelper engineHelper, IMonitoredNodeCache monitoredNodeCache)
        {
            this.engineHelper = engineHelper;
            this.processors = new Dictionary<int, SnmpProcessorBase>();
            this.monitoredNodeCache = monitoredNodeCache;

            this.pollJobManager = new SnmpPollJobManager(this, this.engineHelper);
            this.listener = new SnmpJobEventsV2(this.engineHelper, this.pollJobManager);
            this.listener.SnmpJobResultsReceived += SnmpJobResultsListener_ResultsReceived;
            this.listener.SnmpJobCanceled += SnmpJobResultsListener_JobCanceled;
            this.listener.SnmpJobFailed += SnmpJobResultsListener_JobFailed;

            this.nodeInterfaceChangeNotifier = new NodeInterfaceChangeNotifier(60);
            this.nodeInterfaceChangeNotifier.NodeChangedOrAdded += nodeInterfaceChangeNotifier_NodeChangedOrAdded;
            this.nodeInterfaceChangeNotifier.NodeRemoved += nodeInterfaceChangeNotifier_NodeRemoved;

            this.initTimer = new System.Timers.Timer();
            // In milliseconds, so a failed connection check is retried every 20 seconds.
            initTimer.Interval = 20000;
            initTimer.Elapsed += initTimer_Elapsed;
        }

        private void initTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Disabled first so the timer cannot fire again while the check runs; it is re-enabled
            // only after another failure.
            this.initTimer.Enabled = false;
            TryReachJobSchedulerAndDoInternalInit();
        }

        private void TryReachJobSchedulerAndDoInternalInit()
        {
            log.InfoFormat("Checking connection with job scheduler...");
            // On success InternalInit runs and the timer stays off, so reconciliation happens
            // once.
            if (pollJobManager.CheckConnectionWithJobScheduler())
            {
                InternalInit();
                return;
            }

            log.WarnFormat("Connection with job scheduler isn't estabilished, waiting {0} seconds for next try ...", this.initTimer.Interval / 1000);
            this.initTimer.Enabled = true;
        }

        public string GetEndpointAddress()
        {
            return this.listener.GetEndpointAddress();
        }

        /// <summary>
        /// Processors should be added before this, since InternalInit reconciles only the
        /// processors registered when it runs.
        /// </summary>
        public void Init()
        {
            log.Info("SNMP Poller init started.");
            TryReachJobSchedulerAndDoInternalInit();
        }

        private void InternalInit()
        {
            log.Info("SNMP Poller internal init started.");
            // Only fully identified nodes assigned to this engine count as monitored; jobs for any
            // other node are removed below.
            var nodeIds = GetMonitoredNodedIds();
            int enabledProcessors = 0;

            foreach (var processor in processors.Values)
            {
                // A disabled processor has all its jobs removed and is not counted as enabled.
                if (!processor.Enabled)
                {
                    this.pollJobManager.RemoveAllPollJobs(processor.ProcessorID);
                    continue;
                }

                enabledProcessors++;
                foreach (var entry in this.pollJobManager.GetJobsForProcessor(processor.ProcessorID))
                {
                    // Processors that recreate their own jobs are skipped here; for the others
                    // each stored job is re-added or updated for its node and type.
                    if (!processor.ProcessorHandlesJobsRecreation)
                    {
                        pollJobManager.AddOrUpdatePollJob(entry.NodeId, entry.JobTypeId, false);
                    }
                    // Both steps can apply to one entry: a job may be re-added above and then
                    // removed here because its node is no longer monitored on this engine.
                    if (!nodeIds.Contains(entry.NodeId))
                    {
                        processor.NodeRemoved(entry.NodeId);
                        this.pollJobManager.RemovePollJob(entry.Guid);
                    }
                }
            }

            // Job events and node change notifications start only after reconciliation has
            // finished.
            this.listener.StartListening();
            this.nodeInterfaceChangeNotifier.Start();

            log.InfoFormat("SNMP Poller has been initialized, total processors: {0}, enabled processors: {1}.", processors.Count, enabledProcessors);
        }

        public void AddProcessor(SnmpProcessorBase processorInstance)
        {
            if (processorInstance == null)
            {
                throw new ArgumentNullException("processorInstance");
            }
            log.DebugFormat("Adding processor: " + processorInstance.ProcessorID);
            // Dictionary.Add throws ArgumentException for a second processor with the same ID, and
            // SetOwner is then not called.
            this.processors.Add(processorInstance.ProcessorID, processorInstance);
            processorInstance.SetOwner(this);
            log.DebugFormat("Processor added: " + processorInstance.ProcessorID);
        }

        public SnmpJobRequestDescription GetSnmpRequestDescriptionForNodeAndType(int nodeId, int jobTypeId)
        {
            log.DebugFormat("GetSnmpRequestDescriptionForNodeAndType nodeId={0}, jobTypeId={1}", nodeId, jobTypeId);
            // Throws InvalidOperationException when no processor is registered for the job type.
            SnmpProcessorBase processor = GetSnmpProcessor(jobTypeId);
            SnmpJobRequestDescription snmpJobRequestDescription = processor.GetSnmpRequestDescriptionForNode(nodeId);
            return snmpJobRequestDescription;
        }
        
        public List<int> GetMonitoredNodedIds()
        {
            NetFlowSourcesDAL nfSourcesDal = new NetFlowSourcesDAL();
            IDictionary<int, bool> fullyIdentified, usesOrionLicense, availableForPolling, supportsNbarApplicationTags;
            IDictionary<int, int> nodeIdsToEngineIds;
            nfSourcesDal.GetAllMonitoredInterfaces(out fullyIdentified, out usesOrionLicense, out availableForPolling, out supportsNbarApplicationTags, out nodeIdsToEngineIds);
            // Example: with fullyIdentified {1: true, 2: true, 3: false} and node 1 on this
            // engine, node 2 on another, only node 1 is returned.
            var nodeIds = fullyIdentified.Where(node => node.Value)
                .Select(node => node.Key)
                .Where(
                    key => nodeIdsToEngineIds[key] == engineHelper.CurrentEngineID
                )
            .ToList();

            if (log.IsDebugEnabled)
            {
                var strNodeIds = new StringBuilder();
                foreach (var id in nodeIds)
                {
                    strNodeIds.AppendFormat("{0}, ", id);
                }
                log.DebugFormat("Monitored node IDs: {0}", strNodeIds.ToString());
            }

            return nodeIds;
        }

        void nodeInterfaceChangeNotifier_NodeRemoved(object sender, NodeChangedEventArgs e)
        {
            LocaleHelper.UseUICultureFromConfiguration(Thread.CurrentThread);
            log.InfoFormat("NodeId: {0} removed.", e.NodeId);

            // Only enabled processors are notified and have their jobs removed.
            foreach (var proc in this.processors.Values.Where(p => p.Enabled))
            {
                try
                {
                    proc.NodeRemoved(e.NodeId);
                }
                catch (Exception exc)
                {
                    log.ErrorFormat("Error while notify processor: '{0}' about node {1} remove. {2}", proc.ProcessorID, e.NodeId, exc.Message);
                }

                // Runs after the try/catch, so the processor's job for the node is removed even
                // when its notification throws.
                this.pollJobManager.RemovePollJob(proc.ProcessorID, e.NodeId);
            }
        }

        void nodeInterfaceChangeNotifier_NodeChangedOrAdded(object sender, NodeChangedEventArgs e)
        {
            LocaleHelper.UseUICultureFromConfiguration(Thread.CurrentThread);
            log.InfoFormat("NodeId: {0} changed.", e.NodeId);
            // Change events only notify processors; no jobs are created or removed here.
            foreach (var proc in this.processors.Values.Where(p => p.Enabled))
            {
                try
                {
                    proc.NodeChangedOrAdded(e.NodeId);
                }
                catch (Exception exc)
                {
                    log.ErrorFormat("Error while notify processor: '{0}' about node {1} change. {2}", proc.ProcessorID, e.NodeId, exc.Message);
                }
            }
        }

        private bool MatchEngineIdOfNodeToEngineIdOfJob(SnmpJobEntry jobEntry)
        {
            int nodeEngineId;
            // A node missing from the cache fails the match, as does a node whose engine differs
            // from the one recorded in the job.
            if (!monitoredNodeCache.TryGetNodeEngineID(jobEntry.NodeId, out nodeEngineId) || nodeEngineId != jobEntry.EngineId)
            {
                log.WarnFormat("Received job: {0} where creator's engineId {1} doesn't match with current node's engineId {2}. Skipping processing.", 
                    jobEntry.Guid, jobEntry.EngineId, nodeEngineId);
                return false;
            }
            return true;
        }

        void SnmpJobResultsListener_ResultsReceived(Guid jobGuid, DateTime lastExecution, SnmpJobResults snmpResults)
        {
            LocaleHelper.UseUICultureFromConfiguration(Thread.CurrentThread);
            log.DebugFormat("Received SNMP results, job GUID={0}.", jobGuid);

            SnmpJobEntry jobEntry;
            // The lookup is by GUID regardless of engine; the engine check follows only for
            // enabled processors.
            if (this.pollJobManager.TryGetJobEntryIndependentlyOnEngine(jobGuid, out jobEntry))
            {
                var processor = GetSnmpProcessor(jobEntry.JobTypeId);
                if (processor.Enabled)
                {
                    // On an engine mismatch the result is ignored but the job is kept, unlike the
                    // unknown-job path below.
                    if (!MatchEngineIdOfNodeToEngineIdOfJob(jobEntry))
                    {
                        return;
                    }
                    processor.JobResultsReceived(jobEntry.NodeId, lastExecution, snmpResults);
                    return;
                }
            }
            // Reached when the GUID is unknown or its processor is disabled, and the job is then
            // removed; a job type with no registered processor throws from GetSnmpProcessor
            // instead of reaching this.
            UnknownJobResultReceived(jobGuid);
        }

        private void SnmpJobResultsListener_JobCanceled(Guid jobGuid, DateTime lastExecution)
        {
            LocaleHelper.UseUICultureFromConfiguration(Thread.CurrentThread);
            log.WarnFormat("SNMP job canceled, GUID={0}", jobGuid);

            SnmpJobEntry jobEntry;
            if (this.pollJobManager.TryGetJobEntryIndependentlyOnEngine(jobGuid, out jobEntry))
            {
                var processor = GetSnmpProcessor(jobEntry.JobTypeId);
                if (processor.Enabled)
                {
                    if (!MatchEngineIdOfNodeToEngineIdOfJob(jobEntry))
                    {
                        return;
                    }
                    processor.JobCanceled(jobEntry.NodeId, lastExecution);
                    return;
                }
            }
            UnknownJobResultReceived(jobGuid);
        }

        private void SnmpJobResultsListener_JobFailed(Guid jobGuid, DateTime lastExecution, string errorMessage)
        {
            log.WarnFormat("SNMP job failed, GUID={0}. {1}", jobGuid, errorMessage);

            SnmpJobEntry jobEntry;
            // Same routing as for results: cancellation and failure reach the processor only when
            // it is enabled and the engines match.
            if (this.pollJobManager.TryGetJobEntryIndependentlyOnEngine(jobGuid, out jobEntry))
            {
                var processor = GetSnmpProcessor(jobEntry.JobTypeId);
                if (processor.Enabled)
                {
                    if (!MatchEngineIdOfNodeToEngineIdOfJob(jobEntry))
                    {
                        return;
                    }
                    processor.JobFailed(jobEntry.NodeId, lastExecution, errorMessage);
                    return;
                }
            }
            UnknownJobResultReceived(jobGuid);
        }

        private void UnknownJobResultReceived(Guid jobGuid)
        {
            LocaleHelper.UseUICultureFromConfiguration(Thread.CurrentThread);
            log.WarnFormat("Received SNMP results from uknown job, removing. (GUID='{0}')", jobGuid);
            // Removal is by GUID, so it works without knowing the job's node or type.
            this.pollJobManager.RemovePollJob(jobGuid);
        }

        private SnmpProcessorBase GetSnmpProcessor(int jobTypeId)
        {
            SnmpProcessorBase processorBase;

            if (this.processors.TryGetValue(jobTypeId, out processorBase))
            {
                return processorBase;
            }

            throw new InvalidOperationException(String.Format("Instance for SNMP Processor with ID: '{0}' was not found.", jobTypeId));
        }

        public void Dispose()
        {
            log.Debug("Disposing poller...");
            // Stops incoming job events first, then node change notifications.
            this.listener.Dispose();
            this.nodeInterfaceChangeNotifier.Stop();
            log.Debug("Poller disposed.");
        }
    }
}
