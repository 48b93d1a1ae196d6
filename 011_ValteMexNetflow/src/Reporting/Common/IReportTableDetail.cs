namespace ValteMex.Netflow.Reporting.Common
{
    /// <summary>A detail table of a report: a key and a value per sample time.</summary>
    public interface IReportTableDetail
    {
    }
}
