using System.Collections.Generic;
using System.Linq;
using ValteMex.Netflow.Reporting.Common.Filters;

namespace ValteMex.Netflow.Reporting.Filters.SQL
{
    /// <summary>
    /// A filter that adds no join and no temporary table. Sided filters override Where(filter, tx, rx):
    /// the condition on both sides, on the source side (Tx) or on the destination side (Rx).
    /// </summary>
    internal abstract class FilterSqlProviderBase : IFilterSqlProvider
    {
        public virtual string GetSqlWhere(INetflowFilter filter, NativeFilterInfo nativeFilterInfo)
        {
            return Where(filter, true, true);
        }

        public virtual string GetSqlJoin()
        {
            return string.Empty;
        }

        public virtual string GetSqlTempTableDeclaration(INetflowFilter filter, NativeFilterInfo nativeFilterInfo)
        {
            return string.Empty;
        }

        public virtual string GetSqlTempTableDrop(NativeFilterInfo nativeFilterInfo)
        {
            return string.Empty;
        }

        public virtual string GetSqlWhereTx(INetflowFilter filter)
        {
            return IsSided ? Where(filter, true, false) : string.Empty;
        }

        public virtual string GetSqlWhereRx(INetflowFilter filter)
        {
            return IsSided ? Where(filter, false, true) : string.Empty;
        }

        protected virtual bool IsSided { get { return true; } }

        protected abstract string Where(INetflowFilter filter, bool tx, bool rx);

        /// <summary>
        /// " (col1 IN (a,b) OR col2 IN (a,b)) "; exclusive: " (col1 NOT IN (a,b) AND col2 NOT IN (a,b)) ".
        /// A null column is left out.
        /// </summary>
        protected static string InList(IEnumerable<string> ids, bool exclusive, string column1, string column2)
        {
            string list = string.Join(",", ids);
            string op = exclusive ? " NOT IN " : " IN ";
            IEnumerable<string> tests = new[] { column1, column2 }.Where(c => c != null).Select(c => c + op + "(" + list + ")");
            return " (" + string.Join(exclusive ? " AND " : " OR ", tests) + ") ";
        }

        /// <summary>Each id as a number, so only digits reach the SQL text.</summary>
        protected static IEnumerable<string> Numbers(INetflowFilter filter)
        {
            return filter.FilterIDs.Select(id => long.Parse(id).ToString());
        }
    }
}
