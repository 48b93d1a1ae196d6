// Stand-in for the platform's SNMPv3 credential link of a discovery profile (the maker's platform, not available). Only the old
// discovery path's [Obsolete(error)] members use it, so nothing can call it: a plain stand-in, signatures only.
using System;
using System.Collections.Generic;

namespace ValteMex.Orion.Core.Common
{
    public class DiscoveryProfileCredentialsV3Entry
    {
        public static ICollection<DiscoveryProfileCredentialsV3Entry> GetCredentialsByProfile(int profileID)
        {
            throw new NotSupportedException();
        }

        public static int Insert(int profileID, int credentialID, bool selected, int orderID)
        {
            throw new NotSupportedException();
        }

        public bool Delete()
        {
            throw new NotSupportedException();
        }
    }
}
