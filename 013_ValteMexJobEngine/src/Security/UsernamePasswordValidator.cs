/*
 * WCF username/password validator that rejects null arguments and hands the pair to
 * JobEngineCredentialHandler.ValidateCredentials. When that check returns false, it throws
 * SecurityTokenException, which refuses the call.
 */
using System.IdentityModel.Selectors;
using System.Security.Cryptography;
using System.ServiceModel;
using System.IdentityModel.Tokens;
using System;

namespace ValteMex.JobEngine.Security {
    class UsernamePasswordValidator : UserNamePasswordValidator {
        public override void Validate(string userName, string password) {
            if (null == userName) {
                throw new ArgumentNullException("userName");
            }

            if (null == password) {
                throw new ArgumentNullException("password");
            }

            if (!JobEngineCredentialHandler.ValidateCredentials(userName, password)) {
                throw new SecurityTokenException("Invalid username or password.");
            }
        }
    }
}
