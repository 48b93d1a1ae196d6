// Stand-in for the platform's discovery-profile row (the maker's platform, not available): one row of
// dbo.DiscoveryProfiles, whose columns carry the property names; the status is kept as Status and StatusDescription.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Core.Models.Enums;

namespace ValteMex.Orion.Core.Common
{
    public class DiscoveryProfileEntry : BaseEntry
    {
        private const string Columns = "[Name], [Description], [EngineID], [LastRun], [RuntimeInSeconds], [Status], [StatusDescription], [JobID], " +
            "[SNMPTimeout], [SearchTimeout], [SNMPRetries], [HopCount], [SIPPort], [RepeatInterval], [DuplicateNodes], [ImportUpInterface], " +
            "[ImportDownInterface], [ImportShutdownInterface], [PollESX], [SelectionMethod], [JobTimeout], [ScheduleRunAtTime], " +
            "[ScheduleRunFrequency], [Active], [PluginConfigurations], [SNMPOnly]";
        private const string Values = "@Name, @Description, @EngineID, @LastRun, @RuntimeInSeconds, @Status, @StatusDescription, @JobID, " +
            "@SNMPTimeout, @SearchTimeout, @SNMPRetries, @HopCount, @SIPPort, @RepeatInterval, @DuplicateNodes, @ImportUpInterface, " +
            "@ImportDownInterface, @ImportShutdownInterface, @PollESX, @SelectionMethod, @JobTimeout, @ScheduleRunAtTime, " +
            "@ScheduleRunFrequency, @Active, @PluginConfigurations, @SNMPOnly";

