using System.Data.SqlClient;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// The numeric values may be persisted or passed between layers, so keep them stable.
    /// </summary>
    public enum AppSortColumn
    {
        Name = 0,
        Port = 1,
        Protocol = 2,
        GroupNameSrc = 3,
        GroupNameDst = 4
    }
}
