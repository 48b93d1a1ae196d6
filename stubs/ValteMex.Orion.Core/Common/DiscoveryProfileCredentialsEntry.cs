// Stand-in for the platform's SNMP v1/v2c credential link of a discovery profile (the maker's platform, not available). Only the old
// discovery path's [Obsolete(error)] members use it, so nothing can call it: a plain stand-in, signatures only.
using System;
using System.Collections.Generic;

namespace ValteMex.Orion.Core.Common
{
    public class DiscoveryProfileCredentialsEntry
    {
        public static ICollection<DiscoveryProfileCredentialsEntry> GetCredentialsByProfile(int profileID)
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
