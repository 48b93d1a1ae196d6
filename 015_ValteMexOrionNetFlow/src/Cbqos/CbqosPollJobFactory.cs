/*
 * Builds job engine scheduled jobs that run SNMP CBQoS requests against one node. The public
 * overloads choose the request set, either all requests or only the config index request for
 * availability, and pass it to private builders. The builder without an explicit interval reads
 * Settings.CBQoSNTAPollInterval and adds a random initial wait within it. The builder with an
 * explicit interval sets no initial wait. Each job notifies the result listener's endpoint address
 * and hands back, through the out parameter, the node looked up by the node provider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.JobEngine;
using ValteMex.JobEngine.Contract2;
using ValteMex.Logging;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Common.Models;
using ValteMex.Orion.Core.Jobs2;
using System.Security.Cryptography;
using ValteMex.Orion.NetFlow.SNMP;

namespace ValteMex.Orion.NetFlow.Cbqos
{
    internal class CbqosPollJobFactory : ICbqosPollJobFactory
    {
        readonly ISnmpJobResultsListener _jobResultListener;

        readonly SnmpCbqosRequests _cbqosRequests;

        readonly INpmNodeProvider _npmNodeProvider;

        #region ICbqosPollJobFactory Members

        /// <summary>
        /// Shared by all instances and seeded from clock ticks; used only to pick initial waits.
        /// </summary>
        private static readonly Random random = new Random((int)DateTime.Now.Ticks);

        private static Log log = new Log();

        public CbqosPollJobFactory(ISnmpJobResultsListener jobResultsListener, SnmpCbqosRequests requests, INpmNodeProvider npmNodeProvider)
        {
            _jobResultListener = jobResultsListener;
            _cbqosRequests = requests;
            _npmNodeProvider = npmNodeProvider;
        }

        /// <summary>
        /// With an explicit interval no random initial wait is set, unlike the other overloads.
        /// </summary>
        public ValteMex.JobEngine.ScheduledJob CreatePollJob(int nodeId, RSA publicKey, TimeSpan pollInterval, out ValteMex.Orion.Core.Common.Models.Node npmNode)
        {
            log.InfoFormat("Create poll job for node: {0} with poll interval: {1}", nodeId, pollInterval);
            
            var scheduledJob = CreatePollJob(nodeId, publicKey, pollInterval, _cbqosRequests.AllRequests.ToList(), out npmNode);
            
            return scheduledJob;
        }


        public ValteMex.JobEngine.ScheduledJob CreatePollJob(int nodeId, RSA publicKey, out ValteMex.Orion.Core.Common.Models.Node npmNode)
        {
            log.InfoFormat("Create poll job for node: {0}", nodeId);

            var scheduledJob = CreatePollJob(nodeId, publicKey, _cbqosRequests.AllRequests.ToList(), out npmNode);
            
            return scheduledJob;
        }

        /// <summary>
        /// The availability job carries only the config index request.
        /// </summary>
        public ValteMex.JobEngine.ScheduledJob CreateAvailablityPollJob(int nodeId, RSA publicKey, out Node npmNode)
        {
            log.InfoFormat("Create availablity poll job for node: {0}", nodeId);

            var jobDescription = CreatePollJob(nodeId, publicKey, new List<SnmpRequest> { _cbqosRequests.ConfigIndexRequest }, out npmNode);

            return jobDescription;
        }

        #endregion

        /// <summary>
        /// The interval comes from settings. Example: at 300 seconds, Random.Next(0, 300) gives a
        /// wait of 0 to 299 whole seconds, spreading the first polls of jobs created together.
        /// </summary>
        private ValteMex.JobEngine.ScheduledJob CreatePollJob(int nodeId, RSA publicKey, List<SnmpRequest> requests, out ValteMex.Orion.Core.Common.Models.Node npmNode)
        {
            if (publicKey == null)
            {
                throw new ArgumentNullException("publicKey");
            }

            log.InfoFormat("Create poll job for node: {0} with {1} requests", nodeId, requests.Count);

            int pollInterval = Settings.CBQoSNTAPollInterval;

            var schedJob = CreatePollJob(nodeId, publicKey, TimeSpan.FromSeconds(pollInterval), requests, out npmNode);

            int wait = random.Next(0, pollInterval);

            schedJob.InitialWait = TimeSpan.FromSeconds(wait);

            return schedJob;
        }

        private ValteMex.JobEngine.ScheduledJob CreatePollJob(int nodeId, RSA publicKey, TimeSpan pollInterval, List<SnmpRequest> requests, out ValteMex.Orion.Core.Common.Models.Node npmNode)
        {
            log.InfoFormat("Create poll job for node: {0} with poll interval: {1} and {2} requests", nodeId, pollInterval, requests.Count);

            if (publicKey == null)
            {
                throw new ArgumentNullException("publicKey");
            }

            // The node is looked up first; its EngineID then selects the legacy engine name the
            // SNMP job is built for.
            npmNode = _npmNodeProvider.GetNode(nodeId);

            string legacyEngineName = _npmNodeProvider.GetLegacyEngineName(npmNode.EngineID);

            JobDescription jobDescription = SnmpJobHelper.CreateSnmpJob(requests, npmNode, legacyEngineName, publicKey);

            // Result notifications go to the listener's endpoint address; the last argument is an
            // empty string.
            var schedJob = new ValteMex.JobEngine.ScheduledJob(jobDescription, pollInterval, _jobResultListener.GetEndpointAddress(), string.Empty);

            log.InfoFormat("Job created for engine: {0} and notification address: {1}", schedJob.Job.LegacyEngine, schedJob.NotificationAddress);

            return schedJob;
        }

    }
}
