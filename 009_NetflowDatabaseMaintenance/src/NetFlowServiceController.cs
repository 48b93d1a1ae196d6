/*
 * Stops and restarts the NetFlowService Windows service around maintenance. ServiceStop records
 * whether it was the one that stopped a running service, and ServiceStart acts only in that case,
 * so a service that was already stopped stays stopped. Both methods block until the target status
 * is reached. They report failures by logging and returning false rather than throwing.
 */
using System;
using System.ServiceProcess;
using ValteMex.Logging;

namespace NetflowDatabaseMaintenance
{
	internal class NetFlowServiceController
	{
        private static readonly Log _log = new Log();
        private const string _netflowService = "NetFlowService";
		private readonly ServiceController _sc;
		private bool _startServiceNeeded;

		public NetFlowServiceController()
		{
			if ( Environment.MachineName != "" ) //local machine
			{
				_sc = new ServiceController(_netflowService, Environment.MachineName);
			}
			else
			{
				_sc = new ServiceController(_netflowService);
			}
		}

		public bool ServiceStop()
		{
            _log.Info("Stopping service...");
			// Reset first so a failed or no-op stop never triggers a later start; it becomes true
			// only after the service has reached Stopped.
			_startServiceNeeded = false;
			try
			{
				switch(_sc.Status)
				{
					case ServiceControllerStatus.StopPending:
						_sc.WaitForStatus(ServiceControllerStatus.Stopped);
						break;
					case ServiceControllerStatus.Stopped:
						break;
					default:
						if(!_sc.CanStop)
						{
							throw new Exception("Cannot stop " + _netflowService + " service");;
						}
						_sc.Stop();
						_sc.WaitForStatus(ServiceControllerStatus.Stopped);
						_startServiceNeeded = true;
						break;
				}
			}
			catch
			{
				_log.Error("Error occured on service stop");
				return false;
			}
			return true;
		}

		public bool ServiceStart()
		{
			if (!_startServiceNeeded)
				return true;
            _log.Info("Starting service...");
            try
			{
				switch(_sc.Status)
				{
					case ServiceControllerStatus.Stopped:
						_sc.Start();
						_sc.WaitForStatus(ServiceControllerStatus.Running);
						break;
					// A service that is still stopping is waited on until Stopped before it is
					// started again.
					case ServiceControllerStatus.StopPending:
						_sc.WaitForStatus(ServiceControllerStatus.Stopped);
						_sc.Start();
						_sc.WaitForStatus(ServiceControllerStatus.Running);
						break;
					case ServiceControllerStatus.StartPending:
						_sc.WaitForStatus(ServiceControllerStatus.Running);
						break;
					case ServiceControllerStatus.Running:
						break;
					default:
						_sc.Start();
						_sc.WaitForStatus(ServiceControllerStatus.Running);
						break;
				}
			}
			catch
			{
				_log.Error("Error occured on service start");
				return false;
			}
			return true;
		}
    }
}
