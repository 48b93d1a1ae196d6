using System.Data;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// Bulk loading of the search index rows, as NetFlowSearchDAL does it.
    /// </summary>
    internal interface INetFlowSearchDAL
    {
        void AddAddresses(IDataReader reader);
        void AddPorts(IDataReader reader);
    }
}
