/*
 * Keeps CBQoS poll jobs in step across three places: the job scheduler (reached through a proxy
 * created per operation), the persistent store behind ICbqosDAL, and the in-memory _pollerJobs map
 * keyed by job GUID. The constructor loads the map from storage. Add, update and remove calls
 * build a ScheduledJob through the poll job factory, talk to the scheduler, and then write the
 * change to storage and the map. These calls act only on entries whose engine ID matches the
 * current engine. Entries of other engines still serve TryGetJobSchedulerHost, which reports which
 * engine's scheduler holds a job, and a lookup miss reloads the whole map from storage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Security.Cryptography;
using ValteMex.JobEngine;
using ValteMex.Logging;
using ValteMex.Orion.Core.Common.Models;
using static ValteMex.Orion.NetFlow.DAL.CBQoSDAL;
using ValteMex.Orion.NetFlow.JobEngineSupport;
using System.Diagnostics.CodeAnalysis;
using ValteMex.Orion.NetFlow.Interfaces;

namespace ValteMex.Orion.NetFlow.Cbqos
{
    [SuppressMessage("ReSharper", "FunctionComplexityOverflow", Justification="This class requires many functions with high complexity. No better way to reduce the complexity.")]
    internal class PollJobManager : IPollJobManager, IJobSchedulerHostProvider
    {
        private static readonly Log Log = new Log();

        private readonly IJobSchedulerFactory _jobSchedulerFactory;
        private readonly ICbqosPollJobFactory _pollJobFactory;
        private readonly ICbqosDAL _cbqosDAL;
        /// <summary>
        /// Maps job GUID to its node and engine; entries can belong to other engines, so every
        /// per-node lookup also filters on the current engine ID.
        /// </summary>
        private IDictionary<Guid, PollerJob> _pollerJobs;
        private readonly IEngineHelper _engineHelper;

        public PollJobManager(IJobSchedulerFactory jobSchedulerFactory, ICbqosPollJobFactory pollJobFactory, ICbqosDAL cbqosDAL, IEngineHelper engineHelper)
        {
            _engineHelper = engineHelper;
            _jobSchedulerFactory = jobSchedulerFactory;
            _pollJobFactory = pollJobFactory;
            _cbqosDAL = cbqosDAL;
            _pollerJobs = new Dictionary<Guid, PollerJob>();

            // Loading at construction means jobs stored before this instance existed are known
            // before the first call.
            RefreshPollJobs();
        }

        /// <summary>
        /// Refreshes the poll job collection.
        /// </summary>
        private void RefreshPollJobs()
        {
            Log.Info("Refreshing CBQoS jobs from persistent storage.");
            // Replaces the whole map with the stored state rather than merging into the current
            // one.
            _pollerJobs = _cbqosDAL.GetAllPollJobs();
        }

        #region IPollJobManager Members

        public Guid AddPollJob(int nodeId)
        {
            // Defaults to a regular, non-availability poll job.
            return AddPollJob(nodeId, false);
        }

        public Guid AddPollJob(int nodeId, bool availability)
        {
            Log.InfoFormat("Add CBQoS job for NodeID={0}, Availability job type is '{1}'.", nodeId, availability);

            Node npmNode;
            // The job is built before any check because the factory also hands back the node,
            // whose engine ID and subtype decide what happens next.
            ScheduledJob job = CreateScheduledJob(nodeId, availability, out npmNode);

            // A node polled by another engine is ignored; Guid.Empty tells the caller that no job
            // was created.
            if (npmNode.EngineID != _engineHelper.CurrentEngineID)
            {
                Log.InfoFormat("Requested to create CBQoS job for node which is managed on other engine (ID={0}) that current engine (ID={1}). Skipping."
                    , npmNode.EngineID
                    , _engineHelper.CurrentEngineID
                );
                return Guid.Empty;
            }
            // Only SNMP nodes get a job; if this engine still holds a job for a node that is no
            // longer SNMP, that job is removed so it stops polling.
            if (!npmNode.ObjectSubType.Equals("SNMP", StringComparison.OrdinalIgnoreCase))
            {
                Log.ErrorFormat("Can't create job for node: {0} because the node isn't SNMP. Node is: {1}", nodeId, npmNode.ObjectSubType);

                if (GetJobEntryForNodeAndCurrentEngine(nodeId) != null)
                {
                    Log.InfoFormat("Removing CBQoS job for node {0}, because the node isn't SNMP.", nodeId);
                    RemovePollJob(nodeId);
                }
                return Guid.Empty;
            }

            Guid guid = Guid.Empty;
            // One proxy per call, disposed when the block ends.
            using (IJobSchedulerProxy proxy = _jobSchedulerFactory.CreateProxy())
            {
                try
                {
                    bool added = false;

                    // A job already known for this node is updated in place and keeps its GUID;
                    // otherwise the block below adds a new one.
                    PollerJob pollerJob = GetJobEntryForNodeAndCurrentEngine(nodeId);
                    if (pollerJob != null)
                    {
                        var oldGuid = pollerJob.JobID;
                        try
                        {
                            Log.InfoFormat("Updating CBQoS poller job for nodeId={0}, engine={1}, GUID={2}, availability={3}.", nodeId, job.Job.LegacyEngine, oldGuid, availability);

                            proxy.UpdateJob(oldGuid, job, false);
                            added = true;

                            guid = oldGuid;
                        }
                        catch (FaultException<JobNotFoundFault> ex)
                        {
                            // The scheduler no longer has the stored GUID, so the stale row and
                            // map entry are dropped and added stays false, which makes the block
                            // below create a fresh job.
                            Log.InfoFormat("Missing CBQoS poller job for node '{0}', new one will be added. {1}", nodeId, ex);

                            _cbqosDAL.RemovePollJob(nodeId, _engineHelper.CurrentEngineID);
                            _pollerJobs.Remove(oldGuid);
                        }
                    }

                    if (!added)
                    {
                        Log.InfoFormat("Adding CBQoS poller job for nodeId={0}, engine={1}, availability={2}.", nodeId, job.Job.LegacyEngine, availability);

                        guid = proxy.AddJob(job);
                        // The new GUID is recorded in storage and in the map under the current
                        // engine, so later lookups by node find it.
                        _cbqosDAL.StorePollJob(nodeId, _engineHelper.CurrentEngineID, guid);
                        _pollerJobs.Add(guid, new PollerJob(nodeId, _engineHelper.CurrentEngineID, guid));
                    }
                }
                catch (Exception ex)
                {
                    // Any failure, including a failed add after the missing-job fallback, is
                    // logged with the node ID and rethrown.
                    Log.Error(string.Format("CBQoS poll job scheduling failed for node with id={0}", nodeId), ex);
                    throw;
                }
            }

            return guid;
        }

        public void RemovePollJob(int nodeId)
        {
            // Guid.Empty here means this engine has no entry for the node.
            Guid guid = GetGuidForNodeAndCurrentEngine(nodeId);

            if (guid != Guid.Empty)
            {
                Log.InfoFormat("Removing poll job for NodeID={0}, GUID={1}.", nodeId, guid);
                // The GUID overload removes the job from the scheduler and the map; only after it
                // returns is the stored row deleted, so a scheduler failure leaves the row in
                // place.
                RemovePollJob(guid);
                _cbqosDAL.RemovePollJob(nodeId, _engineHelper.CurrentEngineID);
            }
            else
            {
                Log.ErrorFormat("Requested to remove job for NodeID={0}, which is not managed by current engine (ID={1}). Doing nothing.", nodeId, _engineHelper.CurrentEngineID);
            }
        }

        public void RemovePollJob(Guid jobGuid)
        {
            // Guid.Empty is the value that lookups and AddPollJob use for no job, so it is
            // ignored.
            if (jobGuid == Guid.Empty)
            {
                return;         //No job to remove
            }

            Log.InfoFormat("Removing CBQoS job, GUID={0}.", jobGuid);

            {
                // Check if the job belongs to the current engine.
                PollerJob pollerJob;
                // This lookup may reload the map from storage. A GUID unknown even after that only
                // logs a warning, and the scheduler removal is still tried; a job owned by another
                // engine is left untouched.
                if (!TryGetPollJobIndependentlyOnEngine(jobGuid, out pollerJob))
                {
                    Log.WarnFormat("Remove CBQoS job, Job: '{0}' doesn't exist in the job list.", jobGuid);
                }
                else if (pollerJob.EngineID != _engineHelper.CurrentEngineID)
                {
                    Log.ErrorFormat("Remove CBQoS job: '{0}' failed because the job wasn't created for this engine. CurrentEngineID: {1}, JobEngineID: {2}",
                                    jobGuid, _engineHelper.CurrentEngineID, pollerJob.EngineID);
                    return;
                }
            }

            using (IJobSchedulerProxy proxy = _jobSchedulerFactory.CreateProxy())
            {
                try
                {
                    // Only the scheduler and the map change here; the stored row is deleted by the
                    // node-based overload, which calls this one.
                    proxy.RemoveJob(jobGuid);
                    if (_pollerJobs.ContainsKey(jobGuid))
                    {
                        _pollerJobs.Remove(jobGuid);
                    }
                }
                catch (Exception ex)
                {
                    Log.Error(string.Format("CBQoS poll job remove failed for job with GUID='{0}'", jobGuid), ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Rebuilds a regular poll job from current node data and pushes it to the node's existing
        /// scheduler entry.
        /// </summary>
        public void UpdatePollJob(int nodeId)
        {
            Node npmNode;
            ScheduledJob job = CreateScheduledJob(nodeId, false, out npmNode);
            UpdatePollJobInternal(nodeId, job, npmNode);
        }

        /// <summary>
        /// Same as the overload above, but the factory also receives an explicit poll interval.
        /// </summary>
        public void UpdatePollJob(int nodeId, TimeSpan pollInterval)
        {
            Node npmNode;
            ScheduledJob job = CreateScheduledJob(nodeId, pollInterval, out npmNode);
            UpdatePollJobInternal(nodeId, job, npmNode);
        }

        /// <summary>
        /// Replaces the node's job with an availability job under the same GUID.
        /// </summary>
        public void UpdateAvailabilityPollJob(int nodeId)
        {
            Node npmNode;
            ScheduledJob job = CreateScheduledJob(nodeId, true, out npmNode);
            UpdatePollJobInternal(nodeId, job, npmNode);
        }

        private void UpdatePollJobInternal(int nodeId, ScheduledJob job, Node npmNode)
        {
            Guid guid = GetGuidForNodeAndCurrentEngine(nodeId);

            // An update needs both a known job for this node on the current engine and the node
            // still being on this engine. Example: the map holds a job for node 7 on engine 1, but
            // the node now reports engine 2. The GUID is non-empty, the check fails,
            // ContainsPollJobForNode is true and the job is removed. With no GUID at all, nothing
            // is removed.
            if (guid == Guid.Empty || npmNode.EngineID != _engineHelper.CurrentEngineID)
            {
                Log.ErrorFormat("Requested to update CBQoS poll job for node which is not managed by current engine. NodeID={0}. NodeEngineId: {1}, CurrentEngineID: {2}", nodeId, npmNode.EngineID, _engineHelper.CurrentEngineID);

                if (ContainsPollJobForNode(nodeId))
                {
                    Log.InfoFormat("Update CBQoS poll job: Removing existing CBQoS poll job for node which was deleted or moved to another poller. NodeID={0}, GUID={1}.", nodeId, guid);

                    RemovePollJob(nodeId);
                }

                return;
            }

            Log.InfoFormat("Updating CBQoS poll job, NodeID={0}, GUID={1}.", nodeId, guid);

            try
            {
                using (IJobSchedulerProxy proxy = _jobSchedulerFactory.CreateProxy())
                {
                    // Unlike AddPollJob, a job missing from the scheduler is not recreated here;
                    // the fault reaches the catch below and is rethrown.
                    proxy.UpdateJob(guid, job, false);
                }
            }
            catch (Exception ex)
            {
                Log.ErrorFormat("CBQoS update poll job failed for job with GUID='{0}'. {1}", guid, ex);
                throw;
            }
        }

        /// <summary>
        /// Rebuilds and updates, through one shared proxy, every job that belongs to the current
        /// engine, keeping each job's GUID.
        /// </summary>
        [SuppressMessage("ReSharper", "InconsistentNaming", Justification="Iterator is better readable like this.")]
        public void UpdateAllPollJobs()
        {
            Log.Info("Updating all CBQoS poll jobs managed by current engine.");

            // With no entries there is nothing to update, so no proxy is created.
            if (_pollerJobs.Count == 0)
            {
                return;
            }

            using (IJobSchedulerProxy proxy = _jobSchedulerFactory.CreateProxy())
            {
                try
                {
                    // The loop enumerates the live map, so nothing inside it may add or remove map
                    // entries, or the enumeration throws.
                    foreach (PollerJob job in _pollerJobs.Values.Where(job => job.EngineID == _engineHelper.CurrentEngineID))
                    {
                        int nodeId = job.NodeID;
                        Guid guid = job.JobID;
                        Node npmNode;

                        // The rebuilt job is always a regular poll job, whatever kind the entry
                        // was created as.
                        ScheduledJob jb = CreateScheduledJob(nodeId, false, out npmNode);
                        // A node that now belongs to another engine is skipped, but its entry
                        // stays in the map and storage.
                        if (npmNode.EngineID != _engineHelper.CurrentEngineID)
                        {
                            Log.ErrorFormat("Created job is on other engine (ID={0}) that current engine (ID={1}). Skipping."
                                , npmNode.EngineID
                                , _engineHelper.CurrentEngineID
                            );
                            continue;
                        }
                        proxy.UpdateJob(guid, jb, false);
                    }
                }
                catch (Exception ex)
                {
                    // The first failure stops the loop, so later jobs are not updated, and the
                    // exception is rethrown.
                    Log.Error("CBQoS poll jobs update failed.", ex);
                    throw;
                }
            }
        }

        public void RemoveAllPollJobs()
        {
            Log.Info("Removing all CBQoS poll jobs managed by current engine.");

            if (_pollerJobs.Count == 0)
            {
                return;
            }

            using (IJobSchedulerProxy proxy = _jobSchedulerFactory.CreateProxy())
            {
                try
                {
                    // ToArray takes a snapshot, so the loop below can remove entries from the map
                    // while it runs.
                    PollerJob[] jobsToRemove = _pollerJobs
                        .Values
                        .Where(pollJob => pollJob.EngineID == _engineHelper.CurrentEngineID)
                        .ToArray();

                    Log.InfoFormat("Removing {0} CBQoS poller jobs.", jobsToRemove.Length);
                    // All GUIDs go to the scheduler in one call; storage and the map are cleared
                    // only after that call returns.
                    proxy.RemoveJobs(jobsToRemove.Select(pollJob => pollJob.JobID).ToArray());

                    foreach (PollerJob job in jobsToRemove)
                    {
                        _cbqosDAL.RemovePollJob(job.NodeID, _engineHelper.CurrentEngineID);
                        _pollerJobs.Remove(job.JobID);
                    }
                }
                catch (Exception ex)
                {
                    Log.Error("CBQoS poll jobs removal failed.", ex);
                    throw;
                }
            }
            Log.Info("All CBQoS poll jobs managed by current engine removed.");
        }

        public bool TryGetPollJobIndependentlyOnEngine(Guid guid, out PollerJob pollerJob)
        {
            Log.DebugFormat("Attempting to get CBQoS poll job entry indepentently on engine for job: {0}.", guid);
            // A cache miss reloads the whole map from storage, because the job may have been
            // stored after the map was last loaded.
            if (!_pollerJobs.TryGetValue(guid, out pollerJob))
            {
                // attempt to refresh poller jobs from database (job could be from other node)
                RefreshPollJobs();
            }

            // After a miss pollerJob is null, so the lookup is repeated against the reloaded map;
            // after a hit, the short-circuit skips it.
            bool found = pollerJob != null || _pollerJobs.TryGetValue(guid, out pollerJob);

            // The check skips building the debug messages when debug logging is off.
            if (Log.IsDebugEnabled)
            {
                if (found)
                {
                    Log.DebugFormat("Attempt to get CBQoS poll job entry indepentently on engine for job: {0} was successful and got job with nodeId: {1} and engineId: {2}", guid, pollerJob.NodeID, pollerJob.EngineID);
                }
                else
                {
                    Log.DebugFormat("Attempt to get CBQoS poll job entry indepentently on engine for job: {0} was unsuccessful.", guid);
                }
            }
            return found;
        }

        public bool ContainsPollJobForNode(int nodeId)
        {
            // True only for an entry on the current engine; a job for the same node on another
            // engine does not count.
            Guid guid = GetGuidForNodeAndCurrentEngine(nodeId);
            return guid != Guid.Empty;
        }

        #endregion IPollJobManager Members

        #region Private Methods

        private ScheduledJob CreateScheduledJob(int nodeId, bool availability, out Node npmNode)
        {
            // Both job kinds receive the scheduler factory's public key, and the poll job factory
            // also returns the node it looked up.
            RSA publicKey = _jobSchedulerFactory.PublicKey;

            if (availability)
            {
                return _pollJobFactory.CreateAvailablityPollJob(nodeId, publicKey, out npmNode);
            }

            return _pollJobFactory.CreatePollJob(nodeId, publicKey, out npmNode);
        }

        /// <summary>
        /// Only regular poll jobs can be built with a custom poll interval.
        /// </summary>
        private ScheduledJob CreateScheduledJob(int nodeId, TimeSpan pollInterval, out Node npmNode)
        {
            RSA publicKey = _jobSchedulerFactory.PublicKey;
            return _pollJobFactory.CreatePollJob(nodeId, publicKey, pollInterval, out npmNode);
        }

        private Guid GetGuidForNodeAndCurrentEngine(int nodeId)
        {
            // If several entries match, the first in map enumeration order wins; with none,
            // FirstOrDefault gives Guid.Empty, which callers read as no job.
            IEnumerable<Guid> guids = _pollerJobs
                    .Values
                    .Where((PollerJob pollerJob) => pollerJob.NodeID == nodeId && pollerJob.EngineID == _engineHelper.CurrentEngineID)
                    .Select(pollerJob => pollerJob.JobID);

            Guid guid = guids.FirstOrDefault();

            return guid;
        }

        private PollerJob GetJobEntryForNodeAndCurrentEngine(int nodeId)
        {
            // Returns null when this engine has no entry for the node.
            return _pollerJobs.Values
                .FirstOrDefault(jobEntry => jobEntry.NodeID == nodeId && jobEntry.EngineID == _engineHelper.CurrentEngineID);
        }

        #endregion Private Methods

        #region IJobSchedulerHostProvider Members

        public bool TryGetJobSchedulerHost(Guid jobGuid, out bool local, out string host)
        {
            // Tells the caller where a job's scheduler runs: local is true when the job's engine
            // is the current one, and host is then null; otherwise host is that engine's IP from
            // the engine helper.
            Log.DebugFormat("Getting Job Scheduler host for job GUID '{0}'.", jobGuid);

            PollerJob pollerJob;
            // This may reload the map, so jobs stored by other engines after startup are found as
            // well.
            if (TryGetPollJobIndependentlyOnEngine(jobGuid, out pollerJob))
            {
                local = pollerJob.EngineID == _engineHelper.CurrentEngineID;
                host = local ? null : _engineHelper.GetEngineIp(pollerJob.EngineID);

                Log.DebugFormat("Job Scheduler host for job GUID '{0}' found. Local: {1}, Host: {2}.",
                                 jobGuid, local, local ? "-" : host);
                return true;
            }
            // The out parameters must be set even when the job is unknown.
            local = false;
            host = null;

            Log.WarnFormat("Job Scheduler host for job GUID '{0}' not found.", jobGuid);
            return false;
        }

        #endregion
    }
}
