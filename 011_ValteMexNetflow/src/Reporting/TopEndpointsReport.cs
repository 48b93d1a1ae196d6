/*
 * Builds a two-sided top report that groups flows by address sort key, destination or source, and
 * joins the outer FlowStats rows to FlowCorrelation for a hostname. Each record becomes a row with
 * the sort key, the address converted back from it, and a display name.
 */
using System;
using System.Data;

namespace ValteMex.Netflow.Reporting
{
    /// <summary>
    /// Top endpoints of a node: receivers (rx, by destination address), transmitters (tx, by source
    /// address) or both. Rows: IPSort, IPAddress, Hostname.
    /// </summary>
    public class TopEndpointsReport : TopTwoSidedReport
    {
        protected TopEndpointsReport() { }

        public TopEndpointsReport(int rowCount, FilterCollection filters, bool rx, bool tx)
            : base(rowCount, filters, rx, tx)
        {
        }

        protected override string GetSideColumns(bool destination)
        {
            // Either side is aliased to IPSort, so the outer columns and the FlowCorrelation join
            // read one name.
            return destination ? "DestIPSort AS IPSort" : "SourceIPSort AS IPSort";
        }

        protected override string GetSideGroupBy(bool destination)
        {
            return destination ? "DestIPSort" : "SourceIPSort";
        }

        protected override string OuterColumns { get { return "FlowStats.IPSort, FlowCorrelation.Hostname"; } }

        protected override string OuterJoinAndGroupBy
        {
            // LEFT OUTER JOIN keeps addresses that have no FlowCorrelation row; their Hostname
            // comes back NULL.
            get { return " LEFT OUTER JOIN FlowCorrelation ON FlowCorrelation.IPAddressSort = FlowStats.IPSort GROUP BY FlowStats.IPSort, FlowCorrelation.Hostname "; }
        }

        /// <summary>An endpoint without a resolved name shows its address.</summary>
        protected override INetflowReportRow CreateRow(IDataRecord record, long totalBytes, long totalPackets)
        {
            string ipSort = Convert.ToString(record["IPSort"]);
            string ip = Utils.IPFromIPSort(ipSort);
            // The DBNull test must come first, since casting DBNull to string throws. A NULL or
            // empty hostname falls back to the address.
            string hostname = record["Hostname"] == DBNull.Value || string.IsNullOrEmpty((string)record["Hostname"]) ? ip : (string)record["Hostname"];
            return new ValuesReportRow(totalBytes, totalPackets, Value("IPSort", ipSort), Value("IPAddress", ip), Value("Hostname", hostname), Value("Name", hostname));
        }
    }
}
