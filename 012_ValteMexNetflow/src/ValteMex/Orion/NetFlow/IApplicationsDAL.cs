/*
 * Declares data access for applications. It loads port and group collections, and looks up,
 * enables, deletes, verifies and updates single applications. It also counts enabled applications
 * and ports and reads raw rows for a listing. Several operations come in overload pairs, where the
 * second adds an enabled-only flag or a caller-supplied SQL connection and transaction.
 */
using System;
using System.Data.SqlClient;

using System.Data;

namespace ValteMex.Orion.NetFlow
{
    public interface IApplicationsDAL
    {
        ApplicationsInfoBag GetApplicationPortsCollection(bool enabledOnly);

        ApplicationGroupsCollection GetApplicationGroupsCollection(bool enabledOnly);

        bool GetApplication(int appID, out Application app);

        /// <summary>
        /// Finds an application by the port it maps to plus TCP and UDP flags, not by ID. The
        /// application comes back through the out parameter beside the bool.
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
        /// <summary>
        /// Runs the collision check on the caller's open connection and inside the caller's
        /// transaction.
        /// </summary>
        bool VerifyApplication(int appID, out ApplicationCollisionsCollection collisions, SqlConnection connection, SqlTransaction transaction);
       
        void UpdateApplication(Application app);
        void ResolveCollision(ApplicationCollisionException ex);

        /// <summary>
        /// Takes criteria, an item count and a start index, returns an int, and hands back the rows
        /// through the out DataTable.
        /// </summary>
        int GetRawData(ApplicationDALCriteria crits, int itemCount, int startIndex, out DataTable result);
        DateTime LastDataUpdated { get; }
    }




}
