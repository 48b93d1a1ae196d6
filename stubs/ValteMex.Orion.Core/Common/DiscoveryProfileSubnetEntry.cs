// Stand-in for the platform's subnet row of a discovery profile (the maker's platform, not available). Only the old
// discovery path's [Obsolete(error)] members use it, so nothing can call it: a plain stand-in, signatures only.
using System;
using System.Collections.Generic;

namespace ValteMex.Orion.Core.Common
{
    public class DiscoveryProfileSubnetEntry
    {
        public static ICollection<DiscoveryProfileSubnetEntry> GetSubnetsByProfile(int profileID)
        {
            throw new NotSupportedException();
        }

        public static int Insert(int profileID, string subnetIP, string subnetMask, bool selected)
        {
            throw new NotSupportedException();
        }

        public bool Delete()
        {
            throw new NotSupportedException();
        }
    }
}
