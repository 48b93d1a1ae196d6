using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Threading;
using ValteMex.JobEngine;
using ValteMex.JobEngine.Host;
using ValteMex.JobEngine.Serialization;
using ValteMex.Net.SNMP;
using ValteMex.Netflow.SNMPDiscovery;
using ValteMex.Netflow.Common;
using ValteMex.Netflow.Common.Licensing;
using ValteMex.Netflow.Contracts;
using ValteMex.Orion.Core.Common.Models;
using ValteMex.Orion.Core.Jobs2;
using ValteMex.Orion.NetFlow;
using ValteMex.Orion.NetFlow.Cbqos;
using ValteMex.Orion.NetFlow.InterfaceMappings;
using ValteMex.Orion.NetFlow.Interfaces;
using ValteMex.Orion.NetFlow.JobEngineSupport;
using ValteMex.Orion.NetFlow.Migration;
using ValteMex.Orion.NetFlow.SNMP;
using Xunit;
using AppContext = ValteMex.Orion.NetFlow.AppContext;

namespace NetFlow.Tests
{
    /// <summary>The collector's jobs beside the packet path (issue 5).</summary>
    public class Part015CollectorTests
    {
        private static readonly string SchedulerAddress = "net.tcp://localhost:" + FreePort() + "/jobscheduler";

