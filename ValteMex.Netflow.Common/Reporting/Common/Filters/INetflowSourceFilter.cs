namespace ValteMex.Netflow.Reporting.Common.Filters
{
    /// <summary>The source of the flows: one node, identified by NodeID.</summary>
    public interface INetflowSourceFilter : INetflowFilter
    {
        long NodeID { get; }
    }
}
