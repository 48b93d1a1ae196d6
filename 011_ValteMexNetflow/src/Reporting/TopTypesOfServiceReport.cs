/*
 * Builds a top report over the type-of-service field, passing rx false and tx true to the base,
 * and joins TypesOfService for each ID's name.
 */
using System.Data;

namespace ValteMex.Netflow.Reporting
{
    /// <summary>Top types of service of a node. Rows: ToSID, ToSName.</summary>
    public class TopTypesOfServiceReport : TopTwoSidedReport
    {
        protected TopTypesOfServiceReport() { }

        /// <summary>The type of service has no side: the flows are counted once.</summary>
        public TopTypesOfServiceReport(int rowCount, FilterCollection filters)
            : base(rowCount, filters, false, true)
        {
        }

        /// <summary>
        /// The destination flag is ignored: both sides read the same ToS column.
        /// </summary>
        protected override string GetSideColumns(bool destination) { return "ToS AS ToSID"; }
        protected override string GetSideGroupBy(bool destination) { return "ToS"; }
        protected override string OuterColumns { get { return "FlowStats.ToSID, TypesOfService.ToSName"; } }

        protected override string OuterJoinAndGroupBy
        {
            // LEFT OUTER JOIN keeps a ToS value with no TypesOfService row; its ToSName is then
            // DBNull, and that DBNull is stored as is in both ToSName and Name.
            get { return " LEFT OUTER JOIN TypesOfService ON TypesOfService.ToSID = FlowStats.ToSID GROUP BY FlowStats.ToSID, TypesOfService.ToSName "; }
        }

        protected override INetflowReportRow CreateRow(IDataRecord record, long totalBytes, long totalPackets)
        {
            return new ValuesReportRow(totalBytes, totalPackets, Value("ToSID", record["ToSID"]), Value("ToSName", record["ToSName"]), Value("Name", record["ToSName"]));
        }
    }
}
