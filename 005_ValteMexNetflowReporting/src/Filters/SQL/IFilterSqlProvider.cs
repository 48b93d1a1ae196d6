using ValteMex.Netflow.Reporting.Common.Filters;

namespace ValteMex.Netflow.Reporting.Filters.SQL
{
    /// <summary>
    /// The SQL of one filter type over the flow tables (SourceIPSort, DestIPSort, SourcePort, DestPort,
    /// Protocol, ToS, SourceAS, DestAS, InterfaceIDRx, InterfaceIDTx, NodeID, StartTime). Tx is the
    /// transmitting (source) side, Rx the receiving (destination) side; a filter without sides gives ""
    /// for both.
    /// </summary>
    internal interface IFilterSqlProvider
    {
        /// <summary>With native info: the condition the report's native join takes ([DTNATIVEFILTER]).</summary>
        string GetSqlWhere(INetflowFilter filter, NativeFilterInfo nativeFilterInfo);
        string GetSqlJoin();
        string GetSqlTempTableDeclaration(INetflowFilter filter, NativeFilterInfo nativeFilterInfo);
        string GetSqlTempTableDrop(NativeFilterInfo nativeFilterInfo);
        string GetSqlWhereTx(INetflowFilter filter);
        string GetSqlWhereRx(INetflowFilter filter);
    }
}
