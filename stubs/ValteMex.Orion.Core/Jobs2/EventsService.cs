// Stand-in for the platform's job-events service base (job engine v2; the maker's platform, not available): receives
// the job engine's notifications, keeps those of known jobs and of the expected result stream, and hands the results
// on as T.
using System;
using System.ServiceModel;
using ValteMex.JobEngine.Serialization;
using ValteMex.Logging;
using ValteMex.Orion.NetFlow.JobEngineSupport;

namespace ValteMex.Orion.Core.Jobs2
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public abstract class EventsService<T> : IJobEventsNotification
    {
        private static readonly Log log = new Log();

        protected const string DefaultStreamName = "Results";

        protected abstract string JobResultStreamName { get; }

        protected abstract IJobSchedulerHostProvider JobSchedulerHostProvider { get; }

        public abstract string GetEndpointAddress();

        protected abstract void OnJobResults(Guid scheduledJobId, DateTime lastExecution, T jobResults);

        protected virtual void OnJobCanceled(Guid scheduledJobId, DateTime lastExecution)
        {
            log.InfoFormat("Job {0} canceled.", scheduledJobId);
        }

        protected virtual void OnJobFailed(Guid scheduledJobId, DateTime lastExecution, string errorMessage)
        {
            log.WarnFormat("Job {0} failed: {1}", scheduledJobId, errorMessage);
        }

        public void JobResults(Guid scheduledJobId, DateTime lastExecution, string streamName, string results)
        {
            if (streamName != JobResultStreamName || !IsKnownJob(scheduledJobId))
            {
                log.WarnFormat("Results of job {0} (stream {1}) ignored.", scheduledJobId, streamName);
                return;
            }
            OnJobResults(scheduledJobId, lastExecution, (T)SerializationHelper<T>.FromXml(results));
        }

        public void JobCanceled(Guid scheduledJobId, DateTime lastExecution)
        {
            if (IsKnownJob(scheduledJobId))
            {
                OnJobCanceled(scheduledJobId, lastExecution);
            }
        }

        public void JobFailed(Guid scheduledJobId, DateTime lastExecution, string errorMessage)
        {
            if (IsKnownJob(scheduledJobId))
            {
                OnJobFailed(scheduledJobId, lastExecution, errorMessage);
            }
        }

        private bool IsKnownJob(Guid scheduledJobId)
        {
            bool local;
            string host;
            return JobSchedulerHostProvider == null || JobSchedulerHostProvider.TryGetJobSchedulerHost(scheduledJobId, out local, out host);
        }
    }
}
