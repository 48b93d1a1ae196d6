
/*
 * Two enums, each with None as zero: flow export kinds, and sort direction.
 */
namespace ValteMex.Orion.NetFlow
{
    public enum NetFlowType
    {
        None = 0,
        NetFlow = 1,
        SFlow = 2,
        IPFIX = 3
    }

    /// <summary>
    /// ascending
    /// descending
    /// none
    /// </summary>
    public enum SortStyle
    {
        None = 0,
        Ascending = 1,
        Descending = 2
    }
}