        public int ProfileID { get; private set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int EngineID { get; set; }
        public DateTime LastRun { get; set; }
        public int RuntimeInSeconds { get; set; }
        public DiscoveryComplexStatus Status { get; set; }
        public Guid JobID { get; set; }
        public short SNMPTimeout { get; set; }
        public short SearchTimeout { get; set; }
        public short SNMPRetries { get; set; }
        public byte HopCount { get; set; }
        public int SIPPort { get; set; }
        public long RepeatInterval { get; set; }
        public bool DuplicateNodes { get; set; }
        public bool ImportUpInterface { get; set; }
        public bool ImportDownInterface { get; set; }
        public bool ImportShutdownInterface { get; set; }
        public bool PollESX { get; set; }
        public DiscoverySelectionMethod SelectionMethod { get; set; }
        public int JobTimeout { get; set; }
        public DateTime ScheduleRunAtTime { get; set; }
        public int ScheduleRunFrequency { get; set; }
        public bool Active { get; set; }
        public string PluginConfigurations { get; set; }
        public bool SNMPOnly { get; set; }

        /// <summary>Inserts a profile and returns it as stored, or null when no row was written.</summary>
        public static DiscoveryProfileEntry Insert(string name, string description, int engineID, DateTime lastRun, int runtimeInSeconds,
            DiscoveryComplexStatus status, Guid jobID, short snmpTimeout, short searchTimeout, short snmpRetries, byte hopCount, int sipPort,
            long repeatInterval, bool duplicateNodes, bool importUpInterface, bool importDownInterface, bool importShutdownInterface, bool pollESX,
            DiscoverySelectionMethod selectionMethod, int jobTimeout, DateTime scheduleRunAtTime, int scheduleRunFrequency, bool active,
            string pluginConfigurations, bool snmpOnly = false)
        {
            DiscoveryProfileEntry entry = new DiscoveryProfileEntry
            {
                Name = name, Description = description, EngineID = engineID, LastRun = lastRun, RuntimeInSeconds = runtimeInSeconds,
                Status = status, JobID = jobID, SNMPTimeout = snmpTimeout, SearchTimeout = searchTimeout, SNMPRetries = snmpRetries,
                HopCount = hopCount, SIPPort = sipPort, RepeatInterval = repeatInterval, DuplicateNodes = duplicateNodes,
                ImportUpInterface = importUpInterface, ImportDownInterface = importDownInterface, ImportShutdownInterface = importShutdownInterface,
                PollESX = pollESX, SelectionMethod = selectionMethod, JobTimeout = jobTimeout, ScheduleRunAtTime = scheduleRunAtTime,
                ScheduleRunFrequency = scheduleRunFrequency, Active = active, PluginConfigurations = pluginConfigurations, SNMPOnly = snmpOnly
            };
            entry.ProfileID = InsertIdentity(string.Format("INSERT INTO dbo.DiscoveryProfiles ({0}) VALUES ({1})", Columns, Values), entry.Parameters());
            return entry.ProfileID > 0 ? entry : null;
        }

        public static DiscoveryProfileEntry GetProfileByID(int profileID)
        {
            List<DiscoveryProfileEntry> list = Load<DiscoveryProfileEntry>(
                "SELECT [ProfileID], " + Columns + " FROM dbo.DiscoveryProfiles WHERE ProfileID = @ProfileID", new SqlParameter("@ProfileID", profileID));
            return list.Count > 0 ? list[0] : null;
        }

        public static ICollection<DiscoveryProfileEntry> GetAllProfiles()
        {
            return Load<DiscoveryProfileEntry>("SELECT [ProfileID], " + Columns + " FROM dbo.DiscoveryProfiles");
        }

        public bool Update()
        {
            string set = string.Join(", ", Array.ConvertAll(Columns.Split(','), c => c.Trim() + " = @" + c.Trim().Trim('[', ']')));
            List<SqlParameter> parameters = new List<SqlParameter>(Parameters()) { new SqlParameter("@ProfileID", ProfileID) };
            return ExecuteNonQuery("UPDATE dbo.DiscoveryProfiles SET " + set + " WHERE ProfileID = @ProfileID", parameters.ToArray()) > 0;
        }

        public bool Delete()
        {
            return ExecuteNonQuery("DELETE FROM dbo.DiscoveryProfiles WHERE ProfileID = @ProfileID", new[] { new SqlParameter("@ProfileID", ProfileID) }) > 0;
        }

        protected SqlParameter[] Parameters()
        {
            return new[]
            {
                new SqlParameter("@Name", Name), new SqlParameter("@Description", (object)Description ?? DBNull.Value), new SqlParameter("@EngineID", EngineID),
                new SqlParameter("@LastRun", SqlDate(LastRun)), new SqlParameter("@RuntimeInSeconds", RuntimeInSeconds),
                new SqlParameter("@Status", (int)Status.Status), new SqlParameter("@StatusDescription", Status.Description ?? string.Empty),
                new SqlParameter("@JobID", JobID), new SqlParameter("@SNMPTimeout", SNMPTimeout), new SqlParameter("@SearchTimeout", SearchTimeout),
                new SqlParameter("@SNMPRetries", SNMPRetries), new SqlParameter("@HopCount", HopCount), new SqlParameter("@SIPPort", SIPPort),
                new SqlParameter("@RepeatInterval", RepeatInterval), new SqlParameter("@DuplicateNodes", DuplicateNodes),
                new SqlParameter("@ImportUpInterface", ImportUpInterface), new SqlParameter("@ImportDownInterface", ImportDownInterface),
                new SqlParameter("@ImportShutdownInterface", ImportShutdownInterface), new SqlParameter("@PollESX", PollESX),
                new SqlParameter("@SelectionMethod", (int)SelectionMethod), new SqlParameter("@JobTimeout", JobTimeout),
                new SqlParameter("@ScheduleRunAtTime", SqlDate(ScheduleRunAtTime)), new SqlParameter("@ScheduleRunFrequency", ScheduleRunFrequency),
                new SqlParameter("@Active", Active), new SqlParameter("@PluginConfigurations", (object)PluginConfigurations ?? DBNull.Value),
                new SqlParameter("@SNMPOnly", SNMPOnly)
            };
        }

        /// <summary>
        /// SQL Server's datetime holds 1753-01-01 to 9999-12-31 23:59:59.997: a date outside (DateTime.MinValue of a
        /// profile not yet run or scheduled, DateTime.MaxValue of the placeholder row) goes as NULL, read back as DateTime.MinValue.
        /// </summary>
        private static object SqlDate(DateTime value)
        {
            return value < SqlDateTime.MinValue.Value || value > SqlDateTime.MaxValue.Value ? (object)DBNull.Value : value;
        }

        protected override void UpdateData(DataRow row)
        {
            ProfileID = row.Field<int>("ProfileID");
            Name = row.Field<string>("Name");
            Description = row.Field<string>("Description");
            EngineID = row.Field<int>("EngineID");
            LastRun = row.Field<DateTime?>("LastRun") ?? DateTime.MinValue;
            RuntimeInSeconds = row.Field<int>("RuntimeInSeconds");
            Status = new DiscoveryComplexStatus((DiscoveryStatus)row.Field<int>("Status"), row.Field<string>("StatusDescription"));
            JobID = row.Field<Guid>("JobID");
            SNMPTimeout = row.Field<short>("SNMPTimeout");
            SearchTimeout = row.Field<short>("SearchTimeout");
            SNMPRetries = row.Field<short>("SNMPRetries");
            HopCount = row.Field<byte>("HopCount");
            SIPPort = row.Field<int>("SIPPort");
            RepeatInterval = row.Field<long>("RepeatInterval");
            DuplicateNodes = row.Field<bool>("DuplicateNodes");
            ImportUpInterface = row.Field<bool>("ImportUpInterface");
            ImportDownInterface = row.Field<bool>("ImportDownInterface");
            ImportShutdownInterface = row.Field<bool>("ImportShutdownInterface");
            PollESX = row.Field<bool>("PollESX");
            SelectionMethod = (DiscoverySelectionMethod)row.Field<int>("SelectionMethod");
            JobTimeout = row.Field<int>("JobTimeout");
            ScheduleRunAtTime = row.Field<DateTime?>("ScheduleRunAtTime") ?? DateTime.MinValue;
            ScheduleRunFrequency = row.Field<int>("ScheduleRunFrequency");
            Active = row.Field<bool>("Active");
            PluginConfigurations = row.Field<string>("PluginConfigurations");
            SNMPOnly = row.Field<bool>("SNMPOnly");
        }
    }
}
