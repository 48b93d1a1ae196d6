using System;

namespace ValteMex.Netflow.Reporting.Filters
{
    /// <summary>
    /// Tells SqlTemplates which filter a report applies itself ("natively", in its own joins) instead of
    /// through the common flow filters: the filter's type and, where the report joins a table for it,
    /// that table's alias and the name of the temporary table that holds the filter's ids.
    /// </summary>
    public class NativeFilterInfo
    {
        public NativeFilterInfo(Type nativeFilterType)
            : this(null, null, nativeFilterType)
        {
        }

        public NativeFilterInfo(string tableAlias, string tempTableName, Type nativeFilterType)
        {
            TableAlias = tableAlias;
            TempTableName = tempTableName;
            NativeFilterType = nativeFilterType;
        }

        /// <summary>Alias of the table the report joins for the filter ("Groups" for IP address groups).</summary>
        public string TableAlias { get; private set; }

        /// <summary>Temporary table (without "#") holding the filter's ids.</summary>
        public string TempTableName { get; private set; }

        public Type NativeFilterType { get; private set; }
    }
}
