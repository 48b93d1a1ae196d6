/*
 * Tests the discovery layer. Profile DAL calls reject bad arguments before touching the database.
 * Profile entries send dates SQL Server cannot hold as DBNull and read them back unset. Profile
 * deletion clears results through every registered result-management plugin. Scheduled results are
 * converted per plugin. The constructor points the connection string at an unreachable loopback
 * port with a one-second timeout, so database calls end quickly in SqlException. It also registers
 * Plugin in the static DiscoveryHelper.Plugins list, and Dispose removes it. xUnit builds a new
 * instance for each test, so Plugin's state starts empty every time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.Discovery;
using ValteMex.Orion.Core.Discovery.BL;
using ValteMex.Orion.Core.Discovery.DAL;
using ValteMex.Orion.Core.Discovery.DataAccess;
using ValteMex.Orion.Core.Discovery.PolledEntities;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Core.Models.Enums;
using ValteMex.Orion.Core.Models.OldDiscoveryModels;
using ValteMex.Orion.Discovery.Contract.DiscoveryPlugin;
using Xunit;

namespace NetFlow.Tests
{
    public class Part007Tests : IDisposable
    {
        private class OldResult : DiscoveryPluginResultBase { }
        private class NewResult : DiscoveryPluginResultBase { }

        /// <summary>
        /// One object acts as discovery plugin, scheduled-result convertor and result manager.
        /// </summary>
        private class Plugin : IDiscoveryPlugin, IScheduledResultConvertor, IResultManagement
        {
            /// <summary>
            /// Profile ids whose results were deleted, in call order.
            /// </summary>
            public readonly List<int> Deleted = new List<int>();
            /// <summary>
            /// Set true to make the deletion throw.
            /// </summary>
            public bool Fail;

            public DiscoveryPluginResultBase CreatePluginResultFromOldDiscoveryResult(DiscoveryResult result) { return new NewResult(); }

            public void DeleteResultsForProfile(int profileID)
            {
                if (Fail) throw new InvalidOperationException("plug-in down");
                Deleted.Add(profileID);
            }
        }

        /// <summary>
        /// Exposes the entry's protected parameter builder and row reader to the tests.
        /// </summary>
        private class ProfileRow : DiscoveryProfileEntry
        {
            public SqlParameter[] Sent() { return Parameters(); }
            public void Read(DataRow row) { UpdateData(row); }
        }

        private readonly Plugin _plugin = new Plugin();

        public Part007Tests()
        {
            Environment.SetEnvironmentVariable("ORION_CONNECTION_STRING", "Data Source=127.0.0.1,1;Connect Timeout=1;Initial Catalog=NetFlow;User ID=x;Password=x;Enlist=false");
            DiscoveryHelper.Plugins.Add(_plugin);
        }

        public void Dispose()
        {
            // Keeps the shared static plugin list from growing across tests.
            DiscoveryHelper.Plugins.Remove(_plugin);
        }

        [Fact]
        public void ProfileCreateRejectsAnExistingIdAndOtherwiseReachesTheDatabase()
        {
            var dal = new DiscoveryProfileDAL();
            List<int> credentials;
            // Creating a profile that already has a ProfileID is refused.
            Assert.Throws<ArgumentException>(() => dal.CreateNewConfiguration(new DiscoveryConfiguration { ProfileID = 3 }, out credentials));
            // A configuration with nothing set is refused with ArgumentNullException before any
            // query.
            Assert.Throws<ArgumentNullException>(() => dal.StoreDiscoveryConfiguration(new DiscoveryConfiguration()));
            // A named new profile passes the checks and fails only at the database.
            Assert.ThrowsAny<System.Data.SqlClient.SqlException>(() => dal.CreateNewConfiguration(new DiscoveryConfiguration { Name = "lab" }, out credentials));
        }

        [Fact]
        public void ProfileDatesSqlServerCannotHoldAreSentAsNullAndReadBackUnset()
        {
            // The placeholder row's LastRun is DateTime.MaxValue; a new configuration leaves ScheduleRunAtTime at
            // DateTime.MinValue and Description at null (a null value is not sent at all).
            var created = new DiscoveryConfiguration { Name = "lab" };
            var profile = new ProfileRow { Name = created.Name, Description = created.Description, LastRun = DateTime.MaxValue,
                                           ScheduleRunAtTime = created.ScheduleRunAtTime, Status = created.Status };
            // The description and both dates must all be sent as DBNull.
            SqlParameter[] sent = profile.Sent();
            Assert.Equal(new object[] { DBNull.Value, DBNull.Value, DBNull.Value },
                         sent.Where(p => new[] { "@Description", "@LastRun", "@ScheduleRunAtTime" }.Contains(p.ParameterName)).Select(p => p.Value));

            // The row as stored from those parameters reads back with the dates unset.
            var table = new DataTable();
            // ProfileID comes first; one column follows for each parameter, named without its @. A
            // DBNull parameter gets an object-typed column.
            table.Columns.Add("ProfileID", typeof(int));
            foreach (SqlParameter p in sent)
                table.Columns.Add(p.ParameterName.Substring(1), p.Value is DBNull ? typeof(object) : p.Value.GetType());
            // Row values in the same order: id 4, then each parameter value.
            table.Rows.Add(new object[] { 4 }.Concat(sent.Select(p => p.Value)).ToArray());
            var read = new ProfileRow();
            read.Read(table.Rows[0]);
            // DBNull dates read back as DateTime.MinValue.
            Assert.Equal(new[] { DateTime.MinValue, DateTime.MinValue }, new[] { read.LastRun, read.ScheduleRunAtTime });
        }

        [Fact]
        public void ProfileDeleteClearsPluginResultsAndSurvivesAFailingPlugin()
        {
            DiscoveryDatabase.DeleteResultsByProfile(7);
            // The registered plugin received the profile id.
            Assert.Equal(new[] { 7 }, _plugin.Deleted);

            _plugin.Fail = true;
            // A failing plugin throws inside the deletion, yet the call still returns normally.
            DiscoveryDatabase.DeleteResultsByProfile(8);
            // A null profile is refused with ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => DiscoveryDatabase.DeleteProfile(null));
        }

        [Fact]
        public void IgnoreUpdateReachesTheDatabase()
        {
            // The ignore update gets past its own code and fails only at the database.
            Assert.ThrowsAny<System.Data.SqlClient.SqlException>(() => DiscoveryIgnoredDAL.UpdateIgnoreInformationForProfile(5));
        }

        [Fact]
        public void ScheduledResultsGetOneResultPerConvertorStampedWithTheProfile()
        {
            var result = new DiscoveryResult(12);
            result.PluginResults.Add(new OldResult());
            // A stale PluginTypeName is set to see what conversion leaves on this result.
            result.PluginResults.Add(new NewResult { PluginTypeName = "stale" });
            var results = new List<DiscoveryResult> { result };

            // The list passed in is returned and changed in place.
            Assert.Same(results, new ScheduledDiscoveryResultConvertor().ConvertScheduledDiscoveryResults(results));

            // The list still holds an OldResult then a NewResult. The second now carries Plugin's
            // full type name, and every result carries profile 12.
            Assert.Equal(new[] { typeof(OldResult), typeof(NewResult) }, result.PluginResults.Select(r => r.GetType()));
            Assert.Equal(typeof(Plugin).FullName, result.PluginResults[1].PluginTypeName);
            Assert.All(result.PluginResults, r => Assert.Equal(12, r.ProfileId));
        }

        [Fact]
        public void InterfaceComparisonGivesItsUnlicensedFormsWhileTheFeatureIsRefused()
        {
            // The interface feature comes from the licence, which the stand-ins refuse.
            Assert.Contains("WHERE 1=2", DiscoveryInterfaceCompare.SqlManagedInterfaceIdForDiscoveryInterface);
            Assert.StartsWith("0 AS NewInterfacesCount", DiscoveryInterfaceCompare.SqlNewInterfacesCountForNode);
        }

        [Fact]
        public void PolledNodesMatchTheirPollerTypes()
        {
            // The SNMP node matches SNMP poller names but not WMI ones; the WMI node matches WMI
            // ones.
            Assert.True(new PolledSnmpNode().IsPolledBy("N.Details.Snmp.Generic"));
            Assert.False(new PolledSnmpNode().IsPolledBy("N.Details.Wmi.Generic"));
            Assert.True(new PolledWmiNode().IsPolledBy("N.Status.Wmi.Native"));
        }
    }
}
