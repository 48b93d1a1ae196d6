namespace ValteMex.Netflow.Reporting.Common.Filters
{
    /// <summary>The source of the flows: one interface, identified by InterfaceID.</summary>
    public interface INetflowInterfaceFilter : INetflowSourceFilter
    {
        long InterfaceID { get; }
    }
}
