/*
 * Models one application in flow data, named by a key that starts with "NA:". The constructor
 * takes the application part of the key into an ApplicationID, loads its short and long names and
 * builds the FilterCollection that the query builders read. The byte and packet builders each join
 * two SELECTs with UNION ALL: flows whose destination port is the application's port count as
 * received, and flows whose source port matches count as transmitted. Both halves bucket StartTime
 * into sample slots, go through TimePeriodSettingsHelper.FormatQueryForRetention, and an outer
 * query sums them per slot in time order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Text.RegularExpressions;
using ValteMex.Logging;

using ValteMex.Netflow.Web.DAL;
using ValteMex.Netflow.Reporting;
using ValteMex.Orion.Common;
using ValteMex.Orion.Web;
using ValteMex.Orion.Web.Charting.v2;
using ValteMex.Orion.Web.Helpers;
using ValteMex.Netflow.Reporting.ReportingDAL;
using ValteMex.Netflow.Web.Chart2;

namespace ValteMex.Netflow.Web
{
    public class NetflowApplication:NetflowObject  
    {
        /// <summary>
        /// Constructor to create a Netflow Application object via an existing NetObject Key
        /// </summary>
        public NetflowApplication(string netObjectId) : base()
        {
            // A null key fails here with NullReferenceException before any logging; only keys
            // beginning with "NA:" are parsed.
            if(netObjectId.StartsWith("NA:"))
            {
                this.NetObjectID = netObjectId;
                try
                {
                    //claim all of the first set of digits
                    string matcher = @"^NA:-?\d+(\.(T|U))?";
                    // The pattern takes "NA:", an optional minus sign, the digits and an optional
                    // ".T" or ".U"; for "NA:80.T;5" the match is "NA:80.T".
                    string firstMatch = System.Text.RegularExpressions.Regex.Match(netObjectId, matcher, RegexOptions.IgnoreCase).Value;
                    // No match means the key has no digits after "NA:"; the user is sent to the
                    // error page and Redirect with true ends the response.
                    if (firstMatch == string.Empty)
                    {
                        _log.Error(String.Format("Failed to construct a NetflowApplication with key \"{0}\"", netObjectId));
                        String errorMessage = "Unknown application. Possible application was deleted.";
                        HttpContext.Current.Response.Redirect(String.Format("/Orion/TrafficAnalysis/PreviewError.aspx?Message={0}", errorMessage), true);
                    }
                    // The same pattern is run again and Substring(3) drops "NA:", so "NA:80.T;5"
                    // hands "80.T" to ApplicationID.
                    this._appID= new ApplicationID( System.Text.RegularExpressions.Regex.Match(netObjectId, matcher, RegexOptions.IgnoreCase).Value.Substring(3));
                    // The true and false flags fetch two names for the same AppID: ShortName
                    // returns the first and Name the second.
                    this._shortName = ApplicationsDAL.GetApplicationName(this._appID.AppID, true);
                    this._longName = ApplicationsDAL.GetApplicationName(this._appID.AppID, false);

                    //needed to dynamically construct the preview page
                    this._filters = new FilterCollection(netObjectId.Substring(1));
                }
                catch (Exception ex)
                {
                    // Any failure while parsing or loading is logged with the key, the user is
                    // redirected to the error page, and the original exception is rethrown.
                    _log.Error(String.Format("Failed to construct a NetflowApplication with key \"{0}\": \"{1}\".", netObjectId, ex.Message), ex);
                    String errorMessage = "Unknown application. Possible application was deleted.";
                    System.Web.HttpContext.Current.Response.Redirect(String.Format("/Orion/TrafficAnalysis/PreviewError.aspx?Message={0}", errorMessage), true);
                    throw;
                }
            }
            else
            {
                _log.DebugFormat("Failed to construct a NetflowApplication with key \"{0}\".", netObjectId);
                // Keys with another prefix are logged only at debug level and rejected with
                // ArgumentException.
                throw new ArgumentException("Cannot construct a NetflowApplication from a key that does not begin with \"NA:\".");
            }
        }
        /// <summary>
        /// Returns a new empty list on every call.
        /// </summary>
        public static IEnumerable<NetObject> GetAllObjects()
        {
            return new System.Collections.Generic.List<NetObject>();
        }
        /// <summary>
        /// The preview object is built by NetObjectFactory from the key that PreviewDAL returns for
        /// the given limitation.
        /// </summary>
        public static NetObject GetPreviewObject(Limitation viewLim)
        {
            return NetObjectFactory.Create(PreviewDAL.GetPreviewApplication(viewLim));
        }

        /// <summary>
        /// Rebuilds a key from the AppID and the FilterID of the netflow source filter only, so any
        /// other filters in the original key are left out.
        /// </summary>
        public override string UnfilteredNetObjectID
        {
            get
            {
                //Application ID (AppID)
                return string.Format("NA:{0};{1}", this._appID.AppID, ((INetflowFilter)this._filters.NetflowSource).FilterID);
            }
        }

        /// <summary>
        /// Returns the SQL text for the bytes chart, not chart data; it only exposes the protected
        /// builder.
        /// </summary>
        public string GetBytesChart()
        {
            return GetTotalBytesChartSQL();
        }
        public string GetPacketsChart()
        {
            return GetTotalPacketsChartSQL();
        }
        /// <summary>
        /// Builds the bytes-per-slot query; destination-port rows fill RecvBytes with a NULL
        /// XmitBytes and source-port rows do the reverse, so the outer SUM, which ignores NULLs,
        /// gives both columns for each slot.
        /// </summary>
        protected override string GetTotalBytesChartSQL()
        {
            StringBuilder innerQuery = new StringBuilder();
            StringBuilder outerQuery = new StringBuilder();

            // StartTime as a float is a count of days, so multiplying by 1440/m, flooring and
            // dividing back rounds it down to an m-minute slot; with m = 15, 10:07 falls in slot
            // 40 of 96 and becomes 10:00. The slots line up exactly only when m divides 1440.
            string dateTimeSql = string.Format("CAST( (FLOOR( CAST(StartTime AS float) * (1440 / {0}) ) / (1440 / {0}))  AS smalldatetime) ", OrionWebHelper.GetSampleMinutes(this._filters.Period));

            innerQuery.AppendFormat(" SELECT {0} AS DateTime, SUM(TotalBytes) AS RecvBytes, NULL AS XmitBytes ", dateTimeSql);
            // Append does not format, so the literal "{0}" after FROM stays in the text passed to
            // FormatQueryForRetention.
            innerQuery.Append(" FROM {0}").Append(" ");
            // The correlation join, when the filters need one, must come between FROM and WHERE.
            if (this._filters.RequiresCorrelationJoin) innerQuery.Append(this._filters.GetCorrelationJoin());

            // Port -1 selects flows on ports that no enabled service port and no enabled
            // multi-port app claims; the AppID values of MultiPortApps are compared with the port
            // column.
            if (this._appID.Port != -1)
            {
                innerQuery.Append(String.Format(" WHERE (DestPort={0}) AND ", this._appID.Port));
            }
            else
            {
                innerQuery.Append(" WHERE DestPort NOT IN (SELECT Port FROM ServicePorts WHERE Enabled=1 UNION SELECT AppID FROM MultiPortApps WHERE Enabled=1) AND ");
            }
            // Each flag that converts to 1 yields its protocol number, 6 for TCP and 17 for UDP,
            // otherwise 0; a TCP-only application gives "(Protocol = 6 OR Protocol = 0)".
            innerQuery.Append(string.Format("(Protocol = {0} OR Protocol = {1}) AND ", Convert.ToInt32(this._appID.TCP) * 6, Convert.ToInt32(this._appID.UDP) * 17));
            // The clause before this ends in AND, so FilterSQL must supply a complete condition.
            innerQuery.Append(this._filters.FilterSQL);

            // The bucket expression is repeated because SQL Server does not accept the DateTime
            // alias in GROUP BY.
            innerQuery.AppendFormat(" GROUP BY {0} ", dateTimeSql);
            innerQuery.Append("\n UNION ALL \n");
            // The transmit half mirrors the receive half with SourcePort in place of DestPort;
            // both halves must list columns in the same order for UNION ALL.
            innerQuery.AppendFormat(" SELECT {0} AS DateTime, NULL AS RecvBytes, SUM(TotalBytes) AS XmitBytes ", dateTimeSql);
            innerQuery.Append(" FROM {0}").Append(" ");
            if (this._filters.RequiresCorrelationJoin) innerQuery.Append(this._filters.GetCorrelationJoin());

            if (this._appID.Port != -1)
            {
                innerQuery.Append(String.Format(" WHERE (SourcePort={0}) AND ", this._appID.Port));
            }
            else
            {
                innerQuery.Append(" WHERE SourcePort NOT IN (SELECT Port FROM ServicePorts WHERE Enabled=1 UNION SELECT AppID FROM MultiPortApps WHERE Enabled=1) AND ");
            }
            innerQuery.Append(string.Format("(Protocol = {0} OR Protocol = {1}) AND ", Convert.ToInt32(this._appID.TCP) * 6, Convert.ToInt32(this._appID.UDP) * 17));
            innerQuery.Append(this._filters.FilterSQL);
            innerQuery.AppendFormat(" GROUP BY {0} ", dateTimeSql);

            // The outer query merges the receive and transmit rows of each slot into one row and
            // orders the result by slot.
            outerQuery.Append(" SELECT [DateTime], SUM(RecvBytes) AS RecvBytes, SUM(XmitBytes) AS XmitBytes FROM ( ");
            outerQuery.Append(TimePeriodSettingsHelper.FormatQueryForRetention(innerQuery.ToString(), this._filters));
            outerQuery.Append(" ) AS FlowStats ");
            outerQuery.Append(" GROUP BY [DateTime] ");
            outerQuery.Append(" ORDER BY [DateTime] ");

            return outerQuery.ToString();
        }
        /// <summary>
        /// Builds the same two-direction query as the bytes builder, over TotalPackets instead of
        /// TotalBytes.
        /// </summary>
        protected override string GetTotalPacketsChartSQL()
        {
            StringBuilder innerQuery = new StringBuilder();
            StringBuilder outerQuery = new StringBuilder();

            string dateTimeSql = string.Format("CAST( (FLOOR( CAST(StartTime AS float) * (1440 / {0}) ) / (1440 / {0}))  AS smalldatetime) ", OrionWebHelper.GetSampleMinutes(this._filters.Period));

            // Destination-port rows fill RecvPackets and source-port rows fill XmitPackets, with
            // NULL in the other column.
            innerQuery.AppendFormat(" SELECT {0} AS DateTime, SUM(TotalPackets) AS RecvPackets, NULL AS XmitPackets ", dateTimeSql);
            innerQuery.Append(" FROM {0}").Append(" ");
            if (this._filters.RequiresCorrelationJoin) innerQuery.Append(this._filters.GetCorrelationJoin());

            if (this._appID.Port != -1)
            {
                innerQuery.Append(String.Format(" WHERE (DestPort={0}) AND ", this._appID.Port));
            }
            else
            {
                innerQuery.Append(" WHERE DestPort NOT IN (SELECT Port FROM ServicePorts WHERE Enabled=1 UNION SELECT AppID FROM MultiPortApps WHERE Enabled=1) AND");
            }
            innerQuery.Append(string.Format("(Protocol = {0} OR Protocol = {1}) AND ", Convert.ToInt32(this._appID.TCP) * 6, Convert.ToInt32(this._appID.UDP) * 17));
            innerQuery.Append(this._filters.FilterSQL);
            innerQuery.AppendFormat(" GROUP BY {0} ", dateTimeSql);
            innerQuery.Append("\n UNION ALL \n");
            innerQuery.AppendFormat(" SELECT {0} AS DateTime, NULL AS RecvPackets, SUM(TotalPackets) AS XmitPackets ", dateTimeSql);
            innerQuery.Append(" FROM {0}").Append(" ");
            if (this._filters.RequiresCorrelationJoin) innerQuery.Append(this._filters.GetCorrelationJoin());

            if (this._appID.Port != -1)
            {
                innerQuery.Append(String.Format(" WHERE (SourcePort={0}) AND ", this._appID.Port));
            }
            else
            {
                innerQuery.Append(" WHERE SourcePort NOT IN (SELECT Port FROM ServicePorts WHERE Enabled=1 UNION SELECT AppID FROM MultiPortApps WHERE Enabled=1) AND");
            }
            innerQuery.Append(string.Format("(Protocol = {0} OR Protocol = {1}) AND ", Convert.ToInt32(this._appID.TCP) * 6, Convert.ToInt32(this._appID.UDP) * 17));
            innerQuery.Append(this._filters.FilterSQL);
            innerQuery.AppendFormat(" GROUP BY {0} ", dateTimeSql);

            // As with bytes, SUM ignores the NULL half of each row, so every slot gets both packet
            // totals.
            outerQuery.Append(" SELECT [DateTime], SUM(RecvPackets) AS RecvPackets, SUM(XmitPackets) AS XmitPackets FROM ( ");
            outerQuery.Append(TimePeriodSettingsHelper.FormatQueryForRetention(innerQuery.ToString(), this._filters));
            outerQuery.Append(" ) AS FlowStats ");
            outerQuery.Append(" GROUP BY [DateTime] ");
            outerQuery.Append(" ORDER BY [DateTime] ");
                        
            return outerQuery.ToString();
        }
        /// <summary>
        /// Counts visitors for the destination-port direction only, as the number of distinct
        /// SourceIPSort values per slot; the outer query then sums the rows that come back for each
        /// slot.
        /// </summary>
        protected override string GetUniqueVisitorsChartSQL()
        {
            StringBuilder innerQuery = new StringBuilder();
            StringBuilder outerQuery = new StringBuilder();

            string dateTimeSql = string.Format("CAST( (FLOOR( CAST(StartTime AS float) * (1440 / {0}) ) / (1440 / {0}))  AS smalldatetime) ", OrionWebHelper.GetSampleMinutes(this._filters.Period));

            // The bucket expression is appended as is and repeated in GROUP BY below, so both
            // places bucket the same way.
            innerQuery.Append(" SELECT COUNT(DISTINCT SourceIPSort) AS Visitors, ").Append(dateTimeSql).Append(" AS DateTime ");
            innerQuery.Append(" FROM {0}").Append(" ");
            if (this._filters.RequiresCorrelationJoin) innerQuery.Append(this._filters.GetCorrelationJoin());

            // For port -1, as in the byte and packet queries, only ports of no enabled service port
            // or multi-port app count.
            innerQuery.Append(String.Format(" WHERE {0} ", (this._appID.Port == -1) ? "DestPort NOT IN (SELECT Port FROM ServicePorts WHERE Enabled=1 UNION SELECT AppID FROM MultiPortApps WHERE Enabled=1) AND " : String.Format("(DestPort={0}) AND ", this._appID.Port)));
            // The same protocol rule as the byte and packet queries applies: a flag that converts
            // to 0 yields Protocol = 0.
            innerQuery.Append(String.Format("(Protocol = {0} OR Protocol = {1}) AND ", Convert.ToInt32(this._appID.TCP) * 6, Convert.ToInt32(this._appID.UDP) * 17));
            innerQuery.Append(this._filters.FilterSQL);
            
            innerQuery.Append(" GROUP BY ").Append(dateTimeSql);
            
            outerQuery.Append(" SELECT [DateTime], SUM(Visitors) AS Visitors FROM ( ");
            outerQuery.Append(TimePeriodSettingsHelper.FormatQueryForRetention(innerQuery.ToString(), this._filters));
            outerQuery.Append(" ) AS FlowStats ");
            outerQuery.Append(" GROUP BY [DateTime] ");
            outerQuery.Append(" ORDER BY [DateTime] ");
            
            return outerQuery.ToString();    
        }
        public override string Name
        {
            get
            {
                // Name returns the long name loaded by the constructor; ShortName below returns
                // the short one.
                return _longName;
            }
        }
        public override string IconPath
        {
            get
            {
                // The icon is chosen by port, so every application with port -1 gets the same icon
                // path.
                return GetIconPath(this._appID.Port);
            }
        }

        /// <summary>
        /// Returns an empty string for null or for any value that is not a string; otherwise every
        /// occurrence of the text of UNMONITORED_APP_VALUE is removed.
        /// </summary>
        public static string FilterOtherTrafficPort(object pName)
        {
            if ((pName == null) || !(pName is string))
            {
                return string.Empty;
            }

            string name = (string)pName;
            name = name.Replace(ReportingDS.UNMONITORED_APP_VALUE.ToString(), string.Empty);
            return name;
        }
        public static string GetIconPath(int port)
        {
            // The port is passed to VerifyIconPath together with a folder template that holds a
            // {0} placeholder.
            return IconPathHelper.VerifyIconPath("/NetPerfMon/images/Applications/{0}", port);
        }
        public string ShortName
        {
            get
            {
                return _shortName;
            }
        }
        public int Port
        {
            get
            {
                return _appID.Port;
            }
        }

        #region private fields
        /// <summary>
        /// Set only by the constructor and read by every query builder and by Port and IconPath.
        /// </summary>
        ApplicationID _appID;
        string _shortName;
        string _longName;
        /// <summary>
        /// One static logger is shared by all instances.
        /// </summary>
        private static readonly Log _log = new Log();
        #endregion
    }
}
