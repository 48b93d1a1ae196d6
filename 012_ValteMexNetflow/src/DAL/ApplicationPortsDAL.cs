/*
 * Reads and changes the ServicePorts table, where each row is a port plus a TCP/UDP flag pair, and
 * the MultiPortApps table for IDs of 100000 and above. Each public method opens its own connection
 * through DatabaseFunctions. Methods that take a Protocol turn it into the two flag columns
 * through the private ParseProtocol overloads, then run one parameterized statement. Each write
 * method, MonitorAll included, then stores the current time under the LastServicePortUpdate global
 * setting, so readers of that setting can see that the port list changed. Paging is done in
 * memory: the whole query result is read, and only rows inside the requested page are copied into
 * a fixed five-column table.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Orion.Common;
using System.Linq;

namespace ValteMex.Netflow.DAL
{
	public class ApplicationPortsDAL
	{
		/// <summary>
		/// Key under which GlobalSettingsDAL stores the time of the last change to the port list.
		/// </summary>
		private const string lastServicePortUpdate = "LastServicePortUpdate";

		/// <summary>
		/// Counts enabled rows with a positive port, one count per row, so a port with separate TCP
		/// and UDP rows counts twice. Any error while executing the query yields 0, but a failure
		/// to open the connection is not caught.
		/// </summary>
		public static int GetEnabledPortCount()
		{
			using (SqlConnection cn = DatabaseFunctions.OpenNewDatabaseConnection())
			using (SqlCommand cmd = new SqlCommand())
			{
				cmd.Connection = cn;
				cmd.CommandText = "SELECT COUNT(Port) FROM ServicePorts WHERE Enabled=1 AND Port > 0";
				try
				{
					return Convert.ToInt32(cmd.ExecuteScalar());
				}
				catch
				{
					return 0;
				}
			}
		}

		/// <summary>
		/// Unsorted page; row order is whatever the server returns.
		/// </summary>
		public static DataTable GetServicePortRows(int pageIndex, int pageSize, out int totalRecords)
		{
			return GetServicePortRows(pageIndex, pageSize, out totalRecords, ApplicationSortField.None, false);
		}

		/// <summary>
		/// Returns one page of rows with ports below 100000, optionally sorted, and reports the
		/// number of all matching rows through totalRecords. Every row is read and its protocol
		/// parsed, even outside the page, which is how totalRecords gets its count. Example:
		/// pageIndex 2 and pageSize 10 give minIdx 20 and maxIdx 29, so rows 20 to 29 are kept.
		/// </summary>
		public static DataTable GetServicePortRows(int pageIndex, int pageSize, out int totalRecords, ApplicationSortField field, bool desc)
		{
			if (pageIndex < 0)
			{
				throw new ArgumentException("Page index must be at least zero.", "pageIndex");
			}

			if (pageSize < 1)
			{
				throw new ArgumentException("Page size must be at least one.", "pageIndex");
			}

			using (SqlConnection cn = DatabaseFunctions.OpenNewDatabaseConnection())
			using (SqlCommand cmd = new SqlCommand())
			{
				cmd.Connection = cn;
				cmd.CommandText = "SELECT * FROM ServicePorts WHERE Port < 100000";
				if (field == ApplicationSortField.Port)
				{
					// An empty direction string leaves the server default, ascending.
					cmd.CommandText = String.Format("{0} ORDER BY ServicePorts.Port {1}", cmd.CommandText, desc ? "DESC" : String.Empty);
				}
				else if (field == ApplicationSortField.ServiceName)
				{
					cmd.CommandText = String.Format("{0} ORDER BY ServicePorts.ServiceName {1}", cmd.CommandText, desc ? "DESC" : String.Empty);
				}

				using (SqlDataReader reader = cmd.ExecuteReader())
				{
					DataTable dt = CreateEmptyTable();

					int rowIdx = 0;
					int minIdx = pageIndex * pageSize;
					int maxIdx = pageIndex * pageSize + (pageSize - 1);
					while (reader.Read())
					{
						// The flags go through ToString and Boolean.Parse, so the column values
						// must render as True or False. A row with both flags false makes
						// ParseProtocol throw, and that ends the whole call even for a row outside
						// the page.
						bool tcp = Boolean.Parse(reader["TCP"].ToString());
						bool udp = Boolean.Parse(reader["UDP"].ToString());
						Protocol protocol;
						ParseProtocol(tcp, udp, out protocol);
						if (rowIdx >= minIdx && rowIdx <= maxIdx)
						{
							// Protocol is stored as the enum's integer value: -1, 6 or 17.
							dt.Rows.Add(new object[] { reader["Port"], reader["ServiceName"], reader["Enabled"], reader["System"], (int)protocol });
						}

						rowIdx++;
					}

					totalRecords = rowIdx;
					return dt;
				}
			}
		}

		/// <summary>
		/// Pages like the overload above, but keeps positive ports whose number or name contains
		/// searchText, with no upper bound on the port. A null searchText formats to the pattern
		/// "%%", which matches every row.
		/// </summary>
		public static DataTable GetServicePortRows(int pageIndex, int pageSize, out int totalRecords, ApplicationSortField field, bool desc, string searchText)
		{
			if (pageIndex < 0)
			{
				throw new ArgumentException("Page index must be at least zero.", "pageIndex");
			}

			if (pageSize < 1)
			{
				throw new ArgumentException("Page size must be at least one.", "pageIndex");
			}

			using (SqlConnection cn = DatabaseFunctions.OpenNewDatabaseConnection())
			using (SqlCommand cmd = new SqlCommand())
			{
				cmd.Connection = cn;
				cmd.CommandText = @"SELECT * FROM ServicePorts
WHERE Port > 0 AND ((CAST(Port AS varchar) LIKE @SearchText) OR (ServiceName LIKE @SearchText)) ";
				// Wildcards are added around the text; a % or _ typed by the user keeps its LIKE
				// meaning.
				cmd.Parameters.AddWithValue("@SearchText", String.Format("%{0}%", searchText));
				if (field == ApplicationSortField.Port)
				{
					cmd.CommandText = String.Format("{0} ORDER BY ServicePorts.Port {1}", cmd.CommandText, desc ? "DESC" : String.Empty);
				}
				else if (field == ApplicationSortField.ServiceName)
				{
					cmd.CommandText = String.Format("{0} ORDER BY ServicePorts.ServiceName {1}", cmd.CommandText, desc ? "DESC" : String.Empty);
				}

				using (SqlDataReader reader = cmd.ExecuteReader())
				{
					DataTable dt = CreateEmptyTable();

					int rowIdx = 0;
					int minIdx = pageIndex * pageSize;
					int maxIdx = pageIndex * pageSize + (pageSize - 1);
					while (reader.Read())
					{
						bool tcp = Boolean.Parse(reader["TCP"].ToString());
						bool udp = Boolean.Parse(reader["UDP"].ToString());
						Protocol protocol;
						ParseProtocol(tcp, udp, out protocol);
						if (rowIdx >= minIdx && rowIdx <= maxIdx)
						{
							dt.Rows.Add(new object[] { reader["Port"], reader["ServiceName"], reader["Enabled"], reader["System"], (int)protocol });
						}

						rowIdx++;
					}

					totalRecords = rowIdx;
					return dt;
				}
			}
		}

		/// <summary>
		/// Adds an enabled, non-system row and does no duplicate check itself; ValidatePortOnAdd
		/// reports whether a clashing row already exists.
		/// </summary>
		public static void Insert(int port, string description, Protocol protocol)
		{
			if (port < 1)
			{
				throw new ArgumentException("Port must be greater than zero.", "port");
			}

			bool tcp;
			bool udp;
			ParseProtocol(protocol, out tcp, out udp);

			using (SqlConnection cn = DatabaseFunctions.OpenNewDatabaseConnection())
			using (SqlCommand cmd = new SqlCommand())
			{
				cmd.Connection = cn;
				cmd.CommandText = "INSERT INTO ServicePorts (Port, TCP, UDP, ServiceName, Enabled, System) VALUES (@Port, @TCP, @UDP, @Desc, 1, 0)";
				cmd.Parameters.AddWithValue("@Port", port);
				cmd.Parameters.AddWithValue("@TCP", tcp);
				cmd.Parameters.AddWithValue("@UDP", udp);
				cmd.Parameters.AddWithValue("@Desc", description);
				cmd.ExecuteNonQuery();
			}

			GlobalSettingsDAL.SetData(lastServicePortUpdate, DateTime.Now.ToString(), "string");
		}

		/// <summary>
		/// Maps the enum to the flag columns: All sets both, TCP or UDP sets one. Any other value,
		/// such as an integer cast to Protocol, throws.
		/// </summary>
		private static void ParseProtocol(Protocol protocol, out bool tcp, out bool udp)
		{
			tcp = false;
			udp = false;
			if (protocol == Protocol.All)
			{
				tcp = true;
				udp = true;
				return;
			}
			else if (protocol == Protocol.TCP)
			{
				tcp = true;
				return;
			}
			else if (protocol == Protocol.UDP)
			{
				udp = true;
				return;
			}

			throw new ArgumentException("Unrecognized protocol, must be 6 (TCP), 17 (UDP), or -1 (All)", "protocol");
		}

		/// <summary>
		/// Reverse mapping used when reading rows; both flags false has no Protocol value and
		/// throws.
		/// </summary>
		private static void ParseProtocol(bool tcp, bool udp, out Protocol protocol)
		{
			if (tcp && udp)
			{
				protocol = Protocol.All;
				return;
			}
			else if (tcp)
			{
				protocol = Protocol.TCP;
				return;
			}
			else if (udp)
			{
				protocol = Protocol.UDP;
				return;
			}

			throw new ArgumentException("Unrecognized protocol, must be 6 (TCP), 17 (UDP), or -1 (All)", "protocol");
		}

		/// <summary>
		/// IDs below 100000 are treated as ports and match one ServicePorts row by port and flags.
		/// IDs of 100000 and above address MultiPortApps by AppID; there the protocol must still be
		/// valid but does not filter the update.
		/// </summary>
		public static void Enable(int appID, Protocol protocol)
		{
			bool tcp;
			bool udp;
			ParseProtocol(protocol, out tcp, out udp);

			using(SqlConnection cn = DatabaseFunctions.OpenNewDatabaseConnection())
			using (SqlCommand cmd = new SqlCommand())
			{
				cmd.Connection = cn;
				cmd.CommandText = appID < 100000 ? "UPDATE ServicePorts SET Enabled=1 WHERE Port=@appID AND TCP=@TCP AND UDP=@UDP " : "UPDATE MultiPortApps SET Enabled=1 WHERE AppID=@appID ";
				cmd.Parameters.AddWithValue("@appID", appID);
				cmd.Parameters.AddWithValue("@TCP", tcp);
				cmd.Parameters.AddWithValue("@UDP", udp);
				cmd.ExecuteNonQuery();
			}

			GlobalSettingsDAL.SetData(lastServicePortUpdate, DateTime.Now.ToString(), "string");
		}

		/// <summary>
		/// Mirror of Enable, setting Enabled to 0 with the same split at 100000.
		/// </summary>
		public static void Disable(int appID, Protocol protocol)
		{
			bool tcp;
			bool udp;
			ParseProtocol(protocol, out tcp, out udp);

			using(SqlConnection cn = DatabaseFunctions.OpenNewDatabaseConnection())
			using (SqlCommand cmd = new SqlCommand())
			{
				cmd.Connection = cn;
                cmd.CommandText = appID < 100000 ? "UPDATE ServicePorts SET Enabled=0 WHERE Port=@appID AND TCP=@TCP AND UDP=@UDP " : "UPDATE MultiPortApps SET Enabled=0 WHERE AppID=@appID ";
				cmd.Parameters.AddWithValue("@appID", appID);
				cmd.Parameters.AddWithValue("@TCP", tcp);
				cmd.Parameters.AddWithValue("@UDP", udp);
				cmd.ExecuteNonQuery();
			}

			GlobalSettingsDAL.SetData(lastServicePortUpdate, DateTime.Now.ToString(), "string");
		}

		/// <summary>
		/// Requires some row with this port, then sets the name and flags on every row with that
		/// port, whatever its current protocol.
		/// </summary>
		public static void Update(int port, string description, Protocol protocol)
		{
			if (!ApplicationPortExists(port))
			{
				throw new ArgumentException(String.Format("Application port {0} does not exist.", port));
			}

			bool tcp;
			bool udp;
			ParseProtocol(protocol, out tcp, out udp);

			using (SqlConnection cn = DatabaseFunctions.OpenNewDatabaseConnection())
			using (SqlCommand cmd = new SqlCommand())
			{
				cmd.Connection = cn;
				cmd.CommandText = "UPDATE ServicePorts SET ServiceName=@Desc, TCP=@TCP, UDP=@UDP WHERE Port=@Port";
				cmd.Parameters.AddWithValue("@Desc", description);
				cmd.Parameters.AddWithValue("@Port", port);
				cmd.Parameters.AddWithValue("@TCP", tcp);
				cmd.Parameters.AddWithValue("@UDP", udp);
				cmd.ExecuteNonQuery();
			}

			GlobalSettingsDAL.SetData(lastServicePortUpdate, DateTime.Now.ToString(), "string");
		}
        
        /// <summary>
        /// Renames only the row that matches both port and protocol, with no existence check; when
        /// nothing matches, nothing changes.
        /// </summary>
        public static void UpdateDescription(int port, string description, Protocol protocol)
        {
            bool tcp;
            bool udp;
            ParseProtocol(protocol, out tcp, out udp);

            using (SqlConnection cn = DatabaseFunctions.OpenNewDatabaseConnection())
            using (SqlCommand cmd = new SqlCommand())
            {
                cmd.Connection = cn;
                cmd.CommandText = "UPDATE ServicePorts SET ServiceName=@Desc WHERE Port=@Port AND TCP=@TCP AND UDP=@UDP";
                cmd.Parameters.AddWithValue("@Desc", description);
                cmd.Parameters.AddWithValue("@Port", port);
                cmd.Parameters.AddWithValue("@TCP", tcp);
                cmd.Parameters.AddWithValue("@UDP", udp);
                cmd.ExecuteNonQuery();
            }

            GlobalSettingsDAL.SetData(lastServicePortUpdate, DateTime.Now.ToString(), "string");
        }

		/// <summary>
		/// System rows are refused. IsSystem returns false for a missing row, so a missing row
		/// passes the check and the DELETE removes nothing.
		/// </summary>
		public static void Delete(int port, Protocol protocol)
		{
			if (IsSystem(port, protocol))
			{
				throw new ArgumentException(String.Format("Port {0} is a system port and cannot be deleted.", port));
			}

			bool tcp;
			bool udp;
			ParseProtocol(protocol, out tcp, out udp);

			using(SqlConnection cn = DatabaseFunctions.OpenNewDatabaseConnection())
			using (SqlCommand cmd = new SqlCommand())
			{
				cmd.Connection = cn;
				cmd.CommandText = "DELETE FROM ServicePorts WHERE Port=@Port AND TCP=@TCP AND UDP=@UDP";
				cmd.Parameters.AddWithValue("@Port", port);
				cmd.Parameters.AddWithValue("@TCP", tcp);
				cmd.Parameters.AddWithValue("@UDP", udp);
				cmd.ExecuteNonQuery();
			}

			GlobalSettingsDAL.SetData(lastServicePortUpdate, DateTime.Now.ToString(), "string");
		}

		/// <summary>
		/// True if any row has this port, whatever its protocol.
		/// </summary>
		public static bool ApplicationPortExists(int port)
		{
			using (SqlConnection cn = DatabaseFunctions.OpenNewDatabaseConnection())
			using (SqlCommand cmd = new SqlCommand())
			{
				cmd.Connection = cn;
				cmd.CommandText = "SELECT Port FROM ServicePorts WHERE Port=@Port";
				cmd.Parameters.AddWithValue("@Port", port);
				object o = cmd.ExecuteScalar();
				return (o != null && (DBNull.Value != o));
			}
		}

		/// <summary>
		/// True only for a row whose flags exactly match the protocol, so TCP does not match a row
		/// stored as All.
		/// </summary>
		public static bool ApplicationPortExists(int port, Protocol protocol)
		{
			bool tcp;
			bool udp;
			ParseProtocol(protocol, out tcp, out udp);

			using (SqlConnection cn = DatabaseFunctions.OpenNewDatabaseConnection())
			using (SqlCommand cmd = new SqlCommand())
			{
				cmd.Connection = cn;
				cmd.CommandText = "SELECT Port FROM ServicePorts WHERE Port=@Port AND TCP=@TCP AND UDP=@UDP";
				cmd.Parameters.AddWithValue("@Port", port);
				cmd.Parameters.AddWithValue("@TCP", tcp);
				cmd.Parameters.AddWithValue("@UDP", udp);
				object o = cmd.ExecuteScalar();
				return (o != null && (DBNull.Value != o));
			}
		}

		/// <summary>
		/// True means adding this port and protocol would overlap an existing row. All clashes with
		/// any row on the port, TCP with any row whose TCP flag is set, including an All row, and
		/// UDP likewise.
		/// </summary>
		public static bool ValidatePortOnAdd(int port, Protocol protocol)
		{
			bool tcp;
			bool udp;
			ParseProtocol(protocol, out tcp, out udp);

			using (SqlConnection cn = DatabaseFunctions.OpenNewDatabaseConnection())
			using (SqlCommand cmd = new SqlCommand())
			{
				cmd.Connection = cn;
				if (tcp && udp)
				{
					cmd.CommandText = "SELECT Port FROM ServicePorts WHERE Port=@Port";
				}
				else if (tcp)
				{
					cmd.CommandText = "SELECT Port FROM ServicePorts WHERE Port=@Port AND TCP=@TCP";
				}
				else if (udp)
				{
					cmd.CommandText = "SELECT Port FROM ServicePorts WHERE Port=@Port AND UDP=@UDP";
				}
				else
				{
					throw new ArgumentException("Both TCP and UDP can't be false.");
				}

				cmd.Parameters.AddWithValue("@Port", port);
				cmd.Parameters.AddWithValue("@TCP", tcp);
				cmd.Parameters.AddWithValue("@UDP", udp);
				object o = cmd.ExecuteScalar();
				return (o != null && (DBNull.Value != o));
			}
		}

		/// <summary>
		/// The port must exist, and its rows are then counted. One row passes, and two rows pass
		/// only when protocolChanged is false. Two rows with protocolChanged true throw, as does
		/// any other count. Example: port 53 with a TCP row and a UDP row, and protocolChanged
		/// true, throws.
		/// </summary>
		public static bool ValidatePortOnUpdate(int port, bool protocolChanged)
		{
			if (!ApplicationPortExists(port))
			{
				throw new ArgumentException(String.Format("Port {0} doesn't exist.", port));
			}

			using (SqlConnection cn = DatabaseFunctions.OpenNewDatabaseConnection())
			using (SqlCommand cmd = new SqlCommand())
			{
				cmd.Connection = cn;

				cmd.CommandText = "SELECT Count(*) FROM ServicePorts WHERE Port=@Port";
				cmd.Parameters.AddWithValue("@Port", port);
				object o = cmd.ExecuteScalar();
				int portCount = Convert.ToInt32(o);

				if(portCount == 1 || (portCount == 2 && ! protocolChanged))
				{
					return true;
				}	
				else if(portCount == 2)
				{
					if(protocolChanged)
					{
						throw new ArgumentException("Can't change protocol cause other application exists on same port and protocol.");
					}	
				}
				
				throw new ArgumentException(String.Format("Unexpected ports count for port {0}", port));
			}
		}

        /// <summary>
        /// Sort choices for the paging methods; None adds no ORDER BY.
        /// </summary>
        public enum ApplicationSortField
        {
            None = 0,
            Port,
            ServiceName
        }

		/// <summary>
		/// The integer values end up in the Protocol column of the paged tables; All stands for
		/// both flags set.
		/// </summary>
		public enum Protocol
		{
			All = -1,
			TCP = 6,
			UDP = 17
		}

		/// <summary>
		/// Reads the System flag of the row matching port and protocol. A missing row or NULL reads
		/// as false. The existence check opens a separate connection first.
		/// </summary>
		public static bool IsSystem(int port, Protocol protocol)
		{
			if (!ApplicationPortExists(port, protocol))
			{
				return false;
			}

			bool tcp;
			bool udp;
			ParseProtocol(protocol, out tcp, out udp);

			using (SqlConnection cn = DatabaseFunctions.OpenNewDatabaseConnection())
			using (SqlCommand cmd = new SqlCommand())
			{
				cmd.Connection = cn;
				cmd.CommandText = "SELECT System FROM ServicePorts WHERE Port=@Port AND TCP=@TCP AND UDP=@UDP";
				cmd.Parameters.AddWithValue("@Port", port);
				cmd.Parameters.AddWithValue("@TCP", tcp);
				cmd.Parameters.AddWithValue("@UDP", udp);
				object o = cmd.ExecuteScalar();
				if (o == null || DBNull.Value.Equals(o))
				{
					return false;
				}

				return Convert.ToBoolean(o);
			}
		}

		/// <summary>
		/// Script that walks ports 1 to 65536, combines ServicePorts with the constituent ports of
		/// multi-port apps, and inserts a row for each port that has no row or lacks TCP or UDP
		/// coverage; it then enables every row in both tables. The new flags come from (sum + 1) %
		/// 2: with no row both sums are 0 and both flags become 1, and with only TCP covered, tcp 1
		/// gives 0 and udp 0 gives 1. The variables are reset on each pass because a SELECT that
		/// matches no rows leaves them holding the previous port's values.
		/// </summary>
		private const string MONITOR_ALL_QUERY =
@"
declare @tcp int
declare @udp int
declare @port int
declare @num int

set @num = 1

while(@num <= 65536)
begin
    -- define what is monitored now; primary key is [Port, TCP, UDP]
	select @port = Port, @tcp = sum(cast(TCP as int)), @udp = sum(cast(UDP as int)) from
	(
		select Port, TCP, UDP from ServicePorts
		union all
		select Port, mp.TCP, mp.UDP
		from ConstituentPorts cp
		join MultiPortApps mp on mp.AppID = cp.AppID
	) Ports
	where Port = @num
	group by Port

    -- we should add new applications and do not modify existing ones  
	if @port is null or @tcp = 0 or @udp = 0
	begin
		-- port not exists or TCP or(and) UDP not monitored
		insert into ServicePorts (Port, [TCP], [UDP], ServiceName, [Enabled], [System]) values
			(@num, (isnull(@tcp, 0) + 1) % 2, (isnull(@udp, 0) + 1) % 2, 'Port ' + cast(@num as varchar), 1, 0)
	end	

	set @port = null
	set @tcp = 0
	set @udp = 0
	set @num = @num + 1
end

update ServicePorts set [Enabled] = 1 where [Enabled] = 0

update MultiPortApps set [Enabled] = 1 where [Enabled] = 0

";

		/// <summary>
		/// Runs the script through SqlHelper instead of a connection opened here, then records the
		/// update time.
		/// </summary>
		public static void MonitorAll()
		{
			using (var cmd = SqlHelper.GetTextCommand(MONITOR_ALL_QUERY))
			{
				SqlHelper.ExecuteNonQuery(cmd);
			}

			GlobalSettingsDAL.SetData(lastServicePortUpdate, DateTime.Now.ToString(), "string");
		}

		/// <summary>
		/// Schema shared by both paging methods; the row arrays added there must keep this column
		/// order.
		/// </summary>
		private static DataTable CreateEmptyTable()
		{
			return new DataTable
			{
				Columns =
				{
					new DataColumn("Port", typeof (int)),
					new DataColumn("ServiceName", typeof (string)),
					new DataColumn("Enabled", typeof (bool)),
					new DataColumn("System", typeof (bool)),
					new DataColumn("Protocol", typeof (int))
				}
			};
		}
	}
}
