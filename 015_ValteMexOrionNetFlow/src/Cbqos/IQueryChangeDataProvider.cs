/*
 * Returns a data reader for the given SQL query text.
 */
using System.Data;

namespace ValteMex.Orion.NetFlow.Cbqos
{
    interface IQueryChangeDataProvider
    {
        IDataReader GetDataReader(string sqlQuery);
    }
}
