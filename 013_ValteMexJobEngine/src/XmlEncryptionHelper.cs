using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace ValteMex.JobEngine
{
    /// <summary>
    /// XML encryption of credentials: under an RSA-protected session key for the wire, and under a
    /// TripleDES key for holding them in memory.
    /// </summary>
    public static class XmlEncryptionHelper
    {
        /// <summary>
        /// Returns a new element named <paramref name="elementName"/> that holds <paramref name="element"/> encrypted
        /// with a fresh AES key; that key is encrypted with <paramref name="rsa"/> under the key name <paramref name="keyName"/>.
        /// </summary>
        public static XmlElement RSAEncrypt(XmlElement element, string elementName, RSA rsa, string keyName)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement(elementName);
            doc.AppendChild(root);
            XmlElement content = (XmlElement)root.AppendChild(doc.ImportNode(element, true));

            using (RijndaelManaged sessionKey = new RijndaelManaged())
            {
                sessionKey.KeySize = 256;
                EncryptedKey encryptedKey = new EncryptedKey();
                encryptedKey.CipherData = new CipherData(EncryptedXml.EncryptKey(sessionKey.Key, rsa, false));
                encryptedKey.EncryptionMethod = new EncryptionMethod(EncryptedXml.XmlEncRSA15Url);
                encryptedKey.KeyInfo.AddClause(new KeyInfoName(keyName));

                EncryptedData data = new EncryptedData();
                data.Type = EncryptedXml.XmlEncElementUrl;
                data.EncryptionMethod = new EncryptionMethod(EncryptedXml.XmlEncAES256Url);
                data.KeyInfo.AddClause(new KeyInfoEncryptedKey(encryptedKey));
                data.CipherData.CipherValue = new EncryptedXml().EncryptData(content, sessionKey, false);
                EncryptedXml.ReplaceElement(content, data, false);
            }
            return root;
        }

        /// <summary>Returns the EncryptedData element of <paramref name="element"/>, the root of its own document.</summary>
        public static XmlElement TripleDESEncrypt(XmlElement element, TripleDESCryptoServiceProvider des)
        {
            EncryptedData data = new EncryptedData();
            data.Type = EncryptedXml.XmlEncElementUrl;
            data.EncryptionMethod = new EncryptionMethod(EncryptedXml.XmlEncTripleDESUrl);
            data.CipherData.CipherValue = new EncryptedXml().EncryptData(element, des, false);

            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.ImportNode(data.GetXml(), true));
            return doc.DocumentElement;
        }

        /// <summary>Replaces the EncryptedData <paramref name="element"/> in its document by the element it holds and returns that.</summary>
        public static XmlElement TripleDESDecrypt(XmlElement element, TripleDESCryptoServiceProvider des)
        {
            EncryptedData data = new EncryptedData();
            data.LoadXml(element);
            EncryptedXml exml = new EncryptedXml(element.OwnerDocument);
            exml.ReplaceData(element, exml.DecryptData(data, des));
            return element.OwnerDocument.DocumentElement;
        }
    }
}
