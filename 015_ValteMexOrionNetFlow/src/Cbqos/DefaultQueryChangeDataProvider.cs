using System.Data;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.NetFlow.Cbqos
{
    /// <summary>
    /// Runs a watched query against the database.
    /// </summary>
    internal class DefaultQueryChangeDataProvider : IQueryChangeDataProvider
    {
        public IDataReader GetDataReader(string sqlQuery)
        {
            return SqlHelper.ExecuteReader(SqlHelper.GetTextCommand(sqlQuery));
        }
    }
}
