using System.ServiceModel;
using ValteMex.Orion.NetFlow.Interfaces;
using ValteMex.Orion.NetFlow.JobEngineSupport;

namespace ValteMex.Orion.NetFlow.Cbqos
{
    /// <summary>
    /// The state of the CBQoS job-events listener: its service host, the serializer that keeps
    /// results for post mortem analysis, the engine and the provider of the jobs' scheduler hosts.
    /// </summary>
    internal partial class PollingJobsEventsCbqosV2
    {
        private ServiceHost _serviceHost;
        private readonly ISnmpJobResultsFileSerializer _resultsSerializer;
        private readonly IEngineHelper _engineHelper;
        private IJobSchedulerHostProvider _jobSchedulerHostProvider;
    }
}
