/*
 * Entry point of the collector, run either by the service control manager or in a console. Main
 * sets up logging from the executable's .config file. With no interactive session and no /console
 * it hands a service instance to ServiceBase.Run; otherwise it starts the collector itself and
 * blocks until AppContext.ShuttingDownEvent is set by Ctrl+C or a critical error. Startup runs
 * AppContext.Initialize, then CollectorJobs, the receiver and the scheduler; shutdown stops jobs,
 * receiver and scheduler in that order. A failed start gives exit code 1 in the console and makes
 * OnStart throw under the service manager.
 */
using System;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using ValteMex.Logging;
using ValteMex.Orion.NetFlow;
using AppContext = ValteMex.Orion.NetFlow.AppContext;

[assembly: AssemblyTitle("ValteMex NetFlow Receiver Service")]
[assembly: AssemblyProduct("ValteMex NetFlow Traffic Analyzer")]

namespace ValteMex.Orion.NetFlow.Service
{
    /// <summary>
    /// The collector program: checks the database and the licence (AppContext.Initialize), then runs
    /// the receiver and the scheduler until it is stopped. Run as a service by the service control
    /// manager, or in the console with /console (or from a terminal); Ctrl+C stops it there.
    /// </summary>
    public class NetFlowService : ServiceBase
    {
        private static Log _log;

        public NetFlowService()
        {
            ServiceName = "NetFlowService";
        }

        public static int Main(string[] args)
        {
            Log.Configure(Assembly.GetEntryAssembly().Location + ".config");
            // _log is created only after Configure has run.
            _log = new Log();

            // An interactive session takes the console branch even without /console.
            if (!Environment.UserInteractive && !args.Contains("/console"))
            {
                Run(new NetFlowService());
                return 0;
            }

            if (!StartCollector())
                return 1;
            Console.CancelKeyPress += (sender, e) =>
            {
                // Cancelling the event keeps the process alive, so WaitOne returns and
                // StopCollector runs before Main exits.
                e.Cancel = true;
                AppContext.ShuttingDownEvent.Set();
            };
            // In the console a critical error ends the run the same way as Ctrl+C, through the
            // orderly stop below.
            AppContext.AppContextCriticalError += (sender, e) => AppContext.ShuttingDownEvent.Set();
            _log.Info("NetFlow Receiver Service is running; Ctrl+C stops it.");
            AppContext.ShuttingDownEvent.WaitOne();
            StopCollector();
            return 0;
        }

        private static bool StartCollector()
        {
            // An exception from any step is logged with its message and reported as false instead
            // of escaping.
            try
            {
                AppContext.Initialize();
                CollectorJobs.Start();
                AppContext.ReceiverAppObject.Start();
                Scheduler.Instance.Begin();
                _log.Info("NetFlow Receiver Service started.");
                return true;
            }
            catch (Exception ex)
            {
                _log.Error("NetFlow Receiver Service cannot start: " + ex.Message, ex);
                return false;
            }
        }

        private static void StopCollector()
        {
            CollectorJobs.Stop();
            AppContext.ReceiverAppObject.Stop();
            Scheduler.Instance.End();
            _log.Info("NetFlow Receiver Service stopped.");
        }

        protected override void OnStart(string[] args)
        {
            // Under the service manager a critical error calls ServiceBase.Stop, which runs OnStop
            // and so StopCollector.
            AppContext.AppContextCriticalError += (sender, e) => Stop();
            // Throwing here makes the service manager report that the service failed to start.
            if (!StartCollector())
                throw new InvalidOperationException("NetFlow Receiver Service cannot start; see its log.");
        }

        protected override void OnStop()
        {
            StopCollector();
        }
    }
}
