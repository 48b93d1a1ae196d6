/*
 * Loads the flow records exchanged between two IP addresses, in either direction, as a list of
 * ConversationDetailsRow objects with the newest first. The constructor builds the SQL with
 * CreateQuery, binds the two addresses, runs the query on a new connection and passes the reader
 * to LoadFromDataReader. The inner query is expanded by
 * TimePeriodSettingsHelper.FormatQueryForRetention into one or more parts over the detail and
 * summary tables that cover the filter period. The outer query then joins lookup tables to add
 * protocol names, service or application names and application ids.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using ValteMex.Logging;
using ValteMex.Netflow.Reporting.DAL;
using ValteMex.Orion.Common;

namespace ValteMex.Netflow.Reporting
{
    public class ConversationDetailsReport : TopObjectsReport
    {
        private static readonly Log _log = new Log();

        /// <summary>
        /// Both totals are set to 0 in the constructor and nothing in this class changes them, so
        /// the TotalBytes and TotalPackets overrides return 0.
        /// </summary>
        private readonly long _totalBytes;
        private readonly long _totalPackets;
        private readonly string _IPSort1;
        private readonly string _IPSort2;

        /// <summary>
        /// Creates a new DataSet instance based on the specified parameters.
        /// </summary>
        /// <param name="rowCount">If you want to limit the number of items returned, specify the upper limit with 'count'. If no limit is desired, specify 0.</param>
        /// <param name="filters">The FilterCollection containing the filters you wish to apply to the query.</param>
        /// <param name="IPSort1">The Ip Address</param>
        /// <param name="IPSort2">The Ip Address</param>
        public ConversationDetailsReport(int rowCount, FilterCollection filters, string IPSort1, string IPSort2)
        {

            _totalBytes = 0;
            _totalPackets = 0;
            _IPSort1 = IPSort1;
            _IPSort2 = IPSort2;
            try
            {
                using (SqlCommand cmd = new SqlCommand(CreateQuery(rowCount, filters)))
                {
                    // A null address is sent as DBNull.Value, because a parameter whose value is
                    // left null counts as not supplied and the command would fail.
                    cmd.Parameters.AddWithValue("@IPSort1", (object)_IPSort1 ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@IPSort2", (object)_IPSort2 ?? DBNull.Value);
                    using (SqlConnection conn = DatabaseFunctions.OpenNewDatabaseConnection())
                    {
                        cmd.Connection = conn;
                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                            // The reader is read inside both using blocks, so all rows are loaded
                            // before the connection and command are disposed.
                            LoadFromDataReader(reader, rowCount);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                _log.DebugFormat("Error creating TopConversationsReport: \"{0}\".", ex.Message);
                // The bare throw rethrows the original exception with its stack trace after only
                // its message has been logged.
                throw;
            }
        }

        /// <summary>
        /// Used to initialize derived classes, which do not use the rest of the logic in this class.
        /// </summary>
        protected ConversationDetailsReport() { }

        protected override string CreateQuery(int rowCount, FilterCollection filters)
        {
            StringBuilder sqlOuter = new StringBuilder();
            StringBuilder sqlInner = new StringBuilder();

            sqlInner.Append("SELECT ");
            sqlInner.Append(" StartTime AS DateTime, TotalBytes, TotalPackets, DestIPSort , SourceIPSort , ");
            sqlInner.Append(" Protocol, DestPort, SourcePort ");
            // The {0} placeholder is filled later with a table name and the alias "data", once for
            // each table the period needs.
            sqlInner.Append(" FROM {0}").Append(" ");

            // The correlation join has to sit between FROM and WHERE, so it is appended before the
            // WHERE clause.
            if (filters.RequiresCorrelationJoin)
            {
                sqlInner.Append(filters.GetCorrelationJoin());
            }
            
            // Both directions are matched: with @IPSort1 = A and @IPSort2 = B, rows from A to B
            // and rows from B to A are both returned.
            sqlInner.Append(" WHERE ((DestIPSort=@IPSort1 AND SourceIPSort=@IPSort2) OR (DestIPSort=@IPSort2 AND SourceIPSort=@IPSort1) ) AND ");
            // FilterSQL follows a literal AND, so it must supply a condition for the query to
            // parse.
            sqlInner.Append(filters.FilterSQL);

            sqlOuter.Append(" SELECT ");
            sqlOuter.Append(" [DateTime], TotalBytes, TotalPackets, SourceIPSort, DestIPSort, Protocol,");
            // Ports below 100000 are treated as service ports and turned into an id by
            // dbo.BuildAppID with the TCP and UDP flags. Larger values are multi-port application
            // ids, cast to varchar(10) so both CASE branches yield text.
            sqlOuter.Append(" SourcePort, CASE WHEN SourcePort < 100000 THEN dbo.BuildAppID(SourcePort, SourcePorts.TCP, SourcePorts.UDP) ELSE CAST (SourceMPA.AppID as varchar(10)) END AS SourceAppID, ");
            sqlOuter.Append(" DestPort, CASE WHEN DestPort < 100000 THEN dbo.BuildAppID(DestPort, DestPorts.TCP, DestPorts.UDP) ELSE CAST (DestMPA.AppID as varchar(10)) END AS DestAppID,");
            sqlOuter.Append(" CASE WHEN SourcePort < 100000 THEN SourcePorts.ServiceName ELSE SourceMPA.AppName END AS SourcePortName, ");
            sqlOuter.Append(" CASE WHEN DestPort < 100000 THEN DestPorts.ServiceName ELSE DestMPA.AppName END AS DestPortName, ");
 			sqlOuter.Append(" TransportProtocols.ProtocolName AS ProtocolName, ");
 			// Deleted is 1 only when the source value is in neither MultiPortApps nor
 			// ServicePorts; the destination side is not checked.
 			sqlOuter.Append(" CASE WHEN ((0=(SELECT Count(AppID) FROM MultiPortApps WHERE AppID = SourceMPA.AppID)) AND (0=(SELECT Count(Port) FROM ServicePorts WHERE Port = SourcePort)) ) THEN 1 ELSE 0 END AS Deleted ");
            sqlOuter.Append("FROM ( ");
            // This overload passes the table name and an empty {1}.
            sqlOuter.Append(TimePeriodSettingsHelper.FormatQueryForRetention(sqlInner.ToString(), filters));
            sqlOuter.Append(" ) AS FlowStats ");
            sqlOuter.Append(" LEFT OUTER JOIN TransportProtocols ON FlowStats.Protocol = TransportProtocols.ProtocolID ");
            // Protocol 6 (TCP) joins on the port's TCP flag, and any other protocol joins on its
            // UDP flag.
            sqlOuter.Append(" LEFT OUTER JOIN ServicePorts AS SourcePorts ON SourcePorts.Port = SourcePort AND CASE WHEN Protocol = 6 THEN SourcePorts.TCP ELSE SourcePorts.UDP END = 1");
            sqlOuter.Append(" LEFT OUTER JOIN ServicePorts AS DestPorts ON DestPorts.Port = DestPort AND CASE WHEN Protocol = 6 THEN DestPorts.TCP ELSE DestPorts.UDP END = 1");
            sqlOuter.Append(" LEFT OUTER JOIN MultiPortApps AS SourceMPA ON SourceMPA.AppID = SourcePort AND SourcePort > 100000 ");
            sqlOuter.Append(" LEFT OUTER JOIN MultiPortApps AS DestMPA ON DestMPA.AppID = DestPort AND DestPort > 100000 ");
            // The rows are sorted newest first, so a positive rowCount in LoadFromDataReader keeps
            // the most recent flows.
            sqlOuter.Append(" ORDER BY [DateTime] DESC ");

            return sqlOuter.ToString();
        }

        protected override void LoadFromDataReader(IDataReader reader, int rowCount)
        {
            // A positive rowCount limits the rows loaded. 0 loads every row.
            int loaded = 0;
            // rowCount is tested before Read, so no extra row is read once the limit is reached.
            // With rowCount = 2, two rows load, loaded < 2 is then false, and the loop stops. A
            // negative value loads every row, as 0 does.
            while ((rowCount <= 0 || loaded < rowCount) && reader.Read())
            {
                Add(new ConversationDetailsRow(reader));
                loaded++;
            }
        }

		public override long TotalPackets
		{
			get
			{
				return _totalPackets;
			}
		}
		public override long TotalBytes
		{
			get
			{
				return _totalBytes;
			}
		}
    }
}
