/*
 * Per job type, lists SNMP job entries, adds or updates a node's poll job and returns its GUID,
 * and removes all jobs.
 */
using System;
using System.Collections.Generic;

namespace ValteMex.Orion.NetFlow.SNMP
{
    public interface ISnmpPollJobManager
    {
        IEnumerable<SnmpJobEntry> GetJobsForProcessor(int jobTypeId);

        Guid AddOrUpdatePollJob(int nodeId, int jobTypeId, bool executeIfExists);

        void RemoveAllPollJobs(int jobTypeId);        
    }
}
