/*
 * Extends WhichFilterApply with a Contains test that is true only when every bit of compareTo is
 * set in type; a zero compareTo always matches.
 */
using ValteMex.Netflow.Reporting.Entities;
using System.Data.SqlClient;
using ValteMex.Netflow.Reporting.Common.Filters;

namespace ValteMex.Netflow.Reporting.Filters
{
    public static class WhichFilterApplyHelper
    {
        public static bool Contains(this WhichFilterApply type, WhichFilterApply compareTo)
        {
            return (type & compareTo) == compareTo;
        }
    }
}
