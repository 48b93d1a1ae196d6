/*
 * Unit of traffic measured, bytes or packets; Unknown is the zero default.
 */
namespace ValteMex.Netflow.Web.Utility
{
    public enum DataType
    {
        Unknown = 0,
        Bytes = 1,
        Packets = 2
    }
}
