// Stand-in for the platform's shared-credential store (the maker's platform, not available). The store and its
// tables are the platform's and 007 names none of them: a plain stand-in that holds no credential.
using System;
using ValteMex.Orion.Core.SharedCredentials.Credentials;

namespace ValteMex.Orion.Core.SharedCredentials
{
    public class CredentialManager
    {
        public T GetCredential<T>(string owner, int id) where T : UsernamePasswordCredential
        {
            throw new NotSupportedException(string.Format("The platform's credential store is not here ({0} credential {1}).", owner, id));
        }
    }
}
