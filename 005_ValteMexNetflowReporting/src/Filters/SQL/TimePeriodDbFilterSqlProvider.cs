using System.Globalization;
using ValteMex.Netflow.Reporting.Common.Filters;

namespace ValteMex.Netflow.Reporting.Filters.SQL
{
    /// <summary>
    /// The period " (StartTime >= 'start' AND StartTime &lt; 'end')"; the last interval of a period
    /// includes its end.
    /// </summary>
    internal class TimePeriodDbFilterSqlProvider : FilterSqlProviderBase
    {
        private const string SqlTimeFormat = "yyyy'-'MM'-'dd'T'HH':'mm':'ss";

        protected override bool IsSided { get { return false; } }

        protected override string Where(INetflowFilter filter, bool tx, bool rx)
        {
            var period = (TimePeriodDbFilter)filter;
            return string.Format(CultureInfo.InvariantCulture, " (StartTime >= '{0}' AND StartTime {1} '{2}')",
                period.StartTime.ToString(SqlTimeFormat, CultureInfo.InvariantCulture), period.IsLastInterval ? "<=" : "<",
                period.EndTime.ToString(SqlTimeFormat, CultureInfo.InvariantCulture));
        }
    }
}
