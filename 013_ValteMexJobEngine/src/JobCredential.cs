namespace ValteMex.JobEngine
{
    using System;
    using System.Runtime.Serialization;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;

    using ValteMex.JobEngine.Serialization;

    /// <summary>
    /// This class supports both username/password and certificate credentials.
    /// Depending on the Credential type, only the correct Username/Password or Certificate is returned.
    /// </summary>
    /// <remarks>It's recommended that for new code use the <see cref="Credential"/> class, which is simpler and easier to use.
    /// </remarks>
    [DataContract(Name = "JobCredential", Namespace = "http://schemas.valtemex.com/2007/10/jobengine")]
    public sealed class JobCredential
    {
        /// <summary>
        /// Username credential for the job
        /// </summary>
        private UserNameCredential usernameCredential;

        /// <summary>
        /// Certificate credential for the job
        /// </summary>
        private CertificateCredential certificateCredential;

        /// <summary>
        /// Credential type support for the credential
        /// </summary>
        private JobCredentialType jobCredentialType;

        /// <summary>
        /// Creates empty, readonly job credential, must be preserved as it's used as a default in JobDescription
        /// </summary>
        [DataMember(Name = "ReadOnly", Order = 1)]
        private bool readOnly;
        /// <summary>
        /// Empty Job credential, must be initialized first
        /// </summary>
        static JobCredential()
        {
            // Created in the static constructor so Empty exists before any JobDescription field
            // initializer reads it.
            empty = new JobCredential();
            // readOnly is a data member, so a deserialized copy of Empty is read-only too.
            empty.readOnly = true;
        }
        /// <summary>
        /// Empty job credential, this value is static for all the job credentials and can't be changed,
        /// it has always an invalidated.
        /// </summary>
        public static JobCredential Empty { get { return empty; } }

        /// <summary>
        /// private Empty job credential, this is a null used to prevent extra creates of job credentials, when the correct value have not yet been set 
        /// </summary>
        private static readonly JobCredential empty;
        /// <summary>
        /// Determines if the object is deserializing trhough WCF
        /// </summary>
        private bool deserializing;

        /// <summary>
        /// Creates an empty <see cref="JobCredential"/>
        /// </summary>
        public JobCredential()
        { }

        /// <summary>
        /// Creates a username and password <see cref="JobCredential"/>
        /// </summary>
        /// <param name="userNameCredential">A configured <see cref="UserNameCredential"/> object</param>
        /// <exception cref="ArgumentNullException">If the <c>userNameCredential</c> object is null</exception>
        public JobCredential(UserNameCredential userNameCredential)
        {
            // check parameters
            if (userNameCredential == null)
            {
                throw new ArgumentNullException("userNameCredential");
            }

            // set the credential type and local credential object
            this.jobCredentialType = JobCredentialType.Username;
            // The same instance is kept, not copied; later changes made by the caller are visible
            // here.
            this.usernameCredential = userNameCredential;
        }

        /// <summary>
        /// Creates a certificate <see cref="JobCredential"/>
        /// </summary>
        /// <param name="certificateCredential">A configured instance of <see cref="CertificateCredential"/></param>
        /// <exception cref="ArgumentNullException">If <c>certificateCredential</c> is null</exception>
        public JobCredential(CertificateCredential certificateCredential)
        {
            // check parameters
            if (certificateCredential == null)
            {
                throw new ArgumentNullException("certificateCredential");
            }

            // set the security type
            this.jobCredentialType = JobCredentialType.Certificate;
            this.certificateCredential = certificateCredential;
        }

        /// <summary>
        /// Gets the security type of credential
        /// </summary>
        [DataMember (Name="CredentialType", Order=1, IsRequired = true)]
        public JobCredentialType CredentialType
        {
            get { return this.jobCredentialType; }
            set 
            {
                // Without the deserializing check, any incoming message whose ReadOnly element
                // came before CredentialType would fail to deserialize.
                if (!deserializing && readOnly)
                {
                    throw new InvalidOperationException();
                }
                this.jobCredentialType = value; 
            }
        }

        /// <summary>
        /// Property accessor for the UsernameCredential used
        /// </summary>
        [DataMember (Name="UserName", Order=1)]
        public UserNameCredential UserName
        {
            get { return this.usernameCredential; }
            set
            {
                if (!deserializing && readOnly)
                {
                    throw new InvalidOperationException();
                }
                this.usernameCredential = value;
            }
        }

        /// <summary>
        /// Property accessor for the Certificate used
        /// </summary>
        [DataMember (Name="Certificate", Order=1)]
        public CertificateCredential Certificate
        {
            get { return this.certificateCredential; }
            set
            {
                if (!deserializing && readOnly)
                {
                    throw new InvalidOperationException();
                }
                this.certificateCredential = value;
            }
        }

        /// <summary>
        /// Return true if the <paramref name="obj"/> is <see cref="JobCredential"/> the same <see cref="CredentialType"/>, <see cref="UserName"/> and <see cref="Certificate"/>
        /// </summary>
        public override bool Equals(object obj)
        {
            JobCredential jc = obj as JobCredential;
            if (jc == null)
            {
                return false;
            }

            // Uses the == operators of the member credential types, so null members compare as
            // equal only to null.
            return this.CredentialType == jc.CredentialType &&
                this.UserName == jc.UserName &&
                this.Certificate == jc.Certificate;
        }

        /// <summary>
        /// Return true if the <paramref name="lhs"/> is <see cref="JobCredential"/> the same <see cref="CredentialType"/>, <see cref="UserName"/> and <see cref="Certificate"/>
        /// as the <paramref name="rhs"/>
        /// </summary>
        public static bool operator == (JobCredential lhs, JobCredential rhs)
        {
            if (object.ReferenceEquals (rhs, lhs))
            {
               return true; 
            }

            if (rhs == null || lhs == null)
            {
                return false;
            }

            return lhs.Equals(rhs);
        }

        /// <summary>
        /// Return true if the <paramref name="lhs"/> is <b>NOT</b> <see cref="JobCredential"/> the same <see cref="CredentialType"/>, <see cref="UserName"/> and <see cref="Certificate"/>
        /// as the <paramref name="rhs"/>; false if it is.
        /// </summary>
        public static bool operator != (JobCredential lhs, JobCredential rhs)
        {
            return !(lhs == rhs);
        }

        /// <summary>
        /// Returns a hash code of this object
        /// </summary>
        public override int GetHashCode()
        {
            // Combines the member hashes, which follow their Equals, so equal JobCredentials hash alike.
            return this.CredentialType.GetHashCode() ^ GetUserNameHashCode() ^ GetCertificateHashCode();
        }

        /// <summary>
        /// Gets a hash code of <see cref="UserName"/>
        /// </summary>
        private int GetUserNameHashCode()
        {
            if (this.usernameCredential != null)
            {
                return this.usernameCredential.GetHashCode();
            }

            return 0;
        }

        /// <summary>
        /// Gets a hash code of <see cref="Certificate"/>
        /// </summary>
        private int GetCertificateHashCode()
        {
            if (this.certificateCredential != null)
            {
                return this.certificateCredential.GetHashCode();
            }

            return 0;
        }

        /// <summary>
        /// Determines if the class is currently deserializing
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            // Runs before any member is set, so the setters below accept values regardless of
            // readOnly.
            this.deserializing = true;
        }
        /// <summary>
        /// Determines if the class has been deserialized
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            // After this the readOnly guard is enforced again for the deserialized instance.
            this.deserializing = false;
        }

        /// <summary>
        /// Serialize the object to XML string
        /// </summary>
        /// <param name="credential">credential to serialize</param>
        /// <returns>serialized XML string</returns>
        /// <exception cref="ArgumentNullException"/>
        /// <exception cref="InvalidOperationException"/>
        public static string ToXml(JobCredential credential)
        {
            if (null == credential)
            {
                throw new ArgumentNullException("credential");
            }

            return SerializationHelper<JobCredential>.ToXmlString(credential);
        }
        /// <summary>
        /// Deserialize the object from XML string
        /// </summary>
        /// <param name="xml">string to deserialize from</param>
        /// <returns>deserialized instance</returns>
        /// <exception cref="ArgumentNullException"/>
        /// <exception cref="InvalidOperationException"/>
        public static JobCredential FromXml(string xml)
        {
            if (null == xml)
            {
                throw new ArgumentNullException("xml");
            }

            return (JobCredential)SerializationHelper<JobCredential>.FromXml(xml);
        }
    }
}
