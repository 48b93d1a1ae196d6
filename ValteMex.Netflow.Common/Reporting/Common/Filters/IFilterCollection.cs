using System;
using System.Collections.Generic;

namespace ValteMex.Netflow.Reporting.Common.Filters
{
    /// <summary>
    /// The filters of one report: a netflow source, a time period and other filters keyed by
    /// prefix, written back as one filter id.
    /// </summary>
    public interface IFilterCollection : IEnumerable<INetflowFilter>, ICloneable
    {
        string FilterID { get; }
        INetflowSourceFilter NetflowSource { get; }
        ITimePeriodFilter PeriodFilter { get; set; }
        INetflowFilter ViewDefinitionFilter { get; set; }
        bool Ingress { get; }
        bool Egress { get; }
        FlowDirectionFilter.FlowDirectionType FlowDirection { get; set; }
        bool FlowDirectionIsSetManually { get; }
        string FilterIdWithOwnTimePeriodFilter(Func<ITimePeriodFilter, ITimePeriodFilter> ownTimePeriodFilterProvider, bool includeAlwaysFlowDirection);
        TFilterType GetFilter<TFilterType>(bool throwExceptionIfNotFound = false);
        bool Contains(Type filterType);
        void Add(INetflowFilter filter);
        void Remove(string prefix);
        void Include(string prefix, string[] ids);
        void Exclude(string prefix, string[] ids);
    }
}
