// The namespace ValteMex.Netflow.Common lives in this assembly; its callers (001 Chart.cs imports it and uses
// nothing from it) need it to hold one type. Drop this file once the namespace holds a real one.
namespace ValteMex.Netflow.Common
{
    internal static class NetflowCommonAssembly
    {
    }
}
