/*
 * Holds fourteen pairs of report tables, each a top table followed by its detail table. Each table
 * is a ReportTable subclass whose constructor fixes its name, and a typed property finds it again
 * by that same name. The tables start without columns, so their shape comes from whatever is
 * loaded into them. Every table creates its rows as ReportRow (TopToS as its subclass TopToSRow).
 * Callers therefore read a row's key, name, bytes and packets through IReportRow, and a table's
 * summed bytes through IReportTable, without knowing which columns a query returned.
 */
using System.Data;

namespace ValteMex.Netflow.Reporting.Common
{
    /// <summary>
    /// The report data set: for each report a top table (ranked rows, its key in column 0) and a
    /// detail table (the key, StartTime and TotalBytes per sample time). Columns come from the
    /// query results; ZeroFill adds the detail key columns. Lives in ValteMex.Netflow because its
    /// zero fill reads the report periods of both reporting generations.
    /// </summary>
    public partial class ReportingDS : DataSet
    {
        /// <summary>The port of traffic of no monitored application.</summary>
        public const int UNMONITORED_APP_VALUE = -1;
        public const string UNMONITORED_TRAFFIC = "Unmonitored Traffic";

        /// <summary>
        /// Tables.Add throws when the set already holds a table of the same name, so every table
        /// class must pass a distinct name. The order of adding fixes each table's index in Tables,
        /// though the properties below find tables by name only.
        /// </summary>
        public ReportingDS()
        {
            // DataSetName is also the root element name when the set is written to or read from
            // XML.
            DataSetName = "ReportingDS";
            // Each top table is added right before its detail table, so in this new set a top
            // table sits at an even index in Tables and its detail table at the next one.
            Tables.Add(new TopAppsDataTable());
            Tables.Add(new AppDetailDataTable());
            Tables.Add(new TopCBQoSDataTable());
            Tables.Add(new CBQoSDetailDataTable());
            Tables.Add(new TopConversationsDataTable());
            Tables.Add(new ConversationDetailDataTable());
            Tables.Add(new TopCountriesDataTable());
            Tables.Add(new CountryDetailDataTable());
            Tables.Add(new TopDomainsDataTable());
            Tables.Add(new DomainDetailDataTable());
            Tables.Add(new TopHostsDataTable());
            Tables.Add(new HostDetailDataTable());
            Tables.Add(new TopIPGroupsDataTable());
            Tables.Add(new IPGroupDetailDataTable());
            Tables.Add(new TopProtocolsDataTable());
            Tables.Add(new ProtocolDetailDataTable());
            Tables.Add(new TopToSDataTable());
            Tables.Add(new ToSDetailDataTable());
            Tables.Add(new TopAsDataTable());
            Tables.Add(new AsDetailDataTable());
            Tables.Add(new TopAsConversationsDataTable());
            Tables.Add(new AsConversationDetailDataTable());
            Tables.Add(new TopConversationTotalBytesDataTable());
            Tables.Add(new ConversationTotalBytesDetailDataTable());
            Tables.Add(new TopTransferredDataDataTable());
            Tables.Add(new TransferredDataDetailDataTable());
            Tables.Add(new TopUniqueVisitorsDataTable());
            Tables.Add(new UniqueVisitorsDetailDataTable());
        }

