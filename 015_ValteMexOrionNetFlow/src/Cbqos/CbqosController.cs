/*
 * Starts CBQoS SNMP polling once the job engine can be configured, retrying every 15 seconds
 * through the scheduler until it can. Configuration builds a chain of objects: a result listener
 * (a live job watcher, or a file replayer), a job factory, a result processor and manager, and a
 * poll job manager, all feeding one CbqosPoller. In replay mode the poller starts at once.
 * Otherwise a task runs every 60 seconds, compares settings with cached values, enables or
 * disables polling, and keeps the poller's nodes in step with the monitored-node cache for this
 * engine. Init must run once; it throws once the poller exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Logging;
using ValteMex.Orion.NetFlow.DAL;
using ValteMex.Orion.NetFlow.Interfaces;
using ValteMex.Orion.NetFlow.JobEngineSupport;
using ValteMex.Orion.NetFlow.SNMP;

namespace ValteMex.Orion.NetFlow.Cbqos
{
    class CbqosController: IDisposable
    {
        /// <summary>
        /// Delay in seconds, used both as the retry task's due time and in the warning text.
        /// </summary>
        private const int jobEngineReachRetry = 15; // 15s

        private static readonly Log Log = new Log();

        /// <summary>
        /// Null until StartDiscoveryAndPolling runs; Init, RefreshMonitoredNodes and Dispose all
        /// check for that.
        /// </summary>
        private CbqosPoller _cbqosPoller;

        private readonly IMonitoredNodeCache _monitoredNodeCache;

        private readonly IScheduler _scheduler;

        private IPollJobManager _pollJobManager;

        /// <summary>
        /// Removed from the scheduler by TryToReachJobEngine only when configuration succeeds.
        /// </summary>
        private ScheduledTask _tryToReachJobEngineTask;

        /// <summary>
        /// Node IDs already handed to the poller's AddNode. RefreshMonitoredNodes diffs them
        /// against the cache, and DisableCbqos clears them.
        /// </summary>
        private readonly List<int> _pollingNodeIds;

        private readonly TimeSpan _refreshCbqosSettingsInterval = TimeSpan.FromSeconds(60);

        /// <summary>
        /// Null until the first settings refresh, so the first refresh always counts as a change
        /// and applies the current enabled state.
        /// </summary>
        private bool? _cbqosEnabled;

        /// <summary>
        /// Null until the first refresh, so the first refresh never counts as an interval change.
        /// </summary>
        private int? _cbqosPollInterval;

        /// <summary>
        /// Created together with the poller; started by EnableCbqos and stopped by DisableCbqos.
        /// </summary>
        private CbqosPollerJobWatcher _jobWatcher;
        private readonly ISmartThreadPool _threadPool;
        private readonly IEngineHelper _engineHelper;

        /// <summary>
        /// Only stores dependencies; nothing polls until Init is called.
        /// </summary>
        public CbqosController(IScheduler scheduler, IMonitoredNodeCache monitoredNodeCache, 
                               ISmartThreadPool threadPool, IEngineHelper engineHelper)
        {
            _cbqosPoller = null;

            _monitoredNodeCache = monitoredNodeCache;

            _scheduler = scheduler;

            _threadPool = threadPool;

            _pollingNodeIds = new List<int>();

            _cbqosEnabled = null;

            _cbqosPollInterval = null;

            _engineHelper = engineHelper;
        }

        /// <summary>
        /// Tries to configure right away. On JobSchedulerProxyException it schedules
        /// TryToReachJobEngine with a 15 second due time instead of failing.
        /// </summary>
        public void Init()
        {
            if (_cbqosPoller != null)
            {
                throw new InvalidOperationException("CBQoS controller is already initialized.");
            }

            if(! TryConfigure())
            {
                _tryToReachJobEngineTask = new ScheduledTask(
                    "TryToReachJobEngine",
                    TryToReachJobEngine,
                    null,
                    dueTimeInterval: TimeSpan.FromSeconds(jobEngineReachRetry),
                    runAfterUpdate: true);

                _scheduler.Add(_tryToReachJobEngineTask);
            }
        }
         
        /// <summary>
        /// Shares one SnmpCbqosRequests between the job factory and the result processor, and one
        /// CBQoSDAL between the processor and the poll job manager. This way jobs are built and
        /// results read against the same request set.
        /// </summary>
        private void StartDiscoveryAndPolling()
        {
            bool useReplayFromFile = Settings.CBQoSUseReplayFromFile;

            var requests = new SnmpCbqosRequests();

            INpmNodeProvider npmNodeProvider = new NpmNodeProvider();

            ISnmpJobResultsFileSerializer serializer = new SnmpJobResultsFileSerializer();

            ISnmpJobResultsListener jobResultListener;

            //We can switch the poller to regular file poller for post mortem analysis
            if (useReplayFromFile)
            {
                // Replays results serialized to files, paced by the CBQoS poll interval, instead
                // of taking live job engine notifications.
                jobResultListener = new PollJobResultsReplayer(serializer, TimeSpan.FromSeconds(Settings.CBQoSNTAPollInterval));
            }
            else
            {
                var jobWatcher = new PollingJobsEventsCbqosV2(serializer, _engineHelper);
                jobResultListener = jobWatcher;    
            }

            ICbqosDAL dal = new CBQoSDAL();

            ICbqosPollJobFactory pollJobFactory = new CbqosPollJobFactory(jobResultListener, requests, npmNodeProvider);

            // Throws InvalidOperationException if ServiceLocator.Initialize has not been called
            // before this point.
            IJobSchedulerFactory schedulerFactory = ServiceLocator.GetService<IJobSchedulerFactory>();

        
            ICbqosResultProcessor processor = new CbqosResultProcessor(requests, dal);

            ICbqosFlushingStrategy flushingStrategy = new CbqosFlushingStrategy(Settings.CbqosMaxResultsToFlush);

            var resultManager = new CbqosResultManager(_threadPool, processor, flushingStrategy);

            var pollJobManager = new PollJobManager(schedulerFactory, pollJobFactory, dal, _engineHelper);

            _pollJobManager = pollJobManager;

            // The live watcher needs the poll job manager as its host provider. This can only be
            // set here, because the manager is built after the listener.
            if (jobResultListener is PollingJobsEventsCbqosV2)
            {
                ((PollingJobsEventsCbqosV2)jobResultListener).SetJobSchedulerHostProvider(pollJobManager);
            }
            
            _cbqosPoller = new CbqosPoller(jobResultListener, _pollJobManager, resultManager, _monitoredNodeCache);

            _jobWatcher  = new CbqosPollerJobWatcher(_cbqosPoller);
                
            // Replay mode starts the poller directly and never schedules the settings refresh, so
            // node syncing and enable/disable never run. Live mode leaves the start to the first
            // refresh.
            if (useReplayFromFile)
            {
                _cbqosPoller.Start();
            }
            else
            {
                _scheduler.Add(new ScheduledTask("RefreshCBQoSSettings", RefreshCbqosSettings, null, _refreshCbqosSettingsInterval));
            }
        }

        /// <summary>
        /// Returns false only for JobSchedulerProxyException; any other exception propagates.
        /// Success builds the whole polling chain.
        /// </summary>
        private bool TryConfigure()
        {
            try
            {
                JobEngineConfiguration.ConfigureJobEngine();
            }
            catch (JobSchedulerProxyException jse)
            {
                Log.Warn(String.Format("Job engine could not be reached, CBQoS polling and discovery disabled. Retry in {0} seconds.", jobEngineReachRetry), jse);
                return false;
            }

            StartDiscoveryAndPolling();

            return true;
        }

        /// <summary>
        /// Scheduler callback; state is unused.
        /// </summary>
        private void TryToReachJobEngine(object state)
        {
            if (TryConfigure())
            {
                _scheduler.Remove(_tryToReachJobEngineTask);
                
                Log.Info("Job engine reached, enabling CBQoS polling.");
            }
            else
            {
                Log.Warn("Trying to reach job engine...");
            }
        }

        /// <summary>
        /// Scheduled only after the poller exists. Example: on the first run with CBQoS enabled,
        /// enabled counts as changed and interval as unchanged, so EnableCbqos runs. Later, with
        /// enabled still true and the interval moving from 300 to 120, nodes are refreshed and then
        /// UpdateAllMonitoredNodes runs. If enabled flips and the interval changes in the same
        /// tick, only the enable/disable branch runs.
        /// </summary>
        private void RefreshCbqosSettings(object state)
        {
            bool cbqosEnabledChanged = !_cbqosEnabled.HasValue || _cbqosEnabled.Value != Settings.CBQoSEnabled;

            bool pollingIntervalChanged;

            int newPollingInterval = Settings.CBQoSNTAPollInterval;

            if (_cbqosPollInterval.HasValue)
            {
                pollingIntervalChanged = _cbqosPollInterval.Value != newPollingInterval;
            }
            else
            {
                // On the first run there is no earlier interval to compare against.
                pollingIntervalChanged = false;
            }

            // Stored before branching, so the next tick compares against this value even while
            // CBQoS is disabled.
            _cbqosPollInterval = newPollingInterval;

            if (cbqosEnabledChanged)
            {
                _cbqosEnabled = Settings.CBQoSEnabled;

                if (_cbqosEnabled.Value)
                {
                    EnableCbqos();
                    Log.InfoFormat("CBQoS poller enabled. Poll interval set to {0} seconds.", _cbqosPollInterval);
                }
                else
                {
                    DisableCbqos();
                    Log.Info("CBQoS poller disabled.");
                }
            }
            else
            {
                // While disabled and unchanged, a tick does nothing.
                if (_cbqosEnabled.HasValue && _cbqosEnabled.Value)
                {
                    RefreshMonitoredNodes();

                    if (pollingIntervalChanged)
                    {
                        UpdateAllMonitoredNodes();
                        Log.InfoFormat("CBQoS poller - changing poll interval to {0} seconds.", _cbqosPollInterval);
                    }
                }
            }
        }
        
        /// <summary>
        /// Starts the poller before nodes are added, and starts the job watcher last.
        /// </summary>
        private void EnableCbqos()
        {
            _cbqosPoller.Start(); // job pulling

            RefreshMonitoredNodes(); // check monitored nodes
            
            _jobWatcher.Start();
        }

        /// <summary>
        /// Reverses the enable order. Clearing the ID list makes the next EnableCbqos re-add every
        /// monitored node.
        /// </summary>
        private void DisableCbqos()
        {
            _jobWatcher.Stop();

            _cbqosPoller.Stop(); // job pulling
            
            _pollJobManager.RemoveAllPollJobs();
            
            _pollingNodeIds.Clear();     
        }

        /// <summary>
        /// Diffs the polled IDs against the cache. Example: if polling {1,2} and the cache holds
        /// {2,3} for this engine, node 1 is removed, node 3 is added and node 2 is left alone.
        /// </summary>
        private void RefreshMonitoredNodes()
        {
            Log.Debug("Refreshing CBQoS monitored nodes.");

            if (_cbqosPoller == null)
            {
                Log.Debug("CBQoS poller has not been initialized yet, do nothing");
                return;
            }

            // Drops nodes whose engine ID cannot be looked up, as well as nodes polled by another
            // engine.
            var allCbqosMonitoredIds = _monitoredNodeCache.GetAllCbqosMonitoredNodeIds()
                                                          .Where(nodeId =>
                                                          {
                                                              int nodeEngineId;
                                                              var result = _monitoredNodeCache.TryGetNodeEngineID(nodeId, out nodeEngineId);
                                                              return result && nodeEngineId == _engineHelper.CurrentEngineID;
                                                          })
                                                          .ToList();

            // Removals are collected first, because removing from _pollingNodeIds while
            // enumerating it would throw.
            var nodesToRemove = new List<int>();

            foreach (var pId in _pollingNodeIds)
            {
                if (!allCbqosMonitoredIds.Contains(pId))
                {
                    Log.DebugFormat("CBQoS poller is removing node ID = {0} because it is no longer monitored.", pId);
                    nodesToRemove.Add(pId);
                }
            }

            foreach (var rId in nodesToRemove)
            {
                Log.DebugFormat("CBQoS poller - removing node (Id={0}).", rId);
                _cbqosPoller.RemoveNode(rId);
                _pollingNodeIds.Remove(rId);
            }

            foreach (var id in allCbqosMonitoredIds)
            {
                if (_pollingNodeIds.Contains(id))
                {
                    Log.DebugFormat("CBQoS poller - node (Id={0}) is already monitored, do nothing", id);
                }
                else
                {
                    Log.DebugFormat("CBQoS poller - adding node (Id={0})", id);
                    _cbqosPoller.AddNode(id);
                    _pollingNodeIds.Add(id);
                }
            }
        }

        /// <summary>
        /// Pushes the new poll interval to the nodes the poller already has.
        /// </summary>
        private void UpdateAllMonitoredNodes()
        {
            _cbqosPoller.UpdateNodes();
        }

        #region IDisposable Members

        /// <summary>
        /// Disposes only the poller, and only if it was created.
        /// </summary>
        public void Dispose()
        {
            if (_cbqosPoller != null)
            {
                _cbqosPoller.Dispose();
            }
        }

        #endregion
    }
}
