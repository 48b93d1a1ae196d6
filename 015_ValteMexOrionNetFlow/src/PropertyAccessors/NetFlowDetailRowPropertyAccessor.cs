/*
 * Supplies the column names and the per-column values of a NetFlowDetailRow, so that a bulk insert
 * can read each row by column position; Default is a shared instance.
 */
using ValteMex.Orion.NetFlow.AutoFlushing;

namespace ValteMex.Orion.NetFlow.PropertyAccessors
{
    /// <summary>
    /// The columns of a node's detail table (NetFlowDetail_node_interval), as InsertFlows copies them.
    /// </summary>
    internal class NetFlowDetailRowPropertyAccessor : PropertyAccessorBase<NetFlowDetailRow>
    {
        public static readonly NetFlowDetailRowPropertyAccessor Default = new NetFlowDetailRowPropertyAccessor();

        /// <summary>
        /// The position of each name is the index GetValue answers for it, so adding, removing or
        /// reordering a column means changing both lists in step.
        /// </summary>
        private static readonly string[] _columns =
        {
            "StartTime", "SourceIPSort", "SourcePort", "DestIPSort", "DestPort", "ToS", "InterfaceIDRx", "InterfaceIDTx",
            "Protocol", "TotalPackets", "TotalBytes"
        };

        public override string[] Columns { get { return _columns; } }

        public override object GetValue(NetFlowDetailRow row, int index)
        {
            switch (index)
            {
                case 0: return row.StartTime;
                case 1: return row.SourceIPSort;
                case 2: return row.SourcePort;
                case 3: return row.DestIPSort;
                case 4: return row.DestPort;
                case 5: return row.ToS;
                case 6: return row.InterfaceIDRx;
                case 7: return row.InterfaceIDTx;
                case 8: return row.Protocol;
                case 9: return row.TotalPackets;
                case 10: return row.TotalBytes;
                // Any index outside 0 to 10 throws, which is what a caller reading past the eleven
                // columns gets.
                default: throw new System.ArgumentOutOfRangeException("index");
            }
        }
    }
}
