/*
 * Lists the units, from minutes to years, for measuring a relative period.
 */
namespace ValteMex.Netflow.Web.Reporting
{
    public enum RelativeTimePeriodUnit
    {
        Minutes,
        Hours,
        Days,
        Months,
        Years
    }
}
