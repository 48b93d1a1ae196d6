/*
 * Reads and edits port-based application definitions: single-port apps in ServicePorts, and
 * multi-port apps in MultiPortApps whose member ports sit in ConstituentPorts. AppManagementDAL
 * runs the SQL, and AppDALCriteria holds the sort and filter choices. GetDetails turns those
 * choices into an ORDER BY clause and filters each row in code while reading. Every insert or
 * update first calls GetConflicts, which loads the requested ports into a temporary table and
 * joins it against both app tables. Inserts and updates throw while any conflict remains, and
 * ResolveConflicts deletes or narrows the clashing rows. Three counts are read once in the
 * constructor and cached.
 */
namespace ValteMex.Netflow.Web.DAL
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.SqlClient;
	using System.Diagnostics.CodeAnalysis;
	using System.Globalization;
	using System.Text;
	using System.Text.RegularExpressions;
	using ValteMex.Orion.Common;

	public class AppManagementDAL
	{
		private readonly int _singlePortCount;
		private readonly int _multiPortCount;
		private readonly int _multiPortAppCount;

		/// <summary>
		/// Runs three count queries against the database on each construction; the cached values
		/// are not refreshed later, so later inserts or deletes are not reflected in this instance.
		/// </summary>
		public AppManagementDAL()
		{
			_singlePortCount = GetSinglePortCount();
			_multiPortCount  = GetMultiPortCount();
			_multiPortAppCount = GetMultiPortAppCount();
		}

		public int SinglePortApplicationsCount
		{
			get { return _singlePortCount; }
		}

		public int MultiPortApplicationPortCount
		{
			get { return _multiPortCount; }
		}

	    public int MultiPortApplicationCount
			{
		    get { return _multiPortAppCount; }
			}

		/// <summary>
		/// Reads every row of the chosen union query, filters each one with crits.IsMatch, keeps
		/// only the rows that fall in the requested page, and counts every passing row for
		/// totalRecords. Constituent ports for the kept multi-port rows are then loaded with one
		/// query per row.
		/// </summary>
		public ApplicationsDS GetDetails(AppDALCriteria crits, int pageIndex, int pageSize, out int totalRecords )
		{
		    // Single-port rows use their port as AppNumber with Multi 0, and multi-port apps above
		    // 100000 get Multi 1. Matching is a constant 0 here, which is enough because with no
		    // search text IsMatch has no regex and accepts any name.
		    const string unifiedQuery1 = @"
SELECT AppNumber, [TCP], [UDP], ApplicationName, [System], [Enabled], Multi, Matching FROM (
	SELECT Port AS AppNumber, [TCP], [UDP], ServiceName AS ApplicationName, [System], [Enabled], 0 AS Multi, 0 AS Matching
	FROM ServicePorts
	WHERE Port > 0
	UNION ALL
	SELECT AppID AS AppNumber, [TCP], [UDP], AppName AS ApplicationName, 0 AS [System], [Enabled], 1 AS Multi, 0 AS Matching
	FROM MultiPortApps
    WHERE AppID > 100000
) AS Applications
ORDER BY {0}
";
            // Matching counts port texts that match @search with LIKE. For single ports it is a
            // self-join on the same port and protocols, and for multi-port apps it looks at their
            // constituent ports or AppID. LEFT OUTER JOIN keeps rows with zero matches, so a name
            // match can still pass in IsMatch. The AppID > 100000 test sits in the join condition,
            // so multi-port apps at or below it are listed with Matching 0.
            const string unifiedQuery2 = @"
SELECT AppNumber, [TCP], [UDP], ApplicationName, [System], [Enabled], Multi, Matching FROM (
	SELECT SP.Port AS AppNumber, SP.[TCP], SP.[UDP], SP.ServiceName AS ApplicationName, SP.[System], SP.[Enabled], 0 AS Multi, COUNT(SP_Matching.Port) AS Matching
	FROM ServicePorts AS SP LEFT OUTER JOIN ServicePorts AS SP_Matching
	ON SP.Port = SP_Matching.Port AND SP.TCP = SP_Matching.TCP AND SP.UDP = SP_Matching.UDP AND CONVERT(nvarchar, SP_Matching.Port) LIKE @search
	WHERE SP.Port > 0 
	GROUP BY SP.Port, SP.[TCP], SP.[UDP], SP.ServiceName, SP.[System], SP.[Enabled]
	UNION ALL
	SELECT MultiPortApps.AppID AS AppNumber, [TCP], [UDP], AppName AS ApplicationName, 0 AS [System], [Enabled], 1 AS Multi, COUNT(Port) AS Matching
	FROM MultiPortApps LEFT OUTER JOIN ConstituentPorts 
	ON MultiPortApps.AppID = ConstituentPorts.AppID AND MultiPortApps.AppID > 100000 AND (CONVERT(nvarchar, Port) LIKE @search OR CONVERT(nvarchar, ConstituentPorts.AppID) LIKE @search)
	GROUP BY MultiPortApps.AppID, [TCP], [UDP], AppName, [Enabled]
) AS Applications
ORDER BY {0}
";
			string query;
			if( string.IsNullOrEmpty( crits.SearchString ) )
			{//we can save a fair bit of query time if we don't have to deal with matching and grouping.
				query = unifiedQuery1;
			}
			else
			{//slower, but necessary
				query = unifiedQuery2;
			}
			string orderBy;

            // The protocol weight TCP*2+UDP gives 2 for TCP only, 1 for UDP only and 3 for both.
            // Multi and AppNumber settle ties so that paging order is stable.
            const string orderByName = "ApplicationName {0}, Multi DESC, AppNumber";
            const string orderByPort = "Multi {0}, AppNumber {1}";
            const string orderByProto = "((TCP * 2) + UDP) {0}, Multi DESC, AppNumber";

			// Description sort wins over protocol sort, which wins over port sort; the
			// AppDALCriteria setters normally leave only one of them set. For protocol, Descending
			// gives ascending weight (UDP-only first), and any other value gives DESC
			// (dual-protocol first).
			if (crits.DescriptionSort != SortStyle.None)
			{
                orderBy = string.Format(orderByName, (crits.DescriptionSort == SortStyle.Ascending) ? string.Empty : "DESC");
			}
			else if (crits.ProtocolSort != SortStyle.None)
			{
                orderBy = string.Format(orderByProto, (crits.ProtocolSort == SortStyle.Descending) ? string.Empty : "DESC");
			}
			else
			{
				// PortSort None also lands here and behaves as ascending. Ascending gives "Multi
				// DESC, AppNumber " (multi-port apps first, numbers rising). Descending gives
				// "Multi , AppNumber DESC" (single-port first, numbers falling).
				bool d = ( crits.PortSort == SortStyle.Descending );
				orderBy = string.Format( orderByPort, ( d ? string.Empty : "DESC" ), ( d ? "DESC" : string.Empty ) );
			}

			// Converts the user's '*' wildcard into the LIKE '%' wildcard, matching how
			// SearchString turns '*' into '.*' for the name regex.
			string searchStr = string.IsNullOrEmpty( crits.SearchString ) ? "" : crits.SearchString.Replace( '*', '%' );
			// Only the ORDER BY text is formatted into the SQL; the search text goes in as the
			// @search parameter.
			string formatted = string.Format( query, orderBy );

			// Counts every row that passes IsMatch, across all pages, and becomes totalRecords.
			int i = 0;

			ApplicationsDS retDS = new ApplicationsDS();

            using (SqlCommand cmd = SqlHelper.GetTextCommand( formatted ) )
			{
			    cmd.Parameters.AddWithValue("@search", searchStr);

			    using (IDataReader reader = SqlHelper.ExecuteReader( cmd ))
			    {
			        // The window is inclusive at both ends: pageIndex 2 with pageSize 10 keeps
			        // matching rows 20 through 29. A pageSize of 0 gives an end one below the
			        // start, so no rows are kept while counting still runs.
			        int startIndex = pageIndex*pageSize;
			        int endIndex = (pageIndex*pageSize) + (pageSize - 1);

			        while (reader.Read())
			        {
			            if (crits.IsMatch(reader))
			            {
			                if (i >= startIndex && i <= endIndex)
			                {
			                    int desOrd = reader.GetOrdinal("ApplicationName");
			                    int numOrd = reader.GetOrdinal("AppNumber");

			                    bool multi = Convert.ToBoolean(reader["Multi"]);
			                    bool tcp = Convert.ToBoolean(reader["TCP"]);
			                    bool udp = Convert.ToBoolean(reader["UDP"]);
			                    string appName = reader.GetString(desOrd);
			                    int appNumber = reader.GetInt32(numOrd);
			                    bool enabled = Convert.ToBoolean(reader["Enabled"]);
			                    bool systemApp = Convert.ToBoolean(reader["System"]);

			                    // The Multi flag is not stored in the row; later code tells
			                    // multi-port apps apart by AppNumber above 100000.
			                    retDS.ApplicationDefs.AddApplicationDefsRow(appNumber, tcp, udp, appName, systemApp, enabled);
			                }

			                // We do this way *down* here, so we only count valid items for paging.
			                ++i;
			            }
			        }
			    }

			    // This next bit is a little ugly, but getting a list of constituent ports is much easier this was and we aren't going to get
			    // so many ConstituentPorts defs that having N queries is going to kill us.
			    foreach (ApplicationsDS.ApplicationDefsRow row in retDS.ApplicationDefs.Rows)
			    {
			        // One query per multi-port row reuses the same command with new text, and each
			        // result is appended to ConstituentPorts.
			        if (row.AppNumber > 100000)
			        {
			            // Assume multi-port
			            string strConstituents = string.Format("SELECT AppID AS AppNumber, Port FROM ConstituentPorts WHERE AppID = {0}",
			                                                   row.AppNumber);

			            cmd.CommandText = strConstituents;

			            using (IDataReader reader = SqlHelper.ExecuteReader(cmd))
			            {
			                retDS.ConstituentPorts.Load(reader);
			            }
			        }
			    }
			}

			// Total of all rows that passed the filter, used by callers to size the pager.
			totalRecords = i;

			return retDS;
		}

		/// <summary>
		/// Searches with the app number as text, so both port or ID matches and names containing
		/// those digits come back. Each time the total exceeds the page, the page size doubles and
		/// the query reruns; for example, 12 hits go from 5 to 10 to 20 before the loop ends. Rows
		/// whose AppNumber differs are then removed.
		/// </summary>
		public ApplicationsDS GetApplication( int appID, bool tcp, bool udp )
		{
			AppDALCriteria crits = new AppDALCriteria();
			crits.SearchString = appID.ToString();
			int totalRecords;
			// We don't care which port we see here, since we will be easily able to pull it off.
			int pageSize = 5;
			ApplicationsDS ds = GetDetails(crits, 0, pageSize, out totalRecords);

			while (totalRecords > pageSize)
			{
				pageSize *= 2;
				ds = GetDetails(crits, 0, pageSize, out totalRecords);
			}

			// Select() returns an array, so rows can be removed from the table inside this loop.
			foreach (DataRow x in ds.ApplicationDefs.Select())
			{
				ApplicationsDS.ApplicationDefsRow row = (ApplicationsDS.ApplicationDefsRow) x;

				if (row.AppNumber != appID)
				{
					// Child port rows are removed before their definition row so that none are
					// left behind in ConstituentPorts.
					foreach (ApplicationsDS.ConstituentPortsRow cp in row.GetConstituentPortsRows())
					{
						ds.ConstituentPorts.Rows.Remove(cp);
					}

					ds.ApplicationDefs.RemoveApplicationDefsRow(row);
				}
			}
			return ds;
		}

		[SuppressMessage( "Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope",
										   Justification = "We are returning a value." )]
		private int GetSinglePortCount()
		{
	        // Counts distinct port numbers above 0, so a port listed once for TCP and once for UDP
	        // counts once.
	        const string countQuery = @"
SELECT COUNT(Port) FROM
(
    SELECT DISTINCT Port FROM ServicePorts
    WHERE Port > 0
) AS PortCount
";
            using (SqlCommand cmd = SqlHelper.GetTextCommand(countQuery))
			{
				return (int)SqlHelper.ExecuteScalar( cmd );
			}
		}

		[SuppressMessage( "Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope",
										   Justification = "We are returning a value." )]
		private int GetMultiPortCount()
		{
	        // Counts distinct port numbers across all multi-port apps, so a port shared by two
	        // apps counts once.
	        const string countQuery = @"
SELECT COUNT(Port) FROM
(
    SELECT DISTINCT Port FROM ConstituentPorts
) AS AppCount
";
			using (SqlCommand cmd = SqlHelper.GetTextCommand( countQuery))
			{
				return (int)SqlHelper.ExecuteScalar( cmd );
			}
		}

		[SuppressMessage( "Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope",
										   Justification = "We are returning a value." )]
		private int GetMultiPortAppCount( )
		{
	        const string countQuery = @"
SELECT COUNT(AppID) FROM
(
    SELECT DISTINCT AppID FROM MultiPortApps
) AS AppCount
";
			using (SqlCommand cmd = SqlHelper.GetTextCommand( countQuery ))
			{
				return (int) SqlHelper.ExecuteScalar( cmd );
			}
		}

	    [SuppressMessage( "Microsoft.Security", "CA2100:ReviewSqlQueriesForSecurityVulnerabilities",
										   Justification = "Tables are temporary, table names are parameterized." )]
		public ApplicationsDS.PortConflictsDataTable GetConflicts(ICollection<int> ports, bool tcp, bool udp)
		{
			// Zero is a valid appID and will never conflict systematically
			return GetConflicts( ports, tcp, udp, 0 );
		}

		[SuppressMessage( "Microsoft.Security", "CA2100:ReviewSqlQueriesForSecurityVulnerabilities",
								   Justification = "Tables are temporary, table names are parameterized." )]
		public ApplicationsDS.PortConflictsDataTable GetConflicts(ICollection<int> ports, bool tcp, bool udp, int appId)
		{
			// A null or empty list throws, so the SQL never runs with an empty port set.
			if (ports == null || ports.Count == 0)
			{
				throw new ArgumentOutOfRangeException("ports");
			}

	        const string tblPrefix = "##Ports";
		    // Hyphens are replaced because a hyphen is not allowed in an unquoted table
		    // identifier.
		    string tblName = tblPrefix + Environment.MachineName.Replace("-", "_");

		    // Port is the primary key, so a duplicate port in the input makes WriteToServer fail.
		    string createString = string.Format( @"CREATE TABLE {0}
(
    Port int NOT NULL PRIMARY KEY CLUSTERED
);", tblName );
            // TCP & @tcp = 1 is true only when both the stored row and the request use TCP; UDP
            // works the same way. For a TCP-only request, a UDP-only row does not conflict, but a
            // TCP+UDP row does. @appID excludes a single-port row whose port equals it, and
            // excludes the multi-port app with that ID.
            const string query = @"
SELECT Port, TCP, UDP, ServiceName AS [Description], 0 AS Multi 
FROM ServicePorts
WHERE EXISTS (SELECT 1 FROM {0} t1 WHERE t1.Port = ServicePorts.Port) AND ((TCP & @tcp = 1) OR (UDP & @udp = 1))
AND ServicePorts.Port <> @appID

UNION ALL

SELECT Port, TCP, UDP, AppName AS [Description], 1 AS Multi
FROM MultiPortApps MPA
INNER JOIN ConstituentPorts CP ON MPA.AppID = CP.AppID
WHERE EXISTS (SELECT 1 FROM {0} t1 WHERE t1.Port = CP.Port) AND ((TCP & @tcp = 1) OR (UDP & @udp = 1))
AND MPA.AppID <> @appID;

DROP TABLE {0}";
		    string sql = string.Format( query, tblName );
			DataTable portTable = BuildPortInserts(ports);

			ApplicationsDS.PortConflictsDataTable ds = new ApplicationsDS.PortConflictsDataTable();

			using (SqlConnection conn = DatabaseFunctions.OpenNewDatabaseConnection())
			{
				using (SqlCommand cmd = new SqlCommand(createString, conn))
				{
					cmd.ExecuteNonQuery();
				}

				using (SqlBulkCopy sbc = new SqlBulkCopy(conn))
				{
					sbc.DestinationTableName = tblName;
					// A timeout of 0 lets the bulk copy run without a time limit.
					sbc.BulkCopyTimeout = 0;
					sbc.WriteToServer(portTable);
				}

				using (SqlCommand cmd = new SqlCommand(sql, conn))
				{
					cmd.Parameters.AddWithValue("@tcp", tcp);
					cmd.Parameters.AddWithValue("@udp", udp);
					cmd.Parameters.AddWithValue("@appID", appId);

					using (IDataReader reader = SqlHelper.ExecuteReader(cmd))
					{
						ds.Load(reader);
					}
				}
			}

			return ds;
		}

		public void DeleteSinglePortApp(int portNum, bool tcp, bool udp)
		{
			using (
				SqlCommand cmd = SqlHelper.GetStoredProcCommand( "dbo.swsp_ServicePortsDeleteSinglePortApp" ))
			{
				cmd.Parameters.AddWithValue("@Port", portNum);
				cmd.Parameters.AddWithValue("@TCP", tcp);
				cmd.Parameters.AddWithValue("@UDP", udp);
				SqlHelper.ExecuteNonQuery(cmd);
			}
		}

		public void DeleteMultiPortApp(int appNum)
		{
			using (SqlCommand cmd = SqlHelper.GetStoredProcCommand( "dbo.swsp_ConstituentPortsDeleteMultiPortApp" ))
			{
				cmd.Parameters.AddWithValue("@appID", appNum);
				SqlHelper.ExecuteNonQuery(cmd);
			}
		}

		/// <summary>
		/// Deletes the listed ports from every multi-port app, not just one, and then runs
		/// dbo.swsp_ConstituentPortsUpdate, reading the first column of its first row if there is
		/// one.
		/// </summary>
		private void DeleteConstituentPorts( IList<int> ports )
		{
			if( ports == null || ports.Count == 0 )
			{
				return;
			}

			// The list holds only formatted integers, so it is inserted straight into the IN
			// clause.
			string query = string.Format(
				CultureInfo.InvariantCulture, @"DELETE FROM ConstituentPorts WHERE Port IN ({0})", GetParametersList( ports ) );

			using( SqlCommand cmd = SqlHelper.GetTextCommand( query ) )
			{
				SqlHelper.ExecuteNonQuery( cmd );
			}

			using( SqlCommand cmd = SqlHelper.GetStoredProcCommand("dbo.swsp_ConstituentPortsUpdate"))
			{
				using (SqlDataReader rdr = (SqlDataReader) SqlHelper.ExecuteReader(cmd))
				{
					if (rdr.HasRows)
					{
						rdr.Read();
						int count = DatabaseFunctions.GetInt32(rdr, 0);
					}
				}
			}
		}

		/// <summary>
		/// Removes ServicePorts rows for these ports whatever their protocol flags.
		/// </summary>
		private void DeleteSinglePortApps( IList<int> apps )
		{
			if( apps == null || apps.Count == 0 )
			{
				return;
			}

			string query = string.Format(
				CultureInfo.InvariantCulture, @"DELETE FROM ServicePorts WHERE Port IN ({0})", GetParametersList( apps ) );

			using( SqlCommand cmd = SqlHelper.GetTextCommand( query ) )
			{
				SqlHelper.ExecuteNonQuery( cmd );
			}
		}

		/// <summary>
		/// Removes only rows whose TCP and UDP flags equal the given pair exactly; for example, tcp
		/// true and udp false leaves dual-protocol rows in place.
		/// </summary>
		private void DeleteSinglePortApps( IList<int> apps, bool tcp, bool udp )
		{
			if( apps == null || apps.Count == 0 )
			{
				return;
			}

			string query = string.Format(
				CultureInfo.InvariantCulture, @"DELETE FROM ServicePorts WHERE Port IN ({0}) AND TCP = @tcp AND UDP = @udp", GetParametersList( apps ) );

			using( SqlCommand cmd = SqlHelper.GetTextCommand( query ) )
			{
				cmd.Parameters.AddWithValue( "@tcp", tcp );
				cmd.Parameters.AddWithValue( "@udp", udp );
				SqlHelper.ExecuteNonQuery( cmd );
			}
		}

		/// <summary>
		/// Builds a comma-separated list, so [80, 443, 8080] gives "80, 443, 8080". An empty or
		/// null list returns an empty string, and callers return early before using it, since "IN
		/// ()" is not valid SQL.
		/// </summary>
		private static string GetParametersList( IList<int> values )
		{
			if( values == null || values.Count == 0 )
			{
				return string.Empty;
			}

			StringBuilder builder = new StringBuilder( values[0].ToString() );

			for( int i = 1; i < values.Count; ++i )
			{
				builder.Append( ", " ).Append( values[i].ToString() );
			}

			return builder.ToString();
		}

		/// <summary>
		/// Removes the listed ports from one app only. An appNum of 0 or an empty list does
		/// nothing, but ports must not be null because Count is read directly.
		/// </summary>
		public void DeletePortRange( int appNum, IList<int> ports)
		{
			if( appNum == 0 || ports.Count == 0 )
			{
				return;
			}

			string deleteSql = string.Format(CultureInfo.InvariantCulture,
											 "DELETE FROM ConstituentPorts WHERE AppID = @appNum AND Port IN ({0})",
											 GetParametersList(ports));
			using (
				SqlCommand cmd = SqlHelper.GetTextCommand(
					deleteSql ))
			{
			    cmd.Parameters.AddWithValue("@appNum", appNum);
				SqlHelper.ExecuteNonQuery(cmd);
			}
		}

		/// <summary>
		/// An empty description throws ArgumentNullException just as null does. The conflict check
		/// runs with appId 0, so any clash stops the insert before the procedure is called.
		/// </summary>
		public void InsertSingle(int portNum, string desc, bool tcp, bool udp)
		{
			if (string.IsNullOrEmpty(desc))
			{
				throw new ArgumentNullException("desc", "Description must not be empty.");
			}

			CheckConflicts( new int[] { portNum }, tcp, udp );

			using (SqlCommand cmd = SqlHelper.GetStoredProcCommand( "dbo.swsp_ServicePortsInsertSingle" ))
			{
				cmd.Parameters.AddWithValue("@Port", portNum);
				cmd.Parameters.AddWithValue("@Desc", desc);
				cmd.Parameters.AddWithValue("@TCP", tcp);
				cmd.Parameters.AddWithValue("@UDP", udp);
				SqlHelper.ExecuteNonQuery(cmd);
			}
		}

		public void UpdateSingle(int portNum, string desc, bool tcp, bool udp, bool tcpOld, bool udpOld)
		{
			if (string.IsNullOrEmpty(desc))
			{
				throw new ArgumentNullException("desc", "Description must not be empty.");
			}

			// Passing the port as appId leaves this port's own ServicePorts rows out of the
			// conflict check, so editing an existing app does not conflict with itself.
			CheckConflicts(new int[] {portNum}, tcp, udp, portNum);

			using (SqlCommand cmd = SqlHelper.GetStoredProcCommand( "dbo.swsp_ServicePortsUpdateSingle" ))
			{
				cmd.Parameters.AddWithValue("@Port", portNum);
				cmd.Parameters.AddWithValue("@Desc", desc);
				cmd.Parameters.AddWithValue("@TCP", tcp);
				cmd.Parameters.AddWithValue("@UDP", udp);
				cmd.Parameters.AddWithValue("@tcpOld", tcpOld);
				cmd.Parameters.AddWithValue("@udpOld", udpOld);
				SqlHelper.ExecuteNonQuery(cmd);
			}
		}

		/// <summary>
		/// Checks conflicts, inserts the app header, then writes its ports under the new ID. The
		/// description is not validated here.
		/// </summary>
		public void InsertMulti(ICollection<int> ports, string desc, bool tcp, bool udp)
		{
			CheckConflicts( ports, tcp, udp );

	        const string insertQry = @"
INSERT INTO MultiPortApps (AppName, TCP, UDP) VALUES
(@desc, @tcp, @udp)

SELECT SCOPE_IDENTITY()
";
            using (
				SqlCommand cmd = SqlHelper.GetTextCommand(insertQry))
			{
				cmd.Parameters.AddWithValue("@desc", desc);
				cmd.Parameters.AddWithValue("@tcp", tcp);
				cmd.Parameters.AddWithValue("@udp", udp);
				// SCOPE_IDENTITY returns a numeric value, which is read as a decimal, so it is
				// converted rather than cast to int.
				int appID = Convert.ToInt32(SqlHelper.ExecuteScalar(cmd));
				InsertConstituentPorts(ports, appID);
			}
		}

		public void UpdateMulti(int appID, ICollection<int> ports, string desc, bool tcp, bool udp)
		{
			// Excluding appID lets the app keep its own ports. The port list is replaced before
			// the header update.
			CheckConflicts( ports, tcp, udp, appID );

			InsertConstituentPorts(ports, appID);
			const string updateQry = @"UPDATE MultiPortApps SET AppName = @desc, TCP=@tcp, UDP=@udp WHERE AppID=@appID";
			using (
                SqlCommand cmd = SqlHelper.GetTextCommand(updateQry)
			    )
			{
				cmd.Parameters.AddWithValue("@desc", desc);
				cmd.Parameters.AddWithValue("@tcp", tcp);
				cmd.Parameters.AddWithValue("@udp", udp);
                cmd.Parameters.AddWithValue("@appID", appID);
				SqlHelper.ExecuteNonQuery(cmd);
			}
		}

        public void ResolveConflicts(ICollection<int> ports, bool tcp, bool udp)
        {
            ResolveConflicts(ports, tcp, udp, 0);
        }

        /// <summary>
        /// Fetches the conflicts for the request and first strips the conflicting ports from every
        /// multi-port app. Single-port rows are then handled by protocol. A dual request deletes
        /// all conflicting rows; a one-protocol request deletes rows of exactly that protocol and
        /// drops only that protocol from dual rows. When neither flag is set, only multi-port ports
        /// are removed.
        /// </summary>
        public void ResolveConflicts(ICollection<int> ports, bool tcp, bool udp, int appId)
		{
			ApplicationsDS.PortConflictsDataTable dt = GetConflicts(ports, tcp, udp, appId);

			List<int> multiImpacts = new List<int>();

			foreach (DataRow x in dt.Select("Multi = 1"))
			{
				ApplicationsDS.PortConflictsRow row = (ApplicationsDS.PortConflictsRow) x;
				multiImpacts.Add(row.Port);
			}

			DeleteConstituentPorts(multiImpacts);

			if (tcp)
			{
				if (udp)
				{
					// Port = should be <100000, and it may be TCP and/or UDP
					// We clear out all of the conflicting TCP or UDP single port apps for the found ports.

					List<int> singlePorts = new List<int>();

					foreach (DataRow x in dt.Select("Port < 100000"))
					{
						ApplicationsDS.PortConflictsRow row = (ApplicationsDS.PortConflictsRow) x;
						singlePorts.Add(row.Port);
					}

					DeleteSinglePortApps(singlePorts);
				}
				else
				{
					// If we are trying to add multi port app as TCP, we remove any conflicting TCP single port apps for that port.
					// If we are are adding a TCP single port app, we remove any conflicting TCP single port apps for that ports.

					// Port must be less than 100000 in this case:
					List<int> singlePorts = new List<int>();

					foreach (DataRow x in dt.Select("Port < 100000 AND TCP = 1 AND UDP = 0"))
					{
						ApplicationsDS.PortConflictsRow row = (ApplicationsDS.PortConflictsRow) x;
						singlePorts.Add(row.Port);
					}

					DeleteSinglePortApps(singlePorts, true, false);

					// For existing TCP and UDP, we clear out the TCP conflict (not the whole app.)
					singlePorts.Clear();

					// Dual-protocol rows keep their UDP side: with tcp true and udp false,
					// UpdateDualProtocolApps sets TCP=0 and UDP=1.
					foreach (DataRow x in dt.Select("Port < 100000 AND TCP = 1 AND UDP = 1"))
					{
						ApplicationsDS.PortConflictsRow row = (ApplicationsDS.PortConflictsRow) x;
						singlePorts.Add(row.Port);
					}

					UpdateDualProtocolApps(singlePorts, tcp, udp);
				}
			}
			else if (udp)
			{
				// If we are trying to add multi port app as UDP, we remove any conflicting UDP single port apps for that port.
				// If we are are adding a UDP single port app, we remove any conflicting UDP single port apps for that ports.

				// Port must be less than 100000 in this case:
				List<int> singlePorts = new List<int>();

				foreach (DataRow x in dt.Select("Port < 100000 AND TCP = 0 AND UDP = 1"))
				{
					ApplicationsDS.PortConflictsRow row = (ApplicationsDS.PortConflictsRow) x;
					singlePorts.Add(row.Port);
				}

				DeleteSinglePortApps(singlePorts, false, true);

				singlePorts.Clear();

				// Mirror of the TCP case: dual rows become TCP-only, with TCP=1 and UDP=0.
				foreach (DataRow x in dt.Select("Port < 100000 AND TCP = 1 AND UDP = 1"))
				{
					ApplicationsDS.PortConflictsRow row = (ApplicationsDS.PortConflictsRow) x;
					singlePorts.Add(row.Port);
				}

				UpdateDualProtocolApps(singlePorts, tcp, udp);
			}
		}

		private void CheckConflicts(ICollection<int> ports, bool tcp, bool udp)
		{
			CheckConflicts( ports, tcp, udp, 0 );
		}

        /// <summary>
        /// Any returned conflict row aborts the write, so callers must call ResolveConflicts first.
        /// </summary>
        private void CheckConflicts(ICollection<int> ports, bool tcp, bool udp, int appId)
        {
            ApplicationsDS.PortConflictsDataTable dt = GetConflicts(ports, tcp, udp, appId);

            if (dt.Rows.Count > 0)
            {
                throw new InvalidOperationException(
                    "Conflicts detected for given operation; you must resolve conflicts before adding or editing applications.");
            }
        }

		private void UpdateDualProtocolApps( IEnumerable<int> apps, bool tcp, bool udp )
		{
			if( tcp )
			{
				if( udp )
				{
					throw new ArgumentOutOfRangeException( "tcp and udp cannot both be true" );
				}
			}

	        const string updateQry = @"UPDATE ServicePorts SET TCP=@tcp, UDP=@udp WHERE Port = @Port AND TCP=1 AND UDP=1";
			using( SqlCommand cmd = SqlHelper.GetTextCommand( updateQry ) )
			{
				cmd.Parameters.Add( @"@Port", SqlDbType.Int );
				cmd.Parameters.AddWithValue( @"@tcp", !tcp );
				cmd.Parameters.AddWithValue( @"@udp", !udp );

				foreach( int port in apps )
				{
					cmd.Parameters["@Port"].Value = port;
					SqlHelper.ExecuteNonQuery( cmd );
				}
			}
		}

		/// <summary>
		/// Deletes the app's existing rows first, so that writing the same ports again does not
		/// duplicate them. The new rows are then bulk-copied on a separately opened connection.
		/// </summary>
		private void InsertConstituentPorts( IEnumerable<int> ports, int appID )
		{

	        const string deleteQry = @"DELETE FROM ConstituentPorts WHERE AppID = @AppID";
			using (
				SqlCommand cmd =
                        SqlHelper.GetTextCommand(deleteQry)
				)
			{
			    cmd.Parameters.AddWithValue("@AppID", appID);
				SqlHelper.ExecuteNonQuery(cmd);
			}

			using (SqlConnection conn = DatabaseFunctions.OpenNewDatabaseConnection())
			{
				using (SqlBulkCopy sbc = new SqlBulkCopy(conn))
				{
					sbc.DestinationTableName = "ConstituentPorts";
					sbc.BulkCopyTimeout = 0;
					sbc.WriteToServer(BuildConstituentPortsInserts(ports, appID));
				}
			}
		}

		/// <summary>
		/// With no column mappings, SqlBulkCopy maps columns by position, so AppID then Port must
		/// match the column order of ConstituentPorts; the same applies to BuildPortInserts and the
		/// temp table.
		/// </summary>
		private static DataTable BuildConstituentPortsInserts( IEnumerable<int> ports, int appID )
		{
			DataTable table = new DataTable();
			table.Columns.Add( @"AppID", Type.GetType( @"System.Int32" ) );
			table.Columns.Add( @"Port", Type.GetType( @"System.Int32" ) );

			foreach( int port in ports )
			{
				table.Rows.Add( new object[] { appID, port } );
			}
			return table;
		}

		private string JoinPorts(IEnumerable<int> ports)
		{
			string sep = string.Empty;
			StringBuilder builder = new StringBuilder();
			foreach (int i in ports)
			{
				builder.Append(sep).Append(i);
				sep = ",";
			}
			return builder.ToString();
		}

		private static DataTable BuildPortInserts(IEnumerable<int> ports)
		{
			DataTable table = new DataTable();
			table.Columns.Add( "Port", Type.GetType( "System.Int32" ) );

			foreach (int i in ports )
			{
				table.Rows.Add( new object[] { i} );
			}

			return table;
		}

		/// <summary>
		/// Calls the single-port default procedure before the multi-port one.
		/// </summary>
		public void RestoreToDefault()
		{
			using (
				SqlCommand cmd = SqlHelper.GetStoredProcCommand( "dbo.swsp_netflowSetDefaultSinglePortApps" ))
			{
				SqlHelper.ExecuteNonQuery(cmd);
			}

			using (
				SqlCommand cmd = SqlHelper.GetStoredProcCommand( "dbo.swsp_netflowSetDefaultMultiPortApps" ))
			{
				SqlHelper.ExecuteNonQuery(cmd);
			}
		}
	    public void UnmonitorAll()
	    {
            // Single-port rows at port 0 are left untouched, while every multi-port app is
            // disabled.
            const string unmonitorAllQuery = @"
            update ServicePorts set Enabled = 0 where Port > 0
            update MultiPortApps set Enabled = 0";

	        using (SqlCommand cmd = SqlHelper.GetTextCommand(unmonitorAllQuery))
	        {
            SqlHelper.ExecuteNonQuery(cmd);
	        }
        }
		/// <summary>
		/// Compares the distinct single-port count cached at construction with 10000, so it does
		/// not see changes made after that.
		/// </summary>
		public bool IsInMonitorAllMode()
		{
			return 10000 < _singlePortCount;
		}
	}

	/// <summary>
	/// Holds list filters and sort choices. At most one sort is left set through the setters, and
	/// each include pair is kept from being false on both sides.
	/// </summary>
	public class AppDALCriteria
	{
		private SortStyle _descriptionSort;

		public SortStyle DescriptionSort
		{
			get { return _descriptionSort; }
			// Clearing the description sort falls back to ascending port sort through the PortSort
			// setter. Any other value clears the port and protocol sorts.
			set
			{
				_descriptionSort = value;
				if (value == SortStyle.None)
				{
					PortSort = SortStyle.Ascending;
				}
				else
				{
					_portSort = SortStyle.None;
					_protocolSort = SortStyle.None;
				}
			}
		}

		private SortStyle _portSort = SortStyle.Ascending;

		/// <summary>
		/// Setting None here does not restore another sort, so all three can end up None;
		/// GetDetails then sorts by port ascending.
		/// </summary>
		public SortStyle PortSort
		{
			get { return _portSort; }
			set
			{
				_portSort = value;
				if (value != SortStyle.None)
				{
					_descriptionSort = SortStyle.None;
					_protocolSort = SortStyle.None;
				}
			}
		}

		private SortStyle _protocolSort;

		public SortStyle ProtocolSort
		{
			get { return _protocolSort; }
			set
			{
				_protocolSort = value;
				if (value == SortStyle.None)
				{
					PortSort = SortStyle.Ascending;
				}
				else
				{
					_descriptionSort = SortStyle.None;
					_portSort = SortStyle.None;
				}
			}
		}

		private bool _includeSingle = true;

		public bool IncludeSinglePort
		{
			get { return _includeSingle; }
			// Turning off both single and multi is not allowed: clearing one while the other is
			// already off turns the other back on. The other three include pairs follow the same
			// rule.
			set
			{
				_includeSingle = value;

				if (!IncludeSinglePort && !IncludeMultiPort)
				{
					_includeMulti = true;
				}
			}
		}

		private bool _includeMulti = true;

		public bool IncludeMultiPort
		{
			get { return _includeMulti; }
			set
			{
				_includeMulti = value;

				if (!IncludeSinglePort && !IncludeMultiPort)
				{
					_includeSingle = true;
				}
			}
		}

		private bool _includeTCP = true;

		public bool IncludeTCP
		{
			get { return _includeTCP; }
			set
			{
				_includeTCP = value;
				if (!IncludeTCP && !IncludeUDP)
				{
					_includeUDP = true;
				}
			}
		}

		private bool _includeUDP = true;

		public bool IncludeUDP
		{
			get { return _includeUDP; }
			set
			{
				_includeUDP = value;
				if (!IncludeTCP && !IncludeUDP)
				{
					_includeTCP = true;
				}
			}
		}

		private bool _includeDisabled = true;

		public bool IncludeDisabled
		{
			get { return _includeDisabled; }
			set
			{
				_includeDisabled = value;
				if (!IncludeEnabled && !IncludeDisabled)
				{
					_includeEnabled = true;
				}
			}
		}

		private bool _includeEnabled = true;

		public bool IncludeEnabled
		{
			get { return _includeEnabled; }
			set
			{
				_includeEnabled = value;
				if (!IncludeEnabled && !IncludeDisabled)
				{
					_includeDisabled = true;
				}
			}
		}

		private string _searchStr;
		private Regex _searchRegex;

		/// <summary>
		/// Splits on '*', escapes each piece and joins the pieces with ".*"; for example, "http*"
		/// becomes "http.*.*". The regex is unanchored, so text without '*' matches any name
		/// containing it. Regex.Escape escapes spaces, so IgnorePatternWhitespace keeps them. Null
		/// or empty text clears the regex.
		/// </summary>
		public string SearchString
		{
			get { return _searchStr; }
			set
			{
				_searchStr = value;
				if( string.IsNullOrEmpty( value ) )
				{
					_searchRegex = null;
				}
				else
				{
					string[] parts = value.Split( '*' );

					for( int i = 0; i < parts.Length; ++i )
					{
						parts[i] = Regex.Escape(parts[i]);
					}

					string regex = string.Join( ".*", parts );

					if( value.StartsWith( "*" ) )
					{
						regex = ".*" + regex;
					}

					if( value.EndsWith( "*" ) )
					{
						regex += ".*";
					}

					_searchRegex = new Regex( regex, RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace );
				}
			}
		}

		/// <summary>
		/// Order matters when both values of a pair are false: SetIncludes(false, false, ...)
		/// leaves single-port on and multi-port off, because the second setter restores the first.
		/// </summary>
		public void SetIncludes(bool singlePort, bool multiPort, bool tcp, bool udp, bool enabled, bool disabled)
		{
			IncludeSinglePort = singlePort;
			IncludeMultiPort = multiPort;
			IncludeTCP = tcp;
			IncludeUDP = udp;
			IncludeEnabled = enabled;
			IncludeDisabled = disabled;
		}

		/// <summary>
		/// A row must pass the protocol, enabled and single/multi filters. It must also either
		/// match the name regex or have at least one LIKE hit counted in Matching.
		/// </summary>
		internal bool IsMatch(IDataReader reader)
		{
			int desOrd = reader.GetOrdinal("ApplicationName");

			bool multi = Convert.ToBoolean(reader["Multi"]);
			bool tcp = Convert.ToBoolean(reader["TCP"]);
			bool udp = Convert.ToBoolean(reader["UDP"]);
			string appName = reader.GetString(desOrd);
			bool enabled = Convert.ToBoolean(reader["Enabled"]);
		    int matchingOrdinal = reader.GetOrdinal("Matching");
		    int matching = reader.GetInt32(matchingOrdinal);

			bool match = true;

			match = match && MatchProtcol(tcp, udp);
			match = match && MatchEnabled(enabled);
			match = match && MatchMulti(multi);
			// check appName against search text and also check port numbers against csv string
			match = match && (MatchSearch(appName) || matching > 0);

			return match;
		}

		/// <summary>
		/// With both protocols included, every row passes. With only TCP included, rows carrying
		/// UDP fail, so dual-protocol rows are excluded; UDP-only mirrors this.
		/// </summary>
		private bool MatchProtcol(bool tcp, bool udp)
		{
		    if (IncludeTCP && IncludeUDP)
            {
                return true;
            }
		    
            if (IncludeTCP)
		    {
		        return (!udp);
		    }

            return (!tcp);
		}

		private bool MatchEnabled(bool enabled)
		{
			// A row passes when its state is one of the included states; the setters keep at least
			// one of the two included.
			return ((IncludeEnabled && enabled) || (IncludeDisabled && !enabled));
		}

		private bool MatchMulti(bool multi)
		{
			return (IncludeMultiPort && multi || IncludeSinglePort && !multi);
		}

		private bool MatchSearch(string name)
		{
			return (_searchRegex == null || _searchRegex.IsMatch(name));
		}
	}
}
