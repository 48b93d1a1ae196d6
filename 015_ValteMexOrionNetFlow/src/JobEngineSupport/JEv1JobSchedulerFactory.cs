namespace ValteMex.Orion.NetFlow.JobEngineSupport
{
    /// <summary>
    /// Factory for creating job scheduler connectors (scheduler proxies).
    /// </summary>
    public sealed class JEv1JobSchedulerFactory : JobSchedulerFactoryBase, IJobSchedulerFactory
    {
        /// <summary>
        /// Internal so that instances come only from inside this assembly.
        /// </summary>
        internal JEv1JobSchedulerFactory()
        {

        }

        /// <summary>
        /// Returns v1.x proxy instance.
        /// </summary>
        /// <returns></returns>
        public override IJobSchedulerProxy CreateProxy()
        {
            // Each call returns a new proxy, which callers dispose with using.
            return new JobSchedulerProxyV1();
        }
    }
}