        /// <summary>
        /// Each property looks its table up by the string its class passes to the ReportTable
        /// constructor. If the two ever differ, the lookup returns null and the cast passes that
        /// null on, so the error shows only where the table is used.
        /// </summary>
        public TopAppsDataTable TopApps { get { return (TopAppsDataTable)Tables["TopApps"]; } }
        public AppDetailDataTable AppDetail { get { return (AppDetailDataTable)Tables["AppDetail"]; } }
        public TopCBQoSDataTable TopCBQoS { get { return (TopCBQoSDataTable)Tables["TopCBQoS"]; } }
        public CBQoSDetailDataTable CBQoSDetail { get { return (CBQoSDetailDataTable)Tables["CBQoSDetail"]; } }
        public TopConversationsDataTable TopConversations { get { return (TopConversationsDataTable)Tables["TopConversations"]; } }
        public ConversationDetailDataTable ConversationDetail { get { return (ConversationDetailDataTable)Tables["ConversationDetail"]; } }
        public TopCountriesDataTable TopCountries { get { return (TopCountriesDataTable)Tables["TopCountries"]; } }
        public CountryDetailDataTable CountryDetail { get { return (CountryDetailDataTable)Tables["CountryDetail"]; } }
        public TopDomainsDataTable TopDomains { get { return (TopDomainsDataTable)Tables["TopDomains"]; } }
        public DomainDetailDataTable DomainDetail { get { return (DomainDetailDataTable)Tables["DomainDetail"]; } }
        public TopHostsDataTable TopHosts { get { return (TopHostsDataTable)Tables["TopHosts"]; } }
        public HostDetailDataTable HostDetail { get { return (HostDetailDataTable)Tables["HostDetail"]; } }
        public TopIPGroupsDataTable TopIPGroups { get { return (TopIPGroupsDataTable)Tables["TopIPGroups"]; } }
        public IPGroupDetailDataTable IPGroupDetail { get { return (IPGroupDetailDataTable)Tables["IPGroupDetail"]; } }
        public TopProtocolsDataTable TopProtocols { get { return (TopProtocolsDataTable)Tables["TopProtocols"]; } }
        public ProtocolDetailDataTable ProtocolDetail { get { return (ProtocolDetailDataTable)Tables["ProtocolDetail"]; } }
        public TopToSDataTable TopToS { get { return (TopToSDataTable)Tables["TopToS"]; } }
        public ToSDetailDataTable ToSDetail { get { return (ToSDetailDataTable)Tables["ToSDetail"]; } }
        public TopAsDataTable TopAs { get { return (TopAsDataTable)Tables["TopAs"]; } }
        public AsDetailDataTable AsDetail { get { return (AsDetailDataTable)Tables["AsDetail"]; } }
        public TopAsConversationsDataTable TopAsConversations { get { return (TopAsConversationsDataTable)Tables["TopAsConversations"]; } }
        public AsConversationDetailDataTable AsConversationDetail { get { return (AsConversationDetailDataTable)Tables["AsConversationDetail"]; } }
        public TopConversationTotalBytesDataTable TopConversationTotalBytes { get { return (TopConversationTotalBytesDataTable)Tables["TopConversationTotalBytes"]; } }
        public ConversationTotalBytesDetailDataTable ConversationTotalBytesDetail { get { return (ConversationTotalBytesDetailDataTable)Tables["ConversationTotalBytesDetail"]; } }
        public TopTransferredDataDataTable TopTransferredData { get { return (TopTransferredDataDataTable)Tables["TopTransferredData"]; } }
        public TransferredDataDetailDataTable TransferredDataDetail { get { return (TransferredDataDetailDataTable)Tables["TransferredDataDetail"]; } }
        public TopUniqueVisitorsDataTable TopUniqueVisitors { get { return (TopUniqueVisitorsDataTable)Tables["TopUniqueVisitors"]; } }
        public UniqueVisitorsDetailDataTable UniqueVisitorsDetail { get { return (UniqueVisitorsDetailDataTable)Tables["UniqueVisitorsDetail"]; } }

        /// <summary>A table of the set; its rows are loaded from the report queries.</summary>
        public class ReportTable : DataTable, IReportBaseTable, IReportTableDetail, IReportTable
        {
            /// <summary>
            /// The name given here is the key the set's properties use to find the table.
            /// </summary>
            public ReportTable(string name) : base(name) { }
            /// <summary>Sum of the TotalBytes column; 0 without rows or column.</summary>
            public long TotalBytes { get { return Columns.Contains("TotalBytes") ? System.Linq.Enumerable.Sum(System.Data.DataTableExtensions.AsEnumerable(this), r => r.IsNull("TotalBytes") ? 0L : System.Convert.ToInt64(r["TotalBytes"])) : 0L; } }
            /// <summary>
            /// Only stored here; nothing in these classes reads it, so its value is whatever a
            /// caller assigned.
            /// </summary>
            public ValteMex.Netflow.Web.Reporting.TimePeriodUiDbInfo Period { get; set; }
            /// <summary>
            /// Null until a TotalBytes column exists, either from a loaded query result or from
            /// ZeroFill adding it to a detail table.
            /// </summary>
            public DataColumn TotalBytesColumn { get { return Columns["TotalBytes"]; } }
            /// <summary>
            /// Rows.Count also counts rows marked deleted that have not been accepted yet.
            /// </summary>
            public int Count { get { return Rows.Count; } }
            /// <summary>
            /// Together these make NewRow and data loads build ReportRow objects instead of plain
            /// DataRow. NewRowFromBuilder constructs each row and GetRowType reports its class, so
            /// the two are kept naming the same type.
            /// </summary>
            protected override System.Type GetRowType() { return typeof(ReportRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ReportRow(builder); }
        }

        /// <summary>
        /// A row of a report table: its first column is the item's key (as the top and detail
        /// queries select it), its name the first other column named "...Name" (the key without one).
        /// </summary>
        public class ReportRow : DataRow, ValteMex.Netflow.Reporting.IReportRow
        {
            /// <summary>
            /// Only row factories such as NewRowFromBuilder create rows; the builder binds the row
            /// to its table and record.
            /// </summary>
            protected internal ReportRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// Column 0 by position, whatever its name; indexing throws when the table has no
            /// columns yet.
            /// </summary>
            public object Key { get { return this[0]; } }

            /// <summary>
            /// Scans columns in ordinal order and takes the first one after column 0 whose name
            /// ends in "Name", ignoring case. A matching column holding DBNull yields an empty
            /// string, not the key; only a table with no such column falls back to the key.
            /// </summary>
            public string Name
            {
                get
                {
                    // Example: with columns IPAddress, HostName, TotalBytes it returns the
                    // HostName value; with CountryCode, TotalBytes it returns the CountryCode key
                    // as text.
                    foreach (DataColumn column in Table.Columns)
                        if (column.Ordinal > 0 && column.ColumnName.EndsWith("Name", System.StringComparison.OrdinalIgnoreCase))
                            return System.Convert.ToString(this[column]);
                    // Reached only when no later column ends in Name; a key column named like
                    // AppName is skipped by the ordinal test, but its value comes back here
                    // anyway.
                    return System.Convert.ToString(Key);
                }
            }

