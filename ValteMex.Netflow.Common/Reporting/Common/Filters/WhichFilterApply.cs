using System;

namespace ValteMex.Netflow.Reporting.Common.Filters
{
    /// <summary>To which side of a flow a filter applies.</summary>
    [Flags]
    public enum WhichFilterApply
    {
        None = 0,
        Source = 1,
        Destination = 2,
        Both = Source | Destination
    }
}
