// Stand-in for the platform's option row of a discovery profile (the maker's platform, not available). Only the old
// discovery path's [Obsolete(error)] members use it, so nothing can call it: a plain stand-in, signatures only.
using System;
using System.Collections.Generic;
using ValteMex.Orion.Core.Models.Enums;

namespace ValteMex.Orion.Core.Common
{
    public class DiscoveryProfileOptionEntry
    {
        public static ICollection<DiscoveryProfileOptionEntry> GetDiscoveryOptionsByProfile(int profileID)
        {
            throw new NotSupportedException();
        }

        public static int Insert(int profileID, DiscoveryProfileOption option)
        {
            throw new NotSupportedException();
        }

        public bool Delete()
        {
            throw new NotSupportedException();
        }
    }
}
