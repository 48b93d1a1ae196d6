namespace ValteMex.Netflow.Reporting.Common
{
    /// <summary>A report table that knows the period its rows were loaded for.</summary>
    public interface IReportBaseTable
    {
        ValteMex.Netflow.Web.Reporting.TimePeriodUiDbInfo Period { get; set; }
    }
}
