/*
 * Persistence contract for application definitions. It loads port and group collections, and
 * reads, enables, verifies, updates and deletes single applications. It also counts enabled
 * applications and monitored ports, restores defaults and pages raw data. Verification reports
 * collisions through an out collection, and one overload takes an existing connection and
 * transaction.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace ValteMex.Orion.NetFlow
{

    /// <summary>
    /// This interface documents standard stuff we provide for application definition persistence.
    /// </summary>
    public interface IApplicationsDAL
    {
        ApplicationsInfoBag GetApplicationPortsCollection(bool enabledOnly);

        ApplicationGroupsCollection GetApplicationGroupsCollection(bool enabledOnly);

        bool GetApplication(int appID, out Application app);

        /// <summary>
        /// Looks up an application by its map-to ID and protocol flags; the bool tells whether one
        /// was found.
        /// </summary>
        bool GetApplication(int mapTo, bool TCP, bool UDP, out Application app);
        
        void DeleteApplication(int appID);
        
        int EnabledCount();
        
        int EnabledPortsCount();
        
        void SinglePortAppInfo(out int appCount, out int portsMonitored);
        
        void MultiPortAppInfo(out int appCount, out int portsMonitored);

        void SinglePortAppInfo(out int appCount, out int portsMonitored, bool onlyEnabled);
        
        void MultiPortAppInfo(out int appCount, out int portsMonitored, bool onlyEnabled);

        void Enable(int appID, bool enableState);

        void EnableAll(bool enableState);

        void RestoreToDefault();

        bool VerifyApplication(int appID, out ApplicationCollisionsCollection collisions);

        bool VerifyApplication(int appID, out ApplicationCollisionsCollection collisions, SqlConnection connection, SqlTransaction transaction);
        
        void UpdateApplication(Application app);

        void ResolveCollision(ApplicationCollisionException ex);

        /// <summary>
        /// Pages raw data by start index and item count into the out table.
        /// </summary>
        int GetRawData(ApplicationDALCriteria crits, int itemCount, int startIndex, out DataTable result);

        DateTime LastDataUpdated { get; }

    }
}
