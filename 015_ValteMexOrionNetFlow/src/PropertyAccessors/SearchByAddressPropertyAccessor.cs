/*
 * Supplies column names and per-index row values for SearchByAddressValue through
 * PropertyAccessorBase. Index 0 gives the IPAddress converted by IPAddressIntToLong, index 1 gives
 * InterfaceID, and any other index throws ArgumentException.
 */
using ValteMex.Orion.NetFlow.Search;

namespace ValteMex.Orion.NetFlow.PropertyAccessors
{
    class SearchByAddressPropertyAccessor : PropertyAccessorBase<SearchByAddressValue>
    {
        public static readonly string[] SearchByAddressColumns = new string[] { "IPAddress", "InterfaceId" };

        #region Overrides of PropertyAccessorBase
        public override string[] Columns
        {
            get { return SearchByAddressColumns; }
        }

        public override object GetValue(SearchByAddressValue row, int index)
        {
            switch(index)
            {
                case 0:
                    return CommonPacketHelper.IPAddressIntToLong(row.IPAddress);
                case 1:
                    return row.InterfaceID;
                default:
                    throw new System.ArgumentException();
            }
        }
        #endregion

        /// <summary>
        /// The accessor holds no state, so one shared instance serves all callers.
        /// </summary>
        public static readonly SearchByAddressPropertyAccessor Default = new SearchByAddressPropertyAccessor();
    }
}
