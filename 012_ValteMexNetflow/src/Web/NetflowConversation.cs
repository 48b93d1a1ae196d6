/*
 * Represents traffic between two hosts, identified by a key of the form "NC:<ip1>-<ip2>;<filters>"
 * that the constructor splits into two numeric IP sort values and a filter collection. The derived
 * IDs, display name and address properties are rebuilt from those sort values.
 * GetConversationBytesTransferredChartSQL combines them with the parsed filters into a query that
 * reports bytes per time bucket in each direction. Hostnames are resolved through HostsDAL when
 * the object is built.
 */
using System;
using System.Collections.Generic;
using System.Text;

using ValteMex.Logging;
using ValteMex.Netflow.Reporting;
using ValteMex.Netflow.Reporting.ReportingDAL;
using ValteMex.Netflow.Web.DAL;
using ValteMex.Orion.Web;

namespace ValteMex.Netflow.Web
{
    public class NetflowConversation : NetflowObject
    {
        private static readonly Log _log = new Log();

        private readonly string _ipSort1;
        private readonly string _ipSort2;

        private readonly string _hostname1;
        private readonly string _hostname2;

        public NetflowConversation(string netObjectId)
        {
            if (netObjectId.StartsWith("NC:"))
            {
                NetObjectID = netObjectId;

                try
                {
                    // Everything after the first ";" becomes the filter string. For
                    // "NC:100-200;xyz" the filters get "xyz", idRange becomes "NC:100-200" and
                    // then "100-200", so _ipSort1 is "100" and _ipSort2 is "200".
                    _filters = new FilterCollection(netObjectId.Substring(netObjectId.IndexOf(";") + 1));

                    string idRange = netObjectId.Substring(0, netObjectId.IndexOf(";"));
                    idRange = idRange.Substring(3);
                    // The split is at the first "-".
                    _ipSort1 = idRange.Substring(0, idRange.IndexOf("-"));
                    _ipSort2 = idRange.Substring(idRange.IndexOf("-") + 1);

                    // long.Parse rejects non-numeric sort values. That exception, like a key with
                    // no ";" (which makes Substring(0, -1) throw), is caught below and rethrown as
                    // ArgumentException.
                    _hostname1 = HostsDAL.GetHostname(long.Parse(_ipSort1));
                    _hostname2 = HostsDAL.GetHostname(long.Parse(_ipSort2));
                }
                catch (Exception ex)
                {
                    _log.Error("Failure parsing NetflowConversation key: " + netObjectId, ex);
                    throw new ArgumentException("Failure parsing NetObject key.", ex);
                }
            }
            else
            {
                throw new ArgumentException("Cannot construct a NetflowConversation from a key that does not begin with \"NC:\".");
            }
        }

        #region NetflowObject implementation
        public override string UnfilteredNetObjectID
        {
            // With IPRange "C:100-200;" and FilterID "7" the format gives "NC:100-200;;7", and
            // replacing ";;" yields "NC:100-200;7", a key that keeps only the NetflowSource
            // filter.
            get { return string.Format("N{0};{1}", IPRange, Filters.NetflowSource.FilterID).Replace(";;", ";"); }
        }

        public override string Name
        {
            // Both hostnames are looked up again on every read instead of using _hostname1 and
            // _hostname2.
            get { return string.Format("Between {0} and {1}", Netflow.Reporting.ReportingDAL.HostsDAL.GetHostname(long.Parse(_ipSort1)), Netflow.Reporting.ReportingDAL.HostsDAL.GetHostname(long.Parse(_ipSort2))); }
        }
        #endregion

        #region Properties
        public string IPRange
        {
            // The trailing ";" is what UnfilteredNetObjectID later collapses with its own
            // separator.
            get { return string.Format("C:{0}-{1};", _ipSort1, _ipSort2); }
        }

        public string IPSort1
        {
            get { return _ipSort1; }
        }

        public string IPSort2
        {
            get { return _ipSort2; }
        }

        public string IPAddress1
        {
            get { return Utils.IPFromIPSort(_ipSort1); }
        }

        public string IPAddress2
        {
            get { return Utils.IPFromIPSort(_ipSort2); }
        }

        public string Hostname1
        {
            get { return _hostname1; }
        }

        public string Hostname2
        {
            get { return _hostname2; }
        }
        #endregion

        #region Static helper methods
        public static string GetIconPath()
        {
            return IconPathHelper.VerifyIconPath("/NetPerfMon/images/Conversations/{0}", "default");
        }
        #endregion 

