/*
 * Supplies the endpoint identity for WCF calls. Access checks go to the framework's default
 * verifier. Identity lookup always succeeds, using the address's own identity when present.
 */
using System.ServiceModel;
using System.ServiceModel.Security;
using System.IdentityModel.Policy;

namespace ValteMex.JobEngine.Security
{
    /// <summary>
    /// Class that verifies identities.
    /// </summary>
    public class JobEngineIdentityVerifier : IdentityVerifier
    {
        public override bool CheckAccess(EndpointIdentity identity, AuthorizationContext authContext)
        {
            return IdentityVerifier.CreateDefault().CheckAccess(identity, authContext);
        }

        public override bool TryGetIdentity(EndpointAddress reference, out EndpointIdentity identity)
        {
            if (reference != null && reference.Identity != null)
            {
                identity = reference.Identity;
            }
            else
            {
                // Used when the address is null or has no identity: a DNS identity named after
                // JobEngineCertVerifier.AllowedMachineName.
                identity = EndpointIdentity.CreateDnsIdentity(JobEngineCertVerifier.AllowedMachineName);
            }
            return true;
        }
    }
}
