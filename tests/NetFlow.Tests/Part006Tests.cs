/*
 * Tests the NPM business-layer client pieces. A proxy talks to an NPMBusinessLayerServer on a free
 * loopback port, passes each failure to a handler and rethrows it, and can be built from a cached
 * default channel. CalculationEngine evaluates custom-poller formulas. MessageUtilities turns
 * server exceptions into typed faults and closes channels. The proxy test runs in a separate
 * AppDomain and reports failure as text stored in the domain's data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using ValteMex.NPM.BusinessLayer;
using ValteMex.NPM.Common;
using ValteMex.NPM.Common.Models;
using ValteMex.Orion.BusinessLayer;
using Xunit;

namespace NetFlow.Tests
{
    public class Part006Tests
    {
        /// <summary>
        /// Binding port 0 lets the system pick a free port. The listener is stopped at once, so
        /// only the number is kept.
        /// </summary>
        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void BusinessLayerProxyCallsTheServerAndHandsFailuresToTheHandler()
        {
            // Once a test has used System.Web, Mono reads every configuration section from the web
            // configuration, which lacks the proxy's binding: the calls run in a domain of their own. A failure
            // comes back as text (an exception crossing the domain makes Mono abort the test run).
            AppDomain domain = AppDomain.CreateDomain("Part006", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // DoCallBack needs a static method with no arguments, which is why the work is
                // split into the two methods below.
                domain.DoCallBack(CallBusinessLayerReportingFailure);
                // Null means the callback stored no exception text.
                Assert.Null(domain.GetData("failure"));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        private static void CallBusinessLayerReportingFailure()
        {
            // Catches every exception and keeps only its text, so nothing crosses the domain
            // boundary.
            try { CallBusinessLayer(); }
            catch (Exception e) { AppDomain.CurrentDomain.SetData("failure", e.ToString()); }
        }

        private static void CallBusinessLayer()
        {
            int port = FreePort();
            // Disposing the server at the end of the block shuts it down even when an assertion
            // fails.
            using (NPMBusinessLayerServer server = new NPMBusinessLayerServer(port))
            {
                Node node = new Node { Id = 7, IpAddress = "127.0.0.1" };
                server.Nodes.Add(node);
                CustomPoller poller = new CustomPoller { GroupName = "CBQoS" };
                server.CustomPollers.Add(poller);
                // SNMP values for node 7, keyed by OID. Only the first lies under the subtree
                // queried below.
                server.SnmpValues[7] = new Dictionary<string, string> { { "1.3.6.1.2.1.2.2.1.2.1", "eth0" }, { "1.3.6.1.2.1.1.5.0", "router" } };

                List<Exception> handled = new List<Exception>();
                // The handler sees every failure; the fault test checks it gets the same instance
                // that is thrown.
                NPMBusinessLayerProxy proxy = new NPMBusinessLayerProxy("127.0.0.1", port.ToString(), handled.Add);

                Assert.Equal("127.0.0.1", proxy.GetNode(7).IpAddress);
                Assert.Equal(new[] { 7 }, new List<Node>(proxy.GetAllNodes()).ConvertAll(n => n.ID));
                Guid pollerId = Assert.Single(proxy.GetAllCustomPollers()).ID;
                // The poller starts unassigned, and the assign call must change that on the
                // server.
                Assert.False(proxy.IsAssigned(pollerId, 7, 0));
                proxy.AssignCustomPollersToNodes(new List<int> { 7 }, new List<Guid> { pollerId });
                Assert.True(proxy.IsAssigned(pollerId, 7, 0));
                Dictionary<string, string> result;
                // getsubtree returns only OIDs under the given prefix, so one of the two stored
                // values comes back.
                Assert.True(proxy.SNMPQuery("N:7", "1.3.6.1.2.1.2.2", "getsubtree", out result));
                Assert.Equal("eth0", Assert.Single(result).Value);

                // An unknown node comes back as a typed fault whose detail message names the node.
                FaultException<NPMFaultContract> fault = Assert.Throws<FaultException<NPMFaultContract>>(() => proxy.GetNode(8));
                Assert.Same(fault, Assert.Single(handled));
                Assert.Contains("Node 8", fault.Detail.Message);

                // The cached channel is what CreateNPMBusinessLayerProxy hands out while it stays open.
                INPMBusinessLayer channel = new ChannelFactory<INPMBusinessLayer>(new NetTcpBinding(SecurityMode.None),
                    "net.tcp://127.0.0.1:" + port + "/orion/npm/businesslayer").CreateChannel();
                ((ICommunicationObject)channel).Open();
                // While this channel stays open, CreateNPMBusinessLayerProxy uses it instead of
                // opening its own.
                NPMBusinessLayerProxyCache.Current.DefaultChannel = channel;
                Assert.Equal(7, NPMBusinessLayerProxy.CreateNPMBusinessLayerProxy(handled.Add).GetNode(7).ID);
                ((ICommunicationObject)channel).Close();
                // Closing the channel clears it from the cache.
                Assert.Null(NPMBusinessLayerProxyCache.Current.DefaultChannel);
            }
        }

        [Fact]
        public void CalculationEngineEvaluatesCustomPollerFormulas()
        {
            CalculationEngine engine = new CalculationEngine();
            Dictionary<string, object> values = new Dictionary<string, object> { { "a", 2048 }, { "x", 7 } };
            // Strips $, { and } from the parameter, so {a} and ${x} look up keys a and x.
            ParameterResolverDelegate resolve = name => values[name.Trim('$', '{', '}')];

            // Operator precedence: 2 + 12 = 14.
            Assert.Equal("14", engine.Evaluate("2 + 3 * 4"));
            // 2048 * 8 / 1024 = 16.
            Assert.Equal("16", engine.Evaluate("({a}*8)/1024", resolve));
            Assert.Equal("7", engine.Evaluate("max(1, ${x}, 3)", resolve));
            // avg 3 + min 1 - sum 1 = 3.
            Assert.Equal("3", engine.Evaluate("avg(2, 4) + min(5, 1) - sum(1, 0)"));
            // Truncates to one decimal instead of rounding: 2.567 gives 2.5.
            Assert.Equal("2.5", engine.Evaluate("truncate(2.567, 1)"));
            // Divides by 1024: 2048 gives 2.
            Assert.Equal("2", engine.Evaluate("xtokilo(2048)"));
            Hashtable results = new Hashtable { { "ifSpeed", new Dictionary<string, string> { { "1", "10" }, { "2", "30" } } } };
            // Replaces only the column function, with the sum of the column's values (10 + 30 =
            // 40), and leaves the rest of the formula as text.
            Assert.Equal("40 / 2", engine.ParseColumnFunctions("columnsum({ifSpeed}) / 2", results));
            // Errors come back as result strings; no exception is thrown.
            Assert.Equal("Unbalanced parenthesis", engine.Evaluate("(1 + 2"));
            Assert.Equal("Error", engine.Evaluate("1, 2"));
            // A function's result goes back into the formula in the invariant culture, so an enclosing call reads it whole.
            CultureInfo culture = CultureInfo.CurrentCulture;
            // In de-DE the decimal separator is a comma, so avg's 1.5 written back that way would
            // split into two arguments. Read whole, the sum is 1.5 + 0.5 = 2.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try { Assert.Equal("2", engine.Evaluate("sum(avg(1, 2), 0.5)")); }
            finally { CultureInfo.CurrentCulture = culture; }
        }

        [Fact]
        public void ServerExceptionBecomesAFaultAndChannelsAreShutDown()
        {
            // A licence exception maps to the License fault type, and its message carries the
            // limit.
            FaultException<NPMFaultContract> fault = MessageUtilities.NewFaultException<NPMFaultContract>(LicenseException.FromElementsExceeded(100));
            Assert.Equal(NPMFaultType.License, fault.Detail.FaultType);
            Assert.Contains("no more than 100", fault.Detail.Message);
            // For a wrapped exception the detail takes the inner message, with type Unknown.
            fault = MessageUtilities.NewFaultException<NPMFaultContract>(new NPMServiceException("outer", new InvalidOperationException("inner")));
            Assert.Equal(NPMFaultType.Unknown, fault.Detail.FaultType);
            Assert.Equal("inner", fault.Detail.Message);

            // Opening a factory makes no connection, so the unreachable address on port 1 does not
            // matter.
            ChannelFactory<INPMBusinessLayer> factory = new ChannelFactory<INPMBusinessLayer>(new BasicHttpBinding(), "http://127.0.0.1:1/orion/npm/businesslayer");
            factory.Open();
            MessageUtilities.ShutdownCommunicationObject(factory);
            Assert.Equal(CommunicationState.Closed, factory.State);
        }
    }
}
