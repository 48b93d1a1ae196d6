// Stand-in for the platform's SNMP v1/v2c credential of discovery (the maker's platform, not available). Only the
// old discovery path's [Obsolete(error)] members use it, so nothing can call it: a plain stand-in, signatures only.
using System;
using ValteMex.Orion.Core.SharedCredentials.Credentials;

namespace ValteMex.Orion.Core.Common
{
    public static class DiscoverySNMPCredentialsEntry
    {
        public static int Insert(BaseSNMPCredentials.SnmpVersions version, string community)
        {
            throw new NotSupportedException();
        }
    }
}
