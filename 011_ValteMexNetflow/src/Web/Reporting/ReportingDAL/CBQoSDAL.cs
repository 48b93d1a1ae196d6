/*
 * Supplies CBQoS class-map report queries to ReportingDALBase, along with direct SWQL lookups for
 * policies. Both report queries embed StatsId, so it must be set before either query is built. Top
 * rows alias TotalBytes as TotalBytesDecimal, and only rows whose IsParent is false become top
 * keys. Detail loading is skipped when the top table's TotalBytes is zero. GetDetailTable queries
 * detail rows for a filter on its own and loads them into a new dataset.
 */
namespace ValteMex.Netflow.Web.Reporting.ReportingDAL
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using ValteMex.Netflow.Reporting.Common;
    using ValteMex.Netflow.Reporting.Common.Filters;

    // ReSharper disable InconsistentNaming
    public class CBQoSDAL : ReportingDALBase
    // ReSharper restore InconsistentNaming
    {


        public static string GetClassName(int policyID)
        {
            // policyID is concatenated into the query. The class-map name is found through the
            // join on CMID.
            return (string)GetSingleSwqlParameter(@"SELECT CMName FROM Orion.NetFlow.cbQoSPolicy cp 
JOIN Orion.NetFlow.cbQoSClassMap cm ON cp.CMID=cm.CMID WHERE PolicyID=" + policyID);
        }

        public ReportingDS GetDetailTable(IFilterCollection filters, int topCount, bool tx, bool rx, string statId)
        {
            // Set first because BuildDetailQuery embeds StatsId. An empty id list and interval 0
            // are passed.
            StatsId = statId;
            string query = this.BuildDetailQuery(filters, topCount /*N/A in detail query*/, false, tx, rx, new ArrayList(), 0);

            using (DataTable t = SWISHelper.Query(query))
            {
                ReportingDS r = new ReportingDS();
                // The reader copies the rows into the new dataset before the using block disposes
                // the queried table.
                IDataReader reader = t.CreateDataReader();
                r.CBQoSDetail.Load(reader);
                return r;
            }
        }
        public string StatsId { get; set; }

        protected override string BuildTopQuery(IFilterCollection filters, int count, bool tx, bool rx, string topKey)
        {
            // TotalBytes is aliased to TotalBytesDecimal, the column name that
            // ConvertDecimalTotalBytesToLong reads.
            string query = "SELECT ClassID, PolicyMapID, ClassName, TotalBytes AS TotalBytesDecimal, Direction, PolicyName, LastPolledValue, LastPolledIntervalLength, ObjectIndex, ParentObjectIndex, FullPath, IsParent";
            query += string.Format(@" FROM Orion.NetFlow.CBQoSTop(Filter='{0}', Limit='{1}', Rx={2}, Tx={3}, StatsID='{4}', TopKey='{5}')", GetSwisFilterId(filters), count, rx, tx, StatsId, topKey);
            return query;
        }

        protected override string BuildDetailQuery(IFilterCollection filters, int count, bool includeAbsolute, bool tx, bool rx, ArrayList ids, int interval)
        {
            // Direction comes from the filter's Egress and Ingress flags and replaces the tx and
            // rx arguments.
            tx = filters.Egress;
            rx = filters.Ingress;
            return string.Format(@"SELECT ClassID, StartTime, TotalBytes as TotalBytesDecimal
                FROM Orion.NetFlow.CBQoSDetail(Filter='{0}', TopKeys='{1}', Absolute={2}, Rx={3}, Tx={4}, StatsID='{5}')",
                GetSwisFilterIdForInterval(filters, interval), GetTopFilterSWQL(ids), includeAbsolute, rx, tx, StatsId);
        }

        public override DataTable GetTopTable(ReportingDS ds)
        {
            return ds.TopCBQoS;
        }

        public override DataTable GetDetailTable(ReportingDS ds)
        {
            return ds.CBQoSDetail;
        }

        public override IReportTableDetail GetDetailReportTable(ReportingDS ds)
        {
            return ds.CBQoSDetail;
        }
        // ReSharper disable InconsistentNaming
        public static bool IsCBQoSEnabled(int nodeId, int interfaceId)
        // ReSharper restore InconsistentNaming
        {
            // @InterfaceID=0 matches every interface of the node. The query yields at most one
            // row, holding 1.
            string query = @"SELECT TOP 1 1 AS Enabled FROM Orion.NetFlow.cbQoSPolicy p
JOIN Orion.NetFlow.Source s ON p.InterfaceID=s.InterfaceID
WHERE p.NodeID=@NodeID AND (p.InterfaceID=@InterfaceID OR @InterfaceID=0) AND s.cbQoSEnabled=1";
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("NodeID", nodeId);
            parameters.Add("InterfaceID", interfaceId);
            object data = GetSingleSwqlParameter(query, parameters);
            if (data != null)
            {
                int result = Convert.ToInt32(data);
                return (result == 1);
            }
            else
                return false;
        }

        public override bool ContinueWithDetailData(DataTable topTable)
        {
            // Tables that do not implement IReportTable get only the base check. Other tables also
            // need a TotalBytes above zero.
            if (topTable is IReportTable)
                // ReSharper disable InconsistentNaming
                return base.ContinueWithDetailData(topTable) && (topTable as IReportTable).TotalBytes > 0;
            // ReSharper restore InconsistentNaming
            return base.ContinueWithDetailData(topTable);
        }

        protected override bool AddRowToTopKeys(DataRow row)
        {
            // Parent classes stay in the top table but are kept out of the top keys. IsParent must
            // be a non-null boolean, or the cast throws.
            return (!((bool)row["IsParent"]));
        }

        // ReSharper disable InconsistentNaming
        public static DataTable GetCBQoSConfigurationDetails(int nodeId, int interfaceId, int policyId)
        // ReSharper restore InconsistentNaming
        {
            string query = @"SELECT PolicyName, Direction, ClassMapName, PolicyMapID, PolicyID, LastHourRate, LastDayRate, LastHourRatePerc, LastDayRatePerc, CMObjectIndex, ParentCMObjectIndex
FROM Orion.NetFlow.cbQoSConfigurationDetails(NodeID={0}, InterfaceID={1}, PolicyID={2})";
            DataTable data = SWISHelper.Query(string.Format(query, nodeId, interfaceId, policyId));
            return data;
        }

    }
}
