using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ValteMex.Netflow.Reporting
{
    /// <summary>The WHERE text and display names the list filters share.</summary>
    internal static class ReportingFilterSql
    {
        /// <summary>
        /// " (col1 IN (a,b) OR col2 IN (a,b)) "; exclusive: " (col1 NOT IN (a,b) AND col2 NOT IN (a,b)) ".
        /// A null column is left out.
        /// </summary>
        public static string InList(IEnumerable<string> ids, bool exclusive, string column1, string column2)
        {
            string list = string.Join(",", ids);
            string op = exclusive ? " NOT IN " : " IN ";
            IEnumerable<string> tests = new[] { column1, column2 }.Where(c => c != null).Select(c => c + op + "(" + list + ")");
            return " (" + string.Join(exclusive ? " AND " : " OR ", tests) + ") ";
        }

        /// <summary>"traffic to/from A, B or C"; exclusive: "excluding traffic to/from A, B and C".</summary>
        public static string Names(IEnumerable<string> names, bool exclusive, string caption)
        {
            var list = names.ToList();
            var result = new StringBuilder(exclusive ? "excluding " + caption : caption);
            for (int i = 0; i < list.Count; i++)
            {
                if (i > 0)
                    result.Append(i == list.Count - 1 ? (exclusive ? " and " : " or ") : ", ");
                result.Append(list[i]);
            }
            return result.ToString();
        }
    }
}
