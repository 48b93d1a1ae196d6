/*
 * Lists the kinds of relative time period: generic, last hour and today.
 */
namespace ValteMex.Netflow.Web.Reporting
{
    public enum RelativeTimePeriodType
    {
        Generic,
        LastHour,
        Today
    }
}
