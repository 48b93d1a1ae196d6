/*
 * Receives SNMP job results from the job scheduler through a WCF service host and raises each
 * result, cancellation or failure as a .NET event keyed by scheduled job id and last execution
 * time. A job scheduler host provider must be set before StartListening, which opens a ServiceHost
 * on this instance with a self-signed certificate. StopListening or Dispose closes the host. The
 * endpoint depends on whether this engine is the main engine: a local named pipe on the main
 * engine, TCP to the primary engine otherwise.
 */
using System;
using System.Collections.Concurrent;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.Common.Models;
using ValteMex.Orion.Core.Jobs2;
using ValteMex.JobEngine.Contract2;
using ValteMex.JobEngine.Security;
using ValteMex.Logging;
using ValteMex.Netflow.Common;
using ValteMex.Orion.NetFlow.JobEngineSupport;
using ValteMex.Orion.NetFlow.Interfaces;
using ValteMex.NPM.Common.FunctionalityLicensing;

namespace ValteMex.Orion.NetFlow.Cbqos
{
    internal partial class PollingJobsEventsCbqosV2 : EventsService<SnmpJobResults>, ISnmpJobResultsListener, IDisposable
    {
        /// <summary>
        /// Raised for each batch of results, after the optional debug serialization; with no
        /// subscribers the results go nowhere.
        /// </summary>
        public event Action<Guid, DateTime, SnmpJobResults> SnmpJobResultsReceived;
        public event Action<Guid, DateTime> SnmpJobCanceled;
        public event Action<Guid, DateTime, string> SnmpJobFailed;

        /// <summary>
        /// Only stores dependencies; the host stays null until StartListening. A null serializer
        /// just disables the debug dump.
        /// </summary>
        internal PollingJobsEventsCbqosV2(ISnmpJobResultsFileSerializer resultsSerializer, IEngineHelper engineHelper)
        {
            _serviceHost = null;
            _resultsSerializer = resultsSerializer;
            _engineHelper = engineHelper;
        }

        protected override string JobResultStreamName
        {
            get
            {
                return DefaultStreamName;
            }
        }

        protected override IJobSchedulerHostProvider JobSchedulerHostProvider
        {
            get
            {
                return _jobSchedulerHostProvider;
            }
        }

        protected override void OnJobResults(Guid scheduledJobId, DateTime lastExecution, SnmpJobResults jobResults)
        {
            // The results are written out only under debug logging with a serializer present, and
            // this happens before subscribers see them.
            if (Log.IsDebugEnabled && _resultsSerializer != null)
            {
                _resultsSerializer.Serialize(jobResults, scheduledJobId, true);
            }

            // The null check avoids a NullReferenceException when nobody has subscribed.
            if (SnmpJobResultsReceived != null)
            {
                SnmpJobResultsReceived(scheduledJobId, lastExecution, jobResults);
            }
        }

        protected override void OnJobCanceled(Guid scheduledJobId, DateTime lastExecution)
        {
            // Base handling runs first, then subscribers are told.
            base.OnJobCanceled(scheduledJobId, lastExecution);
            if (SnmpJobCanceled != null)
            {
                SnmpJobCanceled(scheduledJobId, lastExecution);
            }
        }

        protected override void OnJobFailed(Guid scheduledJobId, DateTime lastExecution, string errorMessage)
        {
            base.OnJobFailed(scheduledJobId, lastExecution, errorMessage);
            if (SnmpJobFailed != null)
            {
                SnmpJobFailed(scheduledJobId, lastExecution, errorMessage);
            }
        }

        /// <summary>
        /// Calling this again replaces the provider; StartListening refuses to run until one is
        /// set.
        /// </summary>
        public void SetJobSchedulerHostProvider(IJobSchedulerHostProvider jobSchedulerHostProvider)
        {
            if (jobSchedulerHostProvider == null)
            {
                throw new ArgumentNullException("jobSchedulerHostProvider");
            }

            _jobSchedulerHostProvider = jobSchedulerHostProvider;
        }

        /// <summary>
        /// Order matters: guard checks, create the host, attach the certificate, then open.
        /// </summary>
        public void StartListening()
        {
            if (_serviceHost != null)
            {
                throw new InvalidOperationException("Already listening.");
            }

            if (_jobSchedulerHostProvider == null)
            {
                throw new InvalidOperationException("Cannot start listening if RemoteJobSchedulerHostProvider is not set");
            }

            // The host is bound to this instance, so every incoming call lands on this object.
            _serviceHost = new ServiceHost(this);

            IntPtr newCertificateHandle;
            X509Certificate2 myOrionCert = null;

            // The certificate is issued for the machine name the job engine verifier allows.
            if (UnsafeNativeMethods.CreateSelfSignedCertificateAny(JobEngineCertVerifier.AllowedMachineName, false, out newCertificateHandle))
            {
                myOrionCert = new X509Certificate2(newCertificateHandle);
            }

            _serviceHost.Credentials.ServiceCertificate.Certificate = myOrionCert;

            try
            {
                _serviceHost.Open();
            }
            catch
            {
                // Clearing the host on a failed open lets a later StartListening retry instead of
                // throwing "Already listening".
                _serviceHost = null;
                throw;
            }
        }

        public void StopListening()
        {
            // Returns at once when not listening, so repeated calls, or Dispose after
            // StopListening, do nothing.
            if (_serviceHost == null)
            {
                return;
            }

            _serviceHost.Close();
            _serviceHost = null;
        }

        public override string GetEndpointAddress()
        {
            // The main engine uses a named pipe on localhost; any other engine reaches the primary
            // engine over TCP.
            if (_engineHelper.IsThisMainEngine)
            {
                return (LocalEndpointAddress);
            }
            else
            {
                return (TcpEndpointAddress);
            }
        }

        private string LocalEndpointAddress
        {
            get
            {
                return "net.pipe://localhost/orion/nta/pollingjobseventscbqosv2";
            }
        }

        private string TcpEndpointAddress
        {
            get
            {
                // The primary engine IP becomes the host part, with a fixed port and the same
                // service path as the pipe address.
                return string.Format("net.tcp://{0}:17777/orion/nta/pollingjobseventscbqosv2", _engineHelper.PrimaryEngineIP);
            }
        }

        public void Dispose()
        {
            // Disposal only closes the service host; the events keep their subscribers.
            StopListening();
        }

        private static readonly Logging.Log Log = new Logging.Log();
    }
}
