// Stand-in for the platform's job engine (the maker's engine, not available): a plain job scheduler over WCF. It keeps
// the scheduled jobs and the distribution policies in memory, gives a public key of its own, and runs the jobs whose
// type the host has registered a runner for: after the job's initial wait, then every Frequency (a job without one runs
// once), it sends the runner's results (or its failure) to the job's notification address as the job engine's events.
// Jobs of other types stay scheduled and never run.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Threading;
using System.Xml;
using ValteMex.Logging;
using ValteMex.Orion.Core.Jobs2;

namespace ValteMex.JobEngine.Host
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public sealed class JobSchedulerHost : IJobScheduler, IDisposable
    {
        private static readonly Log log = new Log();

        private readonly Dictionary<Guid, ScheduledJob> jobs = new Dictionary<Guid, ScheduledJob>();
        private readonly Dictionary<Guid, Timer> timers = new Dictionary<Guid, Timer>();
        private readonly Dictionary<string, XmlElement> policies = new Dictionary<string, XmlElement>();
        private readonly Dictionary<string, Func<JobDescription, string>> runners = new Dictionary<string, Func<JobDescription, string>>();
        private readonly RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(1024);
        private ServiceHost host;

        /// <summary>Serves the scheduler at the address (net.tcp, no transport security: loopback).</summary>
        public void Open(string address)
        {
            host = new ServiceHost(this, new Uri(address));
            host.AddServiceEndpoint(typeof(IJobScheduler), new NetTcpBinding(SecurityMode.None), string.Empty);
            host.Open();
        }

        /// <summary>Runs the jobs of a type: the runner returns the results stream of a run, serialized as XML.</summary>
        public void RegisterRunner(string jobTypeName, Func<JobDescription, string> runner)
        {
            lock (runners)
            {
                runners[jobTypeName] = runner;
            }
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
                Schedule(id, job);
            }
            return id;
        }

        public void UpdateJob(Guid jobId, ScheduledJob job, bool executeImmediately)
        {
            lock (jobs)
            {
                Find(jobId);
                jobs[jobId] = job;
                Unschedule(jobId);
                if (executeImmediately)
                    job.InitialWait = TimeSpan.Zero;
                Schedule(jobId, job);
            }
        }

        public void RemoveJob(Guid jobId)
        {
            lock (jobs)
            {
                Find(jobId);
                jobs.Remove(jobId);
                Unschedule(jobId);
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

        private void Schedule(Guid jobId, ScheduledJob job)
        {
            Func<JobDescription, string> runner;
            lock (runners)
            {
                if (job.Job == null || !runners.TryGetValue(job.Job.TypeName ?? string.Empty, out runner))
                    return;
            }
            TimeSpan period = job.Frequency > TimeSpan.Zero ? job.Frequency : Timeout.InfiniteTimeSpan;
            timers[jobId] = new Timer(state => Run(jobId, runner), null, job.InitialWait, period);
        }

        private void Unschedule(Guid jobId)
        {
            Timer timer;
            if (timers.TryGetValue(jobId, out timer))
            {
                timer.Dispose();
                timers.Remove(jobId);
            }
        }

        private void Run(Guid jobId, Func<JobDescription, string> runner)
        {
            ScheduledJob job;
            lock (jobs)
            {
                if (!jobs.TryGetValue(jobId, out job))
                    return;
            }
            var factory = new ChannelFactory<IJobEventsNotification>(new NetTcpBinding(SecurityMode.None), job.NotificationAddress);
            try
            {
                IJobEventsNotification events = factory.CreateChannel();
                string results = null, error = null;
                try
                {
                    results = runner(job.Job);
                }
                catch (Exception ex)
                {
                    error = ex.Message;
                }
                if (error == null)
                    events.JobResults(jobId, DateTime.Now, "Results", results);
                else
                    events.JobFailed(jobId, DateTime.Now, error);
                ((ICommunicationObject)events).Close();
            }
            catch (Exception ex)
            {
                log.Warn("Job " + jobId + ": its notification address cannot be reached.", ex);
            }
            finally
            {
                factory.Abort();
            }
        }

        public void Dispose()
        {
            lock (jobs)
            {
                foreach (Timer timer in timers.Values)
                    timer.Dispose();
                timers.Clear();
            }
            if (host != null)
            {
                host.Close();
                host = null;
            }
        }
    }
}
