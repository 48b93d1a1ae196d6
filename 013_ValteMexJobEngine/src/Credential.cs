/*
 * Wraps a job credential as an XML element that stays encrypted in memory and is decrypted only
 * when Data is read. The public constructor turns a CredentialBase into XML and RSA-encrypts it
 * with the caller's key. It then wraps the result in a TripleDES layer whose key lives only in the
 * des field. The internal constructor applies only the TripleDES layer to an element it is given.
 * Data, Equals and GetHashCode all go through Decrypt, and the Data setter works only between the
 * OnDeserializing and OnDeserialized callbacks.
 */
using System;
using System.Xml;
using System.Security.Cryptography;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ValteMex.JobEngine.Security;

namespace ValteMex.JobEngine
{
    /// <summary>
    /// Only CredentialType and Data are serialized, so the wire form carries the element Decrypt
    /// returns. For a credential built by the public constructor, that element is still the
    /// RSA-protected form.
    /// </summary>
    [DataContract(Name = "Credential", Namespace = "http://schemas.valtemex.com/2008/03/jobengine")]
    public sealed class Credential
    {
        #region Private fields

        /// <summary>
        /// Shared instance with type None and no data, built once in the static constructor.
        /// </summary>
        private static readonly Credential empty;

        [DataMember(Name = "CredentialType", Order = 1, IsRequired = true)]
        private string jobCredentialType;
        /// <summary>
        /// Created lazily by EnsureSymmetricAlgorithm. A new provider gets its own random key, so
        /// the ciphertext in credentials can only be read back through this same instance.
        /// </summary>
        private TripleDESCryptoServiceProvider des;
        /// <summary>
        /// TripleDES-encrypted element, or null for Empty or when deserialization supplied no Data.
        /// </summary>
        private XmlElement credentials;
        /// <summary>
        /// True only between OnDeserializing and OnDeserialized; it is what lets the Data setter
        /// run.
        /// </summary>
        private bool deserializing;

        #endregion

        public static Credential Empty
        {
            get { return empty; }
        }

        #region Private constructors

        static Credential()
        {
            empty = new Credential();
            // With credentials left null, Empty.Data returns null and its hash is just the hash of
            // the None type string.
            empty.jobCredentialType = CredentialTypeUri.None;
        }

        private Credential()
        {
        }

        /// <summary>
        /// Applies only the TripleDES layer to an element built by the caller; a null element, a
        /// null type and an empty type are all rejected.
        /// </summary>
        internal Credential(XmlElement credential, string credentialType)
        {
            if (credential == null)
            {
                throw new ArgumentNullException("jobCredential");
            }

            if (credentialType == null)
            {
                throw new ArgumentNullException("credentialType");
            }

            if (credentialType.Length == 0)
            {
                throw new ArgumentException("jobCredential type is empty",
                                            "credentialType");
            }

            this.jobCredentialType = credentialType;

            credentials = Encrypt(credential);
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Initializes Credential object.
        /// </summary>
        /// <param name="credential">
        /// Sensitive part of the job credential.
        /// </param>
        /// <param name="rsa">
        /// RSA provider used to encrypt symmetric key.
        /// </param>
        public Credential(CredentialBase credential, RSA rsa)
        {
            if (credential == null)
            {
                throw new ArgumentNullException("jobCredential");
            }

            if (rsa == null)
            {
                throw new ArgumentNullException("rsa");
            }

            this.jobCredentialType = credential.CredentialType;

            // The credential's XML is parsed and its first document child is taken as the root
            // element. That element is RSA-encrypted into protectedCredential under the key name
            // rsaKey and then passed through Encrypt.
            string credentials = credential.ToXmlString();
            XmlDocument credentialDoc = new XmlDocument();
            credentialDoc.LoadXml(credentials);

            this.credentials =
                Encrypt(XmlEncryptionHelper.RSAEncrypt(
                       (XmlElement)credentialDoc.FirstChild, 
                       "protectedCredential", rsa, "rsaKey"));
        }

        public string CredentialType
        {
            get { return jobCredentialType; }
        }

        [DataMember(Name = "Data", Order = 1)]
        public XmlElement Data
        {
            get 
            {
                // Null only for Empty or a deserialized instance that received no Data; otherwise
                // each read decrypts a fresh copy.
                if (credentials == null)
                {
                    return null;
                }

                return Decrypt(credentials);
            }

            set 
            {
                // Outside deserialization the property is effectively read-only, and any
                // assignment throws.
                if (!deserializing)
                {
                    throw new InvalidOperationException();
                }

                // A null value leaves credentials null, so Data reads back as null afterwards.
                if (value != null)
                {
                    credentials = Encrypt(value);
                }
            }
        }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is Credential))
            {
                return false;
            }

            Credential other = obj as Credential;
            // Name and InnerXml, as an element read back from XML carries an xmlns="" the original lacks.
            XmlElement data = Data, otherData = other.Data;
            // Example: two credentials of type None with no data compare equal; if only one of
            // them has data, they compare unequal.
            return (CredentialType == other.CredentialType &&
                    (data == null ? otherData == null : otherData != null && data.Name == otherData.Name && data.InnerXml == otherData.InnerXml));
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
        public static bool operator ==(Credential lhs, Credential rhs)
        {
            if (object.ReferenceEquals(rhs, lhs))
            {
                return true;
            }

            if (object.ReferenceEquals(rhs, null) || object.ReferenceEquals(lhs, null))
            {
                return false;
            }


            return lhs.Equals(rhs);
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
        public static bool operator !=(Credential lhs, Credential rhs)
        {
            return !(lhs == rhs);
        }

        public override int GetHashCode()
        {
            // Mixes the type's hash with the decrypted InnerXml. Equal credentials share both, so
            // their hashes match; with no data the right side is 0.
            return CredentialType.GetHashCode() ^ (credentials == null ? 0 : Data.InnerXml.GetHashCode());
        }

        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            // Opens the window in which the serializer may assign Data.
            deserializing = true;
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            // Closes the window, so later assignments to Data throw.
            deserializing = false;
        }

        #endregion

        #region Privates

        private XmlElement Encrypt(XmlElement value)
        {
            // Lazy creation also covers deserialized instances, because the serializer does not
            // run constructors.
            EnsureSymmetricAlgorithm();

            // Ensure value is rooted for decryption.
            if (value.OwnerDocument.FirstChild == null)
            {
                value.OwnerDocument.AppendChild(value);
            }

            // The returned element is encrypted by XmlEncryptionHelper under this instance's des
            // key.
            return XmlEncryptionHelper.TripleDESEncrypt(value, des);
        }

        private XmlElement Decrypt(XmlElement value)
        {
            EnsureSymmetricAlgorithm();

            // Deep-clones the whole owner document so decryption works on a copy and the stored
            // ciphertext stays intact for later reads.
            XmlDocument doc = (XmlDocument)value.OwnerDocument.CloneNode(true);
            // Expects the encrypted element to be the document's first child, which the rooting
            // step in Encrypt arranges.
            XmlElement element = (XmlElement)doc.FirstChild;
            return XmlEncryptionHelper.TripleDESDecrypt(element, des);
        }

        private void EnsureSymmetricAlgorithm()
        {
            if (des == null)
            {
                des = new TripleDESCryptoServiceProvider();
            }
        }

        #endregion
    }
}
