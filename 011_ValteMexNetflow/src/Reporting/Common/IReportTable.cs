namespace ValteMex.Netflow.Reporting.Common
{
    /// <summary>A top table of the report data set with the total of its rows.</summary>
    public interface IReportTable
    {
        long TotalBytes { get; }
    }
}
