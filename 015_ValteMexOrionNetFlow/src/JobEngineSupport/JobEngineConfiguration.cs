using ValteMex.JobEngine;
using ValteMex.Logging;

namespace ValteMex.Orion.NetFlow.JobEngineSupport
{
    internal static class JobEngineConfiguration
    {        
        /// <summary>
        /// Prefix for the Orion NTA jobs.
        /// </summary>
        public const string NtaJobNamespace = "orion.nta";

        private static readonly Log log = new Log();

        /// <summary>
        /// Add and configure the job scheduler policy for the
        /// Orion NTA jobs.
        /// </summary>
        public static void ConfigureJobEngine()
        {
            // Adds the policy on first run and replaces it afterwards, so repeated calls leave one
            // policy of this name.
            var policyName = "OrionNtaPolicy";
            var policyBuilder = new DistributionPolicySpecBuilder(policyName, NtaJobNamespace);
            policyBuilder.AddLegacyEngineRule();
            IJobSchedulerProxy proxy = ServiceLocator.GetService<IJobSchedulerFactory>().CreateProxy();
            using (proxy)
            {
                if (proxy.PolicyExists(policyName))
                    proxy.UpdatePolicy(policyBuilder.RootElement);
                else
                    proxy.AddPolicy(policyBuilder.RootElement);
            }
        }
    }
}
