/*
 * Exercises the job engine's client-side types. A job description must survive an XML round trip
 * with its encrypted credential, and the distribution policy builder must emit one fixed XML
 * element. Credentials are encrypted so that only the RSA private key recovers the password, and
 * copied or deserialized credentials must compare equal to their sources. The certificate verifier
 * must accept the job engine certificate and refuse another one, and the identity verifier must
 * supply the allowed name when an endpoint carries no identity.
 */
using System;
using System.IdentityModel.Tokens;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.ServiceModel;
using System.Text;
using System.Xml;
using ValteMex.JobEngine;
using ValteMex.JobEngine.Security;
using ValteMex.JobEngine.Serialization;
using Xunit;

namespace NetFlow.Tests
{
    public class Part013Tests
    {
        [Fact]
        public void JobDescriptionGoesToXmlAndBackAndIsScheduled()
        {
            // A fresh 1024-bit key pair; when the description is built, Credential uses it to
            // protect the user name and password.
            RSA rsa = new RSACryptoServiceProvider(1024);
            JobDescription description = new JobDescription
            {
                TypeName = "ValteMex.Orion.NetFlow.Cbqos.CbqosPollJob",
                JobDetailConfiguration = "<config node=\"7\"/>",
                Timeout = TimeSpan.FromSeconds(90),
                ResultTTL = TimeSpan.FromMinutes(2),
                TargetNode = new HostAddress("127.0.0.1", AddressType.IPV4),
                Credential = new Credential(new UserNamePasswordCredential("admin", "secret"), rsa),
                LegacyEngine = "1.0",
                JobNamespace = "orion"
            };

            // The round trip must keep each property, so the checks below look at individual
            // values as well as at overall equality.
            JobDescription back = JobDescription.FromXml(JobDescription.ToXml(description));

            Assert.Equal(description, back);
            Assert.Equal(TimeSpan.FromMinutes(2), back.ResultTTL);
            Assert.Equal("127.0.0.1", back.TargetNode.Address);
            Assert.Equal(AddressType.IPV4, back.TargetNode.AddressType);
            Assert.Equal("1.0", back.LegacyEngine);
            Assert.Equal("orion", back.JobNamespace);
            Assert.Equal(CredentialTypeUri.UsernamePassword, back.Credential.CredentialType);
            // The protected payload is carried through unchanged: the deserialized credential
            // holds the same ciphertext XML, not a new encryption with a new session key.
            Assert.Equal(description.Credential.Data.InnerXml, back.Credential.Data.InnerXml);

            // The job keeps the very description instance it was given, with a five-minute
            // frequency and results sent to the given net.tcp address.
            ScheduledJob job = new ScheduledJob(back, TimeSpan.FromMinutes(5), "net.tcp://127.0.0.1:17777/results", "state");
            Assert.Same(back, job.Job);
            Assert.Equal(TimeSpan.FromMinutes(5), job.Frequency);
            // A zero frequency together with an empty notification address must be refused.
            Assert.Throws<ArgumentException>(() => new ScheduledJob(back, TimeSpan.Zero, "", "state"));
        }

        [Fact]
        public void PolicyBuilderGivesThePolicyElement()
        {
            // The policy id and job namespace become the id and jobNamespace attributes of the
            // root element.
            DistributionPolicySpecBuilder builder = new DistributionPolicySpecBuilder("NetFlowPolicy", "orion");
            builder.AddStaticRoutingRule("pool", new[] { new HostAddress("10.0.0.1", AddressType.IPV4), new HostAddress("engine", AddressType.DnsHostName) });
            builder.AddDefaultRule("pool");
            builder.AddLegacyEngineRule();

            // Rules appear in the order they were added, and each address is written as an element
            // named for its AddressType: ipv4 or dnsHost.
            Assert.Equal("<distributionPolicy jobNamespace=\"orion\" id=\"NetFlowPolicy\">"
                + "<staticAssignment targetEnginePool=\"pool\"><ipv4>10.0.0.1</ipv4><dnsHost>engine</dnsHost></staticAssignment>"
                + "<default targetEnginePool=\"pool\" /><legacyJobEngine /></distributionPolicy>", builder.RootElement.OuterXml);
            // A HostAddress built with no address is refused, so a static rule needs real
            // addresses.
            Assert.Throws<ArgumentException>(() => builder.AddStaticRoutingRule("pool", new[] { new HostAddress() }));
        }

