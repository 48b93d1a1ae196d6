/*
 * Reads attributes of an autonomous system by id through single-value SWQL lookups. It also gives
 * ReportingDALBase the top and detail queries and the dataset tables for the AS report. The
 * lookups format the integer id directly into the query text. The detail query is limited to the
 * given ids and passes the Rx and Tx flags.
 */
using System.Collections;
using System.Data;
using ValteMex.Netflow.Reporting.Common;
using ValteMex.Netflow.Reporting.Common.Filters;

namespace ValteMex.Netflow.Web.Reporting.ReportingDAL
{
    public class AutonomousSystemDAL : ReportingDALBase
    {
        // ReSharper disable InconsistentNaming
        public static string GetAsOrganization(int asID)
        // ReSharper restore InconsistentNaming
        {
            // Casts the value straight to string, without the DBNull check that the date lookups
            // below use.
            return (string)GetSingleSwqlParameter(string.Format(@"SELECT Organization FROM Orion.NetFlow.AutonomousSystems WHERE ID={0}", asID));
        }

        // ReSharper disable InconsistentNaming
        public static string GetAsName(int asID)
        // ReSharper restore InconsistentNaming
        {
            string temp = (string)GetSingleSwqlParameter(string.Format(@"SELECT Name FROM Orion.NetFlow.AutonomousSystems WHERE ID={0}", asID));

            //use the asId if the as name is undefined
            if (string.IsNullOrEmpty(temp))
            {
                return asID.ToString();
            }

            return temp;
        }

        // ReSharper disable InconsistentNaming
        public static string GetAsRegistrationDate(int asID)
        // ReSharper restore InconsistentNaming
        {
            object temp = GetSingleSwqlParameter(string.Format(@"SELECT RegistrationDate FROM Orion.NetFlow.AutonomousSystems WHERE ID={0}", asID));

            // Only DBNull maps to an empty string. Any other value that is not a string makes the
            // cast throw InvalidCastException.
            if (temp is System.DBNull)
            {
                return string.Empty;
            }
            else
            {
                return (string)temp;
            }
        }

        // ReSharper disable InconsistentNaming
        public static string GetAsLastUpdated(int asID)
        // ReSharper restore InconsistentNaming
        {
            object temp = GetSingleSwqlParameter(string.Format(@"SELECT LastUpdated FROM Orion.NetFlow.AutonomousSystems WHERE ID={0}", asID));

            // Same DBNull handling as GetAsRegistrationDate.
            if (temp is System.DBNull)
            {
                return string.Empty;
            }
            else
            {
                return (string)temp;
            }
        }

        protected override string BuildTopQuery(IFilterCollection filters, int count, bool tx, bool rx, string topKey)
        {
            string selectData = GetSelectDataClause(filters);

            string query = "SELECT AsID, AsName, NodeID, InterfaceID, TotalBytes, TotalPackets" + selectData + string.Format(@" FROM Orion.NetFlow.ASTop(Filter='{0}', Limit={1}, Rx={2}, Tx={3}, TopKey='{4}')", GetSwisFilterId(filters), count, rx, tx, topKey);
            return query;
        }

        protected override string BuildDetailQuery(IFilterCollection filters, int count, bool includeAbsolute, bool tx, bool rx, ArrayList ids, int interval)
        {
            return string.Format(@"SELECT AsID, StartTime, TotalBytes
                  FROM Orion.NetFlow.ASDetail(Filter='{0}', TopKeys='{1}', Absolute={2}, Rx={3}, Tx={4})", GetSwisFilterIdForInterval(filters, interval), GetTopFilterSWQL(ids), includeAbsolute, rx, tx);
        }
        public override DataTable GetTopTable(ReportingDS ds)
        {
            return ds.TopAs;
        }
        public override DataTable GetDetailTable(ReportingDS ds)
        {
            return ds.AsDetail;
        }

        public override IReportTableDetail GetDetailReportTable(ReportingDS ds)
        {
            return ds.AsDetail;
        }
    }
}
