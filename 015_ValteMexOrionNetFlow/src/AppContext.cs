/*
 * Sets up the flow receiver service at startup and holds state shared by the whole process: a
 * shutdown signal, the single receiver app instance and a license manager. Initialize works in a
 * fixed order. It hooks the unhandled-exception handler, checks the database connection and schema
 * version, runs the license checks, defines performance counters and runs one mode check. Only
 * after all of these pass does it schedule two recurring tasks: a keep-alive update keyed by
 * HostName and a repeat of the mode and evaluation-expiry check. Schema and license failures are
 * written to the event log and the event table and then rethrown, so the caller of Initialize sees
 * the exception.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using ValteMex.Orion.Common;
using ValteMex.NPM.Common;
using ValteMex.Orion.NetFlow.Properties;
using ValteMex.Logging;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// Every member is static, so the fields below are created once per AppDomain, when the class
    /// is first used, and are shared by all threads that touch them.
    /// </summary>
    public static class AppContext
    {
        private static readonly Log _log = new Log();

        /// <summary>
        /// Created unsignaled. Nothing in this class sets it; other code sets it or waits on it
        /// through ShuttingDownEvent, and IsShuttingDown polls it.
        /// </summary>
        private static ManualResetEvent shuttingDownEvent = new ManualResetEvent(false);
        /// <summary>
        /// One receiver instance, built during static initialization and handed out unchanged by
        /// ReceiverAppObject.
        /// </summary>
        private static ReceiverApp _ReceiverApp = new ReceiverApp();
        /// <summary>
        /// Initialize subscribes to this manager's trial reminder and asks it to check license
        /// status, alongside the separate Licensing.Instance checks.
        /// </summary>
        private static readonly LicenseManager _licenseManager = new LicenseManager(new ValteMex.Netflow.Common.Licensing.LicenseServerStandIn());

        public static LicenseManager LicenseManagerInstance { get { return _licenseManager; } }

        /// <summary>
        /// Public delegate field with no event keyword. RaiseAppContextCriticalError invokes it
        /// with a null sender and EventArgs.Empty, and CheckModes raises it when an evaluation has
        /// expired.
        /// </summary>
        public static EventHandler AppContextCriticalError;

        public static ReceiverApp ReceiverAppObject
        {
            get
            {
                return _ReceiverApp;
            }
        }
        /// <summary>
        /// Typed as EventWaitHandle so callers can Set, Reset or wait on the underlying
        /// ManualResetEvent.
        /// </summary>
        public static EventWaitHandle ShuttingDownEvent
        {
            get
            {
                return shuttingDownEvent;
            }
        }

        /// <summary>
        /// A zero timeout tests the state without blocking. A manual-reset event stays signaled, so
        /// this keeps returning true after shutdown is signaled until something resets it.
        /// </summary>
        public static bool IsShuttingDown
        {
            get
            {
                return ShuttingDownEvent.WaitOne(0, false);
            }
        }

        /// <summary>
        /// Uses the override setting when it is non-empty and falls back to the machine name
        /// otherwise, upper-casing either with the invariant culture. For example, override
        /// "flow01" gives "FLOW01"; an empty override on machine "srv-a" gives "SRV-A". The
        /// keep-alive row and the expiry message both use this value.
        /// </summary>
        public static string HostName
        {
            get
            {
                string hostname = Properties.Settings.Default.OverrideHostName;
                return string.IsNullOrEmpty(hostname) ? Environment.MachineName.ToUpperInvariant() : hostname.ToUpperInvariant();
            }
        }

        /// <summary>
        /// Highest database schema version this code accepts; Initialize passes it to the
        /// compatibility check.
        /// </summary>
        public static int HigherSupportedDBSchemaVersion
        {
            get
            {
                return 20;
            }
        }

        public static void Initialize()
        {
            using (_log.Block("Initialize"))
            {
                try
                {
                    // Hooked first so an unhandled exception thrown by any later step, or by any
                    // thread started afterwards, is still logged.
                    AppDomain.CurrentDomain.UnhandledException += AppDomain_UnhandledException;

                    // The event source comes from the entry assembly's file description and must
                    // be set before any SWEventLogging.WriteEntry call below.
                    SWEventLogging.EventSource = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location).FileDescription;
                    // The connection is checked before the schema check, which needs a working
                    // database.
                    DatabaseFunctions.CheckDatabaseConnection();

                    try
                    {
                        UtilsDAL.CheckDBSchemaCompatibility(HigherSupportedDBSchemaVersion);
                    }
                    catch (Exception ex)
                    {
                        // A schema mismatch is recorded in both logs and then rethrown, so
                        // initialization stops before licensing or scheduling.
                        SWEventLogging.WriteEntry(ex.Message, EventLogEntryType.Error);
                        OrionEventTable.WriteEvent(ex.Message, OrionEventType.Critical, LMACTION_ID.None);
                        throw;
                    }

                    // Each reminder handler is attached before its check runs, so a reminder
                    // raised during that check reaches TrialLicenseReminderRaised.
                    Licensing.Instance.TrialLicenseReminder += TrialLicenseReminderRaised;
                    Licensing.Instance.CheckLicense();
                    LicenseManagerInstance.TrialLicenseReminder += TrialLicenseReminderRaised;
                    LicenseManagerInstance.CheckLicenseStatus();
                    // Enforcement uses the package list that Licensing.Instance holds after
                    // CheckLicense has run.
                    LicenseEnforcement.EnforceLicensing(Licensing.Instance.LicensedPackages);
                    // Counter setup catches and logs its own exceptions, so a failure here does
                    // not stop initialization.
                    CreatePerformanceCounters();

                    // One synchronous mode check. An expired evaluation throws LicenseException
                    // here, which the catch below handles before any task is scheduled.
                    CheckModes(Licensing.Instance);

                    // The tasks are added last, so they only run once every check above has
                    // passed. UpdateKeepAlive ignores its null state; CheckModes receives
                    // Licensing.Instance as its state and casts it back.
                    Scheduler.Instance.Add(new ScheduledTask("UpdateKeepAlive", UpdateKeepAlive, null, Settings.RefreshKeepAliveTimer));
                    Scheduler.Instance.Add(new ScheduledTask("CheckModes", CheckModes, Licensing.Instance, Settings.UpdateModesTimer));
                }
                catch (LicenseException ex)
                {
                    // Any LicenseException from the steps above gets a common prefix, goes to both
                    // logs and is rethrown to the caller.
                    string message = "A license check failed. " + ex.Message;
                    SWEventLogging.WriteEntry(message, EventLogEntryType.Error, SWEventLogging.EventID.LicenseFailure);
                    OrionEventTable.WriteEvent(message, OrionEventType.NetFlowLicensing, LMACTION_ID.None);
                    throw;
                }
            }
        }

        /// <summary>
        /// Only a positive DaysLeft produces messages; zero or a negative count is ignored here,
        /// and expiry is handled in CheckModes instead. The event-log text leaves out the machine,
        /// while the table text names Environment.MachineName, not the HostName override.
        /// </summary>
        private static void TrialLicenseReminderRaised(object sender, TrialLicenseReminderEventArgs e)
        {
            if (e.DaysLeft > 0)
            {
                // Reminder that evaluation period is going to expire on date that is atleast one day ong.
                SWEventLogging.WriteEntry(string.Format(@"Your ValteMex NetFlow Receiver Service Evaluation will expire in {0} days.
Please contact ValteMex support to purchase a licensed version...Thank You", e.DaysLeft), EventLogEntryType.Warning, SWEventLogging.EventID.Evaluation);

                OrionEventTable.WriteEvent(string.Format(@"Your ValteMex NetFlow Receiver Service Evaluation [{0}] will expire in {1} days.
Please contact ValteMex support to purchase a licensed version...Thank You", Environment.MachineName, e.DaysLeft), OrionEventType.NetFlowLicensing, LMACTION_ID.None);
            }
        }

        /// <summary>
        /// This overload matches the scheduled-task callback signature. A non-Licensing state makes
        /// the cast throw InvalidCastException; a null state passes the cast and fails in the other
        /// overload when it reads EvaluationMode.
        /// </summary>
        private static void CheckModes(object state)
        {
            CheckModes((Licensing)state);
        }

        /// <summary>
        /// The state argument is unused; the keep-alive entry is written for the current HostName.
        /// </summary>
        private static void UpdateKeepAlive(object state)
        {
            FlowEnginesDAL.UpdateKeepAlive(HostName);
        }

        private static void CheckModes(Licensing licensing)
        {
            // Modes are refreshed on every call, whether or not the license is an evaluation.
            Modes.Refresh();

            // Only an evaluation license can expire here; a full license skips the trial check.
            if (licensing.EvaluationMode && !licensing.IsTrialStillValid())
            {
                OrionEventTable.WriteEvent(string.Format(@"Your ValteMex NetFlow Service Evaluation [{0}] has expired and the service is stopping.
Please contact ValteMex support to purchase a licensed version...Thank You", HostName), OrionEventType.NetFlowReceiverServiceStopped, LMACTION_ID.None);
                SWEventLogging.WriteEntry("ValteMex NetFlow Service is shutting down, evaluation copy has expired.", EventLogEntryType.Error, SWEventLogging.EventID.ExpiredTrial);
                // Subscribers to the critical-error delegate are notified before the exception
                // leaves this method.
                RaiseAppContextCriticalError();
                throw new LicenseException("Evaluation has expired.");
            }
        }

        /// <summary>
        /// Counters are first defined in SWPerfMonCounters, the legacy category is cleaned up, and
        /// then the counters are created under the new category name. Any exception is logged and
        /// swallowed, so the service runs on without counters.
        /// </summary>
        private static void CreatePerformanceCounters()
        {
            // we cannot just recreate category every time as this may have other performance counter VPMN2 (MCM)
            try
            {   // SWNetPerfMon Reciever Count - [Calculated per second]
                SWPerfMonCounters.DefineCounter("PDU Per Second", PerformanceCounterType.RateOfCountsPerSecond32);
                // NetPerfMon Netflow Flow Packets
                SWPerfMonCounters.DefineCounter("PDUs Received", PerformanceCounterType.NumberOfItems64);
                // NetPerfMon Netflow Flows Processed
                SWPerfMonCounters.DefineCounter("PDUs Processed", PerformanceCounterType.NumberOfItems64);
                // Only some counters are zeroed right after they are defined; the rest keep
                // whatever value their definition gives them.
                SWPerfMonCounters.SetCounterValue("PDUs Processed", 0);

                SWPerfMonCounters.DefineCounter("Packets Per Second", PerformanceCounterType.RateOfCountsPerSecond32);
                SWPerfMonCounters.DefineCounter("Packets Received", PerformanceCounterType.NumberOfItems64);

                SWPerfMonCounters.DefineCounter("Collapsed Records Per Second", PerformanceCounterType.RateOfCountsPerSecond32);
                SWPerfMonCounters.DefineCounter("Total Collapsed Records", PerformanceCounterType.NumberOfItems64);

                // Flows ignored because of an unmatched interface (SNMP not monitored, but in the netflow table)
                SWPerfMonCounters.DefineCounter("PDU Dropped: Unmonitored Interface", PerformanceCounterType.NumberOfItems32);
                // Flows ignored because of an unmatched interface (netflow sent, but SNMP does not exist in the db)
                SWPerfMonCounters.DefineCounter("PDU Dropped: Unmanaged Interface", PerformanceCounterType.NumberOfItems32);
                // flows ignored because the port is not monitored
                SWPerfMonCounters.DefineCounter("PDU Dropped: Unmonitored Port", PerformanceCounterType.NumberOfItems32);
                // flows ignored because the protocol is not monitored
                SWPerfMonCounters.DefineCounter("PDU Dropped: Unmonitored Protocol", PerformanceCounterType.NumberOfItems32);
                // flows ignored because of the rate limiter
                SWPerfMonCounters.DefineCounter("PDU Dropped: By Limiter", PerformanceCounterType.NumberOfItems64);
                SWPerfMonCounters.SetCounterValue("PDU Dropped: By Limiter", 0);

                SWPerfMonCounters.DefineCounter("Packet Dropped: Unmanaged Node", PerformanceCounterType.NumberOfItems32);
                SWPerfMonCounters.DefineCounter("Packet Dropped: Unmonitored Node", PerformanceCounterType.NumberOfItems32);

                SWPerfMonCounters.DefineCounter("Raw Packet Queue Length", PerformanceCounterType.NumberOfItems32);

                SWPerfMonCounters.DefineCounter("Insert Dns Cache", PerformanceCounterType.NumberOfItems32);
                SWPerfMonCounters.DefineCounter("Update Dns Cache", PerformanceCounterType.NumberOfItems32);

                SWPerfMonCounters.DefineCounter("IP Address Cache Size", PerformanceCounterType.NumberOfItems32);
                SWPerfMonCounters.SetCounterValue("IP Address Cache Size", 0);
                SWPerfMonCounters.DefineCounter("IP Address Cache Size To Update", PerformanceCounterType.NumberOfItems32);
                SWPerfMonCounters.SetCounterValue("IP Address Cache Size To Update", 0);
                SWPerfMonCounters.DefineCounter("IP Address Cache Size To Insert", PerformanceCounterType.NumberOfItems32);
                SWPerfMonCounters.SetCounterValue("IP Address Cache Size To Insert", 0);
                SWPerfMonCounters.DefineCounter("IP UnResolved Cache Size", PerformanceCounterType.NumberOfItems32);

                SWPerfMonCounters.DefineCounter("Cached Data Queue Length", PerformanceCounterType.NumberOfItems32);
                SWPerfMonCounters.SetCounterValue("Cached Data Queue Length", 0);

                SWPerfMonCounters.DefineCounter("Cached Data Queue Flows Count", PerformanceCounterType.NumberOfItems32);
                SWPerfMonCounters.SetCounterValue("Cached Data Queue Flows Count", 0);

                SWPerfMonCounters.DefineCounter("Netflow V1 Packets Received Per Second", PerformanceCounterType.RateOfCountsPerSecond32);
                SWPerfMonCounters.DefineCounter("Netflow V5 Packets Received Per Second", PerformanceCounterType.RateOfCountsPerSecond32);
                SWPerfMonCounters.DefineCounter("Netflow V9 Packets Received Per Second", PerformanceCounterType.RateOfCountsPerSecond32);

                SWPerfMonCounters.DefineCounter("Netflow V1 Flows Received Per Second", PerformanceCounterType.RateOfCountsPerSecond32);
                SWPerfMonCounters.DefineCounter("Netflow V5 Flows Received Per Second", PerformanceCounterType.RateOfCountsPerSecond32);
                SWPerfMonCounters.DefineCounter("Netflow V9 Flows Received Per Second", PerformanceCounterType.RateOfCountsPerSecond32);

                SWPerfMonCounters.DefineCounter("Netflow V1 Bytes Received Per Second", PerformanceCounterType.RateOfCountsPerSecond32);
                SWPerfMonCounters.DefineCounter("Netflow V5 Bytes Received Per Second", PerformanceCounterType.RateOfCountsPerSecond32);
                SWPerfMonCounters.DefineCounter("Netflow V9 Bytes Received Per Second", PerformanceCounterType.RateOfCountsPerSecond32);

                SWPerfMonCounters.DefineCounter("sFlow V5 Packets Received Per Second", PerformanceCounterType.RateOfCountsPerSecond32);

                SWPerfMonCounters.DefineCounter("sFlow V5 Flows Received Per Second", PerformanceCounterType.RateOfCountsPerSecond32);

                SWPerfMonCounters.DefineCounter("sFlow V5 Bytes Received Per Second", PerformanceCounterType.RateOfCountsPerSecond32);

                SWPerfMonCounters.DefineCounter("IPFIX Packets Received Per Second", PerformanceCounterType.RateOfCountsPerSecond32);

                SWPerfMonCounters.DefineCounter("IPFIX Flows Received Per Second", PerformanceCounterType.RateOfCountsPerSecond32);

                SWPerfMonCounters.DefineCounter("IPFIX Bytes Received Per Second", PerformanceCounterType.RateOfCountsPerSecond32);

                SWPerfMonCounters.DefineCounter("IP Requests Per Second", PerformanceCounterType.RateOfCountsPerSecond32);
                SWPerfMonCounters.DefineCounter("IP Responses Per Second", PerformanceCounterType.RateOfCountsPerSecond32);
                SWPerfMonCounters.DefineCounter("IP Resolved Per Second", PerformanceCounterType.RateOfCountsPerSecond32);
                SWPerfMonCounters.DefineCounter("IP UnResolved Per Second", PerformanceCounterType.RateOfCountsPerSecond32);

                SWPerfMonCounters.DefineCounter("IP Requests Queued", PerformanceCounterType.NumberOfItems32);
                SWPerfMonCounters.SetCounterValue("IP Requests Queued", 0);
                SWPerfMonCounters.DefineCounter("IP Responses Queued", PerformanceCounterType.NumberOfItems32);
                SWPerfMonCounters.SetCounterValue("IP Responses Queued", 0);

                SWPerfMonCounters.DefineCounter("Packet processing suspended", PerformanceCounterType.NumberOfItems32);
                SWPerfMonCounters.SetCounterValue("Packet processing suspended", 0);

                // The legacy cleanup runs after the definitions and before CreateCounters creates
                // the new category.
                RemoveCountersFromOldCategory();

                // The category name must be set before CreateCounters, which creates the defined
                // counters under it.
                SWPerfMonCounters.SetCategoryName("ValteMex NetFlow");
                SWPerfMonCounters.CreateCounters();
            }
            catch (Exception e)
            {
                _log.Error("Unable to create performace counters.", e);
            }
        }

        /// <summary>
        /// Rebuilds the older shared category so that it keeps only counters not named in the
        /// switch below. For example, if it held "PDUs Received" and a counter "X", it is recreated
        /// with only "X"; if every counter is named below, it is deleted and not recreated.
        /// </summary>
        private static void RemoveCountersFromOldCategory()
        {
            try
            {
                // No legacy category means there is nothing to clean up.
                if (!PerformanceCounterCategory.Exists("ValteMex"))
                {
                    return;
                }

                PerformanceCounterCategory category = new PerformanceCounterCategory("ValteMex");
                CounterCreationDataCollection collection = new CounterCreationDataCollection();

                PerformanceCounter[] counters = category.GetCounters();
                foreach (PerformanceCounter counter in counters)
                {
                    // The names here are dropped from the legacy category. The list is not the
                    // same as the set defined in CreatePerformanceCounters: it includes names such
                    // as "Raw Packet Queue Size (KB)" that are not defined there, and it leaves
                    // out some that are.
                    switch (counter.CounterName)
                    {
                        case "PDU Per Second":
                        case "PDUs Received":
                        case "Packets Per Second":
                        case "Packets Received":
                        case "Collapsed Records Per Second":
                        case "Total Collapsed Records":
                        case "PDU Dropped: Unmonitored Interface":
                        case "PDU Dropped: Unmanaged Interface":
                        case "PDU Dropped: Unmonitored Port":
                        case "PDU Dropped: By Limiter":
                        case "Packet Dropped: Unmanaged Node":
                        case "Packet Dropped: Unmonitored Node":
                        case "Raw Packet Queue Length":
                        case "Raw Packet Queue Size (KB)":
                        case "Search By Addresses Set Size":
                        case "Search By Ports Set Size":
                        case "Netflow V1 Packets Received Per Second":
                        case "Netflow V5 Packets Received Per Second":
                        case "Netflow V9 Packets Received Per Second":
                        case "Netflow V1 Flows Received Per Second":
                        case "Netflow V5 Flows Received Per Second":
                        case "Netflow V9 Flows Received Per Second":
                        case "Netflow V1 Bytes Received Per Second":
                        case "Netflow V5 Bytes Received Per Second":
                        case "Netflow V9 Bytes Received Per Second":
                        case "sFlow V5 Packets Received Per Second":
                        case "sFlow V5 Flows Received Per Second":
                        case "sFlow V5 Bytes Received Per Second":
                        case "IP Requests Per Second":
                        case "IP Responses Per Second":
                        case "IP Resolved Per Second":
                        case "IP UnResolved Per Second":
                        case "IP Requests Queued":
                        case "IP Responses Queued":
                        case "IP Address Cache Size":
                        case "IP UnResolved Cache Size":
                            // skip NetPerfMon counters
                            continue;
                    }

                    // undefined counters are used by other applications using this category - keep them
                    CounterCreationData data = new CounterCreationData(counter.CounterName, string.Empty, counter.CounterType);
                    collection.Add(data);
                }
                // A category's counter set cannot be changed in place, so the whole category is
                // deleted and then recreated from the kept list.
                PerformanceCounterCategory.Delete("ValteMex");

                if (collection.Count == 0)
                {
                    // skip creating counters, all old counters are in NetPerfMon category, ValteMex category existed solely for NetPerfMon netflow counters
                    return;
                }

                // create the category with only "our" performance couneters, NetFlow code creates counters in new category "ValteMex NetFlow"
                PerformanceCounterCategory.Create("ValteMex", string.Empty, PerformanceCounterCategoryType.SingleInstance, collection);
            }
            catch (Exception ex)
            {
                // Cleanup failures are logged and swallowed; CreatePerformanceCounters then
                // continues with the new category.
                _log.Error("Unable to remove legacy counters", ex);
            }
        }

        public static void RaiseAppContextCriticalError()
        {
            // With no subscribers the delegate is null, and raising is skipped.
            if (AppContextCriticalError != null)
            {
                AppContextCriticalError(null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Handles both Exception objects and other thrown objects. In the Exception case the first
        /// message goes to the event log, and the full chain goes only to the file log.
        /// </summary>
        private static void AppDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Exception exception = e.ExceptionObject as Exception;
            if (exception != null)
            {
                _log.Error("Unhandled exception.", exception);
                string message = "Unhandled exception: " + exception.Message;
                SWEventLogging.WriteEntry(message, EventLogEntryType.Error);

                StringBuilder msgbuilder = new StringBuilder();
                // Walks from the outermost exception to the innermost, appending the message,
                // stack trace and type name for each one.
                while (exception != null)
                {
                    msgbuilder.AppendFormat("Message: {0}\r\n Stack Trace: {1} \r\n Type: {2}", exception.Message, exception.StackTrace, exception.GetType().FullName);
                    exception = exception.InnerException;
                }
                _log.ErrorFormat("Unhandled exception: {0}", msgbuilder.ToString());
            }
            else
            {
                // A thrown object that is not an Exception is reported by its runtime type and its
                // ToString text, in both the file log and the event log.
                string message = string.Format("Non-exception object of type {0} was thrown and not caught: {1}", e.ExceptionObject.GetType(), e.ExceptionObject);
                _log.Error(message);
                SWEventLogging.WriteEntry(message, EventLogEntryType.Error);
            }
        }
    }
}
