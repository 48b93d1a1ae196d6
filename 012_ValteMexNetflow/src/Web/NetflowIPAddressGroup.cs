/*
 * Models an IP address group in flow data, named by a key that starts with "NG:". The constructor
 * takes the numeric group ID from the key, loads the group's name and range bounds, and builds the
 * FilterCollection that the query builders read. Each chart builder joins the flow table to the
 * group tables through FilterCollection.GetGroupsJoin and keeps rows of this group. In the byte
 * and packet queries, destination matches count as received and source matches as transmitted; the
 * two halves are joined with UNION ALL, bucketed into sample slots, passed through
 * TimePeriodSettingsHelper.FormatQueryForRetention and summed per slot by an outer query.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using System.Text;
using ValteMex.Logging;

using ValteMex.Orion.Web;
using ValteMex.Orion.Web.Helpers;
using ValteMex.Orion.Web.DAL;
using ValteMex.Orion.Web.Charting.v2;
using ValteMex.Orion.Common;

using ValteMex.Netflow.Reporting;
using ValteMex.Netflow.DAL;
using ValteMex.Netflow.Reporting.ReportingDAL;
using ValteMex.Netflow.Web.DAL;
using ValteMex.Netflow.Web.Chart2;

namespace ValteMex.Netflow.Web
{
    public class NetflowIPAddressGroup : NetflowObject  
    {
        /// <summary>
        /// Constructor to create a NetflowIPAddressGroup object via an existing NetObject Key
        /// </summary>
        public NetflowIPAddressGroup(string netObjectId)
            : base()
        {
            // A null key fails here with NullReferenceException; only keys beginning with "NG:"
            // are parsed.
            if(netObjectId.StartsWith("NG:"))
            {
                this.NetObjectID = netObjectId;
                try
                {
                    //claim all of the digits following the keyword
                    string matcher = @"^NG:\d+";
                    // The pattern allows digits only, with no sign; "NG:12;3" gives 12. With no
                    // digits the match is empty, so Substring(3) throws, and more than 19 digits
                    // overflow Convert.ToInt64.
                    this._groupID = Convert.ToInt64(System.Text.RegularExpressions.Regex.Match(netObjectId, matcher).Value.Substring(3));
                    
                    this._groupName = IPGroupsDAL.GetIPAddressGroupName(this._groupID);
                    // Both range bounds are loaded as numbers and turned into strings by Double2IP
                    // before they are stored.
                    this._ipRangeStart = NetflowIPAddressGroupsDAL.Utility.Double2IP(IPGroupsDAL.GetIPAddressRangeStart(this._groupID));
                    this._ipRangeEnd = NetflowIPAddressGroupsDAL.Utility.Double2IP(IPGroupsDAL.GetIPAddressRangeEnd(this._groupID));
                                        
                    //needed to dynamically construct the preview page
                    this._filters = new FilterCollection(netObjectId.Substring(1));
                }
                catch (Exception ex)
                {
                    // Failures are logged with the key and rethrown unchanged; unlike the
                    // application constructor, there is no redirect.
                    _myLog.Error(string.Format("Failed to construct a NetflowIPAddressGroup with key \"{0}\": \"{1}\".", netObjectId, ex.Message), ex);
                    throw;
                }
            }
            else 
            {
                _myLog.DebugFormat("Failed to construct a NetflowIPAddressGroup with key \"{0}\".", netObjectId);
                // Keys with another prefix are logged only at debug level and rejected with
                // ArgumentException.
                throw new ArgumentException("Cannot construct a NetflowIPAddressGroup from a key that does not begin with \"NG:\".");
            }
        }
        public override string UnfilteredNetObjectID
        {
            get
            {
                // Rebuilds a key from the group ID and the FilterID of the netflow source filter
                // only, so any other filters in the original key are left out.
                return string.Format("NG:{0};{1}", this._groupID, ((INetflowFilter)this._filters.NetflowSource).FilterID);
            }
        }  
        public string GroupName
        {
            get
            {
                return this._groupName;
            }
        }
        public string GroupRangeStart
        {
            get
            {
                return this._ipRangeStart;
            }
        }
        public string GroupRangeEnd
        {
            get
            {
                return this._ipRangeEnd;
            }
        }
        public override string IconPath
        {
            get{ 
                // The icon is chosen by group ID through the static helper below.
                return GetIconPath(this._groupID);
            }
        }
        public static string GetIconPath(Int64 groupID)
        {
            // The group ID is passed to VerifyIconPath together with a folder template that holds
            // a {0} placeholder.
            return IconPathHelper.VerifyIconPath("/NetPerfMon/images/IPAddressGroups/{0}", groupID);
        }
        /// <summary>
        /// Returns the SQL text for the bytes chart, not chart data.
        /// </summary>
        public string GetBytesChart()
        {
            return GetTotalBytesChartSQL();
        }
        public string GetPacketsChart()
        {
            return GetTotalPacketsChartSQL();
        }
        public override string Name
        {
            get
            {
                return _groupName;
            }
        }

        /// <summary>
        /// Builds the bytes-per-slot query: the receive half joins on the destination address and
        /// the transmit half on the source address, and each fills only its own column.
        /// </summary>
        protected override string GetTotalBytesChartSQL()
        {
            StringBuilder innerQuery = new StringBuilder();
            StringBuilder outerQuery = new StringBuilder();
            
            // Same slot bucketing as the other builders: with 15 sample minutes there are 1440 /
            // 15 = 96 slots per day.
            string dateTimeSql = string.Format("CAST( (FLOOR( CAST(StartTime AS float) * (1440 / {0}) ) / (1440 / {0}))  AS smalldatetime) ", OrionWebHelper.GetSampleMinutes(this._filters.Period));

            innerQuery.AppendFormat(" SELECT {0} AS DateTime, SUM(TotalBytes) AS RecvBytes, NULL AS XmitBytes ", dateTimeSql);
            // Append leaves the literal "{0}" after FROM unformatted for FormatQueryForRetention.
            innerQuery.Append(" FROM {0}").Append(" ");
            if (this._filters.RequiresCorrelationJoin) innerQuery.Append(this._filters.GetCorrelationJoin());

            // The WHERE clause below names Groups.IPAddressGroupID, so the join text must expose
            // the group table under the alias Groups.
            innerQuery.Append(_filters.GetGroupsJoin(GropJoinType.DestinationIpAddress));
            innerQuery.Append(String.Format(" WHERE (Groups.IPAddressGroupID={0}) AND ", this._groupID));
            // The preceding clause ends in AND, so FilterSQL must supply a complete condition.
            innerQuery.Append(this._filters.FilterSQL);

            innerQuery.AppendFormat(" GROUP BY {0} ", dateTimeSql);
            // The UNION ALL sits on its own line, so it does not run into the GROUP BY text before
            // it.
            innerQuery.Append(String.Format("{0} UNION ALL{0}", Environment.NewLine));
            innerQuery.AppendFormat(" SELECT {0} AS DateTime, NULL AS RecvBytes, SUM(TotalBytes) AS XmitBytes ", dateTimeSql);
            innerQuery.Append(" FROM {0}").Append(" ");
            if (this._filters.RequiresCorrelationJoin) innerQuery.Append(this._filters.GetCorrelationJoin());

            innerQuery.Append(_filters.GetGroupsJoin(GropJoinType.SourceIpAddress));
            innerQuery.Append(String.Format(" WHERE (Groups.IPAddressGroupID={0}) AND ", this._groupID));
            innerQuery.Append(this._filters.FilterSQL);

            innerQuery.AppendFormat(" GROUP BY {0} ", dateTimeSql);

            // The outer SUM ignores the NULL half of each row and merges both directions into one
            // row per slot, ordered by time.
            outerQuery.Append(" SELECT [DateTime], SUM(RecvBytes) AS RecvBytes, SUM(XmitBytes) AS XmitBytes FROM ( ");
            outerQuery.Append(TimePeriodSettingsHelper.FormatQueryForRetention(innerQuery.ToString() , this._filters));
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

            innerQuery.AppendFormat(" SELECT {0} AS DateTime, SUM(TotalPackets) AS RecvPackets, NULL AS XmitPackets ", dateTimeSql);
            innerQuery.Append(" FROM {0}").Append(" ");
            if (this._filters.RequiresCorrelationJoin) innerQuery.Append(this._filters.GetCorrelationJoin());

            // Destination-address matches fill RecvPackets and source-address matches fill
            // XmitPackets.
            innerQuery.Append(_filters.GetGroupsJoin(GropJoinType.DestinationIpAddress));
            innerQuery.Append(String.Format(" WHERE (Groups.IPAddressGroupID={0}) AND ", this._groupID));
            innerQuery.Append(this._filters.FilterSQL);

            innerQuery.AppendFormat(" GROUP BY {0} ", dateTimeSql);
            innerQuery.Append(String.Format("{0}UNION ALL{0}", Environment.NewLine));
            innerQuery.AppendFormat(" SELECT {0} AS DateTime, NULL AS RecvPackets, SUM(TotalPackets) AS XmitPackets ", dateTimeSql);
            innerQuery.Append(" FROM {0}").Append(" ");
            if (this._filters.RequiresCorrelationJoin) innerQuery.Append(this._filters.GetCorrelationJoin());

            innerQuery.Append(_filters.GetGroupsJoin(GropJoinType.SourceIpAddress));
            innerQuery.Append(String.Format(" WHERE (Groups.IPAddressGroupID={0}) AND ", this._groupID));
            innerQuery.Append(this._filters.FilterSQL);

            innerQuery.AppendFormat(" GROUP BY {0} ", dateTimeSql);

            outerQuery.Append(" SELECT [DateTime], SUM(RecvPackets) AS RecvPackets, SUM(XmitPackets) AS XmitPackets FROM ( ");
            outerQuery.Append(TimePeriodSettingsHelper.FormatQueryForRetention(innerQuery.ToString(), this._filters));
            outerQuery.Append(" ) AS FlowStats ");
            outerQuery.Append(" GROUP BY [DateTime] ");
            outerQuery.Append(" ORDER BY [DateTime] ");
            return outerQuery.ToString();
        }
        /// <summary>
        /// Builds one SELECT that counts distinct SourceIPSort values per slot for this group, with
        /// no transmit half.
        /// </summary>
        protected override string GetUniqueVisitorsChartSQL()
        {
            StringBuilder innerQuery = new StringBuilder();
            StringBuilder outerQuery = new StringBuilder();

            string dateTimeSql = string.Format("CAST( (FLOOR( CAST(StartTime AS float) * (1440 / {0}) ) / (1440 / {0}))  AS smalldatetime) ", OrionWebHelper.GetSampleMinutes(this._filters.Period));

            innerQuery.Append(" SELECT COUNT(DISTINCT SourceIPSort) AS Visitors, ").Append(dateTimeSql).Append(" AS DateTime ");
            innerQuery.Append(" FROM {0}").Append(" ");
            if (this._filters.RequiresCorrelationJoin) innerQuery.Append(this._filters.GetCorrelationJoin());

            // This builder alone uses the DestIpAddress_SourceIpAddress_SourceGroupsTable join
            // type; the WHERE below still filters on Groups.IPAddressGroupID.
            innerQuery.Append(_filters.GetGroupsJoin(GropJoinType.DestIpAddress_SourceIpAddress_SourceGroupsTable));
            innerQuery.Append(String.Format(" WHERE (Groups.IPAddressGroupID={0}) AND ", this._groupID));
            innerQuery.Append(this._filters.FilterSQL);

            innerQuery.Append(" GROUP BY ").Append(dateTimeSql);

            // The outer query sums the visitor counts that come back for each slot and orders the
            // slots by time.
            outerQuery.Append(" SELECT [DateTime], SUM(Visitors) AS Visitors FROM ( ");
            outerQuery.Append(TimePeriodSettingsHelper.FormatQueryForRetention(innerQuery.ToString(), this._filters));
            outerQuery.Append(" ) AS FlowStats ");
            outerQuery.Append(" GROUP BY [DateTime] ");
            outerQuery.Append(" ORDER BY [DateTime] ");
            return outerQuery.ToString();    
        }
        public static NetObject GetPreviewObject(Limitation viewLim)
        {
            // The preview object is built by NetObjectFactory from the key that PreviewDAL returns
            // for the given limitation.
            return NetObjectFactory.Create(PreviewDAL.GetPreviewIPAddressGroup(viewLim));
        }
        public static IEnumerable<NetObject> GetAllObjects()
        {
            // Returns a new empty list on every call.
            return new System.Collections.Generic.List<NetObject>();
        }

        #region "Private Members"

        /// <summary>
        /// The group ID is set only by the constructor and is written into every WHERE clause and
        /// into UnfilteredNetObjectID.
        /// </summary>
        long _groupID;
        string _groupName;
        string _ipRangeStart;
        string _ipRangeEnd;

        /// <summary>
        /// One static logger is shared by all instances.
        /// </summary>
        private static readonly Log _myLog = new Log();
        #endregion

    }
}
