/*
 * Keeps the job engine's SNMP poll jobs in step with the NetFlowSnmpPollJobs table (job GUID,
 * node, engine, job type) and a lazily loaded dictionary copy of it. AddOrUpdatePollJob asks the
 * poller what to poll and how often, builds a scheduled job, and either updates this engine's
 * existing job or adds a new one and stores its row. The remove methods call the scheduler first
 * and then delete the rows and dictionary entries. GUID lookups see every engine's entries and
 * reload the table on a miss, while job-type lookups see only this engine's.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.ServiceModel;
using ValteMex.JobEngine;
using ValteMex.Logging;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Jobs2;
using ValteMex.Orion.NetFlow.Interfaces;
using ValteMex.Orion.NetFlow.JobEngineSupport;

namespace ValteMex.Orion.NetFlow.SNMP
{
    /// <summary>
    /// The SNMP poller's jobs on the job engine, one per node and processor (job type), kept in
    /// NetFlowSnmpPollJobs so that results of jobs made by another engine can still be matched.
    /// </summary>
    internal class SnmpPollJobManager : ISnmpPollJobManager, IJobSchedulerHostProvider
    {
        private static readonly Log log = new Log();

        private readonly ISnmpPoller poller;
        private readonly IEngineHelper engineHelper;
        private readonly INpmNodeProvider nodeProvider;
        /// <summary>
        /// Null until first read through Jobs; keyed by job GUID and holding entries of all
        /// engines, not only this one.
        /// </summary>
        private Dictionary<Guid, SnmpJobEntry> jobs;

        public SnmpPollJobManager(ISnmpPoller poller, IEngineHelper engineHelper)
            : this(poller, engineHelper, new NpmNodeProvider())
        {
        }

        internal SnmpPollJobManager(ISnmpPoller poller, IEngineHelper engineHelper, INpmNodeProvider nodeProvider)
        {
            this.poller = poller;
            this.engineHelper = engineHelper;
            this.nodeProvider = nodeProvider;
        }

        private static IJobSchedulerFactory SchedulerFactory
        {
            // Resolved from the service locator on every access.
            get { return ServiceLocator.GetService<IJobSchedulerFactory>(); }
        }

        private Dictionary<Guid, SnmpJobEntry> Jobs
        {
            get
            {
                // Loaded once on first use; after that StoreEntry and RemoveEntry change the table
                // and the dictionary together.
                if (jobs == null)
                    jobs = LoadJobs();
                return jobs;
            }
        }

        /// <summary>True when the job scheduler answers.</summary>
        public bool CheckConnectionWithJobScheduler()
        {
            try
            {
                using (IJobSchedulerProxy proxy = SchedulerFactory.CreateProxy())
                {
                    // The returned key is discarded; only whether the call throws decides the
                    // result.
                    proxy.GetPublicKey();
                }
                return true;
            }
            catch (Exception ex)
            {
                log.Warn("Job scheduler cannot be reached.", ex);
                return false;
            }
        }

        public IEnumerable<SnmpJobEntry> GetJobsForProcessor(int jobTypeId)
        {
            // Only this engine's entries count, so jobs another engine made for the same node and
            // type are never updated or removed here. The result is a copy, so callers may remove
            // entries while walking it.
            return Jobs.Values.Where(j => j.JobTypeId == jobTypeId && j.EngineId == engineHelper.CurrentEngineID).ToList();
        }

        public Guid AddOrUpdatePollJob(int nodeId, int jobTypeId, bool executeIfExists)
        {
            // The job is fully built before the scheduler is contacted, so a failure here leaves
            // scheduler and table untouched.
            SnmpJobRequestDescription description = poller.GetSnmpRequestDescriptionForNodeAndType(nodeId, jobTypeId);
            var node = nodeProvider.GetNode(nodeId);
            JobDescription job = SnmpJobHelper.CreateSnmpJob(description.SnmpRequests, node, nodeProvider.GetLegacyEngineName(node.EngineID), SchedulerFactory.PublicKey);
            var scheduledJob = new ScheduledJob(job, description.Interval, poller.GetEndpointAddress(), string.Empty);

            // The first entry of this engine with the same job type and node is used.
            SnmpJobEntry entry = FindEntry(jobTypeId, nodeId);
            using (IJobSchedulerProxy proxy = SchedulerFactory.CreateProxy())
            {
                if (entry != null)
                {
                    try
                    {
                        // Any fault other than JobNotFoundFault propagates and leaves the entry as
                        // it is.
                        proxy.UpdateJob(entry.Guid, scheduledJob, executeIfExists);
                        return entry.Guid;
                    }
                    catch (FaultException<JobNotFoundFault>)
                    {
                        log.InfoFormat("SNMP job {0} of node {1} is gone from the scheduler; adding a new one.", entry.Guid, nodeId);
                        // The stale row and dictionary entry are dropped first, so the GUID added
                        // below replaces them instead of sitting beside them.
                        RemoveEntry(entry);
                    }
                }
                Guid guid = proxy.AddJob(scheduledJob);
                StoreEntry(new SnmpJobEntry(guid, nodeId, engineHelper.CurrentEngineID, jobTypeId));
                return guid;
            }
        }

        public void RemoveAllPollJobs(int jobTypeId)
        {
            SnmpJobEntry[] entries = GetJobsForProcessor(jobTypeId).ToArray();
            // No proxy is created when this engine has no jobs of the type.
            if (entries.Length == 0)
                return;
            using (IJobSchedulerProxy proxy = SchedulerFactory.CreateProxy())
            {
                // One scheduler call removes the whole batch; the rows are deleted only after it
                // returns, so if it throws every entry is kept.
                proxy.RemoveJobs(entries.Select(e => e.Guid).ToArray());
            }
            foreach (SnmpJobEntry entry in entries)
                RemoveEntry(entry);
        }

        public void RemovePollJob(int jobTypeId, int nodeId)
        {
            SnmpJobEntry entry = FindEntry(jobTypeId, nodeId);
            if (entry != null)
                RemovePollJob(entry.Guid);
        }

        public void RemovePollJob(Guid jobGuid)
        {
            try
            {
                using (IJobSchedulerProxy proxy = SchedulerFactory.CreateProxy())
                {
                    proxy.RemoveJob(jobGuid);
                }
            }
            catch (FaultException<JobNotFoundFault>)
            {
                // A job already missing from the scheduler still has its entry removed below;
                // other faults propagate and keep the entry.
                log.InfoFormat("SNMP job {0} was already gone from the scheduler.", jobGuid);
            }
            SnmpJobEntry entry;
            if (Jobs.TryGetValue(jobGuid, out entry))
                RemoveEntry(entry);
        }

        /// <summary>Finds the job even when another engine made it; a miss reloads the stored jobs.</summary>
        public bool TryGetJobEntryIndependentlyOnEngine(Guid jobGuid, out SnmpJobEntry entry)
        {
            if (Jobs.TryGetValue(jobGuid, out entry))
                return true;
            // A miss replaces the whole dictionary with a fresh read, picking up jobs other
            // engines stored since the last load; a GUID absent from the table still gives false.
            jobs = LoadJobs();
            return jobs.TryGetValue(jobGuid, out entry);
        }

        public bool TryGetJobSchedulerHost(Guid jobGuid, out bool local, out string host)
        {
            SnmpJobEntry entry;
            if (TryGetJobEntryIndependentlyOnEngine(jobGuid, out entry))
            {
                // local is true when this engine made the job; otherwise host is the making
                // engine's IP, taken from engineHelper.
                local = entry.EngineId == engineHelper.CurrentEngineID;
                host = local ? null : engineHelper.GetEngineIp(entry.EngineId);
                return true;
            }
            local = false;
            host = null;
            return false;
        }

        private SnmpJobEntry FindEntry(int jobTypeId, int nodeId)
        {
            return GetJobsForProcessor(jobTypeId).FirstOrDefault(e => e.NodeId == nodeId);
        }

        private static Dictionary<Guid, SnmpJobEntry> LoadJobs()
        {
            var result = new Dictionary<Guid, SnmpJobEntry>();
            using (SqlCommand cmd = SqlHelper.GetTextCommand("SELECT JobID, NodeID, EngineID, JobTypeID FROM NetFlowSnmpPollJobs"))
            using (IDataReader reader = SqlHelper.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    var entry = new SnmpJobEntry(reader.GetGuid(0), reader.GetInt32(1), reader.GetInt32(2), reader.GetInt32(3));
                    // Indexing by GUID means a repeated JobID keeps the last row read.
                    result[entry.Guid] = entry;
                }
            }
            return result;
        }

        private void StoreEntry(SnmpJobEntry entry)
        {
            const string sql = "INSERT INTO NetFlowSnmpPollJobs (JobID, NodeID, EngineID, JobTypeID) VALUES (@JobID, @NodeID, @EngineID, @JobTypeID)";
            using (SqlCommand cmd = SqlHelper.GetTextCommand(sql))
            {
                cmd.Parameters.Add("@JobID", SqlDbType.UniqueIdentifier).Value = entry.Guid;
                cmd.Parameters.Add("@NodeID", SqlDbType.Int).Value = entry.NodeId;
                cmd.Parameters.Add("@EngineID", SqlDbType.Int).Value = entry.EngineId;
                cmd.Parameters.Add("@JobTypeID", SqlDbType.Int).Value = entry.JobTypeId;
                SqlHelper.ExecuteNonQuery(cmd);
            }
            // If the dictionary was not loaded yet, Jobs loads it here with the inserted row
            // already in it, and the assignment just overwrites that entry.
            Jobs[entry.Guid] = entry;
        }

        private void RemoveEntry(SnmpJobEntry entry)
        {
            using (SqlCommand cmd = SqlHelper.GetTextCommand("DELETE FROM NetFlowSnmpPollJobs WHERE JobID = @JobID"))
            {
                cmd.Parameters.Add("@JobID", SqlDbType.UniqueIdentifier).Value = entry.Guid;
                SqlHelper.ExecuteNonQuery(cmd);
            }
            Jobs.Remove(entry.Guid);
        }
    }
}
