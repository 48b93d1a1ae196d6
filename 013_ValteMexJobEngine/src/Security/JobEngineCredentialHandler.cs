namespace ValteMex.JobEngine.Security
{
    using System;
    using System.IO;
    using System.Text;
    using System.Xml;
    using System.Security.Cryptography;

    /// <summary>
    /// Support class to help validate user names and passwords.  Exposes static functions to store and check a username and password.
    /// </summary>
    /// <remarks>This class would be a good candidate for a refactor using context to closer match the style of other code.  
    /// However, since it is used for only one purpose (validating user logins for job scheduling) in a single case (during authentication)
    /// you have to weigh it's value in using a context.</remarks>
    public static class JobEngineCredentialHandler
    {
        /// <summary>
        /// Defaults to a file under the machine-wide application data folder, so all users and
        /// services on the machine share it.
        /// </summary>
        private static string dataFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"ValteMex\JobEngine\ucdat1.xml");

        /// <summary>
        /// Gets and sets the full path to the datafile.
        /// </summary>
        public static string DataFile
        {
            get
            {
                return dataFile;
            }
            set
            {
                // The path is static and unsynchronized; changing it affects every later load and
                // save in the process.
                dataFile = value;
            }
        }

        /// <summary>
        /// Validates a user name and password to the ones stored by this component.
        /// <see cref="ValidateHashedCredentials"/>
        /// </summary>
        /// <param name="username">base64 encoded username that is to be validated</param>
        /// <param name="password">base64 encoded password that is to be validated</param>
        public static bool ValidateCredentials(string username, string password)
        {
            if (username == null) { throw new ArgumentNullException("username"); }
            if (password == null) { throw new ArgumentNullException("password"); }
            // Throws FormatException on invalid base64 before any stored data is read.
            return ValidateHashedCredentials(Convert.FromBase64String(username), Convert.FromBase64String(password));
        }

        /// <summary>
        /// Determines if a user name and password equal the ones stored by this component.  Takes an array of bytes which have been hashed already.
        /// </summary>
        /// <remarks>Method can throw three different exceptions under different circumstances.  Consumers of this method must ensure to wrap the function call
        /// in a try/cactch.  The only exception type which is safe to catch and ignore without logging is the ApplicationException.</remarks>
        /// <param name="hashedUsernameToValidate">Hashed username that is to be validated</param>
        /// <param name="hashedPasswordToValidate">Hashed password that is to be validated</param>
        /// <exception cref="ArgumentException">Thrown when a parameter does not contain data.</exception>
        /// <exception cref="ApplicationException">Indicates that credentials did not exist when validate was attempted and now exist.  This indicates an unauthenticated user
        /// should retry the validation.</exception>
        public static bool ValidateHashedCredentials(byte[] hashedUsernameToValidate, byte[] hashedPasswordToValidate)
        {
            // Empty input is rejected so that an empty credential can never match a stored empty
            // value.
            if (hashedUsernameToValidate == null || hashedUsernameToValidate.Length == 0) { throw new ArgumentException("username cannot be null or empty", "hashedUsernameToValidate"); }
            if (hashedPasswordToValidate == null || hashedPasswordToValidate.Length == 0) { throw new ArgumentException("password cannot be null or empty", "hashedPasswordToValidate"); }

            bool result;
            bool passwordResult = false;
            byte[] storedUsername;
            byte[] storedPassword;
            // May create the data file with random credentials when it is missing; the creation
            // failure surfaces as ApplicationException.
            LoadCredentials(out storedUsername, out storedPassword);

            result = CompareCredentials(hashedUsernameToValidate, storedUsername);

            // The password is compared only if the user name matched; otherwise the result is
            // false and the password is never unprotected.
            if (result == true)
            {
                passwordResult = CompareCredentials(hashedPasswordToValidate, storedPassword);
            }

            if (result == true)
            {
                return passwordResult;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// <para>Get hash of currently stored Username and Password.
        /// Callers should not use these strings for their intended purpose, they should be stored locally and never persisted.
        /// </para>
        /// <para>If legacy plaintext username/password is stored, it will be converted to the hashed equivalent and then returned. This
        /// is to aid migration.</para>
        /// </summary>
        /// <param name="hashedUsername">A string of the base64 encoded hashed username</param>
        /// <param name="hashedPassword">A string of the base64 encoded hashed password</param>
        public static void GetHashedCredentials(out string hashedUsername, out string hashedPassword)
        {
            byte[] username;
            byte[] password;

            LoadCredentials(out username, out password);

            try
            {

                // Unprotect works in place on these arrays; the finally block re-protects them
                // even if hashing throws.
                ProtectedMemory.Unprotect(username, MemoryProtectionScope.SameProcess);
                ProtectedMemory.Unprotect(password, MemoryProtectionScope.SameProcess);

                // Anything not exactly 32 bytes is treated as legacy plaintext and hashed, so the
                // caller always gets a 32-byte value as 44 base64 characters.
                if (IsCredentialNotHashed(username))
                {
                    hashedUsername = Convert.ToBase64String(HashCredentialBytes(username));
                }
                else
                {
                    hashedUsername = Convert.ToBase64String(username);
                }

                if (IsCredentialNotHashed(password))
                {
                    hashedPassword = Convert.ToBase64String(HashCredentialBytes(password));
                }
                else
                {
                    hashedPassword = Convert.ToBase64String(password);
                }
            }
            finally
            {
                ProtectedMemory.Protect(username, MemoryProtectionScope.SameProcess);
                ProtectedMemory.Protect(password, MemoryProtectionScope.SameProcess);
            }
        }

        /// <summary>
        /// Hashes a string and returns an array of bytes.  Method will convert the string from base64 to binary before hashing.
        /// </summary>
        /// <remarks>Uses SHA256 algorithm as default to hash with</remarks>
        /// <param name="credString">base64 encoded credential that is to be hashed</param>
        public static byte[] HashCredentialString(string credString)
        {
            if (credString == null) { throw new ArgumentNullException("credString"); }
            // Throws FormatException if credString is not valid base64.
            return HashCredentialBytes(Convert.FromBase64String(credString));
        }

        /// <summary>
        /// Hashes an array of bytes and returns an array of bytes.
        /// </summary>
        /// <remarks>Uses SHA256 algorithm as default to hash with</remarks>
        /// <param name="bytesToHash">Bytes that are to be hashed</param>
        public static byte[] HashCredentialBytes(byte[] bytesToHash)
        {
            if (bytesToHash == null) { throw new ArgumentNullException("bytesToHash"); }
            // Always produces 32 bytes, which is the length IsCredentialNotHashed tests for.
            SHA256Managed alg = new SHA256Managed();
            return alg.ComputeHash(bytesToHash);
        }

        /// <summary>
        /// Saves credentials to a known file for later retrieval during validation.  These should be hashed already before the function is called.
        /// <remarks>This function will not hash or encrypt the credentials passed in. Credentials should be hashed already, and then will be encrypted
        /// prior to being saved to a known file.</remarks>
        /// </summary>
        /// <param name="user">Hashed user name that is to be stored</param>
        /// <param name="password">Hashed password that is to be stored.</param>
        public static void SaveCredentials(byte[] user, byte[] password)
        {
            if (user == null) { throw new ArgumentNullException("user"); }
            if (password == null) { throw new ArgumentNullException("password"); }
            // LocalMachine scope means any process on this machine can unprotect the file, but
            // another machine cannot.
            byte[] userprotect = ProtectedData.Protect(user, null, DataProtectionScope.LocalMachine);
            byte[] passwordprotect = ProtectedData.Protect(password, null, DataProtectionScope.LocalMachine);

            // The layout /data/data1 and /data/data2 must match the paths that LoadCredentials
            // selects.
            XmlDocument credDoc = new XmlDocument();
            XmlElement root = credDoc.CreateElement("data");
            credDoc.AppendChild(root);
            XmlElement data1 = credDoc.CreateElement("data1");
            data1.AppendChild(credDoc.CreateTextNode(Convert.ToBase64String(userprotect)));
            root.AppendChild(data1);

            XmlElement data2 = credDoc.CreateElement("data2");
            data2.AppendChild(credDoc.CreateTextNode(Convert.ToBase64String(passwordprotect)));
            root.AppendChild(data2);

            try
            {
                // Overwrites any existing file; if the folder does not exist, the save fails and
                // is wrapped below.
                credDoc.Save(DataFile);
            }
            catch (IOException e)
            {
                throw new ApplicationException("An IO error occured while attempting to save credentials.", e);
            }
            catch (Exception e)
            {
                throw new ApplicationException("Credentials could not be saved.", e);
            }
        }

        /// <summary>
        /// Compare hashed credentials to those stored. Compare first with new hashing mechanism.
        /// If passed only subset of [0-63] byte values, try with checking against hashed value.
        /// Values are will only in the range [0-63] for legacy credentials converted into hashes.
        /// The temporary hash of the stored credential is cleared after use.
        /// </summary>
        /// <param name="hashedCredentialToValidate">hashed credential to validate with</param>
        /// <param name="protectedStoredCredential">stored credential in memory data store</param>
        private static bool CompareCredentials(byte[] hashedCredentialToValidate, byte[] protectedStoredCredential)
        {
            bool result = false;

            try
            {
                // Decrypts the stored copy in place; the finally block must re-protect it, or
                // later comparisons would unprotect plaintext.
                ProtectedMemory.Unprotect(protectedStoredCredential, MemoryProtectionScope.SameProcess);

                if (hashedCredentialToValidate.Length == protectedStoredCredential.Length)
                {
                    result = AreByteArraysEqual(hashedCredentialToValidate, protectedStoredCredential);
                }

                // Second pass for stored legacy plaintext: hash it and compare it with the 32-byte
                // hash the caller sent.
                if (!result)
                {
                    byte[] hashedStoredCredential = HashCredentialBytes(protectedStoredCredential);

                    if (hashedCredentialToValidate.Length == hashedStoredCredential.Length)
                    {
                        result = AreByteArraysEqual(hashedCredentialToValidate, hashedStoredCredential);
                    }

                    // clear the temp hash copy of stored credential
                    for (int i = 0; i < hashedStoredCredential.Length; i++)
                    {
                        hashedStoredCredential[i] = (byte)0;
                    }
                }
            }
            finally
            {
                ProtectedMemory.Protect(protectedStoredCredential, MemoryProtectionScope.SameProcess);
            }

            return result;
        }

        /// <summary>
        /// Gets whether the two byte arrays are the same. Check for Length first.
        /// </summary>
        private static bool AreByteArraysEqual(byte[] a, byte[] b)
        {
            // Stops at the first differing byte, so the time taken depends on how many leading
            // bytes match.
            if (a.Length != b.Length)
            {
                return false;
            }

            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] != b[i])
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Loads stored user name and password into byte arrays. These values will be encrypted with a machine key
        /// but should only exist in memory for the duration of the jobengine service. This process is to prevent attempting to
        /// load the credentials from disk for every attempted login.
        /// <para>It is necessary to call Unprotect on the data once it has been retrieved and to Protect it immediately after
        /// as a way to ensure that will have exclusive access.</para>
        /// </summary>
        /// <param name="protectedUser">byte array that contains encrypted user name</param>
        /// <param name="protectedPass">byte array that contains the encrypted passwords</param>
        private static void LoadCredentials(out byte[] protectedUser, out byte[] protectedPass)
        {
            // When no file exists, random values are written so that no login can succeed until
            // real credentials are saved.
            if (!File.Exists(DataFile))
            {
                try
                {
                    SaveCredentials(GenerateSecurityToken(), GenerateSecurityToken());
                }
                catch (ApplicationException e)
                {
                    throw new ApplicationException("Credentials do not exist and could not be created.", e);
                }
            }

            XmlDocument credDoc = new XmlDocument();
            try
            {
                credDoc.Load(DataFile);
            }
            catch (Exception e)
            {
                throw new ApplicationException("Credentials could not be loaded.", e);
            }

            // A file without these elements makes the cast result null and throws
            // NullReferenceException; malformed base64 throws FormatException.
            XmlElement user = (XmlElement)credDoc.SelectSingleNode("/data/data1");
            byte[] base64User = Convert.FromBase64String(user.InnerText);

            XmlElement pass = (XmlElement)credDoc.SelectSingleNode("/data/data2");
            byte[] base64Pass = Convert.FromBase64String(pass.InnerText);

            // Unprotect needs the same machine the data was protected on; elsewhere it throws
            // CryptographicException.
            protectedUser = ProtectedData.Unprotect(base64User, null, DataProtectionScope.LocalMachine);
            // ProtectedMemory requires a length that is a multiple of 16. Hashes are 32 bytes and
            // generated tokens 16, so both qualify.
            ProtectedMemory.Protect(protectedUser, MemoryProtectionScope.SameProcess);

            protectedPass = ProtectedData.Unprotect(base64Pass, null, DataProtectionScope.LocalMachine);
            ProtectedMemory.Protect(protectedPass, MemoryProtectionScope.SameProcess);
        }

        /// <summary>
        /// Generates a random array of 16 characters from a valid base64 alphabet
        /// </summary>
        /// <returns>byte array of randomly generated characters</returns>
        private static byte[] GenerateSecurityToken()
        {
            // A fresh 4-byte random sample is taken for each output byte.
            byte[] service = new byte[4];
            RNGCryptoServiceProvider rand = new RNGCryptoServiceProvider();
            byte[] number = new byte[16];

            for (int i = 0; i < 16; i++)
            {
                rand.GetBytes(service);
                // Since 2^32 is divisible by 64, value % 64 is uniform over 0..63. Each byte is a
                // value from 0 to 63, not a base64 character code; this is the range
                // CompareCredentials treats as legacy.
                number[i] = (byte)(BitConverter.ToUInt32(service, 0) % 64);
            }

            return number;
        }

        /// <summary>
        /// Determines whether a protected credential has been hashed.  Hashed credentials will be exactly 32 bytes in size.
        /// </summary>
        /// <remarks>All NULL terminator characters must be removed prior to passing in credentials or results will be inconsistent.</remarks>
        /// <param name="protectedCred">Credential to check status of</param>
        private static bool IsCredentialNotHashed(byte[] protectedCred)
        {
            // all hashes should result in 256 bits and this class should prevent
            // other sizes of hashes from being used
            return (protectedCred.Length != 32);
        }
    }
}
