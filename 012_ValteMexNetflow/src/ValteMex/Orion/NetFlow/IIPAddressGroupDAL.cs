/*
 * Declares data access for IP address groups: enumerating them into an int-keyed dictionary,
 * fetching, deleting, enabling, counting enabled groups, and updating a group with or without its
 * ranges.
 */
using System.Collections.Generic;
using System.Data.SqlClient;

namespace ValteMex.Orion.NetFlow
{
    public interface IIPAddressGroupDAL
    {
        Dictionary<int, IPAddressGroup> EnumerateGroups(bool enabledOnly);

        IPAddressGroup GetGroupByID(int groupID);

        void DeleteGroup(int groupID);


        void Enable(int groupID, bool enableState);

        int EnabledCount();

        void UpdateGroup(IPAddressGroup group, bool includeRanges);
    }


}
