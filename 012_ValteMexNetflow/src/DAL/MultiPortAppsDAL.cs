using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using ValteMex.Orion.Common;

namespace ValteMex.Netflow.DAL
{
    /// <summary>
    /// This class gives all the methods used to manipulate Multi-Port Applications
    /// </summary>
    public static class MultiPortAppsDAL
    {
        public const int MIN_MULTI_APP_ID = 100001;
        /// <summary>
        /// Returns all Multi Port Application data from the database in a DataSet
        /// </summary>
        public static DataSet GetAllData()
        {
            string queryText = @"
                SELECT * FROM ServicePorts
                SELECT * FROM MultiPortApps
                SELECT * FROM ConstituentPorts
                ";

            var ds = new DataSet();

            using (var com = SqlHelper.GetTextCommand(queryText))
            using (var reader = SqlHelper.ExecuteReader(com))
            {
                // The names are matched to the result sets in the order the query returns them.
                ds.Load(reader, LoadOption.OverwriteChanges, new[] { "ServicePorts", "MultiPortApps", "ConstituentPorts" });
                // Adding the relation also adds constraints. AppID must be unique in
                // MultiPortApps, and every ConstituentPorts AppID must exist there, or Add throws.
                ds.Relations.Add("MultiPortsRelation", ds.Tables["MultiPortApps"].Columns["AppID"], ds.Tables["ConstituentPorts"].Columns["AppID"]);
                return ds;
            }
        }

