namespace ValteMex.JobEngine
{
    using System;
    using System.Security.Cryptography.X509Certificates;
    using System.Runtime.Serialization;

    using ValteMex.JobEngine.Serialization;

    /// <summary>
    /// This class holds the certificate information for a public/private key certificate used when running jobs.
    /// The certificate is retrieved from a StoreLocation (Local of Current User) using a subject and a store type.
    /// Typical StoreType is My
    /// </summary>
    [DataContract(Name="CertificateCredential", Namespace = "http://schemas.valtemex.com/2007/10/jobengine")]
    public sealed class CertificateCredential
    {
        /// <summary>
        /// StoreLocation
        /// </summary>
        private StoreLocation storeLocation;

        /// <summary>
        /// StoreName
        /// </summary>
        private StoreName storeName;

        /// <summary>
        /// Certificate subject
        /// </summary>
        private string subject = string.Empty;

        /// <summary>
        /// Create the credential
        /// </summary>
        public CertificateCredential()
        { }

        /// <summary>
        ///Create the credential
        ///</summary>
        /// <param name="subject">Subject of the certificate to retrieve</param>
        /// <param name="storeLocation">The storeLocation.  Either in the CurrentUser or Local Machine</param>
        /// <param name="storeName">The type of store</param>
        /// <exception cref="ArgumentNullException">The arguments is null</exception>
        /// <exception cref="ArgumentException">The arguments is empty</exception>
        public CertificateCredential(string subject, StoreLocation storeLocation, StoreName storeName)
        {
            // Null and empty are rejected here, but the Subject setter allows an empty string.
            if (null == subject)
            {
                throw new ArgumentNullException("subject");
            }
            if (subject == string.Empty)
            {
                throw new ArgumentException("Subject cannot be empty", "subject");
            }

            this.subject = subject;
            this.storeLocation = storeLocation;
            this.storeName = storeName;
        }

        /// <summary>
        /// Gets or sets the certificate Subject
        /// </summary>
        /// <exception cref="ArgumentNullException">The arguments is null</exception>
        [DataMember(Name = "Subject", Order = 1)]
        public string Subject
        {
            get
            {
                return this.subject;
            }
            set
            {
                // Only null is rejected, keeping subject non-null so GetHashCode cannot throw.
                if (null == value)
                {
                    throw new ArgumentNullException("value");
                }
                this.subject = value;
            }
        }
        /// <summary>
        /// Gets or sets the store location
        /// </summary>
        [DataMember(Name = "StoreLocation", Order = 1)]
        public StoreLocation StoreLocation
        {
            get
            {
                return this.storeLocation;
            }
            set
            {
                this.storeLocation = value;
            }
        }
        /// <summary>
        /// gets or sets the store type
        /// </summary>
        [DataMember(Name = "StoreName", Order = 1)]
        public StoreName StoreName
        {
            get
            {
                return this.storeName;
            }
            set
            {
                this.storeName = value;
            }
        }

        /// <summary>
        /// Determines equality between this certificate and the <paramref name="obj"/>
        /// </summary>
        /// <param name="obj">Object this certificate is compared to</param>
        public override bool Equals(object obj)
        {
            CertificateCredential cert = obj as CertificateCredential;
            if (cert == null)
            {
                return false;
            }


            // Subjects are compared ordinally and case-sensitively, so "CN=A" and "cn=a" differ.
            return this.Subject == cert.Subject &&
                this.StoreLocation == cert.StoreLocation &&
                this.StoreName == cert.StoreName;
        }

        /// <summary>
        /// Determines equality between two certificates
        /// </summary>
        /// <param name="lhs">Left-hand-side of the == operator</param>
        /// <param name="rhs">Right-hand-side of the == operator</param>
        public static bool operator == (CertificateCredential lhs, CertificateCredential rhs)
        {
            if (object.ReferenceEquals(rhs, lhs))
            {
                return true;
            }

            // Recursion ends because when both are null the ReferenceEquals branch has already
            // returned.
            if (rhs == null || lhs == null)
            {
                return false;
            }

            return lhs.Subject == rhs.Subject &&
                lhs.StoreLocation == rhs.StoreLocation &&
                lhs.StoreName == rhs.StoreName;
        }

        /// <summary>
        /// Determines inequality between two certificates
        /// </summary>
        /// <param name="lhs">Left-hand-side of the != operator</param>
        /// <param name="rhs">Right-hand-side of the != operator</param>
        public static bool operator != (CertificateCredential lhs, CertificateCredential rhs)
        {
            return !(lhs == rhs);
        }

        /// <summary>
        /// Returns a hash code of this object
        /// </summary>
        public override int GetHashCode()
        {
            // Consistent with Equals since all three parts are value-compared.
            return this.subject.GetHashCode() ^ this.storeLocation.GetHashCode() ^ this.storeName.GetHashCode();
        }

        /// <summary>
        /// Serialize the object to XML string
        /// </summary>
        /// <param name="credential">credential to serialize</param>
        /// <returns>serialized XML string</returns>
        /// <exception cref="ArgumentNullException"/>
        /// <exception cref="InvalidOperationException"/>
        public static string ToXml(CertificateCredential credential)
        {
            if (null == credential)
            {
                throw new ArgumentNullException("credential");
            }

            return SerializationHelper<CertificateCredential>.ToXmlString(credential);
        }

        /// <summary>
        /// Deserialize the object from XML string
        /// </summary>
        /// <param name="xml">string to deserialize from</param>
        /// <returns>deserialized instance</returns>
        /// <exception cref="ArgumentNullException"/>
        /// <exception cref="InvalidOperationException"/>
        public static CertificateCredential FromXml(string xml)
        {
            if (null == xml)
            {
                throw new ArgumentNullException("xml");
            }

            return (CertificateCredential)SerializationHelper<CertificateCredential>.FromXml(xml);
        }
    }
}
