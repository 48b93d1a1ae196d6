/*
 * Scheduler proxy whose WCF channel factory is built from a named endpoint configuration and
 * opened once, then shared by every instance through JobFactory.
 */
using System.ServiceModel;
using ValteMex.JobEngine;

namespace ValteMex.Orion.NetFlow.JobEngineSupport
{
    public sealed class JobSchedulerProxyV2 : JobSchedulerProxyBase, IJobSchedulerProxy
    {
        private static readonly ChannelFactory<ValteMex.JobEngine.IJobScheduler> jobFactory;

        protected override ChannelFactory<IJobScheduler> JobFactory
        {
            get { return jobFactory; }
        }

        static JobSchedulerProxyV2()
        {
            jobFactory = new ChannelFactory<IJobScheduler>("JEv2SchedulerClient");
            // A missing endpoint or a failed open surfaces as a type initialization error on first
            // use.
            jobFactory.Open();
        }

        internal JobSchedulerProxyV2() : base()
        { }
    }
}