        private static int FreePort()
        {
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private sealed class Licence : ILicensing
        {
            public bool HasValidLicense { get; set; }
            public bool Expired { get; set; }
            public bool IsEvaluationOrTempKey { get; set; }
            public int TimeRemaining { get; set; }
            public int LicenseLimit { get; set; }
            public InstallTypes InstallType { get; set; }
            public DateTime Expiration { get; set; }
        }

        private sealed class Engine : IEngineHelper
        {
            public bool IsThisMainEngine { get { return true; } }
            public string PrimaryEngineIP { get { return "127.0.0.1"; } }
            public int CurrentEngineID { get { return 1; } }
            public string GetEngineIp(int engineId) { return "127.0.0.1"; }
        }

        private sealed class Nodes : INpmNodeProvider
        {
            public Node GetNode(int npmNodeId)
            {
                var node = new Node { Id = npmNodeId, IpAddress = "127.0.0.1", EngineID = 1, ObjectSubType = "SNMP", SNMPVersion = SNMPVersion.SNMP2 };
                node.ReadOnlyCredentials.CommunityString = "public";
                return node;
            }

            public string GetLegacyEngineName(int engineId) { return "ENGINE" + engineId; }
        }

        private sealed class CbqosStore : ICbqosDAL
        {
            public readonly List<CbqosResult> Collected = new List<CbqosResult>();
            public readonly Dictionary<Guid, ValteMex.Orion.NetFlow.DAL.CBQoSDAL.PollerJob> Jobs = new Dictionary<Guid, ValteMex.Orion.NetFlow.DAL.CBQoSDAL.PollerJob>();
            public void CollectData(CbqosResult[] data) { Collected.AddRange(data); }
            public void StorePollJob(int nodeId, int engineId, Guid pollJobGuid) { Jobs[pollJobGuid] = new ValteMex.Orion.NetFlow.DAL.CBQoSDAL.PollerJob(nodeId, engineId, pollJobGuid); }
            public void RemovePollJob(int nodeId, int engineId) { }
            public Dictionary<Guid, ValteMex.Orion.NetFlow.DAL.CBQoSDAL.PollerJob> GetAllPollJobs() { return new Dictionary<Guid, ValteMex.Orion.NetFlow.DAL.CBQoSDAL.PollerJob>(Jobs); }
        }

        private sealed class MonitoredNodes : IMonitoredNodeCache
        {
            public IEnumerable<int> GetAllCbqosMonitoredNodeIds() { return new[] { 7 }; }
            public bool TryGetNodeEngineID(int nodeId, out int engineId) { engineId = 1; return nodeId == 7; }
        }

        private sealed class MappingStore : INetFlowIfIndexMappingDAL
        {
            public readonly ManualResetEvent Flushed = new ManualResetEvent(false);
            public Dictionary<int, int> Stored;
            public Dictionary<int, Dictionary<int, int>> GetAllIfIndexMappings() { return new Dictionary<int, Dictionary<int, int>>(); }
            public void InsertOrUpdateIndexMappingForNode(int nodeId, Dictionary<int, int> indexMapping) { Stored = indexMapping; Flushed.Set(); }
            public void RemoveIndexMappingForNode(int nodeId) { }
        }

        private sealed class CollectorServices : ICollectorServicesDAL
        {
            public string Updated;
            public void UpdatedCollectorService(string serverName, string port) { Updated = serverName + ":" + port; }
            public void DeleteCollectorService(string serverName) { }
        }

        private static SnmpResult Walk(SnmpRequest request, params string[] suffixesAndValues)
        {
            var result = new SnmpResult { RequestID = request.RequestID, ResultType = SnmpResultType.Success };
            for (int i = 0; i < suffixesAndValues.Length; i += 2)
                result.OIDs.Add(new SnmpOID(request.OID + "." + suffixesAndValues[i], suffixesAndValues[i + 1], null));
            return result;
        }

        /// <summary>What a CBQoS router answers to every request of the poll job: one policy on one interface, one class map.</summary>
        private static SnmpJobResults RouterAnswer(SnmpCbqosRequests requests)
        {
            var answers = new Dictionary<string, string[]>
            {
                { "1.3.6.1.4.1.9.9.166.1.1.1.1.2", new[] { "1044", "3" } },
                { "1.3.6.1.4.1.9.9.166.1.1.1.1.3", new[] { "1044", "2" } },
                { "1.3.6.1.4.1.9.9.166.1.1.1.1.4", new[] { "1044", "1" } },
                { "1.3.6.1.4.1.9.9.166.1.5.1.1.2", new[] { "1044.1044", "1025", "1044.1061", "1029" } },
                { "1.3.6.1.4.1.9.9.166.1.5.1.1.3", new[] { "1044.1044", "1", "1044.1061", "2" } },
                { "1.3.6.1.4.1.9.9.166.1.5.1.1.4", new[] { "1044.1044", "0", "1044.1061", "1044" } },
                { "1.3.6.1.4.1.9.9.166.1.6.1.1.1", new[] { "1025", "WAN-OUT" } },
                { "1.3.6.1.4.1.9.9.166.1.6.1.1.2", new[] { "1025", "" } },
                { "1.3.6.1.4.1.9.9.166.1.7.1.1.1", new[] { "1029", "VOICE" } },
                { "1.3.6.1.4.1.9.9.166.1.7.1.1.2", new[] { "1029", "" } },
                { "1.3.6.1.4.1.9.9.166.1.7.1.1.3", new[] { "1029", "2" } },
                { "1.3.6.1.4.1.9.9.166.1.15.1.1.7", new[] { "1044.1061", "123456" } },
                { "1.3.6.1.4.1.9.9.166.1.15.1.1.11", new[] { "1044.1061", "120000" } },
                { "1.3.6.1.4.1.9.9.166.1.15.1.1.18", new[] { "1044.1061", "3456" } },
            };
            var results = new SnmpJobResults { RetrieveTime = new DateTime(2026, 12, 14, 7, 0, 0) };
            foreach (SnmpRequest request in requests.AllRequests)
                results.Results.Add(Walk(request, answers[request.OID]));
            return results;
        }

        /// <summary>The job engine's scheduler at the test's address (the program names its endpoint in its configuration).</summary>
        private sealed class SchedulerProxy : JobSchedulerProxyBase
        {
            private static readonly ChannelFactory<IJobScheduler> factory = new ChannelFactory<IJobScheduler>(new NetTcpBinding(SecurityMode.None), SchedulerAddress);
            protected override ChannelFactory<IJobScheduler> JobFactory { get { return factory; } }
        }

        private sealed class SchedulerFactory : JobSchedulerFactoryBase
        {
            public override IJobSchedulerProxy CreateProxy() { return new SchedulerProxy(); }
        }

        private static ServiceContainer SchedulerServices()
        {
            var services = new ServiceContainer();
            services.AddService<IJobSchedulerFactory>(new SchedulerFactory());
            return services;
        }

        [Fact]
        public void LicenceManagerRefusesWithTheStandInAndKeepsItsRules()
        {
            var refused = Assert.Throws<NetFlowLicenseException>(() => AppContext.LicenseManagerInstance.CheckLicenseStatus());
            Assert.Contains("no valid licence", refused.Message);
            Assert.False(new NTABusinessLayerService(new DALProvider()).GetLicenseInfo().IsLicensed);

            var expired = new LicenseManager(new Licence { HasValidLicense = true, Expired = true });
            Assert.Contains("expired", Assert.Throws<NetFlowLicenseException>(() => expired.CheckLicenseStatus()).Message);

            var wrongInstall = new LicenseManager(new Licence { HasValidLicense = true, InstallType = InstallTypes.INTEGRATED });
            Assert.Contains("installation type", Assert.Throws<NetFlowLicenseException>(() => wrongInstall.CheckLicenseStatus()).Message);

            var undefined = new LicenseManager(new Licence { HasValidLicense = true, InstallType = InstallTypes.UNDEFINED });
            Assert.Throws<NetFlowLicenseException>(() => undefined.CheckLicenseStatus());

            int daysLeft = -1;
            var evaluation = new LicenseManager(new Licence { HasValidLicense = true, IsEvaluationOrTempKey = true, TimeRemaining = 12 });
            evaluation.TrialLicenseReminder += (sender, e) => daysLeft = e.DaysLeft;
            evaluation.CheckLicenseStatus();
            Assert.Equal(12, daysLeft);

            Assert.Equal(500, LicenseEnforcement.GetElementsSupportedForNTAPackageID("OR:5612"));
            Assert.Equal(1000000, LicenseEnforcement.GetElementsSupportedForNTAPackageID("OR:5615"));
            Assert.Equal(0, LicenseEnforcement.GetElementsSupportedForNTAPackageID("OR:9999"));
        }

        [Fact]
        public void CbqosPollJobAsksTheClassMapTablesAndResultsBecomeClassMapStatistics()
        {
            var requests = new SnmpCbqosRequests();
            var listener = new PollingJobsEventsCbqosV2(new SnmpJobResultsFileSerializer(Path.GetTempPath()), new Engine());
            var factory = new CbqosPollJobFactory(listener, requests, new Nodes());
            Node node;
            ScheduledJob job = factory.CreatePollJob(7, new RSACryptoServiceProvider(1024), TimeSpan.FromMinutes(5), out node);
            var configuration = (SnmpJobConfiguration)SerializationHelper<SnmpJobConfiguration>.FromXml(job.Job.JobDetailConfiguration);
            Assert.Equal("net.pipe://localhost/orion/nta/pollingjobseventscbqosv2", job.NotificationAddress);
            Assert.Equal("ENGINE1", job.Job.LegacyEngine);
            Assert.Equal("127.0.0.1", configuration.IpAddress);
            Assert.Contains(configuration.Requests, r => r.OID == "1.3.6.1.4.1.9.9.166.1.15.1.1.11");
            Assert.Single(factory.CreateAvailablityPollJob(7, new RSACryptoServiceProvider(1024), out node).Job.JobDetailConfiguration
                .Split(new[] { "1.3.6.1.4.1.9.9.166." }, StringSplitOptions.None).Skip(1));

            // the chain the controller builds: poll job on the job engine, results at the events service, processing
            var store = new CbqosStore();
            var engine = new JobSchedulerHost();
            var pollJobs = new PollJobManager(new InProcessFactory(engine), factory, store, new Engine());
            listener.SetJobSchedulerHostProvider(pollJobs);
            var processor = new CbqosResultProcessor(requests, store);
            var pool = new NetFlowThreadPool();
            var manager = new CbqosResultManager(pool, processor, new CbqosFlushingStrategy(10));
            var poller = new CbqosPoller(listener, pollJobs, manager, new MonitoredNodes());
            var processed = new ManualResetEvent(false);
            bool any = false;
            manager.ResultProcessed += (nodeId, anyResults) => { any = anyResults; processed.Set(); };
            poller.AddNode(7);
            Assert.Equal(1, engine.JobCount);
            Assert.True(poller.IsNodeMonitored(7));
            Guid jobId = store.Jobs.Keys.Single();
            IJobEventsNotification events = listener;
            events.JobResults(Guid.NewGuid(), DateTime.Now, "Results", SerializationHelper<SnmpJobResults>.ToXmlString(RouterAnswer(requests)));
            Assert.False(processed.WaitOne(200));
            events.JobResults(jobId, DateTime.Now, "Results", SerializationHelper<SnmpJobResults>.ToXmlString(RouterAnswer(requests)));
            Assert.True(processed.WaitOne(5000));
            Assert.True(any);
            poller.RemoveNode(7);
            Assert.Equal(0, engine.JobCount);

            CbqosResult result = processor.ProcessResults(7, RouterAnswer(requests));
            Assert.True(result.IsValid);
            Assert.Equal("VOICE", result.ClassMapConfigTable.Single().ClassMapName);
            CbqosClassMapStat post = result.ClassMapStatsTable.Single(s => s.StatDescr == "cbQosCMPostPolicyByte64");
            Assert.Equal(new[] { "1044", "1061", "120000" }, new[] { post.PolicyIndex, post.ObjectsIndex, post.StatValue });
            Assert.Equal(3, result.ClassMapStatsTable.Count);

            var availability = new SnmpJobResults { Results = { Walk(requests.ConfigIndexRequest, "1044.1044", "1025") } };
            Assert.Null(processor.ProcessResults(7, availability).ClassMapStatsTable);
            var noCbqos = new SnmpJobResults { Results = { new SnmpResult { RequestID = requests.ConfigIndexRequest.RequestID, ResultType = SnmpResultType.Error } } };
            Assert.Null(processor.ProcessResults(7, noCbqos));
            pool.Shutdown();
        }

        /// <summary>
        /// The stand-in job engine is called in this process (a WCF host here would leave Mono's
        /// service model in a state that crashes later tests); its notifications are played to the
        /// events service as the engine sends them.
        /// </summary>
        private sealed class InProcessProxy : IJobSchedulerProxy
        {
            private readonly IJobScheduler engine;
            public InProcessProxy(IJobScheduler engine) { this.engine = engine; }
            public Guid AddJob(ScheduledJob job) { return engine.AddJob(job); }
            public void UpdateJob(Guid jobId, ScheduledJob job, bool executeImmediately) { engine.UpdateJob(jobId, job, executeImmediately); }
            public void RemoveJob(Guid jobId) { engine.RemoveJob(jobId); }
            public void RemoveJobs(Guid[] jobIds) { engine.RemoveJobs(jobIds); }
            public string GetPublicKey() { return engine.GetPublicKey(); }
            public bool PolicyExists(string policyId) { return engine.PolicyExists(policyId); }
            public void AddPolicy(System.Xml.XmlElement policy) { engine.AddPolicy(policy); }
            public void UpdatePolicy(System.Xml.XmlElement policy) { engine.UpdatePolicy(policy); }
            public void Dispose() { }
        }

        private sealed class InProcessFactory : JobSchedulerFactoryBase
        {
            private readonly IJobScheduler engine;
            public InProcessFactory(IJobScheduler engine) { this.engine = engine; }
            public override IJobSchedulerProxy CreateProxy() { return new InProcessProxy(engine); }
        }

        [Fact]
        public void JobEngineTakesThePolicyAndRunsOneOffJobsForTheInvoker()
        {
            ServiceLocator.Initialize(SchedulerServices());
            Assert.Throws<JobSchedulerProxyException>(() => JobEngineConfiguration.ConfigureJobEngine());

            var engine = new JobSchedulerHost();
            var services = new ServiceContainer();
            var factory = new InProcessFactory(engine);
            services.AddService<IJobSchedulerFactory>(factory);
            ServiceLocator.Initialize(services);
            JobEngineConfiguration.ConfigureJobEngine();
            JobEngineConfiguration.ConfigureJobEngine();
            Assert.True(engine.PolicyExists("OrionNtaPolicy"));
            Assert.NotNull(factory.PublicKey);

            IJobEventsNotification events = new JobInvokerEventsService<SnmpJobResults>();
            string results = SerializationHelper<SnmpJobResults>.ToXmlString(new SnmpJobResults { Results = { new SnmpResult { ResultType = SnmpResultType.Success } } });
            using (var invoker = new JobInvoker())
            {
                int received = 0;
                Guid jobId = invoker.InvokeJob<int, SnmpJobResults>(5, new JobDescription { TypeName = "test.job" }, "Results",
                    (key, r) => { received = key * 10 + r.Results.Count; return null; }, null, null);
                Assert.Equal(1, engine.JobCount);
                events.JobResults(Guid.NewGuid(), DateTime.Now, "Results", results);
                Assert.Equal(1, invoker.PendingJobCount);
                events.JobResults(jobId, DateTime.Now, "Results", results);
                Assert.Equal(0, invoker.WaitForResults(TimeSpan.FromSeconds(5)));
                Assert.Equal(51, received);
                Assert.False(invoker.RemoveJob(jobId));

                Guid failing = invoker.InvokeJob<int, SnmpJobResults>(6, new JobDescription { TypeName = "test.job" }, "Results", (k, r) => null,
                    (k, error) => new InvalidOperationException(error), null);
                events.JobFailed(failing, DateTime.Now, "agent timed out");
                Assert.Equal("agent timed out", Assert.Throws<InvalidOperationException>(() => invoker.WaitForResults(TimeSpan.FromSeconds(5))).Message);
            }
            var pending = new JobInvoker();
            Guid removed = pending.InvokeJob<int, SnmpJobResults>(7, new JobDescription { TypeName = "test.job" }, "Results", (k, r) => null, null, null);
            Assert.True(pending.RemoveJob(removed));
            Assert.Equal(0, pending.PendingJobCount);
            Assert.Throws<FaultException<JobNotFoundFault>>(() => engine.RemoveJob(removed));
        }

        [Fact]
        public void InterfaceIndexesOfFlowsMapToTheSnmpIndexesTheDeviceReports()
        {
            var netStream = new InterfaceMappingNetStream();
            Assert.Equal(netStream.RequestId, new InterfaceMappingNetStream().RequestId);
            Assert.NotEqual(netStream.RequestId, new InterfaceMappingAlcatel().RequestId);
            Assert.Equal(2, InterfaceMappingsSnmpProcessor.InterfaceMappingTypes.Count);

            SnmpResult answer = Walk(netStream.GetSnmpRequest(), "17", "3", "18", "4", "x", "9");
            Dictionary<int, int> mapping = netStream.BuildInterfaceMappingFromSnmpResult(answer);
            Assert.Equal(new Dictionary<int, int> { { 17, 3 }, { 18, 4 } }, mapping);

            var store = new MappingStore();
            var pool = new NetFlowThreadPool();
            var mapper = new InterfaceIndexMapper(true, store, pool, new Dictionary<int, AutoAddNetflowSourceMappingState>(), null);
            mapper.AddOrUpdateInterfaceMappingForNode(7, mapping);
            Assert.True(store.Flushed.WaitOne(5000));
            Assert.Same(mapping, store.Stored);
            Assert.Equal(4, mapper.GetSnmpInterfaceIndex(7, 18));
            Assert.Equal(99, mapper.GetSnmpInterfaceIndex(7, 99));
            Assert.Equal(18, new InterfaceIndexMapper(false, null, null, null, null).GetSnmpInterfaceIndex(7, 18));
            pool.Shutdown();
        }

        /// <summary>The nodes query's answers, one table per poll.</summary>
        private sealed class NodeRows : IQueryChangeDataProvider
        {
            public readonly Queue<object[][]> Polls = new Queue<object[][]>();
            public System.Data.IDataReader GetDataReader(string sqlQuery)
            {
                var table = new System.Data.DataTable();
                table.Columns.Add("NodeID", typeof(int));
                table.Columns.Add("IP_Address", typeof(string));
                lock (Polls)
                    foreach (object[] row in Polls.Count > 1 ? Polls.Dequeue() : Polls.Peek())
                        table.Rows.Add(row);
                return table.CreateDataReader();
            }
        }

        [Fact]
        public void SnmpPollerHearsOfAddedChangedAndRemovedNodes()
        {
            var rows = new NodeRows();
            rows.Polls.Enqueue(new[] { new object[] { 1, "10.0.0.1" }, new object[] { 2, "10.0.0.2" } });
            rows.Polls.Enqueue(new[] { new object[] { 2, "10.0.0.20" }, new object[] { 3, "10.0.0.3" } });
            var changed = new List<int>();
            var removed = new List<int>();
            var secondPoll = new ManualResetEvent(false);
            var notifier = new NodeInterfaceChangeNotifier(1, rows);
            notifier.NodeChangedOrAdded += (sender, e) => { lock (changed) changed.Add(e.NodeId); };
            notifier.NodeRemoved += (sender, e) => { lock (changed) removed.Add(e.NodeId); secondPoll.Set(); };
            notifier.Start();
            try
            {
                Assert.True(secondPoll.WaitOne(5000));
            }
            finally
            {
                notifier.Stop();
            }
            Assert.Equal(new[] { 1, 2, 2, 3 }, changed);
            Assert.Equal(new[] { 1 }, removed);
        }

        [Fact]
        public void CustomPollerDiscoveryAsksTheDeviceWhetherItHasTheTable()
        {
            var values = new Dictionary<string, string> { { "1.3.6.1.2.1.1.5.0", "router" }, { "1.3.6.1.4.1.9.9.166.1.1.1.1.2.1044", "3" } };
            using (var device = new SnmpDevice("public", values))
            {
                var node = new ValteMex.NPM.Common.Models.Node { IpAddress = "127.0.0.1", SNMPPort = (uint)device.Port, SNMPVersion = ValteMex.NPM.Common.Models.SNMPVersion.SNMP2c };
                node.ReadOnlyCredentials.CommunityString = "public";
                var discovery = new SNMPDiscovery();
                Assert.True(discovery.SupportsOID(node, "1.3.6.1.4.1.9.9.166.1.1.1.1.2", SNMPQueryType.TableMIB));
                Assert.True(discovery.SupportsOID(node, "1.3.6.1.2.1.1.5.0", SNMPQueryType.Get));
                Assert.False(discovery.SupportsOID(node, "1.3.6.1.4.1.9.9.109", SNMPQueryType.TableMIB));
                node.SNMPVersion = ValteMex.NPM.Common.Models.SNMPVersion.SNMP1;
                Assert.False(discovery.SupportsOID(node, "1.3.6.1.4.1.9.9.109", SNMPQueryType.Get));
                node.SNMPVersion = ValteMex.NPM.Common.Models.SNMPVersion.None;
                Assert.Throws<ArgumentException>(() => discovery.SupportsOID(node, "1.3.6.1.2.1.1.5.0", SNMPQueryType.Get));
            }
        }

        /// <summary>The queue of addresses to resolve and the stored names (SQL Server in the program).</summary>
        private sealed class Names : INetFlowAddressToResolveDAL, IFlowCorrelationDAL
        {
            public readonly List<DNSObject> Stored = new List<DNSObject>();
            public void AddAddresses(IList<IPAddressToResolve> ipAddresses) { }
            public void AddUpdateAddresses(IList<IPAddressToResolve> ipAddresses) { }
            public bool TryGetNextAddressToResolve(out double ipAddress, out DNSFunction function) { throw new NotSupportedException(); }
            public bool TryGetNextXAddressesToResolve(Dictionary<double, DNSFunction> addresses, int count) { addresses[2130706433] = DNSFunction.Scan; return Stored.Count == 0; }
            public void InsertActiveEndpoints(System.Data.IDataReader reader, bool fireTrigger) { }
            public void UpdateActiveEndpoints(System.Data.IDataReader reader) { }
            public void UpdateHost(DNSObject dnsObject) { }
            public void InsertHost(DNSObject dnsObject) { }
            public void UpdateHosts(IList<DNSObject> dnsObjects) { Stored.AddRange(dnsObjects); }
            public void InsertHosts(IList<DNSObject> dnsObjects) { }
            public void CheckExpired(TimeSpan checkTreshold) { }
        }

        [Fact]
        public void EndpointNamesResolveThroughTheSystemResolverAndAreStored()
        {
            var names = new Names();
            Assert.Equal(1, CollectorJobs.ResolveNames(names, new DNSNameResolutionService(), names, TimeSpan.FromDays(7), TimeSpan.FromDays(2)));
            DNSObject host = names.Stored.Single();
            Assert.Equal("127.0.0.1", host.IPAddress);
            Assert.False(string.IsNullOrEmpty(host.Hostname));
            Assert.NotEqual("127.0.0.1", host.Hostname);
            Assert.True(host.CacheExpiration > DateTime.Now.AddDays(6));
            Assert.Equal(0, CollectorJobs.ResolveNames(names, new DNSNameResolutionService(), names, TimeSpan.FromDays(7), TimeSpan.FromDays(2)));
        }

        /// <summary>
        /// The start hosts the service over WCF (CollectorJobs.HostBusinessLayer); its operations are
        /// called on the service: on Mono a call dispatched to it leaves a completed transaction scope
        /// on a pool thread, which later database calls of other tests would meet.
        /// </summary>
        [Fact]
        public void BusinessLayerServiceHandsCollectorChangesToItsDal()
        {
            var services = new CollectorServices();
            var service = new NTABusinessLayerService(new DALProvider().Add<ICollectorServicesDAL>(services));
            service.UpdatedCollectorService("COLLECTOR1", "2055");
            Assert.Equal("COLLECTOR1:2055", services.Updated);
            Assert.Throws<InvalidOperationException>(() => new NTABusinessLayerService(new DALProvider()).DeleteCollectorService("COLLECTOR1"));
            service.ResetUnknownTrafficNotifications("admin");
        }

        private sealed class CountryReader : IIP2CountryReader
        {
            private readonly Queue<IP2Country> rows = new Queue<IP2Country>(new[] { new IP2Country(10, 19, "US", "United States"), new IP2Country(30, 39, "CZ", "Czechia") });
            public IP2Country ReadCountry() { return rows.Count > 0 ? rows.Dequeue() : null; }
            public void Dispose() { }
        }

        [Fact]
        public void CountriesAndRepeatedWarningsFollowTheirRules()
        {
            var countries = new IP2CountryCollection(new CountryReader());
            Assert.Equal("US", countries.GetCountry(10).CountryCode);
            Assert.Equal("CZ", countries.GetCountry(35).CountryCode);
            Assert.Same(IP2Country.Empty, countries.GetCountry(25));
            Assert.Same(IP2Country.Empty, countries.GetCountry(5));

            var events = new EventDuplicationController(TimeSpan.FromHours(1));
            Assert.True(events.CanRaise());
            Assert.False(events.CanRaise());
            events.Reset();
            Assert.True(events.CanRaise());
            var work = new WorkDuplicationController(TimeSpan.FromHours(1));
            Assert.True(work.CanWork(1));
            Assert.False(work.CanWork(1));
            Assert.True(work.CanWork(2));
            Assert.True(new WorkDuplicationController(TimeSpan.Zero).CanWork(3));
        }

        [Fact]
        public void CollapseAndMigrationMeetTheMissingDatabaseAsTheCodeDoes()
        {
            var collapse = new CollapseSummaryLevel(2, new ValteMex.Orion.NetFlow.NetFlowSummaryDAL(), new Dictionary<string, object>());
            Assert.Throws<ArgumentOutOfRangeException>(() => new CollapseSummaryLevel(1, null, null));
            Assert.ThrowsAny<Exception>(() => collapse.CollapseFlows());
            collapse.Enabled = false;
            Assert.Equal(0, collapse.CollapseFlows());

            var migration = new MigrationDatabaseHelper(5, 1000, 20, 10);
            bool completed = false;
            migration.MigrationCompleted += (sender, e) => completed = true;
            migration.StartMigration(new ManualResetEvent(false));
            Assert.True(completed);
        }
    }
}
