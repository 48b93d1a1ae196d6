using System;
using System.Collections.Generic;

namespace ValteMex.Orion.NetFlow.Cbqos
{
    /// <summary>
    /// The keys of the rows of a watched query that were added or changed, and of those deleted.
    /// </summary>
    internal class QueryChangedEventArgs : EventArgs
    {
        public QueryChangedEventArgs(IList<string> changedKeys, IList<string> deletedKeys)
        {
            ChangedKeys = changedKeys;
            DeletedKeys = deletedKeys;
        }

        public IList<string> ChangedKeys { get; private set; }
        public IList<string> DeletedKeys { get; private set; }
    }
}
