// Stand-in for the platform's job engine (the maker's engine, not available): a plain job scheduler, served over WCF.
// It keeps the scheduled jobs and the distribution policies in memory and gives a public key of its own; it runs no
// job (the engine's job plug-ins are not rebuilt), so the results of a job come only from whoever plays the engine's
// notifications to the job's notification address.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Xml;

namespace ValteMex.JobEngine.Host
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public sealed class JobSchedulerHost : IJobScheduler, IDisposable
    {
        private readonly Dictionary<Guid, ScheduledJob> jobs = new Dictionary<Guid, ScheduledJob>();
        private readonly Dictionary<string, XmlElement> policies = new Dictionary<string, XmlElement>();
        private readonly RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(1024);
        private ServiceHost host;

        /// <summary>Serves the scheduler at the address (net.tcp, no transport security: loopback).</summary>
        public void Open(string address)
        {
            host = new ServiceHost(this, new Uri(address));
            host.AddServiceEndpoint(typeof(IJobScheduler), new NetTcpBinding(SecurityMode.None), string.Empty);
            host.Open();
        }

        public int JobCount
        {
            get { lock (jobs) { return jobs.Count; } }
        }

        public Guid AddJob(ScheduledJob job)
        {
            Guid id = Guid.NewGuid();
            lock (jobs)
            {
                jobs[id] = job;
            }
            return id;
        }

        public void UpdateJob(Guid jobId, ScheduledJob job, bool executeImmediately)
        {
            lock (jobs)
            {
                Find(jobId);
                jobs[jobId] = job;
            }
        }

        public void RemoveJob(Guid jobId)
        {
            lock (jobs)
            {
                Find(jobId);
                jobs.Remove(jobId);
            }
        }

        public void RemoveJobs(Guid[] jobIds)
        {
            foreach (Guid jobId in jobIds)
                RemoveJob(jobId);
        }

        public bool PolicyExists(string policyId)
        {
            lock (policies) { return policies.ContainsKey(policyId); }
        }

        public void AddPolicy(XmlElement policy)
        {
            lock (policies) { policies.Add(PolicyId(policy), policy); }
        }

        public void UpdatePolicy(XmlElement policy)
        {
            lock (policies) { policies[PolicyId(policy)] = policy; }
        }

        public string GetPublicKey()
        {
            return rsa.ToXmlString(false);
        }

        private static string PolicyId(XmlElement policy)
        {
            XmlAttribute id = policy.Attributes["id"] ?? policy.Attributes["name"];
            return id != null ? id.Value : policy.OuterXml;
        }

        private ScheduledJob Find(Guid jobId)
        {
            ScheduledJob job;
            if (!jobs.TryGetValue(jobId, out job))
                throw new FaultException<JobNotFoundFault>(new JobNotFoundFault(jobId), "Job " + jobId + " not found.");
            return job;
        }

        public void Dispose()
        {
            if (host != null)
            {
                host.Close();
                host = null;
            }
        }
    }
}
