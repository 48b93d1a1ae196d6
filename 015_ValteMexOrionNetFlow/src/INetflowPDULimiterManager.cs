/*
 * Reports whether flow limits exist or are needed, each node's limit, the global minimum flow
 * count, and recomputes the balance.
 */
namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// Summary description for NetFlowPDULimiter.
    /// </summary>
    internal interface INetflowPDULimiterManager
    {
        bool ExistLimitation { get; }
        bool IsNodeLimited(int nodeid);
        bool NeedLimitation { get; }
        int NodeLimitation(int nodeid);
        int GlobalLimitationMinimumFlows { get; }
        void RefreshBalance();

    }
}
