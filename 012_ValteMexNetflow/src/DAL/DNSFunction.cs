/*
 * Names three DNS operations, refresh, scan and check, as an internal enum.
 */
namespace ValteMex.Netflow.DAL
{
    internal enum DNSFunction
    {
        Refresh,
        Scan,
        Check
    }
}
