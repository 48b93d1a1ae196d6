/*
 * WCF service that exposes license information, updates and deletes collector servers, and resets
 * unknown-traffic notifications. One instance serves all callers, and calls may run concurrently
 * while sharing the DAL provider given at construction. Collector changes go through the DAL
 * provider, and their failures are logged and rethrown.
 */
using ValteMex.Netflow.Common;
using ValteMex.Netflow.Contracts;
using ValteMex.Logging;
using System.ServiceModel;
using System;
using System.Threading;
using System.Reflection;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// IncludeExceptionDetailInFaults sends the details of rethrown exceptions back to callers
    /// inside faults.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, IncludeExceptionDetailInFaults = true, AutomaticSessionShutdown = true, ConcurrencyMode = ConcurrencyMode.Multiple)]
    class NTABusinessLayerService :
        INTABusinessLayerService, IDisposable, ICollectorServicesDAL
    {
        private ValteMex.Netflow.Common.IDALProvider _dalProvider;
        private static readonly Log _log = new Log();

        public NTABusinessLayerService(ValteMex.Netflow.Common.IDALProvider dalProvider)
        {
            _dalProvider = dalProvider;
        }

        #region INTABusinessLayerService Members

        /// <summary>
        /// Get license information
        /// </summary>
        /// <returns>License information</returns>
        public ILicenseInfo GetLicenseInfo()
        {
            if (AppContext.LicenseManagerInstance.HasValidLicense)
            {
                // With a valid license, the info carries the executing assembly's version plus the
                // license manager's evaluation flag, time remaining and component count; otherwise
                // a default LicenseInfo is returned.
                return new LicenseInfo(
                    Assembly.GetExecutingAssembly().GetName().Version, 0,
                    AppContext.LicenseManagerInstance.IsEvaluationOrTempKey, AppContext.LicenseManagerInstance.TimeRemaining, AppContext.LicenseManagerInstance.LicensedComponentsCount);
            }
            else
            {
                return new LicenseInfo();
            }
        }

        /// <summary>
        /// Update/Adding the collector servers in Database
        /// </summary>
        public void UpdatedCollectorService(string serverName, string port)
        {
            // The DAL is fetched from the provider on every call rather than being kept.
            PerformDALAction(() => {_dalProvider.GetDAL<ICollectorServicesDAL>().UpdatedCollectorService(serverName, port); });
        }


        /// <summary>
        /// Deleting the collector servers from Database
        /// </summary>
        public void DeleteCollectorService(string serverName)
        {
            PerformDALAction(() => { _dalProvider.GetDAL<ICollectorServicesDAL>().DeleteCollectorService(serverName); });
        }

        private void PerformDALAction(Action action)
        {
            try
            {
                action.Invoke();
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Following exception thrown during Deleting of Collectors: {0}", e.ToString());
                // A bare throw keeps the original stack trace after logging.
                throw;
            }
        }

        /// <summary>
        /// Resets the unknown traffic notifications for the given account
        /// </summary>
        public void ResetUnknownTrafficNotifications(string accountId)
        {
            // Applies the configured UI culture to this service thread before the reset runs.
            LocaleHelper.UseUICultureFromConfiguration(Thread.CurrentThread);
            AppContext.ReceiverAppObject.ResetUnknownTrafficNotifications(accountId);
        }

        #endregion

        public void Dispose()
        {
        }
    }
}
