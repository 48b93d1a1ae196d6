using System;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.Serialization;
using ValteMex.JobEngine.Serialization;

namespace ValteMex.JobEngine.Security
{
    /// <summary>
    /// The serializer matches the namespace string literally.
    /// </summary>
    [DataContract(Name = "X509CertificateCredential", Namespace = "http://schemas.valtemex.com/2008/3/jobengine")]
    public sealed class X509CertificateCredential : CredentialBase
    {
        #region Private fields

        private StoreLocation storeLocation;
        private StoreName storeName;
        /// <summary>
        /// Unlike the other credentials, the subject is stored in clear text. It starts as "" so
        /// hashing works before it is set.
        /// </summary>
        private string subject = string.Empty;

        #endregion

        #region Public methods

        /// <summary>
        /// Serialization purposes only.
        /// </summary>
        public X509CertificateCredential()
        {
        }

        public override string CredentialType 
        {
            get { return CredentialTypeUri.Certificate; }
        }

        public X509CertificateCredential(string subject, StoreLocation storeLocation,
               StoreName storeName)
        {
            if (subject == null)
            {
                throw new ArgumentNullException("subject");
            }

            // The constructor rejects an empty subject, but the Subject setter still accepts "".
            if (subject == string.Empty)
            {
                throw new ArgumentException("Subject cannot be empty", "subject");
            }

            this.subject = subject;
            this.storeLocation = storeLocation;
            this.storeName = storeName;
        }

        /// <summary>
        /// Gets or sets certificate's subject. 
        /// The subject attribute should be in a form of "CN=python.exe". 
        /// Can't be null. Default value is an empty string.
        /// </summary>
        [DataMember(Name = "Subject", Order = 1)]
        public string Subject
        {
            get { return subject; }
            set 
            {
                // Only null is rejected; an empty subject passes.
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                subject = value; 
            }
        }

        /// <summary>
        /// Gets or sets location of the certificate's windows certificate store.
        /// </summary>
        [DataMember(Name = "StoreLocation", Order = 1)]
        public StoreLocation StoreLocation
        {
            get { return storeLocation; }
            set { storeLocation = value; }
        }

        /// <summary>
        /// Gets or sets name of the certificate's windows certificate store.
        /// </summary>
        [DataMember(Name = "StoreName", Order = 1)]
        public StoreName StoreName
        {
            get { return storeName; }
            set { storeName = value; }
        }
        #endregion

        #region Object Overrides

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is X509CertificateCredential))
            {
                return false;
            }

            X509CertificateCredential other = obj as X509CertificateCredential;
            // The subject comparison is ordinal and case-sensitive, so "CN=a" and "cn=a" are
            // different credentials.
            return (Subject == other.Subject && StoreLocation == other.StoreLocation
            && StoreName == other.StoreName);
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
        public static bool operator ==(X509CertificateCredential lhs, X509CertificateCredential rhs)
        {
            if (object.ReferenceEquals(rhs, lhs))
            {
                return true;
            }

            // These null tests re-enter this operator and end at the reference check above.
            if (rhs == null || lhs == null)
            {
                return false;
            }

            return (lhs.Subject == rhs.Subject && lhs.StoreLocation == rhs.StoreLocation
                    && lhs.StoreName == rhs.StoreName);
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
        public static bool operator !=(X509CertificateCredential lhs, X509CertificateCredential rhs)
        {
            return !(lhs == rhs);
        }

        public override int GetHashCode()
        {
            // Hashes the same three values that Equals compares.
            return subject.GetHashCode() ^ StoreLocation.GetHashCode() ^ StoreName.GetHashCode();
        }

        public override string ToXmlString()
        {
            return SerializationHelper<X509CertificateCredential>.ToXmlString(this);
        }
        #endregion
    }
}
