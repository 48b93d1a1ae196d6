/*
 * Maps an IPAddressToResolve to the three columns of its table, so that a bulk copier can read
 * each row by column position; Default is a shared instance.
 */
namespace ValteMex.Orion.NetFlow.PropertyAccessors
{
    /// <summary>
    /// The columns of NetFlowAddressToResolve, in table order.
    /// </summary>
    internal class IPAddressToResolvePropertyAccessor : PropertyAccessorBase<IPAddressToResolve>
    {
        public static readonly string[] IPAddressToResolveColumns = new[] { "IPAddress", "Reason", "Timestamp" };

        public static readonly IPAddressToResolvePropertyAccessor Default = new IPAddressToResolvePropertyAccessor();

        public override string[] Columns
        {
            get { return IPAddressToResolveColumns; }
        }

        public override object GetValue(IPAddressToResolve obj, int index)
        {
            switch (index)
            {
                case 0: return obj.IPAddress;
                // The enum is stored as its byte value, so the column holds a number, not a name;
                // index i here must stay matched to IPAddressToResolveColumns[i].
                case 1: return (byte)obj.Reason;
                case 2: return obj.Timestamp;
                default: throw new System.ArgumentOutOfRangeException("index");
            }
        }
    }
}
