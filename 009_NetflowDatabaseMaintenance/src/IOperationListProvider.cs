/*
 * Scenes implementing this supply string-keyed operations, which ScenesController gathers before
 * maintenance.
 */
using System.Collections.Generic;


namespace NetflowDatabaseMaintenance
{
    public interface IOperationListProvider
    {
        IDictionary<string, object[]> GetOperationsList();
    }
}
