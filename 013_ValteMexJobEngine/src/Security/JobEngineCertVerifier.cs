using System;
using System.IdentityModel.Selectors;
using System.IdentityModel.Tokens;
using System.Security.Cryptography.X509Certificates;

namespace ValteMex.JobEngine.Security {
    /// <summary>
    /// This class overrides X509CertificateValidator.Validate so
    /// it can verify if the passed in certificate is generated
    /// with JobEngine Security.
    /// </summary>
    public class JobEngineCertVerifier : X509CertificateValidator {
        /// <summary>
        /// Implement the method Validate()
        /// </summary>
        /// <param name="certificate"></param>
        public override void Validate(X509Certificate2 certificate)
        {
            // Only the subject string is compared; nothing else about the certificate is examined
            // here.
            if (certificate == null)
            {
                throw new ArgumentNullException("certificate");
            }

            // The comparison is ordinal and case-sensitive, and the subject must be exactly this
            // single CN. A subject with more parts, such as an added O=, does not match.
            if (!certificate.Subject.Equals(String.Format("CN={0}", allowedMachineName)))
            {
                // Throw a security token validation exception. WCF will map the exception to a Fault, and
                // SOAPfault to the client (the service proxy).
                throw new System.IdentityModel.Tokens.SecurityTokenValidationException("The Subject of the certificate is not valid.");

            }
        }

        /// <summary>
        /// Also used by JobEngineIdentityVerifier as the fallback DNS identity, so both stay in
        /// step.
        /// </summary>
        private const string allowedMachineName = "ValteMex JobEngine Security";

        /// <summary>
        /// Expose AllowedMachineName property
        /// </summary>
        public static string AllowedMachineName
        {
            get { return JobEngineCertVerifier.allowedMachineName; }
        }
    }
}
