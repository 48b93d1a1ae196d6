// Stand-in for the platform's SNMPv3 credential of discovery (the maker's platform, not available). Only the old
// discovery path's [Obsolete(error)] members use it, so nothing can call it: a plain stand-in, signatures only.
using System;

namespace ValteMex.Orion.Core.Common
{
    public static class DiscoverySNMPCredentialsV3Entry
    {
        public enum AuthenticationLevels { NoAuthNoPriv, AuthNoPriv, AuthPriv }

        public enum AuthenticationMethods { None, MD5, SHA }

        public enum EncryptionMethods { None, DES, AES, AES192, AES256 }

        public static int Insert(string userName, string context, string authPassword, string privPassword, AuthenticationLevels level,
            AuthenticationMethods authMethod, EncryptionMethods encryption, bool authIsKey, bool privIsKey)
        {
            throw new NotSupportedException();
        }
    }
}
