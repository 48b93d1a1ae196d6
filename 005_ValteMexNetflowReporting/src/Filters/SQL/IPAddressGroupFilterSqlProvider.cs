using System.Linq;
using ValteMex.Netflow.Reporting.Common.Filters;

namespace ValteMex.Netflow.Reporting.Filters.SQL
{
    /// <summary>
    /// IP address groups "G:3,4": the source address in an enabled group of the list on the Tx side, the
    /// destination on the Rx side. A report that joins the groups itself (IPGroupsDAL, native info
    /// "Groups") gets the list in a temporary table and the condition its native join continues.
    /// </summary>
    internal class IPAddressGroupFilterSqlProvider : FilterSqlProviderBase
    {
        private const string InGroupSql = "EXISTS (SELECT 1 FROM IPAddressGroups g WHERE g.Enabled=1 AND g.IPAddressGroupID IN ({0}) AND {1} BETWEEN g.IPRangeStart AND g.IPRangeEnd)";

        /// <summary>
        /// Native: closes the report's "((EXISTS (... AND " around the other address and adds the joined
        /// group, e.g. "IPAddressGroupID IN (SELECT IPAddressGroupID FROM #Groups)) OR Groups.IPAddressGroupID
        /// IN (SELECT IPAddressGroupID FROM #Groups))"; exclusive: AND ... NOT IN.
        /// </summary>
        public override string GetSqlWhere(INetflowFilter filter, NativeFilterInfo nativeFilterInfo)
        {
            if (nativeFilterInfo == null)
                return base.GetSqlWhere(filter, null);
            string list = string.Format("(SELECT IPAddressGroupID FROM #{0})", nativeFilterInfo.TempTableName);
            return string.Format("IPAddressGroupID IN {0}) {1} {2}.IPAddressGroupID {3}IN {0})", list,
                filter.IsExclusive ? "AND" : "OR", nativeFilterInfo.TableAlias, filter.IsExclusive ? "NOT " : string.Empty);
        }

        public override string GetSqlTempTableDeclaration(INetflowFilter filter, NativeFilterInfo nativeFilterInfo)
        {
            if (nativeFilterInfo == null)
                return string.Empty;
            return string.Format(@"
CREATE TABLE #{0} (IPAddressGroupID int PRIMARY KEY)
INSERT INTO #{0} SELECT IPAddressGroupID FROM IPAddressGroups WHERE IPAddressGroupID IN ({1})", nativeFilterInfo.TempTableName, string.Join(",", Numbers(filter)));
        }

        public override string GetSqlTempTableDrop(NativeFilterInfo nativeFilterInfo)
        {
            return nativeFilterInfo == null ? string.Empty : string.Format("DROP TABLE #{0}", nativeFilterInfo.TempTableName);
        }

        protected override string Where(INetflowFilter filter, bool tx, bool rx)
        {
            string list = string.Join(",", Numbers(filter));
            string not = filter.IsExclusive ? "NOT " : string.Empty;
            string source = tx ? not + string.Format(InGroupSql, list, "SourceIPSort") : null;
            string dest = rx ? not + string.Format(InGroupSql, list, "DestIPSort") : null;
            return " (" + string.Join(filter.IsExclusive ? " AND " : " OR ", new[] { source, dest }.Where(s => s != null)) + ") ";
        }
    }
}