        /// <summary>
        /// Creates a new Multi Port Application, returns the application ID generated
        /// </summary>
        public static int CreateNewApplication(string name, bool TCP, bool UDP)
        {
            using (var com = SqlHelper.GetStoredProcCommand("dbo.swsp_MultiPortAppsCreateNewApplication"))
            {
                com.Parameters.AddWithValue("name", name);
                // The protocol flags are sent as 1 or 0. ConflictsExist reads them back by
                // comparing with 1.
                com.Parameters.AddWithValue("tcp", TCP ? 1 : 0);
                com.Parameters.AddWithValue("udp", UDP ? 1 : 0);

                return Convert.ToInt32(SqlHelper.ExecuteScalar(com));
            }
        }
        /// <summary>
        /// Returns all the ranged ports for a given Multi-Port Application
        /// </summary>
        public static DataTable GetApplicationPorts(int appID)
        {
            return GetApplicationPorts(appID, true);
        }
        /// <summary>
        /// Returns ports for a given Multi-Port Application
        /// </summary>
        /// <param name="appID">ID of an application to use</param>
        /// <param name="ranged">True, if the ports are to be ranged, false if ports should be returned individually</param>
        /// <returns>A table of ports, either individually or in ranges: StartPort, EndPort</returns>
        public static DataTable GetApplicationPorts(int appID, bool ranged)
        {
            var dtPorts = new DataTable();
            using (var com = SqlHelper.GetStoredProcCommand("dbo.swsp_ConstituentPortsGetApplicationPorts"))
            {
                com.Parameters.AddWithValue("appID", appID);
                using (var reader = SqlHelper.ExecuteReader(com))
                {
                    dtPorts.Load(reader);

                    // When ranged, the caller gets StartPort/EndPort rows. Otherwise it gets the
                    // rows exactly as the procedure returned them.
                    return (ranged) ? RangePorts(dtPorts) : dtPorts;
                }
            }
        }
        /// <summary>
        /// Deletes the Multi-Port Application of a given appID
        /// </summary>
        public static void DeleteApplication(int appID)
        {
            using (var com = SqlHelper.GetStoredProcCommand("dbo.swsp_MultiPortAppsDeleteApplication"))
            {
                com.Parameters.AddWithValue("appID", appID);

                SqlHelper.ExecuteNonQuery(com);
            }
        }
        /// <summary>
        /// Adds a given port to the specified Multi-Port Application
        /// </summary>
        public static void AddPortToApp(int appID, int portNumber)
        {
            // A single port is treated as a range of one, so it goes through the same conflict
            // check.
            AddRangeToApp(appID, portNumber, portNumber);
        }
        /// <summary>
        /// Adds a range of ports to a Multi-Port Application of a given appID
        /// </summary>
        /// <param name="appID">ID of an application to use</param>
        /// <param name="startPort">First port of a range</param>
        /// <param name="endPort">Last port of a range</param>
        public static void AddRangeToApp(int appID, int startPort, int endPort)
        {
            // ConflictsExist never returns true. On a conflict it throws AppConflictException, so
            // nothing is inserted and the exception reaches the caller.
            if (!ConflictsExist(appID, startPort, endPort))
            {
                string queryText = @"
                insert into ConstituentPorts ([AppID], [Port]) values ({0}, {1})
                ";

                var query = new StringBuilder();

                // Each port gets its own insert statement, and all of them go to the server in one
                // batch. For example, 1000 to 1009 produces ten inserts.
                for (int port = startPort; port <= endPort; port++)
                {
                    query.AppendFormat(queryText, appID, port);
                }

                using (var con = SqlHelper.GetTextCommand(query.ToString()))
                {
                    SqlHelper.ExecuteNonQuery(con);
                }
            }
        }
        /// <summary>
        /// Checks the incoming port range of the Multi-Port Application for conflicts;
        /// throws an AppConflictException if any are found, otherwise returns false
        /// </summary>
        private static bool ConflictsExist(int appID, int startPort, int endPort)
        {
            var ds = GetAllData();

            IList<int> singlePortConflicts = new List<int>();
            IDictionary<int, int> multiPortConflicts = new Dictionary<int, int>();

            // An unknown appID throws ArgumentException before any overlap is checked.
            DataRow[] toAppTable = ds.Tables["MultiPortApps"].Select(String.Format("AppID={0}", appID));
            if (toAppTable.Length == 0)
            {
                throw new ArgumentException("Multi-port application with such ID does not exist.");
            }

            bool theAppTCP = Convert.ToInt32(toAppTable[0]["TCP"]) == 1;
            bool theAppUDP = Convert.ToInt32(toAppTable[0]["UDP"]) == 1;

            foreach (DataRow servPortRow in ds.Tables["ServicePorts"].Rows)
            {
                // A service port counts only if it shares at least one protocol (TCP or UDP) with
                // the application being changed.
                if (Convert.ToInt32(servPortRow["TCP"]) == 1 && theAppTCP != false ||
                    Convert.ToInt32(servPortRow["UDP"]) == 1 && theAppUDP != false)
                {
                    int servPortId = Convert.ToInt32(servPortRow["Port"]);

                    if ((startPort <= servPortId) && (servPortId <= endPort))
                    {
                        singlePortConflicts.Add(servPortId);
                    }
                }
            }

            foreach (DataRow macRow in ds.Tables["MultiPortApps"].Rows)
            {
                int macRowId = Convert.ToInt32(macRow["appID"]);
                // Each application's ranges come from a separate stored-procedure call, so this
                // makes one round trip per application.
                foreach (DataRow rngRow in GetApplicationPorts(macRowId).Rows)
                {
                    int rngStartPort = Convert.ToInt32(rngRow["StartPort"]);
                    int rngEndPort = Convert.ToInt32(rngRow["EndPort"]);

                    if (startPort >= rngStartPort || endPort >= rngStartPort)
                    {
                        if (startPort <= rngEndPort || endPort <= rngEndPort)
                        {
                            // The key is the application found overlapping and the value is the
                            // application being changed. A repeated match overwrites the same key,
                            // so each application appears once.
                            multiPortConflicts[macRowId] = appID;
                        }
                    }
                }
            }

            // Both kinds of conflict are reported together in one exception rather than stopping
            // at the first one.
            if (singlePortConflicts.Count + multiPortConflicts.Count > 0)
            {
                throw new AppConflictException(singlePortConflicts, multiPortConflicts);
            }
            return false;
        }

