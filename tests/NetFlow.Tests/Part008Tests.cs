using System;
using System.IO;
using System.Reflection;
using System.Web;
using System.Web.Hosting;
using ValteMex.Netflow.Config;
using Xunit;

namespace NetFlow.Tests
{
    public class Part008Tests
    {
        // The module's settings are read inside a request of the web site; the site (a folder holding the shipped
        // TrafficAnalysis.config at /Orion/TrafficAnalysis/) runs in an ASP.NET application domain of its own,
        // set up as the web server sets up a site's.
        public class Site : MarshalByRefObject
        {
            private static void InRequest()
            {
                HttpContext.Current = new HttpContext(new SimpleWorkerRequest("Default.aspx", "", TextWriter.Null));
            }

            public int[] Read()
            {
                InRequest();
                return new[] { ModuleConfig.MaxChartIntervals, ModuleConfig.MaxSearchResults, ModuleConfig.AsyncPollTime };
            }

            public int MaxSearchResultsHalfAMinuteLater()
            {
                InRequest();
                typeof(ModuleConfig).GetField("_lastCheck", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, DateTime.Now.AddSeconds(-31));
                return ModuleConfig.MaxSearchResults;
            }
        }

        [Fact]
        public void ModuleConfigReadsTheShippedSettingsInARequestAndReloadsThemWhenTheyChange()
        {
            string folder = Path.Combine(Path.GetTempPath(), "Part008-" + Guid.NewGuid().ToString("N"));
            string config = Path.Combine(folder, "Orion", "TrafficAnalysis", "TrafficAnalysis.config");
            Directory.CreateDirectory(Path.GetDirectoryName(config));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Orion", "TrafficAnalysis", "TrafficAnalysis.config"), config);
            AppDomain domain = AppDomain.CreateDomain("Part008", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.SetData(".appDomain", "*");
                domain.SetData(".appPath", folder + Path.DirectorySeparatorChar);
                domain.SetData(".appVPath", "/");
                domain.SetData(".hostingVirtualPath", "/");
                domain.SetData(".hostingInstallDir", Path.GetDirectoryName(typeof(object).Assembly.Location));
                var site = (Site)domain.CreateInstanceAndUnwrap(typeof(Site).Assembly.FullName, typeof(Site).FullName);

                // 10 chart intervals come from the file (5 before any load), the rest as shipped
                Assert.Equal(new[] { 10, 5000, 1500 }, site.Read());

                File.WriteAllText(config, File.ReadAllText(config).Replace("<maxSearchResults>5000<", "<maxSearchResults>100<"));
                File.SetLastWriteTime(config, DateTime.Now.AddMinutes(1));
                Assert.Equal(5000, site.Read()[1]);  // checked at most every 30 seconds
                Assert.Equal(100, site.MaxSearchResultsHalfAMinuteLater());
            }
            finally
            {
                AppDomain.Unload(domain);
                Directory.Delete(folder, true);
            }
        }
    }
}
