using System;

namespace ValteMex.Netflow.Reporting.Common.Filters
{
    /// <summary>The time window of a report.</summary>
    public interface ITimePeriodFilter : INetflowFilter
    {
        DateTime StartTime { get; }
        DateTime EndTime { get; }
    }
}
