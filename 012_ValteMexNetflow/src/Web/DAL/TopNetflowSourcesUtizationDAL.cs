/*
 * Reads the currently enabled NetFlow source interfaces with their node and utilization columns,
 * ranked by combined inbound and outbound percent utilization, into a DataTable for display.
 */
using System.Data;

using System.Data.SqlClient;
using ValteMex.Orion.Common;

namespace ValteMex.Netflow.Web.DAL
{
	public class TopNetflowSourcesUtizationDAL
	{
		static public DataTable GetTopSources(int count)
		{
			// {0} is filled with the row limit. Only enabled sources whose In+Out utilization sum
			// is above zero are returned. Ties on utilization are broken by node caption, then
			// interface caption.
			const string QUERY_SOURCES =
			@"SELECT Top {0} Nodes.NodeID, Nodes.VendorIcon, Nodes.Caption as NodeName, 
                                                      Nodes.GroupStatus, Interfaces.InterfaceID, Interfaces.InterfaceIcon, 
                                                      Interfaces.Caption, Interfaces.StatusLED, Interfaces.InPercentUtil,
                                                      Interfaces.OutPercentUtil 
                                               FROM NetFlowSources INNER JOIN Interfaces ON (NetFlowSources.InterfaceID = Interfaces.InterfaceID) 
                                                    INNER JOIN Nodes ON (Interfaces.NodeID = Nodes.NodeID) 
                                               WHERE (Interfaces.InPercentUtil+Interfaces.OutPercentUtil)>0 AND NetFlowSources.Enabled = 1
                                               ORDER BY (Interfaces.InPercentUtil+Interfaces.OutPercentUtil) Desc, Nodes.Caption, Interfaces.Caption";

			using (SqlConnection conn = DatabaseFunctions.OpenNewDatabaseConnection())
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
				    // count is an int, so formatting only ever inserts digits into TOP. For
				    // example, 5 gives "SELECT Top 5 ...". A negative count produces a TOP value
				    // that SQL Server rejects at execution.
				    cmd.CommandText = string.Format(QUERY_SOURCES, count);
				    using (SqlDataReader reader = cmd.ExecuteReader())
					{
						DataTable tab = new DataTable();
						// Load consumes the whole reader and creates columns named after the
						// query's aliases, so NodeName holds Nodes.Caption and Caption holds the
						// interface caption.
						tab.Load(reader);
						return tab;
					}
				}
			}
		}
	}
}
