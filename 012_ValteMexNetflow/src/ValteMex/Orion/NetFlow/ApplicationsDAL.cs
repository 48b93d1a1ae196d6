/*
 * Reads application data with SQL over ServicePorts, MultiPortApps, ConstituentPorts and
 * NetFlowAppIPGroups. Two query texts underlie the reads: AppPorts gives one row per application
 * port across both kinds, and Apps folds that to one row per application. GetRawData filters,
 * sorts and loads every match, then pages the rows in memory. GetApplication reads one application
 * and its groups from two result sets of one command. VerifyApplication joins AppPorts to itself
 * to find port and protocol overlaps. The remaining interface members throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// The monitored applications as the administration pages use them: single-port applications
    /// (ServicePorts, keyed by their port), multi-port applications (MultiPortApps, keyed by AppID above
    /// 100000, with their ConstituentPorts) and the IP address groups they are limited to (NetFlowAppIPGroups).
    /// </summary>
    public class ApplicationsDAL : IApplicationsDAL
    {
        /// <summary>
        /// This value serves as both the AppID and the Port of the row Page can put first; no real
        /// application has it, because AppPorts keeps only ports above 0 and AppIDs above 100000.
        /// </summary>
        private const int UnmonitoredAppID = -1;

        /// <summary>Every application's ports, one row a port: AppID, AppName, Port, TCP, UDP, Enabled, Multi.</summary>
        private const string AppPorts = @"
    SELECT Port AS AppID, ServiceName AS AppName, Port, CAST(TCP AS int) AS TCP, CAST(UDP AS int) AS UDP, CAST(Enabled AS int) AS Enabled, 0 AS Multi
    FROM ServicePorts WHERE Port > 0
    UNION ALL
    SELECT m.AppID, m.AppName, c.Port, CAST(m.TCP AS int), CAST(m.UDP AS int), CAST(m.Enabled AS int), 1
    FROM MultiPortApps m JOIN ConstituentPorts c ON c.AppID = m.AppID WHERE m.AppID > 100000";

        /// <summary>Every application once: AppID, AppName, Port (the lowest), TCP, UDP, Enabled, Multi.</summary>
        private const string Apps = @"
SELECT AppID, MIN(AppName) AS AppName, MIN(Port) AS Port, MAX(TCP) AS TCP, MAX(UDP) AS UDP, MAX(Enabled) AS Enabled, MAX(Multi) AS Multi
FROM (" + AppPorts + @"
) AS AppPorts
GROUP BY AppID";

        /// <summary>
        /// The applications the criteria select, sorted and paged (itemCount -1: all from startIndex); the
        /// result has AppID, AppName, Port, TCP, UDP, Enabled and Multi, AppKey ("80", "80.T" for TCP only,
        /// "80.U" for UDP only) and FullAppName ("HTTP (80)") where asked, and the unmonitored traffic
        /// (AppID -1) first where asked. Returns the number of applications selected before paging.
        /// </summary>
        public int GetRawData(ApplicationDALCriteria crits, int itemCount, int startIndex, out DataTable result)
        {
            // Each criterion adds one condition, and all of them are ANDed together; each binds
            // its parameter on this same command, so the text and the parameters stay in step.
            var where = new List<string>();
            using (SqlCommand command = SqlHelper.GetTextCommand(string.Empty))
            {
                if (crits.SearchIPGroupID.HasValue)
                {
                    where.Add("AppID IN (SELECT AppID FROM NetFlowAppIPGroups WHERE IPGroupID = @IPGroupID)");
                    command.Parameters.AddWithValue("@IPGroupID", crits.SearchIPGroupID.Value);
                }
                if (!string.IsNullOrEmpty(crits.SearchString))
                {
                    where.Add("(AppName LIKE @Search OR CONVERT(nvarchar, Port) LIKE @Search)");
                    // The search text is wrapped in % so it matches anywhere in the name or the
                    // port; LIKE wildcards typed into it keep their meaning.
                    command.Parameters.AddWithValue("@Search", "%" + crits.SearchString + "%");
                }
                // Each flag removes one side: clearing IncludeEnabled keeps disabled applications
                // only, and clearing both flags adds Enabled = 0 AND Enabled = 1, which matches no
                // row. SinglePort and MultiPort pair up the same way.
                if (!crits.IncludeEnabled) where.Add("Enabled = 0");
                if (!crits.IncludeDisabled) where.Add("Enabled = 1");
                // Clearing IncludeTCP keeps applications that monitor UDP, even those that also
                // monitor TCP; IncludeUDP mirrors this.
                if (!crits.IncludeTCP) where.Add("UDP = 1");
                if (!crits.IncludeUDP) where.Add("TCP = 1");
                if (!crits.SinglePort) where.Add("Multi = 1");
                if (!crits.MultiPort) where.Add("Multi = 0");

                // Any other sort column sorts by name.
                string order = crits.SortColumn == AppSortColumn.Port ? "Port" : crits.SortColumn == AppSortColumn.Protocol ? "TCP, UDP" : "AppName";
                string direction = crits.SortType == SortStyle.Descending ? " DESC" : string.Empty;
                // The direction goes before each comma of the order and after its last column, and
                // AppID breaks ties in ascending order. For example, Protocol descending gives
                // ORDER BY TCP DESC, UDP DESC, AppID.
                command.CommandText = string.Format("SELECT * FROM ({0}) AS Applications{1} ORDER BY {2}{3}, AppID",
                    Apps, where.Count == 0 ? string.Empty : " WHERE " + string.Join(" AND ", where), order.Replace(",", direction + ","), direction);

                // Every matching row is loaded, so the count before paging can be returned.
                DataTable all = new DataTable("Applications");
                using (IDataReader reader = SqlHelper.ExecuteReader(command))
                    all.Load(reader);
                result = Page(all, itemCount, startIndex, crits);
                // The count leaves out the unmonitored row that Page may add.
                return all.Rows.Count;
            }
        }

        private static DataTable Page(DataTable all, int itemCount, int startIndex, ApplicationDALCriteria crits)
        {
            // Clone copies the columns but no rows. The optional columns go after the seven
            // selected ones, so seven values fill AppID through Multi in order.
            DataTable page = all.Clone();
            if (crits.IncludeAppKey) page.Columns.Add("AppKey", typeof(string));
            if (crits.IncludeFullAppName) page.Columns.Add("FullAppName", typeof(string));
            // When asked for, the unmonitored row comes first on every page, outside startIndex
            // and itemCount.
            if (crits.IncludeUnmonitoredTraffic)
                Add(page, new object[] { UnmonitoredAppID, "Unmonitored Traffic", UnmonitoredAppID, 1, 1, 1, 0 }, crits);
            // An itemCount below zero takes every row from startIndex on. For example, startIndex
            // 20 with itemCount 10 copies rows 20 to 29, and a startIndex past the end copies
            // none.
            for (int i = startIndex; i < all.Rows.Count && (itemCount < 0 || i < startIndex + itemCount); i++)
                Add(page, all.Rows[i].ItemArray, crits);
            return page;
        }

        private static void Add(DataTable page, object[] values, ApplicationDALCriteria crits)
        {
            DataRow row = page.Rows.Add(values);
            bool tcp = Convert.ToInt32(row["TCP"]) != 0, udp = Convert.ToInt32(row["UDP"]) != 0;
            if (crits.IncludeAppKey)
                row["AppKey"] = string.Format("{0}{1}", row["AppID"], tcp == udp ? string.Empty : tcp ? ".T" : ".U");
            if (crits.IncludeFullAppName)
                row["FullAppName"] = Convert.ToInt32(row["Multi"]) == 0 && Convert.ToInt32(row["AppID"]) > 0
                    ? string.Format("{0} ({1})", row["AppName"], row["Port"]) : Convert.ToString(row["AppName"]);
        }

        /// <summary>The application with its ports and IP address groups; false when there is none with that ID.</summary>
        public bool GetApplication(int appID, out Application app)
        {
            // Stays null when the first result set has no rows, and the method then returns false.
            app = null;
            using (SqlCommand command = SqlHelper.GetTextCommand(
                "SELECT AppName, Port, TCP, UDP, Enabled FROM (" + AppPorts + ") AS AppPorts WHERE AppID = @AppID ORDER BY Port;" +
                "SELECT IPGroupID FROM NetFlowAppIPGroups WHERE AppID = @AppID"))
            {
                command.Parameters.AddWithValue("@AppID", appID);
                using (IDataReader reader = SqlHelper.ExecuteReader(command))
                {
                    // Each row is one port. The first row sets the name, the enabled flag and the
                    // protocols, and every row adds a port with its own protocol flags.
                    while (reader.Read())
                    {
                        // AppPorts casts TCP and UDP to int, so GetInt32 reads them.
                        ApplicationProtocol protocols = (reader.GetInt32(2) != 0 ? ApplicationProtocol.TCP : ApplicationProtocol.None) |
                                                        (reader.GetInt32(3) != 0 ? ApplicationProtocol.UDP : ApplicationProtocol.None);
                        if (app == null)
                            app = new Application(appID) { Name = reader.GetString(0), Enabled = reader.GetInt32(4) != 0, Protocols = protocols };
                        app.Ports.Add(new ApplicationPort(reader.GetInt32(1), protocols, ConditionDirection.Both));
                    }
                    // Groups are read only when an application was found.
                    if (app != null && reader.NextResult())
                        while (reader.Read())
                            app.IPGroups.Add(new ApplicationGroup(reader.GetInt32(0), ConditionDirection.Both));
                }
            }
            return app != null;
        }

        public bool VerifyApplication(int appID, out ApplicationCollisionsCollection collisions)
        {
            // Opens its own connection, which is disposed afterwards, and passes no transaction.
            using (SqlConnection connection = DatabaseFunctions.OpenNewDatabaseConnection())
                return VerifyApplication(appID, out collisions, connection, null);
        }

        /// <summary>
        /// An application collides with each other enabled application that monitors one of its ports
        /// in one of its protocols where neither is limited to IP address groups or a range of the
        /// one's groups overlaps a range of the other's; true when there is none. Runs in the caller's
        /// transaction.
        /// </summary>
        public bool VerifyApplication(int appID, out ApplicationCollisionsCollection collisions, SqlConnection connection, SqlTransaction transaction)
        {
            collisions = new ApplicationCollisionsCollection();
            // This is a self-join of AppPorts: a holds the checked application's ports, and o
            // holds other enabled applications on the same port. A bitwise AND of the 0/1 flags
            // keeps the shared protocols; for example, a with TCP and UDP on port 53 against o
            // with UDP only gives TCP 0 and UDP 1. When only one of the two applications is
            // limited to groups, the pair is not reported. Ranges overlap inclusively: 10–20 and
            // 15–30 collide. The checked application's own Enabled flag is not tested.
            string sql = "SELECT o.AppID, o.Port, o.TCP & a.TCP, o.UDP & a.UDP FROM (" + AppPorts + ") AS a JOIN (" + AppPorts + ") AS o " +
                         "ON o.Port = a.Port AND o.AppID <> a.AppID AND o.Enabled = 1 AND ((o.TCP & a.TCP) = 1 OR (o.UDP & a.UDP) = 1) " +
                         "WHERE a.AppID = @AppID AND (NOT EXISTS (SELECT 1 FROM NetFlowAppIPGroups WHERE AppID IN (@AppID, o.AppID)) OR EXISTS (" +
                         "SELECT 1 FROM NetFlowAppIPGroups ag JOIN NetFlowIPGroupRanges ar ON ar.IPGroupID = ag.IPGroupID, " +
                         "NetFlowAppIPGroups og JOIN NetFlowIPGroupRanges r ON r.IPGroupID = og.IPGroupID " +
                         "WHERE ag.AppID = @AppID AND og.AppID = o.AppID AND ar.Low <= r.High AND r.Low <= ar.High)) ORDER BY o.Port, o.AppID";
            using (SqlCommand command = SqlHelper.GetTextCommand(sql))
            {
                command.Parameters.AddWithValue("@AppID", appID);
                // The connection and transaction come from the caller, so the query sees the
                // changes already made in that transaction.
                command.Connection = connection;
                command.Transaction = transaction;
                using (IDataReader reader = command.ExecuteReader())
                    while (reader.Read())
                        collisions.Add(new ApplicationCollision
                        {
                            AppID = reader.GetInt32(0),
                            Port = reader.GetInt32(1),
                            Protocol = (reader.GetInt32(2) != 0 ? ApplicationProtocol.TCP : ApplicationProtocol.None) |
                                       (reader.GetInt32(3) != 0 ? ApplicationProtocol.UDP : ApplicationProtocol.None),
                            Direction = ConditionDirection.Both
                        });
            }
            return collisions.Count == 0;
        }

        // The rest of the contract: no page of the product calls these.
        public ApplicationsInfoBag GetApplicationPortsCollection(bool enabledOnly) { throw new NotSupportedException(); }
        public ApplicationGroupsCollection GetApplicationGroupsCollection(bool enabledOnly) { throw new NotSupportedException(); }
        public bool GetApplication(int mapTo, bool TCP, bool UDP, out Application app) { throw new NotSupportedException(); }
        public void DeleteApplication(int appID) { throw new NotSupportedException(); }
        public int EnabledCount() { throw new NotSupportedException(); }
        public int EnabledPortsCount() { throw new NotSupportedException(); }
        public void SinglePortAppInfo(out int appCount, out int portsMonitored) { throw new NotSupportedException(); }
        public void MultiPortAppInfo(out int appCount, out int portsMonitored) { throw new NotSupportedException(); }
        public void SinglePortAppInfo(out int appCount, out int portsMonitored, bool onlyEnabled) { throw new NotSupportedException(); }
        public void MultiPortAppInfo(out int appCount, out int portsMonitored, bool onlyEnabled) { throw new NotSupportedException(); }
        public void Enable(int appID, bool enableState) { throw new NotSupportedException(); }
        public void EnableAll(bool enableState) { throw new NotSupportedException(); }
        public void RestoreToDefault() { throw new NotSupportedException(); }
        public void UpdateApplication(Application app) { throw new NotSupportedException(); }
        public void ResolveCollision(ApplicationCollisionException ex) { throw new NotSupportedException(); }
        public DateTime LastDataUpdated { get { throw new NotSupportedException(); } }
    }
}
