namespace ValteMex.Orion.NetFlow.PropertyAccessors
{
    /// <summary>
    /// Base class to use with PropertyAccessor classes. Used as the 'Key' provided to SharedTables when using one 
    /// of the generic methods.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    internal abstract class PropertyAccessorBase<T>
    {
        /// <summary>
        /// Contains a simple string array with the column names.
        /// </summary>
        public abstract string[] Columns { get; }

        /// <summary>
        /// Given an object and the index of a column, returns the appropriate
        /// value from that object using switch logic on the index of the column.
        /// </summary>
        public abstract object GetValue(T obj, int index);
    }
}