        [Fact]
        public void CredentialsAreProtectedForTheScheduler()
        {
            RSA rsa = new RSACryptoServiceProvider(1024);
            // ToXmlString(false) exports only the public parameters, so this provider can encrypt
            // but not decrypt, and decryption below needs the original rsa.
            RSA publicKey = new RSACryptoServiceProvider();
            publicKey.FromXmlString(rsa.ToXmlString(false));
            UserNamePasswordCredential credential = new UserNamePasswordCredential("admin", "secret");
            Assert.Equal("secret", credential.Password);

            // Data is a protectedCredential element whose first child is an XML Encryption
            // EncryptedData holding the serialized credential.
            XmlElement data = new Credential(credential, publicKey).Data;
            Assert.Equal("protectedCredential", data.Name);
            Assert.DoesNotContain("secret", data.OuterXml);

            EncryptedData encrypted = new EncryptedData();
            encrypted.LoadXml((XmlElement)data.FirstChild);
            // The session key is wrapped for the RSA key, and the wrapper names that key rsaKey
            // through a KeyInfoName.
            EncryptedKey key = encrypted.KeyInfo.OfType<KeyInfoEncryptedKey>().Single().EncryptedKey;
            Assert.Equal("rsaKey", key.KeyInfo.OfType<KeyInfoName>().Single().Value);
            // DecryptKey with false unwraps with PKCS#1 v1.5 rather than OAEP, and the unwrapped
            // bytes become the symmetric session key.
            RijndaelManaged sessionKey = new RijndaelManaged { Key = EncryptedXml.DecryptKey(key.CipherData.CipherValue, rsa, false) };
            // The decrypted bytes are the UTF-8 XML of the UserNamePasswordCredential, which
            // SerializationHelper reads back into an equal object.
            string xml = Encoding.UTF8.GetString(new EncryptedXml().DecryptData(encrypted, sessionKey));
            UserNamePasswordCredential back = (UserNamePasswordCredential)SerializationHelper<UserNamePasswordCredential>.FromXml(xml);
            Assert.Equal(credential, back);

            Assert.Equal("secret", new UserNameCredential("admin", "secret").Password);
            // Given a public key in XML form, UserNameCredential stores the password encrypted, as
            // the decryption below shows: Base64 of the RSA PKCS#1 v1.5 ciphertext of the
            // password's UTF-16 bytes.
            UserNameCredential rsaCredential = new UserNameCredential("admin", "secret", publicKey.ToXmlString(false));
            Assert.Equal(SecurityType.RSAEncrypted, rsaCredential.SecurityType);
            Assert.Equal("secret", Encoding.Unicode.GetString(((RSACryptoServiceProvider)rsa).Decrypt(Convert.FromBase64String(rsaCredential.Password), false)));
        }

        [Fact]
        public void CopiedAndDeserializedCredentialsEqualTheirOriginals()
        {
            UserNameCredential original = new UserNameCredential("admin", "secret");
            // The copy constructor keeps the plain password, and the copy must equal the original
            // through == and through its hash code.
            UserNameCredential copy = new UserNameCredential(original);
            Assert.Equal("secret", copy.Password);
            Assert.True(original == copy);
            Assert.Equal(original.GetHashCode(), copy.GetHashCode());

            Credential credential = new Credential(new UserNamePasswordCredential("admin", "secret"), new RSACryptoServiceProvider(1024));
            // A description holding only a type name and the credential is round-tripped to bring
            // back a deserialized Credential.
            Credential back = JobDescription.FromXml(JobDescription.ToXml(new JobDescription { TypeName = "job", Credential = credential })).Credential;
            Assert.True(credential == back);
            Assert.Equal(credential.GetHashCode(), back.GetHashCode());
        }

