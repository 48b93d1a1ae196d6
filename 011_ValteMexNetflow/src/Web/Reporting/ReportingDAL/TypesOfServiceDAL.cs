/*
 * Builds SWQL for the NetFlow type-of-service top and detail functions, which take no rx or tx
 * arguments. It also looks up ToS names and DSCP values by ID. Detail data is loaded only when the
 * top table holds at least one row with a nonzero TosID.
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
    public class TypesOfServiceDAL : ReportingDALBase
    {
        #region Lookup Functions
        public static string GetTypeOfServiceName(int tosID)
        {
            // The numeric ID is appended to the query text; the helper is called without a
            // parameter dictionary.
            return (string)GetSingleSwqlParameter(@"SELECT ToSName FROM Orion.Netflow.TypesOfService WHERE ToSID=" + tosID);
        }
        public static string GetTypeOfServiceDSCP(int tosID)
        {
            return (string)GetSingleSwqlParameter(@"SELECT DSCP FROM Orion.Netflow.TypesOfService WHERE ToSID=" + tosID);
        }
        public static byte GetTypeOfServiceDSCPinByte(int tosID)
        {
            // The unboxing cast succeeds only when the result is a boxed byte; a null result
            // throws.
            return (byte)GetSingleSwqlParameter(@"SELECT DSCPinByte FROM Orion.Netflow.TypesOfService WHERE ToSID=" + tosID);
        }
        #endregion Lookup Functions

        protected override string BuildTopQuery(IFilterCollection filters, int count, bool tx, bool rx, string topKey)
        {
            // The tx and rx arguments are ignored. The select-data clause is appended directly, so
            // any columns it returns must carry their own leading comma.
            string swqlQuery = string.Concat(@"SELECT TosID, TosName, NodeID, InterfaceID, TotalBytes, TotalPackets",
                       GetSelectDataClause(filters),
                       string.Format(@" FROM Orion.NetFlow.TosTop(Filter='{0}', Limit={1}, TopKey='{2}')",
                                         GetSwisFilterId(filters),
                                         count,
                                         topKey));
            return swqlQuery;
        }

        protected override string BuildDetailQuery(IFilterCollection filters, int count, bool includeAbsolute, bool tx, bool rx, ArrayList ids, int interval)
        {
            // The detail query uses the interval-specific filter ID, the top keys and the absolute
            // flag only.
            string swqlQuery = string.Format(@"SELECT TosID, StartTime, TotalBytes
                FROM Orion.NetFlow.TosDetail(Filter='{0}', TopKeys='{1}', Absolute={2})",
                                GetSwisFilterIdForInterval(filters, interval),
                                GetTopFilterSWQL(ids),
                                includeAbsolute);
            return swqlQuery;
        }

        public override DataTable GetTopTable(ReportingDS ds)
        {
            return ds.TopToS;
        }

        public override DataTable GetDetailTable(ReportingDS ds)
        {
            return ds.ToSDetail;
        }

        public override IReportTableDetail GetDetailReportTable(ReportingDS ds)
        {
            return ds.ToSDetail;
        }

        public override bool ContinueWithDetailData(DataTable topTable)
        {
            // Both checks must pass, and the base check runs first.
            return base.ContinueWithDetailData(topTable) && IsTosSupported(topTable);
        }

        /// <summary>
        /// DataTable.Select with "TosID&lt;&gt;0" finds rows whose TosID is nonzero. An empty
        /// table, or one where every TosID is 0, returns false, so detail loading is skipped. A
        /// null table throws ArgumentNullException.
        /// </summary>
        public static bool IsTosSupported(DataTable topTable)
        {
            if (topTable == null)
                throw new ArgumentNullException("topTable");

            DataRow[] rows = topTable.Select("TosID<>0");
            return rows.Length != 0;
        }
    }
}
