using System;
using System.Security.Cryptography;
using System.Runtime.Serialization;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text;
namespace ValteMex.JobEngine.Security
{
    /// <summary>
    /// Subclasses keep their fields encrypted under a key created on first use and never exported.
    /// Ciphertext from one instance decrypts only in that instance.
    /// </summary>
    [DataContract(Name="CredentialBase", Namespace="http://schemas.valtemex.com/2007/10/jobengine")]
    public abstract class CredentialBase
    {
        /// <summary>
        /// Stays null until the first non-empty Encrypt or Decrypt.
        /// </summary>
        SymmetricAlgorithm symmetricAlgorithm = null;

        public abstract string CredentialType
        {
            get;
        }

        public abstract string ToXmlString();

        #region Protected methods
        protected byte[] Encrypt(string plaintext)
        {
            // Null and "" both become an empty array, and Decrypt maps an empty array back to "".
            // A null therefore reads back as "".
            if (string.IsNullOrEmpty(plaintext))
            {
                return new byte[0];
            }

            InitializeCrypto();
            MemoryStream ms = new MemoryStream();
            CryptoStream cryptoStream =
                new CryptoStream(ms, symmetricAlgorithm.CreateEncryptor(),
                                CryptoStreamMode.Write);
            // UTF-8 encoding lets any string round-trip.
            byte[] passwordBytes = UTF8Encoding.UTF8.GetBytes(plaintext);

            // Next we write the encrypted password into memory. CryptStream.Write adds the current position
            // of the memory stream to the current position of the password byte array. CryptStream.Write
            // then calls the write method of MemoryStream, passing it the encrypted password, the current
            // memory position + the password array positions as the offset into the MemoryStream for the 
            // encrypted password.
            cryptoStream.Write(passwordBytes, 0, passwordBytes.Length);

            // FlushFinalBlock flushes the CryptoStream and writes any buffered data to the MemoryStream as well.
            // All of this happens in memory.
            cryptoStream.FlushFinalBlock();

            // The output is padded to whole 8-byte blocks: 5 UTF-8 bytes give 8 bytes of
            // ciphertext, and 8 bytes give 16.
            passwordBytes = ms.ToArray();
            cryptoStream.Close();
            return passwordBytes;
        }

        protected string Decrypt(byte[] ciphertext)
        {
            // Unlike Encrypt, null throws here; only an empty array maps to "".
            if (ciphertext == null)
            {
                throw new ArgumentNullException("ciphertext");
            }

            if (ciphertext.Length == 0)
            {
                return string.Empty;
            }

            // Using necessary cryptographic functions.
            InitializeCrypto();
            MemoryStream ms = new MemoryStream();
            CryptoStream cryptoStream =
                new CryptoStream(ms, symmetricAlgorithm.CreateDecryptor(),
                                CryptoStreamMode.Write);
            // The CryptoStream class performs encryption and decryption by acting as a wrapper around the memory stream used to
            // hold encrypted data. When CryptoStream<b>.Write</b> is called, CryptoStream encrypts the supplied byte array and then
            // call  MemoryStream<b>.Write</b> to write the encrypted data into the memory stream at the specified offset.
            cryptoStream.Write(ciphertext, 0, ciphertext.Length);

            // The padding is checked and removed here. Bytes encrypted under a different key fail
            // here or decode to other text.
            cryptoStream.FlushFinalBlock();

            byte[] plaintext = ms.ToArray();
            cryptoStream.Close();

            return UTF8Encoding.UTF8.GetString(plaintext);
        }
        #endregion

        #region Private helper methods
        /// <summary>
        /// Initialize the symmetric algorithm.
        /// </summary>
        private void InitializeCrypto()
        {
            // Reusing the same provider keeps all fields of one instance under one key.
            if (symmetricAlgorithm != null)
            {
                return;
            }

            symmetricAlgorithm = TripleDES.Create();
        }
        #endregion
    }
}