        [Fact]
        public void JobEngineCertificateAndIdentityAreVerified()
        {
            // This is the name the certificate check allows, and the identity verifier below hands
            // out the same string.
            Assert.Equal("ValteMex JobEngine Security", JobEngineCertVerifier.AllowedMachineName);
            JobEngineCertVerifier verifier = new JobEngineCertVerifier();
            // Validate returns without an exception for the job engine certificate and throws
            // SecurityTokenValidationException for the other one.
            verifier.Validate(new X509Certificate2(Convert.FromBase64String(JobEngineCertificate)));
            Assert.Throws<SecurityTokenValidationException>(() => verifier.Validate(new X509Certificate2(Convert.FromBase64String(OtherCertificate))));

            EndpointIdentity identity;
            // When the address has no identity, TryGetIdentity returns true and builds an identity
            // whose claim resource is the allowed name.
            Assert.True(new JobEngineIdentityVerifier().TryGetIdentity(new EndpointAddress("net.tcp://127.0.0.1:17777/jobs"), out identity));
            Assert.Equal("ValteMex JobEngine Security", identity.IdentityClaim.Resource);
            EndpointIdentity given = EndpointIdentity.CreateDnsIdentity("engine");
            // An identity already on the address is passed back unchanged, as the same instance.
            new JobEngineIdentityVerifier().TryGetIdentity(new EndpointAddress(new Uri("net.tcp://127.0.0.1:17777/jobs"), given), out identity);
            Assert.Same(given, identity);
        }

        // Self-signed certificates made with openssl (Mono has no CertificateRequest).
        private const string JobEngineCertificate = "MIIBpTCCAU+gAwIBAgIUTePBe8DBuHIx2QpoA7LTKHxJvo8wDQYJKoZIhvcNAQELBQAwJjEkMCIGA1UEAwwbVmFsdGVNZXggSm9iRW5naW5lIFNlY3VyaXR5MCAXDTI2MTIxNDA2MzMwOVoYDzIxMjYxMTIwMDYzMzA5WjAmMSQwIgYDVQQDDBtWYWx0ZU1leCBKb2JFbmdpbmUgU2VjdXJpdHkwXDANBgkqhkiG9w0BAQEFAANLADBIAkEAqyXlAhD8iETFmKLH2CxPU3iqe83XodwPXsDQHEg8Eowd9xkwnpvxBIlBaLWe0gRq0q0cldmnogKkPncw25XrMwIDAQABo1MwUTAdBgNVHQ4EFgQU+z9XPnaDQLggseANRa4eHM6bOk0wHwYDVR0jBBgwFoAU+z9XPnaDQLggseANRa4eHM6bOk0wDwYDVR0TAQH/BAUwAwEB/zANBgkqhkiG9w0BAQsFAANBAJqNLBwNZSG5PSrR6fN06ii7TH9t20GpIfHMx7aUrDQSLNkao3ZjgiQk6FVQA0wp22Yekju354QDKEBry7PkOqQ=";
        /// <summary>
        /// Base64 DER certificates for the verifier test: Validate must accept the first and refuse
        /// the second.
        /// </summary>
        private const string OtherCertificate = "MIIBeTCCASOgAwIBAgIUdHWbR/E45lxbVF6c/43X72+HoWowDQYJKoZIhvcNAQELBQAwEDEOMAwGA1UEAwwFb3RoZXIwIBcNMjYxMjE0MDYzMzA5WhgPMjEyNjExMjAwNjMzMDlaMBAxDjAMBgNVBAMMBW90aGVyMFwwDQYJKoZIhvcNAQEBBQADSwAwSAJBALKjA/1o0tn2HJhr0+VHu4QSxXopY1tjTKWpTq/VR5tHDVvj0pheMpZbQPqkW53l19BJ+zWs0xdn7Gji0Af9lVUCAwEAAaNTMFEwHQYDVR0OBBYEFO/gEAB4viJT7iY87LuWssIXTJOzMB8GA1UdIwQYMBaAFO/gEAB4viJT7iY87LuWssIXTJOzMA8GA1UdEwEB/wQFMAMBAf8wDQYJKoZIhvcNAQELBQADQQAZnxbikqUa3yqF+WPZ7fR4henmSeyg0SKdY1tITlJx22ToROZNbM6j52Iso+QBCfbm9fCQla18kBRGix78k39X";
    }
}
