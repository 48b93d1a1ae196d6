// Stand-in for the platform's address-range row of a discovery profile (the maker's platform, not available). Only the old
// discovery path's [Obsolete(error)] members use it, so nothing can call it: a plain stand-in, signatures only.
using System;
using System.Collections.Generic;

namespace ValteMex.Orion.Core.Common
{
    public class DiscoveryProfileSearchRangeEntry
    {
        public static ICollection<DiscoveryProfileSearchRangeEntry> GetSearchRangesByProfile(int profileID)
        {
            throw new NotSupportedException();
        }

        public static int Insert(string ipFrom, string ipTo, int profileID)
        {
            throw new NotSupportedException();
        }

        public bool Delete()
        {
            throw new NotSupportedException();
        }
    }
}
