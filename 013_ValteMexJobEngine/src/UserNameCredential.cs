namespace ValteMex.JobEngine
{
    using System;
    using System.Text;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Security.Cryptography;

    /// <summary>
    /// This class holds the username, password and security type used when running jobs.
    /// Username and password are stored in encrypted format.
    /// </summary>
    [DataContract(Name = "UserNameCredential", Namespace = "http://schemas.valtemex.com/2007/10/jobengine")]
    public sealed class UserNameCredential
    {
        /// <summary>
        /// Encrypted username
        /// </summary>
        private byte[] userName;
        /// <summary>
        /// Encrypted password
        /// </summary>
        private byte[] password;

        /// <summary>
        /// Stores the security type used for the credential
        /// </summary>
        [DataMember(Name = "SecuityType", Order = 1)]
        private SecurityType securityType;

        /// <summary>
        /// The symmetric key used to encrypt and decrypt values
        /// </summary>
        /// <remarks>
        /// This key is only used in memory and the username and password are only decrypted for use by the job engine.
        /// </remarks>
        private SymmetricAlgorithm symmetricAlgorithm;

        /// <summary>
        /// Creates a copy of the given credentials
        /// </summary>
        public UserNameCredential(UserNameCredential copy)
        {
            this.userName = this.Encrypt(copy.UserName);
            // The values are decrypted and encrypted again under this instance's own key. A null
            // copy throws NullReferenceException.
            this.password = this.Encrypt(copy.Password);
            this.securityType = copy.SecurityType;
        }

        /// <summary>
        /// Create the Credentials with empty Username/Password
        /// </summary>
        public UserNameCredential()
            : this(string.Empty, string.Empty)
        { }

        /// <summary>
        /// Initializes the Credentials with a username and password
        /// </summary>
        /// <param name="userName">username</param>
        /// <param name="password">password</param>
        public UserNameCredential(string userName, string password)
        {
            if (userName == null) { userName = string.Empty; }
            if (password == null) { password = string.Empty; }
            // Null is turned into empty so that Encrypt always yields a zero-length array for it
            // and the getters return empty.
            this.securityType = SecurityType.PlainText;

            this.userName = this.Encrypt(userName);
            this.password = this.Encrypt(password);
        }

        /// <summary>
        /// Initialzes the credentials with a username, password, and public key.  
        /// The username and password will be encrypted with the public key.
        /// The public Key must be a valid XML string of public key parameters
        /// </summary>
        /// <param name="userName">username</param>
        /// <param name="password">password</param>
        /// <param name="publicKey">the public key</param>
        public UserNameCredential(string userName, string password, string publicKey)
        {
            // Throws if publicKey is not valid RSA key XML. With PKCS#1 v1.5 padding, an input
            // longer than the key size in bytes minus 11 fails; UTF-16 doubles the byte count, so
            // a 1024-bit key allows 58 characters.
            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
            rsa.FromXmlString(publicKey);

            UnicodeEncoding enc = new UnicodeEncoding();
            this.securityType = SecurityType.RSAEncrypted;
            // The RSA ciphertext is base64-encoded and then encrypted again with the in-memory
            // key, so UserName returns the base64 RSA text rather than the plain name.
            this.userName = this.Encrypt(Convert.ToBase64String(rsa.Encrypt(enc.GetBytes(userName), false)));
            this.password = this.Encrypt(Convert.ToBase64String(rsa.Encrypt(enc.GetBytes(password), false)));
        }

        /// <summary>
        /// Property accessor for the username
        /// </summary>
        [DataMember(Name = "UserName", Order = 1)]
        public string UserName
        {
            // Each read decrypts afresh, so every call produces a new plaintext string.
            get { return Decrypt(this.userName); }
            // A null or empty value is stored as a zero-length array and reads back as empty,
            // never null.
            set { this.userName = this.Encrypt(value); }
        }

        /// <summary>
        /// Property accessor for the password
        /// </summary>
        [DataMember(Name = "Password", Order = 1)]
        public string Password
        {
            // The data contract serializes these properties, so the decrypted password leaves in
            // plain form whenever the object is serialized.
            get { return Decrypt(this.password); }
            set { this.password = this.Encrypt(value); }
        }

        /// <summary>
        ///  returns the current encryption type for the username and passwords
        /// </summary>
        public SecurityType SecurityType
        {
            // Changing this does not re-encrypt the stored values; it only changes how callers
            // interpret them.
            get { return this.securityType; }
            set { this.securityType = value; }
        }

        /// <summary>
        /// Encrypts a string for storage in memory
        /// </summary>
        /// <param name="plaintext">plaintext value as a string</param>
        /// <returns>The encrypted value as a byte array</returns>
        /// <remarks>Some components were intentially not disposed of so that their lifetime could be the same as the class.
        /// Most of the objects are IDisposable so removing this violation would require additional work.</remarks>
        private byte[] Encrypt(string plaintext)
        {     
            // Empty input skips key creation and yields an empty array, which Decrypt maps back to
            // an empty string.
            if (string.IsNullOrEmpty(plaintext))
            {
                return new byte[0];
            }
            
            // The key is created lazily, on the first non-empty value, and then reused for the
            // object's lifetime.
            this.InitializeCrypto();
            MemoryStream memoryStream = new MemoryStream();
            CryptoStream cryptoStream = new CryptoStream(memoryStream, this.symmetricAlgorithm.CreateEncryptor(), CryptoStreamMode.Write);
            byte[] plaintextBytes = UTF8Encoding.UTF8.GetBytes(plaintext);
            cryptoStream.Write(plaintextBytes, 0, plaintextBytes.Length);
            // FlushFinalBlock writes the padded last block; without it the final bytes would be
            // missing from memoryStream.
            cryptoStream.FlushFinalBlock();

            // ToArray still works after the stream is closed, but it is read here before Close for
            // clarity.
            plaintextBytes = memoryStream.ToArray();
            cryptoStream.Close();

            return plaintextBytes;
        }

        /// <summary>
        /// Decrypts an array of bytes into a string
        /// </summary>
        /// <param name="ciphertext">encypted text</param>
        /// <returns>the userName/password</returns>
        /// <remarks>Some components were intentially not disposed of so that their lifetime could be the same as the class.
        /// Most of the objects are IDisposable so removing this violation would require additional work.</remarks>
        private string Decrypt(byte[] ciphertext)
        {
            // Fields are null only after deserialization that left them unset, so this guards that
            // path.
            if (ciphertext == null) { throw new ArgumentNullException("ciphertext"); }
            if (ciphertext.Length == 0)
            {
                return string.Empty;
            }

            // On a fresh instance this creates a new key, so ciphertext made under another key
            // fails padding checks with CryptographicException.
            this.InitializeCrypto();          
            MemoryStream memoryStream = new MemoryStream();
            CryptoStream cryptoStream = new CryptoStream(memoryStream, this.symmetricAlgorithm.CreateDecryptor(), CryptoStreamMode.Write);
            
            cryptoStream.Write(ciphertext, 0, ciphertext.Length);
            // A decryptor in write mode is used so the output can be read from memoryStream after
            // the final block.
            cryptoStream.FlushFinalBlock();

            byte[] returnVal = memoryStream.ToArray();
            cryptoStream.Close();
            
            return UTF8Encoding.UTF8.GetString(returnVal);
        }

        /// <summary>
        /// ensures all crypto components have been initialized and is ready to encrypt/decrypt
        /// </summary>
        private void InitializeCrypto()
        {
            if (this.symmetricAlgorithm != null) return; //already initialized
            // Rijndael.Create generates a random key and IV, which are never persisted.
            this.symmetricAlgorithm = Rijndael.Create();
        }

        /// <summary>
        /// Returns true when <paramref name="obj"/> is UserNameCredential that has
        /// equal username, password and security type.
        /// </summary>
        /// <param name="obj">Other object to compare with this one</param>
        public override bool Equals(object obj)
        {
            UserNameCredential other = obj as UserNameCredential;
            if (other == null)
            {
                return false;
            }

            // Compares decrypted values, because two instances encrypt the same text under
            // different keys.
            return this.UserName == other.UserName &&
                this.Password == other.Password &&
                this.securityType == other.securityType;
        }

        /// <summary>
        /// Returns true when <paramref name="lhs"/> is UserNameCredential that has
        /// equal username, password and security type as the <paramref name="rhs"/>.
        /// </summary>
        /// <param name="lhs">Left-hand-side of the == operator</param>
        /// <param name="rhs">Right-hand-side of the == operator</param>
        public static bool operator == (UserNameCredential lhs, UserNameCredential rhs)
        {
            if (object.ReferenceEquals(rhs, lhs))
            {
                return true;
            }

            // These comparisons call this operator recursively; they end because a null argument
            // was already matched by ReferenceEquals when both are null.
            if (rhs == null || lhs == null)
            {
                return false;
            }

            return lhs.UserName == rhs.UserName &&
                lhs.Password == rhs.Password &&
                lhs.securityType == rhs.securityType;
        }

        /// <summary>
        /// Returns false when <paramref name="lhs"/> is UserNameCredential that has
        /// equal username, password and security type as the <paramref name="rhs"/>.
        /// </summary>
        /// <param name="lhs">Left-hand-side of the != operator</param>
        /// <param name="rhs">Right-hand-side of the != operator</param>
        public static bool operator != (UserNameCredential lhs, UserNameCredential rhs)
        {
            return !(lhs == rhs);
        }

        /// <summary>
        /// Returns a hash code of this object
        /// </summary>
        public override int GetHashCode()
        {
            // Hashes the decrypted values, matching Equals, so equal credentials get equal hash codes.
            return this.UserName.GetHashCode() ^ this.Password.GetHashCode() ^ this.securityType.GetHashCode();
        }
    }
}
