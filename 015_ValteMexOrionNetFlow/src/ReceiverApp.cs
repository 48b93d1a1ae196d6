using System;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// The collector's receiver.
    /// </summary>
    public class ReceiverApp
    {
        /// <summary>
        /// Initial capacity of a node's flow cache for one interval.
        /// </summary>
        public static int FlowCacheInitialSize = 1000;
    }
}
