/*
 * Receives the SNMP poller's job results, cancellations and failures from the job engine and
 * re-raises each one as a plain event. The base service delivers them to the On* overrides; the
 * address the jobs report to depends on whether this is the main engine. StartListening hosts this
 * one instance in a WCF ServiceHost, and Dispose closes it.
 */
using System;
using System.ServiceModel;
using ValteMex.Orion.Core.Jobs2;
using ValteMex.Orion.NetFlow.Interfaces;
using ValteMex.Orion.NetFlow.JobEngineSupport;

namespace ValteMex.Orion.NetFlow.SNMP
{
    /// <summary>
    /// Receives the results of the SNMP poller's jobs from the job engine (job engine v2) and
    /// raises them to the poller; it is hosted at the endpoint the jobs are given.
    /// </summary>
    internal class SnmpJobEventsV2 : EventsService<SnmpJobResults>, IDisposable
    {
        private readonly IEngineHelper _engineHelper;
        private readonly IJobSchedulerHostProvider _hostProvider;
        private ServiceHost _serviceHost;

        public event Action<Guid, DateTime, SnmpJobResults> SnmpJobResultsReceived;
        public event Action<Guid, DateTime> SnmpJobCanceled;
        public event Action<Guid, DateTime, string> SnmpJobFailed;

        public SnmpJobEventsV2(IEngineHelper engineHelper, IJobSchedulerHostProvider hostProvider)
        {
            _engineHelper = engineHelper;
            _hostProvider = hostProvider;
        }

        protected override string JobResultStreamName
        {
            get { return DefaultStreamName; }
        }

        protected override IJobSchedulerHostProvider JobSchedulerHostProvider
        {
            get { return _hostProvider; }
        }

        /// <summary>
        /// The main engine listens on a local named pipe; any other engine is given a TCP address
        /// on the primary engine, so results go to the primary engine.
        /// </summary>
        public override string GetEndpointAddress()
        {
            return _engineHelper.IsThisMainEngine
                ? "net.pipe://localhost/orion/nta/snmpjobeventsv2"
                : string.Format("net.tcp://{0}:17777/orion/nta/snmpjobeventsv2", _engineHelper.PrimaryEngineIP);
        }

        /// <summary>
        /// Unlike cancellation and failure, no base handling runs here before the event.
        /// </summary>
        protected override void OnJobResults(Guid scheduledJobId, DateTime lastExecution, SnmpJobResults jobResults)
        {
            // The handler is copied first, so an unsubscribe between the check and the call can't
            // leave it null.
            var handler = SnmpJobResultsReceived;
            if (handler != null)
                handler(scheduledJobId, lastExecution, jobResults);
        }

        protected override void OnJobCanceled(Guid scheduledJobId, DateTime lastExecution)
        {
            // Base handling runs first, then subscribers are told.
            base.OnJobCanceled(scheduledJobId, lastExecution);
            var handler = SnmpJobCanceled;
            if (handler != null)
                handler(scheduledJobId, lastExecution);
        }

        protected override void OnJobFailed(Guid scheduledJobId, DateTime lastExecution, string errorMessage)
        {
            base.OnJobFailed(scheduledJobId, lastExecution, errorMessage);
            var handler = SnmpJobFailed;
            if (handler != null)
                handler(scheduledJobId, lastExecution, errorMessage);
        }

        /// <summary>
        /// Passing this instance to ServiceHost hosts it as a singleton, so the event subscribers
        /// on it see every call. _serviceHost is set only after Open succeeds, so a failed Open can
        /// be tried again.
        /// </summary>
        public void StartListening()
        {
            if (_serviceHost != null)
                throw new InvalidOperationException("Already listening.");
            var host = new ServiceHost(this);
            host.Open();
            _serviceHost = host;
        }

        /// <summary>
        /// A second call does nothing, and after it StartListening may open a new host.
        /// </summary>
        public void Dispose()
        {
            if (_serviceHost != null)
            {
                _serviceHost.Close();
                _serviceHost = null;
            }
        }
    }
}
