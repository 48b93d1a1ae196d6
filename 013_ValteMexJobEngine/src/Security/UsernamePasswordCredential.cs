/*
 * Username/password credential whose two values are held only as TripleDES ciphertext from
 * CredentialBase.Encrypt and decrypted on every read. The data members are the properties, so
 * serialization reads plaintext and deserialization re-encrypts through the setters. Equals, the
 * operators and GetHashCode all work on decrypted strings, and ToXmlString hands the instance to
 * SerializationHelper.
 */
using System;
using System.Security.Cryptography;
using System.Runtime.Serialization;
using ValteMex.JobEngine.Serialization;

namespace ValteMex.JobEngine.Security
{
    [DataContract(Name = "UsernamePasswordCredential", Namespace="http://schemas.valtemex.com/2008/03/jobengine")]
    public sealed class UserNamePasswordCredential : CredentialBase
    {
        #region Private fields
        /// <summary>
        /// Ciphertext under a key the base class creates on first use for this instance; an empty
        /// string becomes a zero-length array.
        /// </summary>
        private byte[] userName;
        private byte[] password;
        #endregion

        #region Public methods

        public override string CredentialType
        {
            get { return CredentialTypeUri.UsernamePassword; }
        }
    
        /// <summary>
        /// Nulls are rejected here, but the setters accept null: Encrypt(null) gives an empty
        /// array, which reads back as an empty string.
        /// </summary>
        public UserNamePasswordCredential(string userName, string password)
        {
            if (userName == null)
            {
                throw new ArgumentNullException("userName");
            }
            
            if (password == null)
            {
                throw new ArgumentNullException("password");
            }

            this.userName = Encrypt(userName);
            this.password = Encrypt(password);
        }

        [DataMember(Name = "UserName", Order = 1)]
        public string UserName
        {
            get { return Decrypt(userName); }
            // Each assignment encrypts anew, and on a deserialized instance this is where the key
            // is first created for a non-empty value.
            set { userName = Encrypt(value); }
        }

        [DataMember(Name = "Password", Order = 1)]
        public string Password
        {
            get { return Decrypt(password); }
            set { password = Encrypt(value); }
        }
        #endregion

        #region Object Overrides

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is UserNamePasswordCredential))
            {
                return false;
            }

            UserNamePasswordCredential other = obj as UserNamePasswordCredential;
            // Example: two credentials built from ("a","b") are equal even though their
            // ciphertexts use different keys, because only decrypted strings are compared.
            return (UserName == other.UserName && Password == other.Password);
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
        public static bool operator == (UserNamePasswordCredential lhs, UserNamePasswordCredential rhs)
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

            return (lhs.UserName == rhs.UserName && lhs.Password == rhs.Password);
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
        public static bool operator != (UserNamePasswordCredential lhs, UserNamePasswordCredential rhs)
        {
            return !(lhs == rhs);
        }

        public override int GetHashCode()
        {
            // Decrypts both values on each call; equal plaintexts give equal hashes, which matches
            // Equals.
            return UserName.GetHashCode() ^ Password.GetHashCode();
        }

        public override string ToXmlString()
        {
            return SerializationHelper<UserNamePasswordCredential>.ToXmlString(this);
        }
        #endregion
    }
}
