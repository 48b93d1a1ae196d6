/*
 * Declares a data-access contract that returns a byte-keyed map of byte values.
 */
namespace ValteMex.Orion.NetFlow
{
    using System.Collections.Generic;

    #region NetFlow_2.2
    internal interface IMonitoredProtocolDAL
    {
        Dictionary<byte, byte> EnumerateProtocol();
    }
    #endregion
}
