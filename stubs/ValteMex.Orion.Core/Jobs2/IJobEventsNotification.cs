// Stand-in for the platform's job-events contract (job engine v2; the maker's platform, not available): the job engine
// calls the notification address of a scheduled job with each run's outcome.
using System;
using System.ServiceModel;

namespace ValteMex.Orion.Core.Jobs2
{
    [ServiceContract(Namespace = "http://schemas.valtemex.com/2007/10/jobengine")]
    public interface IJobEventsNotification
    {
        /// <summary>Results of a run: the named result stream of the job, serialized as XML.</summary>
        [OperationContract(IsOneWay = true)]
        void JobResults(Guid scheduledJobId, DateTime lastExecution, string streamName, string results);

        [OperationContract(IsOneWay = true)]
        void JobCanceled(Guid scheduledJobId, DateTime lastExecution);

        [OperationContract(IsOneWay = true)]
        void JobFailed(Guid scheduledJobId, DateTime lastExecution, string errorMessage);
    }
}
