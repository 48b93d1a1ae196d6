namespace ValteMex.Netflow.Reporting.Common.Filters
{
    /// <summary>
    /// One element of a filter id ("A:~22,80", "N:5", "T:Last 1 Hours"): its prefix, its ids and
    /// whether they are excluded.
    /// </summary>
    public interface INetflowFilter
    {
        bool IsViewDefinition { get; }
        string FilterID { get; }
        string[] FilterIDs { get; }
        bool IsExclusive { get; }
        bool RequiresCorrelationJoin { get; }
        string Prefix { get; }
        void Include(string[] ids);
        void Exclude(string[] ids);
        string GetName(string id);
        /// <summary>True when the filter's direction is part of its id (bidirectional layers).</summary>
        bool IsBidirectional { get; }
    }
}
