/*
 * Turns an application filter's ids into one parenthesised SQL condition on SourcePort, DestPort
 * and Protocol. The base class calls Where once for both sides, or once per side. Each id becomes
 * a bracketed test, joined to the rest with OR, or with AND when the filter excludes.
 */
using System;
using System.Text;
using ValteMex.Netflow.Reporting.Common.Filters;

namespace ValteMex.Netflow.Reporting.Filters.SQL
{
    /// <summary>
    /// Applications "A:22.T,80" (port, optionally TCP or UDP only; -1 the unknown application): the
    /// source port on the Tx side, the destination port on the Rx side.
    /// </summary>
    internal class ApplicationFilterSqlProvider : FilterSqlProviderBase
    {
        /// <summary>
        /// The set of ports known as services or multi-port applications. An include filter for -1
        /// therefore matches ports outside this set.
        /// </summary>
        private const string UnknownPorts = "IN (SELECT Port FROM ServicePorts WHERE Enabled=1 UNION SELECT AppID FROM MultiPortApps WHERE Enabled=1) ";

        protected override string Where(INetflowFilter filter, bool tx, bool rx)
        {
            bool exclusive = filter.IsExclusive;
            string outSQL = exclusive ? " AND " : " OR ";
            string comparison = exclusive ? " <> " : " = ";
            string op = string.Empty;
            var result = new StringBuilder(" ( ");
            foreach (string id in filter.FilterIDs)
            {
                string[] parts = id.Split('.');
                int port = Convert.ToInt32(parts[0]);
                // With no suffix both flags are true. "80.T" sets only tcp, and any other suffix
                // leaves both false.
                bool tcp = parts.Length == 1 || parts[1] == "T";
                bool udp = parts.Length == 1 || parts[1] == "U";
                result.AppendFormat("{0}(", op);
                if (port == -1)
                {
                    // Excluding the unknown application keeps flows whose ports are known.
                    string unknown = (exclusive ? "" : "NOT ") + UnknownPorts;
                    if (tx)
                        result.Append("SourcePort " + unknown);
                    if (rx)
                        result.Append((tx ? outSQL : "") + "DestPort " + unknown);
                }
                else
                {
                    result.Append("(");
                    if (tx)
                        result.AppendFormat("SourcePort {0} {1} ", comparison, port);
                    if (rx)
                        result.AppendFormat("{0} DestPort {1} {2} ", tx ? outSQL : "", comparison, port);
                    result.Append(")");
                    if (!exclusive)
                        result.AppendFormat("AND (Protocol = {0} OR Protocol = {1})", tcp ? 6 : 0, udp ? 17 : 0);
                }
                result.Append(")");
                op = outSQL;
            }
            return result.Append(" ) ").ToString();
        }
    }
}