            /// <summary>
            /// Both go through Long, so a table without the column, or a null value, gives 0
            /// instead of throwing.
            /// </summary>
            public long TotalBytes { get { return Long("TotalBytes"); } }
            public long TotalPackets { get { return Long("TotalPackets"); } }

            /// <summary>
            /// Convert.ToInt64 takes any numeric column type, such as an int or decimal value; a
            /// decimal beyond the long range throws.
            /// </summary>
            private long Long(string column)
            {
                return Table.Columns.Contains(column) && !IsNull(column) ? System.Convert.ToInt64(this[column]) : 0L;
            }
        }

        /// <summary>
        /// The row type of TopToSDataTable, whose overrides are what create it; it still answers as
        /// a ReportRow.
        /// </summary>
        public class TopToSRow : ReportRow
        {
            internal TopToSRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Reads a column named TosID; indexing throws when the column is absent, and
            /// converting a DBNull value throws InvalidCastException.
            /// </summary>
            public int TosID { get { return System.Convert.ToInt32(this["TosID"]); } }
        }

        /// <summary>
        /// Each of these classes only fixes its table's name, which must match the lookup string in
        /// the property above.
        /// </summary>
        public class TopAppsDataTable : ReportTable { public TopAppsDataTable() : base("TopApps") { } }
        public class AppDetailDataTable : ReportTable { public AppDetailDataTable() : base("AppDetail") { } }
        public class TopCBQoSDataTable : ReportTable { public TopCBQoSDataTable() : base("TopCBQoS") { } }
        public class CBQoSDetailDataTable : ReportTable { public CBQoSDetailDataTable() : base("CBQoSDetail") { } }
        public class TopConversationsDataTable : ReportTable { public TopConversationsDataTable() : base("TopConversations") { } }
        public class ConversationDetailDataTable : ReportTable { public ConversationDetailDataTable() : base("ConversationDetail") { } }
        public class TopCountriesDataTable : ReportTable { public TopCountriesDataTable() : base("TopCountries") { } }
        public class CountryDetailDataTable : ReportTable { public CountryDetailDataTable() : base("CountryDetail") { } }
        public class TopDomainsDataTable : ReportTable { public TopDomainsDataTable() : base("TopDomains") { } }
        public class DomainDetailDataTable : ReportTable { public DomainDetailDataTable() : base("DomainDetail") { } }
        public class TopHostsDataTable : ReportTable { public TopHostsDataTable() : base("TopHosts") { } }
        public class HostDetailDataTable : ReportTable { public HostDetailDataTable() : base("HostDetail") { } }
        public class TopIPGroupsDataTable : ReportTable { public TopIPGroupsDataTable() : base("TopIPGroups") { } }
        public class IPGroupDetailDataTable : ReportTable { public IPGroupDetailDataTable() : base("IPGroupDetail") { } }
        public class TopProtocolsDataTable : ReportTable { public TopProtocolsDataTable() : base("TopProtocols") { } }
        public class ProtocolDetailDataTable : ReportTable { public ProtocolDetailDataTable() : base("ProtocolDetail") { } }
        public class TopToSDataTable : ReportTable
        {
            public TopToSDataTable() : base("TopToS") { }
            /// <summary>
            /// Replaces the base pair of overrides so that the rows of this table alone are
            /// TopToSRow.
            /// </summary>
            protected override System.Type GetRowType() { return typeof(TopToSRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new TopToSRow(builder); }
        }
        public class ToSDetailDataTable : ReportTable { public ToSDetailDataTable() : base("ToSDetail") { } }
        public class TopAsDataTable : ReportTable { public TopAsDataTable() : base("TopAs") { } }
        public class AsDetailDataTable : ReportTable { public AsDetailDataTable() : base("AsDetail") { } }
        public class TopAsConversationsDataTable : ReportTable { public TopAsConversationsDataTable() : base("TopAsConversations") { } }
        public class AsConversationDetailDataTable : ReportTable { public AsConversationDetailDataTable() : base("AsConversationDetail") { } }
        public class TopConversationTotalBytesDataTable : ReportTable { public TopConversationTotalBytesDataTable() : base("TopConversationTotalBytes") { } }
        public class ConversationTotalBytesDetailDataTable : ReportTable { public ConversationTotalBytesDetailDataTable() : base("ConversationTotalBytesDetail") { } }
        public class TopTransferredDataDataTable : ReportTable { public TopTransferredDataDataTable() : base("TopTransferredData") { } }
        public class TransferredDataDetailDataTable : ReportTable { public TransferredDataDetailDataTable() : base("TransferredDataDetail") { } }
        public class TopUniqueVisitorsDataTable : ReportTable { public TopUniqueVisitorsDataTable() : base("TopUniqueVisitors") { } }
        public class UniqueVisitorsDetailDataTable : ReportTable { public UniqueVisitorsDetailDataTable() : base("UniqueVisitorsDetail") { } }
    }
}
