namespace ValteMex.Netflow.Reporting.Common.Filters
{
    public static class FilterExtensions
    {
        /// <summary>The period as the database sees it, or null when the period is not a TimePeriodDbFilter.</summary>
        public static TimePeriodDbFilter PeriodFilterDb(this IFilterCollection filters)
        {
            return filters.PeriodFilter as TimePeriodDbFilter;
        }
    }
}
