using System;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.NetFlow
{
#pragma warning disable 618
    /// <summary>
    /// Event data carrying the count of search sets.
    /// </summary>
    internal class SearchSetEventArgs : EventArgs
    {
        /// <summary>
        /// Number of ValteMex.NetFlow.Service.Searchset
        /// </summary>
        private int count;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="count">the count of search sets</param>
        public SearchSetEventArgs(int count)
        {
            this.count = count;
        }

        /// <summary>
        /// Number of ValteMex.NetFlow.Service.Searchset
        /// </summary>
        public int Count
        {
            // Fixed when the event is created.
            get { return this.count; }
        }
    }
#pragma warning restore 618
}
