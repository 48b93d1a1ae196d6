namespace ValteMex.Netflow.Web.Reporting
{
    /// <summary>A background web report whose detail covers the top rows a core chart shows.</summary>
    public interface IAsyncNTAResultCoreCharts : IAsyncNTAResult
    {
    }
}
