/*
 * Starts and stops the collector's background work, held in static fields. Start first registers
 * the job-scheduler factory with the service locator. It then builds a shared thread pool, engine
 * helper and node cache, and on them CBQoS polling when enabled, the SNMP poller feeding the
 * interface mapper and the business-layer WCF host. Last it adds scheduled collapse and
 * name-resolution tasks, and starts a background migration thread when old tables remain. Stop
 * releases the host, poller, CBQoS controller and thread pool in that order and clears the fields.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading;
using ValteMex.Logging;
using ValteMex.Netflow.Common;
using ValteMex.Netflow.Contracts;
using ValteMex.Orion.NetFlow.Cbqos;
using ValteMex.Orion.NetFlow.DAL;
using ValteMex.Orion.NetFlow.Dal.Contracts.Models;
using ValteMex.Orion.NetFlow.InterfaceMappings;
using ValteMex.Orion.NetFlow.JobEngineSupport;
using ValteMex.Orion.NetFlow.Migration;
using ValteMex.Orion.NetFlow.SNMP;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// The collector's jobs beside the receiver, started once the start has passed the database and
    /// licence checks: the job engine's services, CBQoS polling (when enabled), the SNMP poller with
    /// the interface index mapping, the business-layer service over WCF, the summary collapses and a
    /// postponed database migration.
    /// </summary>
    public static class CollectorJobs
    {
        private static readonly Log _log = new Log();

        /// <summary>
        /// Shared by the CBQoS controller and the interface mapper; Stop shuts it down only after
        /// both of its users are disposed.
        /// </summary>
        private static NetFlowThreadPool _threadPool;
        private static CbqosController _cbqosController;
        private static SnmpPoller _snmpPoller;
        private static ServiceHost _businessLayerHost;

        /// <summary>Maps the flows' interface indexes to SNMP indexes for the packet path.</summary>
        internal static IInterfaceIndexMapper InterfaceMapper { get; private set; }

        /// <summary>The business layer's address (appSettings "businessLayer.address"), on this machine.</summary>
        internal static string BusinessLayerAddress
        {
            // Falls back to a loopback net.tcp address when the appSetting is absent.
            get { return System.Configuration.ConfigurationManager.AppSettings["businessLayer.address"] ?? "net.tcp://localhost:17779/orion/nta/businesslayer"; }
        }

        public static void Start()
        {
            var services = new ServiceContainer();
            services.AddService<IJobSchedulerFactory>(new JEv2JobSchedulerFactory());
            ServiceLocator.Initialize(services);

            _threadPool = new NetFlowThreadPool();
            var engineHelper = new EngineHelper();
            // One node cache, built with a one-minute span, is shared by the CBQoS controller and
            // the SNMP poller.
            var monitoredNodes = new MonitoredNodeCache(TimeSpan.FromMinutes(1));

            if (Settings.CBQoSEnabled)
            {
                _cbqosController = new CbqosController(Scheduler.Instance, monitoredNodes, _threadPool, engineHelper);
                _cbqosController.Init();
            }

            var mapper = new InterfaceIndexMapper(GlobalSettingsDALCached.InterfaceMappingEnabled, new NetFlowIfIndexMappingDAL(), _threadPool,
                new Dictionary<int, AutoAddNetflowSourceMappingState>(), new NodeCache());
            _snmpPoller = new SnmpPoller(engineHelper, monitoredNodes);
            // The mapping processor is attached and InterfaceMapper is set before Init is called
            // on the poller.
            _snmpPoller.AddProcessor(new InterfaceMappingsSnmpProcessor(mapper));
            InterfaceMapper = mapper;
            _snmpPoller.Init();

            // The host is opened at once; if opening throws, the exception leaves Start and the
            // tasks below are never scheduled.
            _businessLayerHost = HostBusinessLayer(new NTABusinessLayerService(new DALProvider().Add<ICollectorServicesDAL>(new CollectorServicesDAL())), BusinessLayerAddress);

            Dictionary<string, object> engineSettings = FlowEnginesDAL.FindEngineSettings(AppContext.HostName);
            var summaryDAL = new NetFlowSummaryDAL();
            // Level 2 comes before level 3, and CollapseAll runs them in array order. One-minute
            // flows are therefore gathered into 15-minute intervals before those intervals are
            // gathered into hours.
            var collapses = new Collapse[] { new CollapseSummaryLevel(2, summaryDAL, engineSettings), new CollapseSummaryLevel(3, summaryDAL, engineSettings) };
            Scheduler.Instance.Add(new ScheduledTask("CollapseFlows", state => CollapseAll(collapses), null, TimeSpan.FromMinutes(15)));
            // The lambda reads the expiration days at each run: 7 for resolved and 2 for
            // unresolved names by default. int.Parse throws on a non-numeric value.
            if (Settings.NameResolvingEnabled)
                Scheduler.Instance.Add(new ScheduledTask("ResolveNames", state => ResolveNames(new NetFlowAddressToResolveDAL(), new DNSNameResolutionService(), new FlowCorrelationDAL(),
                    TimeSpan.FromDays(int.Parse(GlobalSettingsDALCached.GetGlobalSetting("CacheExpirationDays", "7"))),
                    TimeSpan.FromDays(int.Parse(GlobalSettingsDALCached.GetGlobalSetting("CacheExpirationDaysNotResolved", "2")))), null, TimeSpan.FromMinutes(1)));

            // Runs only when some old tables are left. The thread is a background thread, so it
            // does not keep the process alive, and it receives the shutting-down event as its
            // start argument.
            if (MigrationDAL.GetTableList().Count > 0)
            {
                var migration = new MigrationDatabaseHelper(Settings.GetInt("migration", "progressPercentage", 5), Settings.GetInt("migration", "packetSize", 10000),
                    Settings.GetInt("migration", "shrinkPercentageForFileGroup", 20), Settings.GetInt("migration", "shrinkPercentageForLog", 10));
                new Thread(migration.StartMigration) { Name = "Migration", IsBackground = true }.Start(AppContext.ShuttingDownEvent);
            }
        }

        /// <summary>Hosts the business-layer service at the address, over TCP without transport security (loopback).</summary>
        internal static ServiceHost HostBusinessLayer(INTABusinessLayerService service, string address)
        {
            var host = new ServiceHost(service, new Uri(address));
            // A single endpoint at the base address itself, since the relative address is empty.
            host.AddServiceEndpoint(typeof(INTABusinessLayerService), new NetTcpBinding(SecurityMode.None), string.Empty);
            host.Open();
            return host;
        }

        /// <summary>
        /// Resolves the addresses queued for name resolution (the endpoints' trigger queues them) and
        /// stores their names, kept for the given time, shorter when no name is found.
        /// </summary>
        internal static int ResolveNames(INetFlowAddressToResolveDAL queue, INameResolutionService resolver, IFlowCorrelationDAL hosts, TimeSpan resolvedFor, TimeSpan unresolvedFor)
        {
            var addresses = new Dictionary<double, DNSFunction>();
            // Takes up to addressesPerRun queued addresses, 100 by default, and returns 0 when the
            // queue call reports none.
            if (!queue.TryGetNextXAddressesToResolve(addresses, Settings.GetInt("dns", "addressesPerRun", 100)))
                return 0;
            var names = new List<DNSObject>();
            foreach (double ipSort in addresses.Keys)
            {
                // The key is the address as a sortable number, turned back into its text form
                // through CommonPacketHelper and NetflowIPAddress.
                string address = NetflowIPAddress.FromLong((uint)CommonPacketHelper.IPAddressLongToInt((long)ipSort)).ToString();
                // Begin and End are called back to back, so the addresses are resolved one at a
                // time, each waiting for its result.
                string name = resolver.EndResolveIpAddress(resolver.BeginResolveIpAddress(address, null, null, true));
                // An empty name counts as unresolved and gets the shorter expiry. With the
                // defaults, a found name expires in 7 days and an unfound one in 2.
                DateTime expiration = DateTime.Now.Add(name.Length > 0 ? resolvedFor : unresolvedFor);
                names.Add(new DNSObject { IPAddress = address, IPAddressSort = (long)ipSort, Hostname = name, FullHostname = name, CacheExpiration = expiration, CacheDelete = expiration });
            }
            // All names of the run are stored in one call after the loop.
            hosts.UpdateHosts(names);
            return names.Count;
        }

        private static void CollapseAll(IEnumerable<Collapse> collapses)
        {
            foreach (Collapse collapse in collapses)
            {
                int collapsed = collapse.CollapseFlows();
                _log.InfoFormat("Level {0} collapse: {1} records.", collapse.Level, collapsed);
            }
        }

        public static void Stop()
        {
            // Closing the host first stops new service calls before the poller and controller are
            // disposed. The thread pool they use is shut down last.
            if (_businessLayerHost != null)
                _businessLayerHost.Close();
            if (_snmpPoller != null)
                _snmpPoller.Dispose();
            if (_cbqosController != null)
                _cbqosController.Dispose();
            if (_threadPool != null)
                _threadPool.Shutdown();
            // Clearing the fields makes a second Stop do nothing and lets a later Start rebuild
            // everything.
            _businessLayerHost = null;
            _snmpPoller = null;
            _cbqosController = null;
            _threadPool = null;
        }
    }
}
