/*
 * A netflow filter that also exposes a numeric ClassID.
 */
namespace ValteMex.Netflow.Reporting.Common.Filters
{
    public interface INetflowCBQoSClassMapFilter : INetflowFilter
    {
        long ClassID { get; }
    }
}
