/*
 * Carries a NodeInterfaceID and an expired count to event handlers; both are set once in the
 * constructor and exposed through read-only properties.
 */
using System;
namespace ValteMex.Orion.NetFlow
{
    class UnmanagedNodeInterfaceWarningEventArgs : EventArgs
    {
        NodeInterfaceID nodeInterface;
        int expiredCount;

        public UnmanagedNodeInterfaceWarningEventArgs(NodeInterfaceID nodeInterface, int expiredCount)
        {
            this.nodeInterface = nodeInterface;
            this.expiredCount = expiredCount;
        }

        public NodeInterfaceID NodeInterface
        {
            get { return nodeInterface; }
        }
        public int ExpiredCount
        {
            get { return expiredCount; }
        }
    }
}
