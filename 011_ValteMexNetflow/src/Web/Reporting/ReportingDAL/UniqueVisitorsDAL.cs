/*
 * Supplies the unique-visitors top and detail SWQL queries and the ReportingDS tables that
 * ReportingDALBase runs and fills. Here the rows carry Caption rather than an IP sort key.
 */
using System;
using System.Collections;
using System.Data;

namespace ValteMex.Netflow.Web.Reporting.ReportingDAL
{
    using Filters = ValteMex.Netflow.Reporting.Common.Filters;
    public class UniqueVisitorsDAL : ReportingDALBase
    {
        protected override string BuildTopQuery(Filters.IFilterCollection filters, int count, bool tx, bool rx, string topKey)
        {
            string query = "SELECT Caption, NodeID, InterfaceID, TotalBytes, TotalPackets";

            // The tx and rx arguments are not used. Both directions are always requested, as the
            // quoted strings 'True' rather than interpolated booleans, and topKey is escaped by
            // doubling single quotes.
            query += $" FROM Orion.NetFlow.UniqueVisitorsTop(Filter='{GetSwisFilterId(filters)}', Limit={count}, Rx='True', Tx='True', TopKey='{topKey?.Replace("'", "''")}')";

            return query;
        }

        protected override string BuildDetailQuery(Filters.IFilterCollection filters, int count, bool includeAbsolute, bool tx, bool rx, ArrayList ids, int interval)
        {
            // Unlike the hosts detail query, this one passes no TopCount and ignores tx and rx.
            // TopKeys is the comma list that GetTopFilterSWQL builds from the ids.
            string query = $@"SELECT Caption, StartTime, TotalBytes
                FROM Orion.NetFlow.UniqueVisitorsDetail(Filter='{GetSwisFilterIdForInterval(filters, interval)}', TopKeys='{GetTopFilterSWQL(ids)}', Absolute={includeAbsolute}, Rx='True', Tx='True')";

            return query;
        }

        public override DataTable GetTopTable(ReportingDS ds)
        {
            return ds.TopUniqueVisitors;
        }

        public override DataTable GetDetailTable(ReportingDS ds)
        {
            return ds.UniqueVisitorsDetail;
        }

        public override IReportTableDetail GetDetailReportTable(ReportingDS ds)
        {
            return ds.UniqueVisitorsDetail;
        }


    }
}
