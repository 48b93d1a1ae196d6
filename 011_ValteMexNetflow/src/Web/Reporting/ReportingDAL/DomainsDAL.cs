/*
 * Builds SWQL for the NetFlow domain top and detail functions, passing the rx and tx flags
 * through. It also provides a parameterized lookup of a post-DNS domain name by IP sort value.
 */
using System;
using System.Collections;
using System.Data;
using ValteMex.Netflow.Reporting.Common.Filters;

namespace ValteMex.Netflow.Web.Reporting.ReportingDAL
{
    public class DomainsDAL : ReportingDALBase
    {
        public static string GetDomainName(long ipSort)
        {
            var parameters = new System.Collections.Generic.Dictionary<string, object>();
            parameters.Add("IPSort", Convert.ToInt64(ipSort));
            // Needs an exact match on IPAddressSort; unlike the country lookup, there is no range
            // search.
            return (string)GetSingleSwqlParameter(@"SELECT Domain FROM Orion.NetFlow.CorrelationPostDNS WHERE IPAddressSort = @IPSort", parameters);
        }

        protected override string BuildTopQuery(IFilterCollection filters, int count, bool tx, bool rx, string topKey)
        {
            // The select-data clause is appended with no separator, so any columns it returns must
            // start with a comma.
            string swqlQuery = string.Concat(@"SELECT DomainName, NodeID, InterfaceID, TotalBytes, TotalPackets",
                      GetSelectDataClause(filters),
                      string.Format(@" FROM Orion.NetFlow.DomainsTop(Filter='{0}', Limit={1}, Rx={2}, Tx={3}, TopKey='{4}')",
                                    GetSwisFilterId(filters),
                                    count,
                                    rx,
                                    tx,
                                    topKey));
            return swqlQuery;
        }

        protected override string BuildDetailQuery(IFilterCollection filters, int count, bool includeAbsolute, bool tx, bool rx, ArrayList ids, int interval)
        {
            // The detail query uses the interval-specific filter ID; count is not used and the
            // booleans are formatted as "True" or "False".
            string swqlQuery = string.Format(@"SELECT DomainName, StartTime, TotalBytes
              FROM Orion.NetFlow.DomainsDetail(Filter='{0}', TopKeys='{1}', Absolute={2}, Rx={3}, Tx={4})",
                            GetSwisFilterIdForInterval(filters, interval),
                            GetTopFilterSWQL(ids),
                            includeAbsolute,
                            rx,
                            tx);
            return swqlQuery;
        }

        public override DataTable GetTopTable(ReportingDS ds)
        {
            return ds.TopDomains;
        }

        public override DataTable GetDetailTable(ReportingDS ds)
        {
            return ds.DomainDetail;
        }

        /// <summary>
        /// Returns the same table as GetDetailTable, typed for detail reporting.
        /// </summary>
        public override IReportTableDetail GetDetailReportTable(ReportingDS ds)
        {
            return ds.DomainDetail;
        }
    }
}
