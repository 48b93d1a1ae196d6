using System;
using System.Xml;
using ValteMex.JobEngine;

namespace ValteMex.Orion.NetFlow.JobEngineSupport
{
    /// <summary>
    /// A connection to the job scheduler; dispose it after use.
    /// </summary>
    public interface IJobSchedulerProxy : IDisposable
    {
        Guid AddJob(ScheduledJob job);
        void UpdateJob(Guid jobId, ScheduledJob job, bool executeImmediately);
        void RemoveJob(Guid jobId);
        void RemoveJobs(Guid[] jobIds);
        string GetPublicKey();
        bool PolicyExists(string policyId);
        void AddPolicy(XmlElement policy);
        void UpdatePolicy(XmlElement policy);
    }
}
