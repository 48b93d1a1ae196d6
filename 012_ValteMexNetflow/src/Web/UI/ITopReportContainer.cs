/*
 * Declares a report container that exposes its owner and the controls for the report, for errors
 * and for loading.
 */
using System.Web.UI;

namespace ValteMex.Netflow.Web.UI
{
    public interface ITopReportContainer
    {
        Control ReportControl { get; }
        Control ErrorControl { get; }
        Control LoadingControl { get; }
        TopUnifiedResourceBase Owner { get; set; }
    }
}
