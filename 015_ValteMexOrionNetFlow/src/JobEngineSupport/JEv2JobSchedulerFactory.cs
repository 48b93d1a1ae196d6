/*
 * Scheduler factory whose CreateProxy returns a new JobSchedulerProxyV2 on each call; only this
 * assembly can construct it.
 */
namespace ValteMex.Orion.NetFlow.JobEngineSupport
{
    public sealed class JEv2JobSchedulerFactory : JobSchedulerFactoryBase, IJobSchedulerFactory
    {
        internal JEv2JobSchedulerFactory()
            : base()
        { }

        public override IJobSchedulerProxy CreateProxy()
        {
            return new JobSchedulerProxyV2();
        }
    }
}
