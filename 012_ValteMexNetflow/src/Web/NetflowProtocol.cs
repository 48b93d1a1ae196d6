/*
 * Represents one protocol as a NetflowObject identified by a "NP:<number>..." ID, loading its long
 * and short names from ProtocolsDAL and building a FilterCollection from the same ID. The chart
 * methods build two-level SQL: an inner query groups flow rows into time buckets sized by the
 * filter period and is passed through TimePeriodSettingsHelper.FormatQueryForRetention, then an
 * outer query sums the inner rows per bucket and orders them by time. Static helpers supply the
 * icon path, an empty object list and a preview object.
 */
namespace ValteMex.Netflow.Web
{
    using System;
    using ValteMex.Logging;
    using ValteMex.Netflow.Reporting;
    using ValteMex.Orion.Web;
    using ValteMex.Netflow.Reporting.ReportingDAL;
    using ValteMex.Netflow.Web.DAL;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;
    using System.Text;

    public class NetflowProtocol : NetflowObject
    {
        // this is to provide access to the shared Logging framework.
        private static readonly Log _log = new Log();

        /// <summary>
        /// Gets the protocol number
        /// </summary>
        private readonly int _protocolNumber;


        /// <summary>
        /// Gets the short protocol name
        /// </summary>
        private readonly string _shortProtocolName;

        /// <summary>
        /// Gets the protocol Name
        /// </summary>
        private readonly string _longProtocolName;

        public NetflowProtocol(string netObjectId)
        {
            // An ID without the prefix throws ArgumentException without logging; a null ID throws
            // NullReferenceException here.
            if (netObjectId.StartsWith("NP:"))
            {
                this.NetObjectID = netObjectId;

                try
                {
                    const string numberRegexString = @"^NP:\d+";
                    // The regex keeps only the leading digits after the prefix, and Substring(3)
                    // drops "NP:", e.g. "NP:6;X" gives "NP:6" and then 6. With no digits the match
                    // is empty and Substring(3) throws ArgumentOutOfRangeException, which the
                    // catch logs and rethrows.
                    this._protocolNumber = Convert.ToInt32(new System.Text.RegularExpressions.Regex(numberRegexString).Match(netObjectId).Value.Substring(3));
                    // The call with false fills the long name returned by Name; the call with true
                    // fills ShortProtocolName.
                    this._longProtocolName = ProtocolsDAL.GetProtocolName(this._protocolNumber, false);
                    this._shortProtocolName = ProtocolsDAL.GetProtocolName(this._protocolNumber, true);

                    // Construct the filter last as we need properties like Name set.
                    this._filters = new FilterCollection(netObjectId.Substring(1));
                }
                catch (Exception exception)
                {
                    _log.Error(string.Format("Failed to construct a Netflow Protocol with NetObjectID \"{0}\": {1}", netObjectId, exception.Message), exception);
                    // The bare throw rethrows the original exception with its stack trace after
                    // logging, so a failed constructor never yields an instance.
                    throw;
                }
            }
            else
            {
                throw new ArgumentException("Cannot construct a NetflowProtocol from a key that does not begin with \"NP:\".");
            }
        }

        /// <summary>
        /// Gets the NetObject ID string for Filtering
        /// </summary>
        public override string UnfilteredNetObjectID
        {
            get
            {
                // Rebuilds the ID from the protocol number and the NetflowSource filter's
                // FilterID, e.g. 6 and "X" give "NP:6;X". That filter must implement
                // INetflowFilter or the cast throws.
                return string.Format("NP:{0};{1}", this._protocolNumber, ((INetflowFilter)this.Filters.NetflowSource).FilterID);
            }
        }

        /// <summary>
        /// Gets the name of the protocol
        /// </summary>
        override public string Name
        {
            get { return _longProtocolName; }
        }

        /// <summary>
        /// Gets the protocol number
        /// </summary>
        public int ProtocolNumber
        {
            get { return this._protocolNumber; }
        }

        /// <summary>
        /// Gets the short protocol name
        /// </summary>
        public string ShortProtocolName
        {
            get { return this._shortProtocolName; }
        }

        /// <summary>
        /// Gets the path to the icon for this protocol.
        /// </summary>
        public override string IconPath
        {
            get
            {
                return NetflowProtocol.GetIconPath(this._protocolNumber);
            }
        }

        public static string GetIconPath(int protocolNumber)
        {
            // Passes the "{0}" pattern and the protocol number to IconPathHelper.VerifyIconPath,
            // so the instance IconPath and this static method give the same result for the same
            // number.
            return IconPathHelper.VerifyIconPath("/NetPerfMon/images/Protocols/{0}", protocolNumber);
        }

        public string GetBytesChart()
        {
            // Public wrapper that exposes the protected bytes-chart SQL builder.
            return GetTotalBytesChartSQL();
        }

        public string GetPacketsChart()
        {
            // Public wrapper that exposes the protected packets-chart SQL builder.
            return GetTotalPacketsChartSQL();
        }

