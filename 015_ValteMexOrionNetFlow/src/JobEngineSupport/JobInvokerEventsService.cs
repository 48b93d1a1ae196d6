using System;
using ValteMex.Orion.Core.Jobs2;

namespace ValteMex.Orion.NetFlow.JobEngineSupport
{
    /// <summary>
    /// Receives the notifications of the one-off jobs that JobInvoker schedules and raises them to
    /// the registered invokers, which pick their own job by its ID. The collector's start hosts
    /// one per result type at EndpointAddress.
    /// </summary>
    public class JobInvokerEventsService<TJobResults> : EventsService<TJobResults>
    {
        public static event Action<Guid, Func<string, TJobResults>> ResultsReceived;
        public static event Action<Guid, string> FailureReceived;
        public static event Action<Guid> CancelationReceived;

        /// <summary>The notification address of the one-off jobs of this result type.</summary>
        public static string EndpointAddress
        {
            get { return "net.tcp://localhost:17778/orion/nta/jobinvokerevents/" + typeof(TJobResults).Name.ToLowerInvariant(); }
        }

        protected override string JobResultStreamName
        {
            get { return DefaultStreamName; }
        }

        /// <summary>One-off jobs are told apart by the invokers themselves.</summary>
        protected override IJobSchedulerHostProvider JobSchedulerHostProvider
        {
            get { return null; }
        }

        public override string GetEndpointAddress()
        {
            return EndpointAddress;
        }

        protected override void OnJobResults(Guid scheduledJobId, DateTime lastExecution, TJobResults jobResults)
        {
            var handler = ResultsReceived;
            if (handler != null)
                handler(scheduledJobId, streamName => jobResults);
        }

        protected override void OnJobFailed(Guid scheduledJobId, DateTime lastExecution, string errorMessage)
        {
            base.OnJobFailed(scheduledJobId, lastExecution, errorMessage);
            var handler = FailureReceived;
            if (handler != null)
                handler(scheduledJobId, errorMessage);
        }

        protected override void OnJobCanceled(Guid scheduledJobId, DateTime lastExecution)
        {
            base.OnJobCanceled(scheduledJobId, lastExecution);
            var handler = CancelationReceived;
            if (handler != null)
                handler(scheduledJobId);
        }
    }
}
