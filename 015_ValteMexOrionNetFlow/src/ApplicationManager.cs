using System;
using System.Data.SqlClient;
using ValteMex.NPM.Common.Logging;
using ValteMex.Orion.NetFlow.DAL;


using ValteMex.Netflow.Common;
using ValteMex.Orion.NetFlow.TopXXProcessing;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// Both is the bitwise union of TCP and UDP, so test it with HasFlag or a mask rather than an
    /// equality check.
    /// </summary>
    [Flags]
    public enum ApplicationProtocol
    {
        [System.ComponentModel.Description("None")]
        None = 0,
        [System.ComponentModel.Description("TCP")]
        TCP = 1,
        [System.ComponentModel.Description("UDP")]
        UDP = 2,
        [System.ComponentModel.Description("TCP,UDP")]
        Both = TCP | UDP
    }

    /// <summary>
    /// Both equals 3, the union of Source and Destination, so it matches either direction.
    /// </summary>
    [Flags]
    public enum ConditionDirection
    {
        /// <summary>
        /// Source port to condition (Source to Destination flow)
        /// </summary>
        Source = 0x1,
        /// <summary>
        /// Destination port to condition (Destination To Source)
        /// </summary>
        Destination = 0x2,
        /// <summary>
        /// Symettrical 
        /// </summary>
        Both = Source | Destination
    }


}
