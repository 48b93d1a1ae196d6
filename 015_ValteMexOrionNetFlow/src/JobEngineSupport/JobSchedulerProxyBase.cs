/*
 * Wraps a scheduler channel that Call creates from JobFactory on first use and then reuses. Faults
 * from the scheduler pass through unchanged. Communication, timeout and socket errors abort and
 * drop the channel, so the next call opens a new one, and are rethrown as
 * JobSchedulerProxyException. Dispose closes a healthy channel and aborts a faulted one.
 */
using System;
using System.ServiceModel;
using System.Xml;
using ValteMex.JobEngine;

namespace ValteMex.Orion.NetFlow.JobEngineSupport
{
    /// <summary>
    /// A channel to the job scheduler from the factory of the derived proxy. A job the scheduler
    /// does not know comes back as FaultException&lt;JobNotFoundFault&gt;; a scheduler that cannot be
    /// reached as JobSchedulerProxyException.
    /// </summary>
    public abstract class JobSchedulerProxyBase : IJobSchedulerProxy
    {
        /// <summary>
        /// Null until the first call, and null again after Abort or Dispose.
        /// </summary>
        private IJobScheduler _channel;

        protected abstract ChannelFactory<IJobScheduler> JobFactory { get; }

        private IJobScheduler Channel
        {
            get
            {
                if (_channel == null)
                    _channel = JobFactory.CreateChannel();
                return _channel;
            }
        }

        private T Call<T>(Func<IJobScheduler, T> call)
        {
            try
            {
                return call(Channel);
            }
            catch (FaultException)
            {
                throw;
            }
            catch (CommunicationException ex)
            {
                Abort();
                throw new JobSchedulerProxyException("The job scheduler cannot be reached: " + ex.Message, ex);
            }
            catch (TimeoutException ex)
            {
                Abort();
                throw new JobSchedulerProxyException("The job scheduler did not answer in time.", ex);
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                Abort();
                throw new JobSchedulerProxyException("The job scheduler cannot be reached: " + ex.Message, ex);
            }
        }

        public Guid AddJob(ScheduledJob job) { return Call(s => s.AddJob(job)); }

        /// <summary>
        /// Void operations return a dummy 0 so they can share the generic Call.
        /// </summary>
        public void UpdateJob(Guid jobId, ScheduledJob job, bool executeImmediately) { Call(s => { s.UpdateJob(jobId, job, executeImmediately); return 0; }); }

        public void RemoveJob(Guid jobId) { Call(s => { s.RemoveJob(jobId); return 0; }); }

        public void RemoveJobs(Guid[] jobIds) { Call(s => { s.RemoveJobs(jobIds); return 0; }); }

        public string GetPublicKey() { return Call(s => s.GetPublicKey()); }

        public bool PolicyExists(string policyId) { return Call(s => s.PolicyExists(policyId)); }

        public void AddPolicy(XmlElement policy) { Call(s => { s.AddPolicy(policy); return 0; }); }

        public void UpdatePolicy(XmlElement policy) { Call(s => { s.UpdatePolicy(policy); return 0; }); }

        private void Abort()
        {
            // The field is cleared before aborting, so the next Channel read creates a fresh
            // channel.
            var channel = _channel as ICommunicationObject;
            _channel = null;
            if (channel != null)
                channel.Abort();
        }

        public void Dispose()
        {
            var channel = _channel as ICommunicationObject;
            _channel = null;
            if (channel == null)
                return;
            try
            {
                // Close on a faulted channel throws, so a faulted channel is aborted directly; if
                // Close fails, the handlers below fall back to Abort.
                if (channel.State == CommunicationState.Faulted)
                    channel.Abort();
                else
                    channel.Close();
            }
            catch (CommunicationException)
            {
                channel.Abort();
            }
            catch (TimeoutException)
            {
                channel.Abort();
            }
        }
    }
}
