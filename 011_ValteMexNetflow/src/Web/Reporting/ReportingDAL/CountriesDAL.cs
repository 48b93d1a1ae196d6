/*
 * Builds SWQL for the NetFlow country top and detail functions, passing the rx and tx flags
 * through. It also provides parameterized lookups from an IP sort value to a country code and from
 * a code to a country name.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;

using ValteMex.Netflow.Common;
using ValteMex.Netflow.Web.Common;
using ValteMex.Netflow.Reporting.Common.Filters;

namespace ValteMex.Netflow.Web.Reporting.ReportingDAL
{
    public class CountriesDAL : ReportingDALBase
    {
        #region Lookup Functions
        public static string GetCountryCode(long ipSort)
        {
            var parameters = new System.Collections.Generic.Dictionary<string, object>();
            // The IP sort value is bound as a parameter, not concatenated into the query.
            parameters.Add("IPSort", Convert.ToInt64(ipSort));
            // Picks the row with the greatest Low not above the value. For example, with ranges
            // starting at 100 and 200, IPSort 150 returns the row with Low 100.
            return (string)GetSingleSwqlParameter(@"SELECT TOP 1 CountryCode FROM Orion.NetFlow.IP2Country WHERE Low<=@IPSort ORDER BY Low DESC", parameters);
        }

        public static string GetCountryName(string countryCode)
        {
            var parameters = new System.Collections.Generic.Dictionary<string, object>();
            parameters.Add("CountryCode", countryCode);
            // A missing code yields whatever the helper returns for no row, cast to string.
            return (string)GetSingleSwqlParameter(@"SELECT Country FROM Orion.NetFlow.CountryCode WHERE CountryCode=@CountryCode", parameters);
        }
        #endregion Lookup Functions

        protected override string BuildTopQuery(IFilterCollection filters, int count, bool tx, bool rx, string topKey)
        {
            // The select-data clause is appended with no separator, so any columns it returns must
            // bring their own leading comma.
            string swqlQuery = string.Concat(@"SELECT CountryCode, CountryName, NodeID, InterfaceID, TotalBytes, TotalPackets",
                       GetSelectDataClause(filters),
                       string.Format(@" FROM Orion.NetFlow.CountriesTop(Filter='{0}', Limit={1}, Rx={2}, Tx={3}, TopKey='{4}')",
                                         GetSwisFilterId(filters),
                                         count,
                                         rx,
                                         tx,
                                         topKey));
            return swqlQuery;
        }

        protected override string BuildDetailQuery(IFilterCollection filters, int count, bool includeAbsolute, bool tx, bool rx, ArrayList ids, int interval)
        {
            // rx, tx and includeAbsolute are written as "True" or "False"; count is not used.
            string swqlQuery = string.Format(@"SELECT CountryCode, StartTime, TotalBytes
                  FROM Orion.NetFlow.CountriesDetail(Filter='{0}', TopKeys='{1}', Absolute={2}, Rx={3}, Tx={4})",
                                GetSwisFilterIdForInterval(filters, interval),
                                GetTopFilterSWQL(ids),
                                includeAbsolute,
                                rx,
                                tx);
            return swqlQuery;
        }

        public override DataTable GetTopTable(ReportingDS ds)
        {
            return ds.TopCountries;
        }

        public override DataTable GetDetailTable(ReportingDS ds)
        {
            return ds.CountryDetail;
        }

        /// <summary>
        /// Returns the same table as GetDetailTable, typed for detail reporting.
        /// </summary>
        public override IReportTableDetail GetDetailReportTable(ReportingDS ds)
        {
            return ds.CountryDetail;
        }
    }
}