        /// <summary>
        /// Updates the name and the protocols of a given ID
        /// </summary>
        public static void UpdateApplication(int appID, string newName, bool TCP, bool UDP)
        {
            using (var com = SqlHelper.GetStoredProcCommand("dbo.swsp_MultiPortAppsUpdateApplication"))
            {
                com.Parameters.AddWithValue("appID", appID);
                com.Parameters.AddWithValue("newName", newName);
                com.Parameters.AddWithValue("tcp", TCP ? 1 : 0);
                com.Parameters.AddWithValue("udp", UDP ? 1 : 0);

                SqlHelper.ExecuteNonQuery(com);
            }
        }

        /// <summary>
        /// Delete a single port from a Multi-Port Application with a given appID
        /// </summary>
        public static void DeletePort(int appID, int portNumber)
        {
            // A single port is deleted as a range of one.
            DeleteRange(appID, portNumber, portNumber);
        }

        /// <summary>
        /// Deletes a given range of ports from a Multi-Port Application with a given appID
        /// </summary>
        public static void DeleteRange(int appID, int startPort, int endPort)
        {
            // A reversed range is rejected before anything is read or deleted.
            if (startPort > endPort)
            {
                throw new ArgumentException("Multi-port application startPort must be less then or equal endPort.");
            }
            string queryText = @"
            delete from ConstituentPorts where AppID={0} and Port={1}";

            var query = new StringBuilder();
            // Individual ports are read here, not ranges, so each stored port inside the range
            // gets its own delete. Ports outside the range are left alone.
            DataTable ports = GetApplicationPorts(appID, false);

            foreach (DataRow row in ports.Rows)
            {
                int portId = Convert.ToInt32(row["Port"]);
                if ((startPort <= portId) && (portId <= endPort))
                {
                    query.AppendFormat(queryText, appID, portId);
                }
            }

            using (var con = SqlHelper.GetTextCommand(query.ToString()))
            {
                SqlHelper.ExecuteNonQuery(con);
            }
        }

        /// <summary>
        /// Accepts the application ports in the form of a DataTable with column "Port" and returns
        /// ranges of ports, which is programmatically more readable
        /// </summary>
        private static DataTable RangePorts(DataTable ports)
        {
            var dtPortRanges = new DataTable();
            dtPortRanges.Columns.Add("StartPort", typeof(int));
            dtPortRanges.Columns.Add("EndPort", typeof(int));

            // With no ports, this returns an empty table that still has both columns, so callers
            // can read StartPort and EndPort without checking.
            if (ports.Rows.Count == 0)
            {
                return dtPortRanges;
            }

            // Merges ports into runs of consecutive numbers, in the order the rows arrive. Only
            // neighbouring rows can join a run. Example: 80, 81, 82, 443 gives (80, 82) and (443,
            // 443).
            int prevPort, startPort = prevPort = Convert.ToInt32(ports.Rows[0]["Port"]);

            for (int i = 1; i < ports.Rows.Count; i++)
            {
                int curPort = Convert.ToInt32(ports.Rows[i]["Port"]);

                // A gap of more than one closes the current run. A repeated port (difference 0)
                // stays inside it.
                if (curPort - prevPort > 1)
                {
                    dtPortRanges.Rows.Add(startPort, prevPort);
                    startPort = curPort;
                }

                prevPort = curPort;
            }

            // The run still open after the loop is always added, so a single port yields one row
            // with StartPort equal to EndPort.
            dtPortRanges.Rows.Add(startPort, prevPort);

            return dtPortRanges;
        }
    }

    public class AppConflictException : InvalidOperationException
    {
        private readonly IList<int> _singlePortConflicts;
        private readonly IDictionary<int, int> _multiPortConflicts;

        public AppConflictException(IList<int> singlePortConflicts, IDictionary<int, int> multiPortConflicts)
        {
            _singlePortConflicts = singlePortConflicts;
            _multiPortConflicts = multiPortConflicts;
        }

        public IList<int> SinglePortConflicts
        {
            get
            {
                return _singlePortConflicts;
            }
        }

        public IDictionary<int, int> MultiPortConflicts
        {
            get
            {
                return _multiPortConflicts;
            }
        }
    }
}
