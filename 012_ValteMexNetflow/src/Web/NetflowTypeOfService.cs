/*
 * Represents one type-of-service entry as a Netflow net object, built from an ID of the form
 * "NTS:<number>;..." and used to produce chart SQL for that entry. The string constructor parses
 * the number, loads the name and DSCP values through TypesOfServiceDAL, and builds the filter
 * collection that every chart SQL builder reads. The three SQL builders follow one pattern: bucket
 * StartTime into sample intervals, aggregate per bucket under the filter SQL, pass the text
 * through TimePeriodSettingsHelper.FormatQueryForRetention, then re-aggregate and sort by bucket.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ValteMex.Orion.Web;
using ValteMex.Netflow.Reporting;
using ValteMex.Netflow.Web.UI;
using ValteMex.Netflow.Web.DAL;
using ValteMex.Netflow.Reporting.ReportingDAL;
using ValteMex.Logging;
using System.Text.RegularExpressions;

namespace ValteMex.Netflow.Web
{
    public class NetflowTypeOfService : NetflowObject
    {
        #region Constructor(s)
        /// <summary>
        /// Only configures logging from a file named after the executing assembly plus ".config",
        /// ignoring any failure; the ToS fields stay at their defaults, so the ID is 0 and the name
        /// is null.
        /// </summary>
        public NetflowTypeOfService()
        {
            try
            {
                // Create the log with default configuration.
                string configurationFile = 
                    System.Reflection.Assembly.GetExecutingAssembly().Location;
                ValteMex.Logging.Log.Configure(configurationFile + ".config");
            }
            catch (System.Exception)
            {
                // ignore
            }
        }
        public NetflowTypeOfService(string netObjectId)
        {
            // The prefix check is case-sensitive; any other ID is logged at debug level and
            // rejected with ArgumentException.
            if (netObjectId.StartsWith("NTS:"))
            {
                NetObjectID = netObjectId;
                try
                {
                    string icmpRegEx = @"^NTS:\d+";
                    // The regex takes the digits right after the prefix and Substring(4) drops
                    // "NTS:", e.g. "NTS:12;X:3" matches "NTS:12" and yields 12. With no digits the
                    // match is empty, Substring throws, and the catch logs and rethrows.
                    _tosID = System.Convert.ToInt32(new Regex(icmpRegEx).Match(netObjectId).Value.Substring(4));
                    _tosName = ValteMex.Netflow.Reporting.ReportingDAL.TypesOfServiceDAL.GetTypeOfServiceName(_tosID);
                                        _tosDSCP = ValteMex.Netflow.Reporting.ReportingDAL.TypesOfServiceDAL.GetTypeOfServiceDSCP(_tosID);
                    _tosDSCPinByte = ValteMex.Netflow.Reporting.ReportingDAL.TypesOfServiceDAL.GetTypeOfServiceDSCPinByte(_tosID);

                    // The filter collection receives the ID without its first character, e.g.
                    // "TS:12;X:3".
                    _filters = new FilterCollection(netObjectId.Substring(1));
                }
                catch (Exception e)
                {
                    _log.Error(String.Format("Failed to construct a NetflowTypeOfService with NetObjectID \"{0}\": \"{1}\".", netObjectId, e.Message), e);
                    // A bare throw keeps the original exception and stack trace for the caller
                    // after logging.
                    throw;
                }
            }
            else
            {
                _log.DebugFormat("Failed to construct a NetflowTypeOfService with key \"{0}\".", netObjectId);
                throw new ArgumentException("Cannot construct a NetflowTypeOfService from a key that does not begin with \"NTS:\".");
            }
        }
        #endregion

        #region Private Variables
        private static readonly Log _log = new Log();

        private readonly int _tosID;
        private readonly string _tosName;
        private readonly string _tosDSCP;
        private byte _tosDSCPinByte;
        #endregion
        
        /// <summary>
        /// Combines the ToS number with only the source filter's ID, e.g. "NTS:12;&lt;source filter
        /// ID&gt;", so the other filters of the current ID are not carried over.
        /// </summary>
        public override string UnfilteredNetObjectID
        {
            get
            {
                return String.Format("NTS:{0};{1}",
                                      _tosID,
                                      ((INetflowFilter)Filters.NetflowSource).FilterID);
            }
        }
        public string DSCP
        {
            get
            {
                return _tosDSCP;
            }
        }
        public string ToSName
        {
            get
            {
                return _tosName;
            }
        }
        public override string IconPath
        {
            get
            {
                return GetIconPath(_tosName);
            }
        }
        public static string GetIconPath(string tosName)
        {
            return IconPathHelper.VerifyIconPath("/Orion/TrafficAnalysis/images/ToS/ToS_{0}.gif", tosName, "common");
        }
        /// <summary>
        /// Returns SQL text for the bytes chart, not chart data; GetPacketsChart does the same for
        /// packets.
        /// </summary>
        public string GetBytesChart()
        {
            return GetTotalBytesChartSQL();
        } 
        public string GetPacketsChart()
        {
            return GetTotalPacketsChartSQL();
        }

        #region INetObject Members
        public override string Name
        {
            get { return _tosName; }
        }
        #endregion

        #region Private Methods
        protected override string GetTotalBytesChartSQL()
        {
            StringBuilder sbQueryBytes = new StringBuilder();
            StringBuilder sbSelectBytes = new StringBuilder();
            // Casting a datetime to float counts days, and 1440/minutes is buckets per day. With
            // 15-minute samples, 12:07 is 0.5049 days, times 96 is 48.47, floored to 48, divided
            // by 96 is 0.5, i.e. 12:00.
            string strDateColumn = String.Format(
                "CAST( (FLOOR( CAST(StartTime AS float) * (1440 / {0}) ) / (1440 / {0}))  AS smalldatetime) ",
                OrionWebHelper.GetSampleMinutes(_filters.Period));
            // Received and transmitted columns are both SUM(TotalBytes), so they carry the same
            // value.
            sbQueryBytes.AppendFormat(
                " SELECT {0} AS DateTime, SUM(TotalBytes) AS RecvBytes, SUM(TotalBytes) AS XmitBytes ", strDateColumn);
            // The table name stays a literal {0} placeholder in this text, which is handed with
            // the filters to FormatQueryForRetention.
            sbQueryBytes.Append(" FROM {0}").Append(" ");

            // The join text is added only when the filters ask for it, and it has to sit between
            // FROM and WHERE for the SQL to stay valid.
            if (_filters.RequiresCorrelationJoin)
            {
                sbQueryBytes.Append(_filters.GetCorrelationJoin());
            }

            sbQueryBytes.Append(" WHERE ");
            sbQueryBytes.Append( _filters.FilterSQL );

            sbQueryBytes.AppendFormat(" GROUP BY {0} ", strDateColumn);

            // The outer query sums the inner rows again per DateTime, so a bucket appearing more
            // than once in the retention-formatted text ends up as one row, and rows come out in
            // time order.
            sbSelectBytes.Append(" SELECT [DateTime], SUM(RecvBytes) AS RecvBytes, SUM(XmitBytes) AS XmitBytes FROM ( ");
            sbSelectBytes.Append(TimePeriodSettingsHelper.FormatQueryForRetention(sbQueryBytes.ToString(), _filters));
            sbSelectBytes.Append(" ) AS FlowStats ");
            sbSelectBytes.Append(" GROUP BY [DateTime] ");
            sbSelectBytes.Append(" ORDER BY [DateTime] ");

            return sbSelectBytes.ToString();
        }
        protected override string GetTotalPacketsChartSQL()
        {
            StringBuilder sbQueryPackets = new StringBuilder();
            StringBuilder sbSelectPackets = new StringBuilder();

            string strDateColumn = String.Format(
                "CAST( (FLOOR( CAST(StartTime AS float) * (1440 / {0}) ) / (1440 / {0}))  AS smalldatetime) ",
                OrionWebHelper.GetSampleMinutes(_filters.Period));
            // Same layout as the bytes query, with TotalPackets in both packet columns.
            sbQueryPackets.AppendFormat(
                " SELECT {0} AS DateTime, SUM(TotalPackets) AS RecvPackets, SUM(TotalPackets) AS XmitPackets ", strDateColumn);
            sbQueryPackets.Append(" FROM {0}").Append(" ");

            if (_filters.RequiresCorrelationJoin)
            {
                sbQueryPackets.Append(_filters.GetCorrelationJoin());
            }

            sbQueryPackets.Append(" WHERE ");
            sbQueryPackets.Append( _filters.FilterSQL );

            sbQueryPackets.AppendFormat(" GROUP BY {0} ", strDateColumn);

            sbSelectPackets.Append(" SELECT [DateTime], SUM(RecvPackets) AS RecvPackets, SUM(XmitPackets) AS XmitPackets FROM ( ");
            sbSelectPackets.Append(TimePeriodSettingsHelper.FormatQueryForRetention(sbQueryPackets.ToString(), _filters));
            sbSelectPackets.Append(" ) AS FlowStats ");
            sbSelectPackets.Append(" GROUP BY [DateTime] ");
            sbSelectPackets.Append(" ORDER BY [DateTime] ");

            return sbSelectPackets.ToString();
        }
        protected override string GetUniqueVisitorsChartSQL()
        {
            StringBuilder sbQueryVisitors = new StringBuilder();
            StringBuilder sbSelectVisitors = new StringBuilder();

            string strDateColumn = String.Format(
                "CAST( (FLOOR( CAST(StartTime AS float) * (1440 / {0}) ) / (1440 / {0}))  AS smalldatetime) ",
                OrionWebHelper.GetSampleMinutes(_filters.Period));
            // Counts distinct SourceIPSort values per bucket; the outer SUM adds the per-row
            // counts rather than recounting distinct sources.
            sbQueryVisitors.Append(" SELECT COUNT(DISTINCT SourceIPSort) AS Visitors, ").Append(strDateColumn).Append(" AS DateTime ");
            sbQueryVisitors.Append(" FROM {0}").Append(" ");

            if (_filters.RequiresCorrelationJoin)
            {
                sbQueryVisitors.Append(_filters.GetCorrelationJoin());
            }

            sbQueryVisitors.Append(" WHERE ");
            sbQueryVisitors.Append( _filters.FilterSQL );

            sbQueryVisitors.Append(" GROUP BY ").Append(strDateColumn);

            sbSelectVisitors.Append(" SELECT [DateTime], SUM(Visitors) AS Visitors FROM ( ");
            sbSelectVisitors.Append(TimePeriodSettingsHelper.FormatQueryForRetention(sbQueryVisitors.ToString(), _filters));
            sbSelectVisitors.Append(" ) AS FlowStats ");
            sbSelectVisitors.Append(" GROUP BY [DateTime] ");
            sbSelectVisitors.Append(" ORDER BY [DateTime] ");

            return sbSelectVisitors.ToString();
        }
        #endregion

        #region NetObject Factory methods
        /// <summary>
        /// Creates the preview object from the ID that PreviewDAL returns for the given limitation.
        /// </summary>
        public static NetObject GetPreviewObject(Limitation viewLim)
        {
            return NetObjectFactory.Create(PreviewDAL.GetPreviewTypeOfService(viewLim));
        }

        /// <summary>
        /// Returns an empty list on every call.
        /// </summary>
        public static IEnumerable<NetObject> GetAllObjects()
        {
            return new List<NetObject>();
        }
        #endregion 
   }
}
