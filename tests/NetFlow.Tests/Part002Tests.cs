/*
 * Tests the NetFlow configuration wizard plugin by running its components one at a time against a
 * host set up in code. Each test gets its own temp folder, used as both the application path and
 * the site folder's parent. The database settings and the process-wide ORION_CONNECTION_STRING
 * point at loopback port 1, where the tests expect no SQL Server. Configure picks a component by
 * id (1 database, 2 website, 3 service) and routes each plugin message either to _errors or to
 * _log. The summary test drives the plugin as a message filter inside a real Form.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ValteMex.ConfigurationWizard.Common;
using ValteMex.ConfigurationWizard.Plugin.Common;
using ValteMex.ConfigurationWizard.Plugin.NetFlow;
using Xunit;

namespace NetFlow.Tests
{
    public class Part002Tests : IDisposable
    {
        // The wizard's summary page, as the host hands it in.
        private class SummaryScene : UserControl, IConfigurationScene
        {
            private readonly IOrionConfigHost _host;
            /// <summary>
            /// Counts reads of Host, so the test can prove the plugin reached the host through this
            /// scene.
            /// </summary>
            public int Asked;
            public SummaryScene(IOrionConfigHost host) { _host = host; Name = "ConfigurationSummaryScene"; }
            public IOrionConfigHost Host { get { Asked++; return _host; } }
        }

        private readonly List<string> _errors = new List<string>();
        private readonly List<string> _log = new List<string>();
        private readonly OrionConfigHost _host = new OrionConfigHost();
        /// <summary>
        /// A new plugin per test, since xUnit builds a new instance of the class for each test.
        /// </summary>
        private readonly IOrionConfigPlugin _plugin = NetFlowPluginFactory.CreatePlugin();
        /// <summary>
        /// The "N" format gives 32 hex digits with no dashes, so parallel or repeated runs never
        /// share a folder.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "p002-" + Guid.NewGuid().ToString("N"));

        public Part002Tests()
        {
            Directory.CreateDirectory(_dir);
            // The trailing slash lets paths joined onto ApplicationPath by plain concatenation
            // land inside _dir.
            _host.Info.ApplicationPath = _dir + "/";
            _host.Info.Website.Folder = Path.Combine(_dir, "site");
            // "host,port" is SQL Server's form for a server with a port, here port 1 on loopback.
            _host.Info.Database.ServerName = "127.0.0.1,1";
            _host.Info.Database.DatabaseName = "NetFlow";
            _host.Info.Database.UseSQLSecurity = true;
            _host.Plugins.Add(_plugin);
            // This is set for the whole process and not undone in Dispose. Connect Timeout=1 keeps
            // each failed connection to about a second.
            Environment.SetEnvironmentVariable("ORION_CONNECTION_STRING", "Data Source=127.0.0.1,1;Connect Timeout=1;Initial Catalog=NetFlow;User ID=x;Password=x;Enlist=false");
        }

        public void Dispose()
        {
            // Recursive, so whatever the components wrote under _dir goes too.
            Directory.Delete(_dir, true);
        }

        private void Configure(int componentId)
        {
            // Single throws when the id is missing or appears twice.
            IComponentInfo component = _plugin.Info.GetComponents().Single(c => c.ComponentId == componentId);
            // Progress reports are ignored. Only LogAndError messages count as errors, and every
            // other log type goes to _log.
            _plugin.Configure(_host, component, (m, cur, max) => { }, (m, t) => (t == LogType.LogAndError ? _errors : _log).Add(m));
        }

        [Fact]
        public void WebsiteComponentMergesAjaxConfigAndAddsRewriteLineOnce()
        {
            // The helper joins "<folder>\web.config": under MONO_IOMAP=all (as .ci/run) Mono maps it to
            // site/web.config; without it Save writes a file of that name beside the folder.
            Directory.CreateDirectory(_host.Info.Website.Folder);
            File.WriteAllText(Path.Combine(_host.Info.Website.Folder, "web.config"), "<configuration><configSections/><system.web><pages><controls/></pages><compilation><assemblies/></compilation></system.web></configuration>");
            File.WriteAllText(_dir + "/URLRewrite.conf", "ignore-prefix /images");

            // Run twice: the single-match assertions below prove a second run adds neither the
            // AJAX entries nor the rewrite line again.
            Configure(2);
            Configure(2);

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(File.ReadAllText(_host.Info.Website.Folder + "\\web.config"));
            Assert.Single(doc.SelectNodes("/configuration/configSections/sectionGroup[@name='system.web.extensions']").Cast<XmlNode>());
            Assert.Single(doc.SelectNodes("/configuration/system.web/httpModules/add[@name='ScriptModule']").Cast<XmlNode>());
            Assert.NotNull(doc.SelectSingleNode("/configuration/system.webServer/handlers"));
            // The existing "ignore-prefix /images" line is kept aside; only the IGNORE_AXD line
            // must appear exactly once.
            Assert.Single(File.ReadAllLines(_dir + "/URLRewrite.conf"), l => l == AJAXHelper.IGNORE_AXD);
        }

        [Fact]
        public void DatabaseComponentLogsTheMissingServerAndStillImportsTemplates()
        {
            // The test creates the folder under a literal name with a backslash, the path the
            // plugin is expected to read beneath ApplicationPath. On Linux this is one folder
            // whose name contains a backslash.
            string templates = _dir + "/NetflowTrafficAnalysis\\UPollerTemplates";
            Directory.CreateDirectory(templates);
            File.WriteAllText(Path.Combine(templates, "cbqos.xml"), "<Template name='CBQoS'/>");

            Configure(1);

            // The bulk insert is reported as finished even though the server cannot be reached,
            // and the template file is still logged as imported.
            Assert.Contains(_log, m => m.StartsWith("BulkInsert file") && m.EndsWith("finished"));
            Assert.Contains(_log, m => m.EndsWith("cbqos.xml"));
            Assert.DoesNotContain("Importing NTA templates failed!", _errors);
        }

        [Fact]
        public void ServiceComponentReportsAFailedInstall()
        {
            Configure(3);

            // The log names both the service and its executable path; the install itself is
            // expected to fail here.
            Assert.Contains(_log, m => m.Contains("NetFlowService") && m.Contains("NetFlowTrafficAnalysis\\NetFlowService.exe"));
            Assert.Contains("Could not install NetFlow Traffic Analyzer service.", _errors);
        }

        [Fact]
        public void NextOnTheSummaryChecksTheDatabaseVersionAndGoesOnWhenItIsUnknown()
        {
            // Asks the summary step to deal with the database, so Next has a version check to
            // make.
            _host.Info.ReconfigureDatabase = true;
            var scene = new SummaryScene(_host);
            using (var wizard = new Form { Name = "MainForm" })
            {
                wizard.Controls.Add(scene);
                // Shown so the scene and form exist as live controls while the key message is
                // filtered.
                wizard.Show();
                // A WM_KEYDOWN (0x0100) message for VK_RETURN (0x0D), the Enter key, with no
                // window handle.
                var enter = Message.Create(IntPtr.Zero, 0x0100, (IntPtr)0x0D, IntPtr.Zero);
                // False means the filter lets the message through, so the wizard's own Next still
                // runs.
                Assert.False(((IMessageFilter)_plugin).PreFilterMessage(ref enter));
            }
            Assert.True(scene.Asked > 0);
            // The version could not be read, so the module's configuration is not skipped.
            Configure(3);
            Assert.Contains("Could not install NetFlow Traffic Analyzer service.", _errors);
        }
    }
}
