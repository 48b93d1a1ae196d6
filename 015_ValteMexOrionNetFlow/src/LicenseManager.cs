/*
 * Wraps an ILicensing object, exposes its fields and validates it on demand. CheckLicenseStatus
 * logs the license details and throws NetFlowLicenseException when there is no valid license or it
 * has expired. For non-evaluation keys it also throws when the install type disagrees with
 * Orion's, or when a standalone license's component count differs from Orion's. For evaluation
 * keys it instead raises TrialLicenseReminder at most about once a day.
 */
using System;
using System.Text;
using ValteMex.Logging;
using ValteMex.Netflow.Common;
using ValteMex.Netflow.Common.Licensing;
using ValteMex.Netflow.Strings;
using ValteMex.NPM.Common;

namespace ValteMex.Orion.NetFlow
{
    public class LicenseManager
    {
        private static readonly Log _log = new Log();

        public event EventHandler<TrialLicenseReminderEventArgs> TrialLicenseReminder;

        private void dumpLicenseInformation()
        {
            // The details are built and written only when info logging is enabled.
            if (_log.IsInfoEnabled)
            {
                StringBuilder sb = new StringBuilder();
                // Print the license information
                if (HasValidLicense)
                {
                    var currentLicense = this.licensing; //temporary variable just for shorter source code below                 
                    sb.AppendFormat("Has Valid License: {0}\r\n", currentLicense.HasValidLicense);
                    sb.AppendFormat("Is Eval: {0}\r\n", currentLicense.IsEvaluationOrTempKey);
                    sb.AppendFormat("Expiration date: {0}\r\n", currentLicense.Expiration);
                    sb.AppendFormat("Time Remaining: {0}\r\n", currentLicense.TimeRemaining);
                    sb.AppendFormat("License limit: {0}\r\n", currentLicense.LicenseLimit);
                    sb.AppendFormat("Install type: {0}\r\n", currentLicense.InstallType);

                }
                else
                {
                    sb.AppendFormat("No valid license were found.\r\n");
                }

                _log.Info("License Information:\r\n" + sb.ToString());
            }
        }
        private ValteMex.Netflow.Common.Licensing.ILicensing licensing;
        public LicenseManager(ValteMex.Netflow.Common.Licensing.ILicensing _licensing)
        {
            this.licensing = _licensing;
        }

        public ValteMex.Netflow.Common.Licensing.ILicensing License { 
            get
            {
                return this.licensing;
            }
        }

        public bool HasValidLicense
        {
            get { return this.licensing.HasValidLicense; }
        }

        public bool Expired
        {
            get { return this.licensing.Expired; }
        }

        public bool IsEvaluationOrTempKey
        {
            get { return this.licensing.IsEvaluationOrTempKey;  }
        }
        public int TimeRemaining
        {
            get { return this.licensing.TimeRemaining; }
        }

        public int LicensedComponentsCount
        {
            get { return this.licensing.LicenseLimit; }
        }

        public InstallTypes InstallType
        {
            get { return this.licensing.InstallType; }
        }

        
        /// <summary>
        /// Starts one day and one minute in the past so that the first CheckLicenseStatus on an
        /// evaluation key raises the reminder at once.
        /// </summary>
        private DateTime lastTrialReminderTime = DateTime.Now.AddDays(-1).AddMinutes(-1);
        public void CheckLicenseStatus()
        {
            dumpLicenseInformation();

            if (!HasValidLicense)
            {
                throw new NetFlowLicenseException(() => { return string.Format(Resources.NTALIBCODE_MM0_31, AppContext.HostName); } );
            }

            if (Expired)
            {
                throw new NetFlowLicenseException(() => { return string.Format(Resources.NTALIBCODE_MM0_32, AppContext.HostName); });
            }

            if (licensing.IsEvaluationOrTempKey)
            {
                DateTime now = DateTime.Now;
                // Example: a reminder at 10:00 stores 09:59, so the next one fires on the first
                // check at or after 09:59 the following day, just under 24 hours later.
                if (now.Subtract(lastTrialReminderTime).TotalDays >= 1)
                {
                    lastTrialReminderTime = DateTime.Now.AddMinutes(-1);
                    if (TrialLicenseReminder != null) TrialLicenseReminder(this, new TrialLicenseReminderEventArgs(licensing.TimeRemaining));
                }
            }

            // Evaluation and temporary keys skip the install-type and component-count checks
            // entirely.
            if (!IsEvaluationOrTempKey) // if it's evaluation, we wont't check and always continue running againt
            {
                // UNDEFINED fails even when Orion reports the same type.
                if (InstallType != LicenseHelper.OrionInstallationType || 
                    InstallType == InstallTypes.UNDEFINED)
                {
                    _log.ErrorFormat("Orion install type:{0}, NTA install type: {1}", LicenseHelper.OrionInstallationType, InstallType);
                    throw new NetFlowLicenseException(() => { return Resources.NTALIBCODE_MM0_33; });
                }
                else if (InstallType == InstallTypes.STANDALONE)
                {
                    try
                    { 
                        using (var client = NPMBusinessLayerProxy.CreateNPMBusinessLayerProxy(BusinessLayerExceptionHandler))
                        {
                            int orionComponentsCount = client.GetLicenseCount();
                            // Orion reports -1 for unlimited; mapping it to int.MaxValue means an
                            // unlimited Orion license matches only an NTA limit of int.MaxValue.
                            if (orionComponentsCount == -1) orionComponentsCount = int.MaxValue; // unlimited count
                            if (orionComponentsCount != LicensedComponentsCount)
                            {
                                _log.ErrorFormat("Orion components count:{0}, NTA components count: {1}", orionComponentsCount, LicensedComponentsCount);
                                throw new NetFlowLicenseException(() => { return Resources.NTALIBCODE_MM0_34; } );
                            }
                        }
                    }
                    catch (NetFlowLicenseException)
                    {
                        // cannot be silenced (also too generic exception catching would do this!)
                        throw;
                    }
                    catch (Exception ex)
                    {
                        // Any other failure, such as the business layer call throwing, is only
                        // logged and the check passes; the catch above rethrows
                        // NetFlowLicenseException so a count mismatch is not swallowed here.
                        _log.ErrorFormat("Check orion license failed: {0}", ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Passed to the business layer proxy so that its errors are logged.
        /// </summary>
        protected void BusinessLayerExceptionHandler(Exception ex)
        {
            _log.Error(ex);
        }
    }
}
