/*
 * Exposes SearchByPortValue rows as two indexed columns, Port then InterfaceId, through the
 * PropertyAccessorBase contract. Columns supplies the names, and GetValue maps the same positions
 * onto the struct's properties, so the two lists must stay in the same order.
 */
using System;

namespace ValteMex.Orion.NetFlow.PropertyAccessors
{
    /// <summary>
    /// PropertyAccessor for the SearchByPort table.
    /// </summary>
    internal class SearchByPortPropertyAccessor : PropertyAccessorBase<SearchByPortValue>
    {
        public static readonly SearchByPortPropertyAccessor Default = new SearchByPortPropertyAccessor();

        /// <summary>
        /// Columns -- which will be created.
        /// </summary>
        public static readonly string[] SearchByPortColumns = new[] { 
                "Port", "InterfaceId"  
        };

        public override string[] Columns
        {
            get { return SearchByPortColumns; }
        }

        public override object GetValue(SearchByPortValue row, int index)
        {
            switch (index)
            {
                case 0:
                    return row.Port;
                case 1:
                    return row.InterfaceID;
                // Indexes outside 0 and 1 throw, so callers must iterate only over the positions
                // listed in Columns.
                default:
                    throw new System.ArgumentException();
            }
        }
    }
}
