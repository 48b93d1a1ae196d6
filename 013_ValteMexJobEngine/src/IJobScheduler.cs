using System;
using System.ServiceModel;
using System.Xml;

namespace ValteMex.JobEngine
{
    /// <summary>
    /// Service contract of the job scheduler: schedules jobs, manages distribution policies and
    /// gives the public key that job credentials are encrypted with.
    /// </summary>
    [ServiceContract(Name = "JobScheduler", Namespace = "http://schemas.valtemex.com/2007/10/jobengine")]
    public interface IJobScheduler
    {
        [OperationContract]
        Guid AddJob(ScheduledJob job);

        [OperationContract]
        [FaultContract(typeof(JobNotFoundFault))]
        void UpdateJob(Guid jobId, ScheduledJob job, bool executeImmediately);

        [OperationContract]
        [FaultContract(typeof(JobNotFoundFault))]
        void RemoveJob(Guid jobId);

        [OperationContract]
        [FaultContract(typeof(JobNotFoundFault))]
        void RemoveJobs(Guid[] jobIds);

        [OperationContract]
        bool PolicyExists(string policyId);

        [OperationContract]
        void AddPolicy(XmlElement policy);

        [OperationContract]
        void UpdatePolicy(XmlElement policy);

        [OperationContract]
        string GetPublicKey();
    }
}
