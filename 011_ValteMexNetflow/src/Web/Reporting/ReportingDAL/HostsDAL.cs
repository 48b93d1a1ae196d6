/*
 * Maps between a host's IP sort key and its name through the NetFlow DNS correlation entity. It
 * also supplies the endpoint top and detail SWQL queries and the ReportingDS tables that
 * ReportingDALBase runs and fills when it builds a hosts report. Each top row carries IPSort, and
 * the detail query returns IPSort, StartTime and TotalBytes for the chosen keys.
 */
using System;
using System.Net;
using System.Data;
using System.Collections;
using System.Collections.Generic;


using ValteMex.Logging;
using ValteMex.Netflow.Reporting.Common.Filters;
using ValteMex.Netflow.Strings;
using Utils = ValteMex.Netflow.Reporting.Common.Filters.Utils;

namespace ValteMex.Netflow.Web.Reporting.ReportingDAL
{
    using Filters = ValteMex.Netflow.Reporting.Common.Filters;
    public class HostsDAL : ReportingDALBase
    {
        private static readonly Log _log = new Log();

        /// <summary>
        /// Takes the IP sort key as a decimal string. Any exception is logged and answered with the
        /// dotted IP built from the key, whether Convert.ToInt64 cannot parse the string or the
        /// query fails. A null or empty hostname gets the same answer, so the result is a name or
        /// that dotted form.
        /// </summary>
        public static string GetHostname(string ipSort)
        {
            string hostname;

            try
            {
                // Query for hostname
                string query = $"SELECT Hostname FROM Orion.NetFlow.CorrelationPostDNS WHERE IPAddressSort=@IPSort";
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("IPSort", Convert.ToInt64(ipSort));
                hostname = (string) GetSingleSwqlParameter(query, parameters);
            }
            catch (Exception ex)
            {
                // Return the dot-delimited IP address if no hostname found
                _log.WarnFormat("Failure obtaining hostname for IPSort {0}: {1}", ipSort, ex);
                return Utils.IPFromIPSort(ipSort);
            }

            if (string.IsNullOrEmpty(hostname))
            {
                // Return the dot-delimited IP address if no hostname found
                return Utils.IPFromIPSort(ipSort);
            }
            else
            {
                return hostname;
            }
        }

        public static bool TryGetIPAddress(string hostname, out IPAddress ipAddr)
        {
            // The appended % makes the LIKE a prefix match, so "web" also matches "webserver01".
            // TOP 1 keeps a single address when several hostnames share that prefix.
            var parameters = new Dictionary<string, object>
            {
                { "name", hostname + "%" }
            };

            var q = "SELECT TOP 1 IPAddress " +
                    "FROM Orion.NetFlow.CorrelationPostDNS " +
                    "WHERE Hostname LIKE @name";

            var obj = SWISHelper.ExecuteScalar(q, parameters);
            // When nothing matches, the scalar comes back as null or DBNull. The out value is then
            // IPAddress.None and the method reports false.
            if (obj == null || obj == DBNull.Value)
            {
                ipAddr = IPAddress.None;
                return false;
            }

            ipAddr = IPAddress.Parse(obj.ToString());
            return true;
        }
        
        protected override string BuildTopQuery(Filters.IFilterCollection filters, int count, bool tx, bool rx, string topKey)
        {
            // A query that selects neither direction is rejected before any SWQL is built.
            if (!rx && !tx) throw new ArgumentException("At least one of \"tx\" and \"rx\" must be true.");

            // GetSelectDataClause adds the ingress and/or egress byte and packet columns that the
            // filter's direction asks for.
            string query = "SELECT IPSort, IPAddress, HostName, NodeID, InterfaceID, TotalBytes, TotalPackets" + GetSelectDataClause(filters);

            // Booleans interpolate as True or False. Single quotes in topKey are doubled to fit
            // inside the SWQL string literal, and a null topKey becomes an empty literal.
            query += $" FROM Orion.NetFlow.EndpointsTop(Filter='{GetSwisFilterId(filters)}', Limit={count}, Rx={rx}, Tx={tx}, TopKey='{topKey?.Replace("'", "''")}')";
            return query;
        }

        protected override string BuildDetailQuery(Filters.IFilterCollection filters, int count, bool includeAbsolute, bool tx, bool rx, ArrayList ids, int interval)
        {
            // Interval 0 filters on the whole period, and any higher interval filters on one slice
            // of it. TopKeys is the comma-separated list of keys taken from the top query's rows.
            string query = $@"SELECT IPSort, StartTime, TotalBytes
                    FROM Orion.NetFlow.EndpointsDetail(Filter='{GetSwisFilterIdForInterval(filters, interval)}', TopKeys='{GetTopFilterSWQL(ids)}', Absolute={includeAbsolute}, Rx={rx}, Tx={tx}, TopCount={count})";

            return query;
        }

        public override DataTable GetTopTable(ReportingDS ds)
        {
            return ds.TopHosts;
        }

        public override DataTable GetDetailTable(ReportingDS ds)
        {
            return ds.HostDetail;
        }

        public override IReportTableDetail GetDetailReportTable(ReportingDS ds)
        {
            return ds.HostDetail;
        }
    }
}
