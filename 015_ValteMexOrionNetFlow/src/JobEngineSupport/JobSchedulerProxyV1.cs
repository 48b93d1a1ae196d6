using System.ServiceModel;
using ValteMex.JobEngine;

namespace ValteMex.Orion.NetFlow.JobEngineSupport
{
    /// <summary>
    /// The proxy of the first job engine's scheduler, at the client endpoint "JEv1SchedulerClient".
    /// </summary>
    public sealed class JobSchedulerProxyV1 : JobSchedulerProxyBase, IJobSchedulerProxy
    {
        private static readonly ChannelFactory<IJobScheduler> jobFactory;

        protected override ChannelFactory<IJobScheduler> JobFactory
        {
            get { return jobFactory; }
        }

        static JobSchedulerProxyV1()
        {
            jobFactory = new ChannelFactory<IJobScheduler>("JEv1SchedulerClient");
            jobFactory.Open();
        }

        internal JobSchedulerProxyV1() : base()
        { }
    }
}
