/*
 * Looks up an IP address group's name by its ID through the information service.
 */
using System.Collections.Generic;

namespace ValteMex.Netflow.Web.Reporting.ReportingDAL
{
    /// <summary>IP address group names over the information service.</summary>
    public static class IPGroupsDAL
    {
        public static string GetIPAddressGroupName(int groupID)
        {
            var parameters = new Dictionary<string, object> { { "GroupID", groupID } };
            // The cast gives null when no row or a NULL name comes back, since ExecuteScalar
            // returns null then.
            return (string)SWISHelper.ExecuteScalar("SELECT IPAddressGroupName FROM Orion.NetFlow.IPAddressGroups WHERE IPAddressGroupID=@GroupID", parameters);
        }
    }
}