        #region IChartableNetflowObject members
        public string GetBytesChart()
        {
            return GetTotalBytesChartSQL();
        }

        public string GetPacketsChart()
        {
            return GetTotalPacketsChartSQL();
        }

        protected override string GetTotalBytesChartSQL()
        {
            return GetConversationBytesTransferredChartSQL();
        }

        protected override string GetTotalPacketsChartSQL()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected override string GetUniqueVisitorsChartSQL()
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion

        #region Custom chart SQL
        public string GetConversationBytesTransferredChartSQL()
        {
            StringBuilder sqlDirection1 = new StringBuilder();
            StringBuilder sqlDirection2 = new StringBuilder();
            // Rounds StartTime down to the sampling interval: the datetime is cast to fractional
            // days, multiplied by buckets per day (1440 minutes divided by the sample minutes),
            // floored and divided back. With 15-minute samples, 10:07 becomes 10:00.
            string allRecordDatesColumn = string.Format(
                "CAST( (FLOOR( CAST(StartTime AS float) * (1440 / {0}) ) / (1440 / {0}))  AS smalldatetime) ",
                OrionWebHelper.GetSampleMinutes(_filters.Period));

            //Direction1
            sqlDirection1.AppendFormat(" SELECT {0} AS DateTime, SUM(TotalBytes) AS RecvBytes, NULL AS XmitBytes ", allRecordDatesColumn);
            // "{0}" is appended as literal text and is not formatted here, so it is still present
            // in the query handed to FormatQueryForRetention.
            sqlDirection1.Append(" FROM {0}").Append(" ");
            // Filters that need the correlation join get it before WHERE, in both halves of the
            // UNION.
            if (_filters.RequiresCorrelationJoin)
                sqlDirection1.Append(_filters.GetCorrelationJoin());

            // Traffic from host 2 to host 1 fills RecvBytes, the bytes host 1 received, and this
            // half leaves XmitBytes NULL.
            sqlDirection1.AppendFormat(" WHERE (SourceIPSort={0}) AND (DestIPSort={1}) AND", _ipSort2, _ipSort1);
            
            // The WHERE text ends in AND, so FilterSQL must supply the remaining condition.
            sqlDirection1.Append(_filters.FilterSQL);
            sqlDirection1.AppendFormat(" GROUP BY {0} ", allRecordDatesColumn);
            //Ends Direction1

            sqlDirection1.Append("\n UNION ALL \n");

            //Direction2
            sqlDirection1.AppendFormat(" SELECT {0} AS DateTime, NULL AS RecvBytes, SUM(TotalBytes) AS XmitBytes ", allRecordDatesColumn);
            sqlDirection1.Append(" FROM {0}").Append(" ");
            if (_filters.RequiresCorrelationJoin)
                sqlDirection1.Append(_filters.GetCorrelationJoin());

            // The reverse direction, host 1 to host 2, fills XmitBytes.
            sqlDirection1.AppendFormat(" WHERE (SourceIPSort={0}) AND (DestIPSort={1}) AND", _ipSort1, _ipSort2);

            sqlDirection1.Append(_filters.FilterSQL);
            sqlDirection1.AppendFormat(" GROUP BY {0} ", allRecordDatesColumn);
            //Ends Direction2

            sqlDirection2.Append(" SELECT [DateTime], SUM(RecvBytes) AS RecvBytes, SUM(XmitBytes) AS XmitBytes FROM ( ");
            // Both halves are built in sqlDirection1. sqlDirection2 wraps the retention-adjusted
            // union and sums per bucket so each DateTime gets one row, and SUM ignores the NULL
            // column coming from the other half.
            sqlDirection2.Append(TimePeriodSettingsHelper.FormatQueryForRetention(sqlDirection1.ToString(), _filters));
            sqlDirection2.Append(" ) AS FlowStats ");
            sqlDirection2.Append(" GROUP BY [DateTime] ");
            sqlDirection2.Append(" ORDER BY [DateTime] ");

            return sqlDirection2.ToString();
        }
        #endregion

        #region Transferred Report Related Methods
        public ConversationDetailsReport GetConversationDetails()
        {
            return new ConversationDetailsReport(0, _filters, _ipSort1, _ipSort2);
        }
        #endregion

        public static IEnumerable<NetObject> GetAllObjects()
        {
            // Always returns an empty list, so no conversations are offered for enumeration.
            return new List<NetObject>();
        }

        public static NetObject GetPreviewObject(Limitation viewLim)
        {
            NetObject id = NetObjectFactory.Create(PreviewDAL.GetPreviewConversation(viewLim));            
            return id;
        }
    }
}
