/*
 * Turns Netflow filter objects into SQL fragments: WHERE clauses, joins, temp-table declarations
 * and drops, and transmit/receive WHERE clauses. Each public method looks up the provider
 * registered for the filter's runtime type in a static table and delegates to it. Native filter
 * info is passed to the temp-table methods only when it was built for that same filter type. A
 * filter type with no registered provider causes an InvalidOperationException.
 */
using System;
using System.Collections.Generic;

namespace ValteMex.Netflow.Reporting.Filters.SQL
{
    using Netflow = ValteMex.Netflow.Reporting.Common.Filters;

    internal static class FilterSqlBuilder
    {
        /// <summary>
        /// Passes null as the native filter info, so the provider builds its WHERE clause from the
        /// filter alone.
        /// </summary>
        public static string GetSqlWhere(Netflow.INetflowFilter filter)
        {            
            return FilterSqlBuilder.GetFilterSqlProvider(filter).GetSqlWhere(filter, null);
        }

        /// <summary>
        /// Unlike the temp-table methods, this overload passes nativeFilterInfo on without checking
        /// that it belongs to this filter's type.
        /// </summary>
        public static string GetSqlWhere(Netflow.INetflowFilter filter, NativeFilterInfo nativeFilterInfo)
        {
            return FilterSqlBuilder.GetFilterSqlProvider(filter).GetSqlWhere(filter, nativeFilterInfo);
        }        

        public static string GetSqlJoin(Netflow.INetflowFilter filter)
        {
            return FilterSqlBuilder.GetFilterSqlProvider(filter).GetSqlJoin();
        }

        /// <summary>
        /// Native info is forwarded only when its NativeFilterType equals the filter's exact type.
        /// For example, a NodeFilter paired with native info built for InterfaceFilter gets null
        /// here.
        /// </summary>
        public static string GetSqlTempTableDeclaration(Netflow.INetflowFilter filter, NativeFilterInfo nativeFilterInfo)
        {            
            return FilterSqlBuilder.GetFilterSqlProvider(filter).
                GetSqlTempTableDeclaration(
                    filter, 
                    nativeFilterInfo != null && nativeFilterInfo.NativeFilterType == filter.GetType()? nativeFilterInfo : null);
        }

        /// <summary>
        /// Uses the same type check as the declaration method. The provider receives only the
        /// native info, not the filter.
        /// </summary>
        public static string GetSqlTempTableDrop(Netflow.INetflowFilter filter, NativeFilterInfo nativeFilterInfo)
        {
            return FilterSqlBuilder.GetFilterSqlProvider(filter).
                GetSqlTempTableDrop(nativeFilterInfo != null && nativeFilterInfo.NativeFilterType == filter.GetType() ? nativeFilterInfo : null);
        }

        public static string GetSqlWhereTx(Netflow.INetflowFilter filter)
        {
            return FilterSqlBuilder.GetFilterSqlProvider(filter).GetSqlWhereTx(filter);
        }

        public static string GetSqlWhereRx(Netflow.INetflowFilter filter)
        {
            return FilterSqlBuilder.GetFilterSqlProvider(filter).GetSqlWhereRx(filter);
        }

        /// <summary>
        /// The lookup matches the exact runtime type, so a subclass of a registered filter type is
        /// not found and throws. A null filter fails earlier, with a NullReferenceException from
        /// GetType.
        /// </summary>
        private static IFilterSqlProvider GetFilterSqlProvider(Netflow.INetflowFilter filter)
        {
            IFilterSqlProvider filterSqlProvider = null;
            if (!FilterSqlBuilder.filtersSqlProviders.TryGetValue(filter.GetType(), out filterSqlProvider))
            {
                throw new InvalidOperationException(string.Format("Filter: {0} not supported in FilterSqlBuilder.", filter.GetType()));
            }
            return filterSqlProvider;
        }

        /// <summary>
        /// Holds one provider instance per filter type, created once when the class is initialized
        /// and shared by every call. It has 15 entries.
        /// </summary>
        private readonly static Dictionary<Type, IFilterSqlProvider> filtersSqlProviders = new Dictionary<Type, IFilterSqlProvider>()
        {
            {typeof(Netflow.ApplicationFilter), new ApplicationFilterSqlProvider()},
            {typeof(Netflow.CBQoSClassMapFilter), new CBQoSClassMapFilterSqlProvider()},
            {typeof(Netflow.ConversationFilter),new ConversationFilterSqlProvider()},
            {typeof(Netflow.CountryFilter), new CountryFilterSqlProvider()},
            {typeof(Netflow.DomainFilter), new DomainFilterSqlProvider()},
            {typeof(Netflow.EndpointFilter), new EndpointFilterSqlProvider()},
            {typeof(Netflow.FlowDirectionFilter), new FlowDirectionFilterSqlProvider()},	
            {typeof(Netflow.InterfaceFilter), new InterfaceFilterSqlProvider()},
            {typeof(Netflow.IPAddressGroupFilter), new IPAddressGroupFilterSqlProvider()},
            {typeof(Netflow.NodeFilter), new NodeFilterSqlProvider()},
            {typeof(Netflow.ProtocolFilter), new ProtocolFilterSqlProvider()},
            {typeof(Netflow.TimePeriodDbFilter), new TimePeriodDbFilterSqlProvider()},
            {typeof(Netflow.TypeOfServiceFilter), new TypeOfServiceFilterSqlProvider()},
            {typeof(Netflow.AutonomousSystemFilter), new AutonomousSystemFilterSqlProvider()},
            {typeof(Netflow.AutonomousSystemConversationFilter), new AutonomousSystemConversationFilterSqlProvider()},            
        };
    }
}
