/*
 * Windows logon credential of user name, password and domain, each kept only as TripleDES
 * ciphertext from CredentialBase.Encrypt and decrypted whenever its property is read.
 * Serialization goes through the properties, so the XML carries plaintext and deserialization
 * re-encrypts through the setters. Equality, the operators and hashing compare the three decrypted
 * strings, and ToXmlString delegates to SerializationHelper.
 */
using System;
using System.Security.Cryptography;
using System.Runtime.Serialization;
using System.Security.Cryptography.X509Certificates;
using ValteMex.JobEngine.Serialization;

namespace ValteMex.JobEngine.Security
{
    /// <summary>
    /// Unlike the username/password credential, this class is not sealed, so subclasses inherit
    /// these equality rules.
    /// </summary>
    [DataContract(Name = "WindowsCredential", Namespace = "http://schemas.valtemex.com/2008/03/jobengine")]
    public class WindowsCredential : CredentialBase
    {
        #region Private fields
        /// <summary>
        /// All three arrays share the one per-instance key the base class creates on the first
        /// non-empty encryption.
        /// </summary>
        private byte[] userName;
        private byte[] password;
        private byte[] domain;
        #endregion

        #region Public methods
        public override string CredentialType
        {
            get { return CredentialTypeUri.Windows; }
        }
    
        /// <summary>
        /// All three values must be non-null; empty strings are allowed and become zero-length
        /// arrays.
        /// </summary>
        public WindowsCredential(string userName, string password, string domain)
        {
            if (userName == null)
            {
                throw new ArgumentNullException("userName");
            }
            
            if (password == null)
            {
                throw new ArgumentNullException("password");
            }

            if (domain == null)
            {
                throw new ArgumentNullException("domain");
            }

            this.userName = Encrypt(userName);
            this.password = Encrypt(password);
            this.domain = Encrypt(domain);
        }

        [DataMember(Name = "UserName", Order = 1)]
        public string UserName
        {
            get { return Decrypt(userName); }
            // A null assigned here is stored as an empty array and reads back as an empty string.
            set { userName = Encrypt(value); }
        }

        [DataMember(Name = "Password", Order = 1)]
        public string Password 
        {
            get { return Decrypt(password); }
            set { password = Encrypt(value); }
        }

        [DataMember(Name = "Domain", Order = 1)]
        public string Domain 
        {
           get { return Decrypt(domain); }
           set { domain = Encrypt(value); }
        }
        #endregion

        #region Object Overrides
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is WindowsCredential))
            {
                return false;
            }

            WindowsCredential other = obj as WindowsCredential;
            // Example: two credentials built from ("u","p","") compare equal, while changing only
            // the domain makes them unequal.
            return (UserName == other.UserName && Password == other.Password && 
                    Domain == other.Domain);
        }

        /// <summary>
        /// Equals operator.
        /// </summary>
        /// <param name="lhs">
        /// Left-hand side of the expression.
        /// </param>
        /// <param name="rhs">
        /// Right-hand side of the expression.
        /// </param>
        /// <returns>
        /// True if objects are meaningfully equal, false otherwise.
        /// </returns>
        public static bool operator ==(WindowsCredential lhs, WindowsCredential rhs)
        {
            if (object.ReferenceEquals(rhs, lhs))
            {
                return true;
            }

            // These comparisons re-enter this operator with one null side, where the reference
            // check settles them.
            if (rhs == null || lhs == null)
            {
                return false;
            }

            return (lhs.UserName == rhs.UserName && lhs.Password == rhs.Password &&
                    lhs.Domain == rhs.Domain);
        }

        /// <summary>
        /// Not-equal operator.
        /// </summary>
        /// <param name="lhs">
        /// Left-hand side of the expression.
        /// </param>
        /// <param name="rhs">
        /// Right-hand side of the expression.
        /// </param>
        /// <returns>
        /// True if objects are not meaningfully equal, false oterhwise.
        /// </returns>
        public static bool operator !=(WindowsCredential lhs, WindowsCredential rhs)
        {
            return !(lhs == rhs);
        }

        public override int GetHashCode()
        {
            // XOR of the three decrypted strings' hashes, so each call runs three decryptions.
            return UserName.GetHashCode() ^ Password.GetHashCode() ^ Domain.GetHashCode();
        }

        public override string ToXmlString()
        {
            // Produces the XML that the public Credential constructor parses and then encrypts.
            return SerializationHelper<WindowsCredential>.ToXmlString(this);
        }
        #endregion
    }
}