        /// <summary>
        /// The SQL used to show the summary chart for total bytes transmitted and received for this Protocol
        /// </summary>
        protected override string GetTotalBytesChartSQL()
        {
            StringBuilder sb1 = new StringBuilder();
            StringBuilder sb2 = new StringBuilder();

            // StartTime as float counts days, so multiplying by 1440/N buckets per day, flooring
            // and dividing back rounds down to an N-minute boundary. For N=5, 10:07 is 0.4215
            // days, times 288 is 121.4, floored to 121, and 121/288 gives 10:05. SQL integer
            // division truncates 1440/N when N does not divide 1440, e.g. 7 gives 205.
            string dateDiff = string.Format("CAST( (FLOOR( CAST(StartTime AS float) * (1440 / {0}) ) / (1440 / {0}))  AS smalldatetime) ",
                OrionWebHelper.GetSampleMinutes(this._filters.Period));

            // Both columns sum the same TotalBytes, so the received and transmitted series are
            // identical.
            sb1.AppendFormat(" SELECT {0} AS DateTime, SUM(TotalBytes) AS RecvBytes, SUM(TotalBytes) AS XmitBytes ", dateDiff);
            // This is appended with Append, not AppendFormat, so "{0}" stays as literal text in
            // the inner query handed to FormatQueryForRetention.
            sb1.Append(" FROM {0}").Append(" ");
            // The correlation join goes between FROM and WHERE only when the filters say they need
            // it.
            if (this._filters.RequiresCorrelationJoin)
            {
                sb1.Append(this._filters.GetCorrelationJoin());
            }
            sb1.Append(" WHERE ");
            sb1.Append(this._filters.FilterSQL);
            sb1.AppendFormat(" GROUP BY {0} ", dateDiff);

            // The outer query adds together inner rows that share a bucket, so the chart gets one
            // row per DateTime in time order.
            sb2.Append(" SELECT [DateTime], SUM(RecvBytes) AS RecvBytes, SUM(XmitBytes) AS XmitBytes FROM ( ");
            sb2.Append(TimePeriodSettingsHelper.FormatQueryForRetention(sb1.ToString(), this._filters));
            sb2.Append(" ) AS FlowStats ");
            sb2.Append(" GROUP BY [DateTime] ");
            sb2.Append(" ORDER BY [DateTime] ");

            return sb2.ToString();
        }

        /// <summary>
        /// The SQL used to show the summary chart for total packets transmitted and received for this Protocol
        /// </summary>
        protected override string GetTotalPacketsChartSQL()
        {
            StringBuilder sb1 = new StringBuilder();
            StringBuilder sb2 = new StringBuilder();

            // Uses the same bucket expression as the bytes chart, so the two charts line up on the
            // same time points.
            string dateDiff = string.Format("CAST( (FLOOR( CAST(StartTime AS float) * (1440 / {0}) ) / (1440 / {0}))  AS smalldatetime) ",
                OrionWebHelper.GetSampleMinutes(this._filters.Period));

            // As in the bytes chart, one TotalPackets sum fills both columns.
            sb1.AppendFormat(" SELECT {0} AS DateTime, SUM(TotalPackets) AS RecvPackets, SUM(TotalPackets) AS XmitPackets ", dateDiff);
            sb1.Append(" FROM {0}").Append(" ");
            if (this._filters.RequiresCorrelationJoin)
            {
                sb1.Append(this._filters.GetCorrelationJoin());
            }
            sb1.Append(" WHERE ");
            sb1.Append(this._filters.FilterSQL);
            sb1.AppendFormat(" GROUP BY {0} ", dateDiff);

            sb2.Append(" SELECT [DateTime], SUM(RecvPackets) AS RecvPackets, SUM(XmitPackets) AS XmitPackets FROM ( ");
            sb2.Append(TimePeriodSettingsHelper.FormatQueryForRetention(sb1.ToString(), this._filters));
            sb2.Append(" ) AS FlowStats ");
            sb2.Append(" GROUP BY [DateTime] ");
            sb2.Append(" ORDER BY [DateTime] ");

            return sb2.ToString();
        }


        protected override string GetUniqueVisitorsChartSQL()
        {
            StringBuilder sb1 = new StringBuilder();
            StringBuilder sb2 = new StringBuilder();

            string dateDiff = string.Format("CAST( (FLOOR( CAST(StartTime AS float) * (1440 / {0}) ) / (1440 / {0}))  AS smalldatetime) ",
                OrionWebHelper.GetSampleMinutes(this._filters.Period));

            // Counts distinct SourceIPSort values per bucket in the inner query.
            sb1.Append(" SELECT COUNT(DISTINCT SourceIPSort) AS Visitors, ").Append(dateDiff).Append(" AS DateTime ");
            sb1.Append(" FROM {0}").Append(" ");
            if (this._filters.RequiresCorrelationJoin)
            {
                sb1.Append(this._filters.GetCorrelationJoin());
            }
            sb1.Append(" WHERE ");
            sb1.Append(this._filters.FilterSQL);
            sb1.Append(" GROUP BY ").Append(dateDiff);

            // The outer SUM adds the per-bucket counts of any inner rows that share a DateTime.
            sb2.Append(" SELECT [DateTime], SUM(Visitors) AS Visitors FROM ( ");
            sb2.Append(TimePeriodSettingsHelper.FormatQueryForRetention(sb1.ToString(), this._filters));
            sb2.Append(" ) AS FlowStats ");
            sb2.Append(" GROUP BY [DateTime] ");
            sb2.Append(" ORDER BY [DateTime] ");

            return sb2.ToString();
        }


        public static IEnumerable<NetObject> GetAllObjects()
        {
            // Return an empty list as we're not currently providing list views for Protocols.
            return new List<NetObject>();
        }

        /// <summary>
        /// Gets the NetObject to show in the Preview Area
        /// </summary>
        /// <param name="viewLim">Current view Limitation</param>
        /// <returns>NetObject for the preview</returns>
        public static NetObject GetPreviewObject(Limitation viewLim)
        {
            // PreviewDAL picks the protocol ID for the view limitation, and NetObjectFactory turns
            // that ID into the object.
            return NetObjectFactory.Create(PreviewDAL.GetPreviewProtocol(viewLim));
        }
    }
}
