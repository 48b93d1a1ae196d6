/*
 * Round-trips a data contract of type T through XML text, with one DataContractSerializer for each
 * closed generic type. ToXmlString leaves out the XML declaration. FromXml returns an object that
 * the caller must cast.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Xml;

namespace ValteMex.JobEngine.Serialization
{
    /// <summary>
    /// Writes data contracts to XML text (no XML declaration) and reads them back.
    /// </summary>
    public static class SerializationHelper<T>
    {
        /// <summary>
        /// This static is created once for each T, on first use of SerializationHelper&lt;T&gt;.
        /// </summary>
        private static readonly DataContractSerializer serializer = new DataContractSerializer(typeof(T));

        public static string ToXmlString(T value)
        {
            StringWriter text = new StringWriter();
            using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                serializer.WriteObject(writer, value);
            }
            // The text is read only after the writer is disposed, so all output has been flushed
            // into it.
            return text.ToString();
        }

        public static object FromXml(string xml)
        {
            using (XmlReader reader = XmlReader.Create(new StringReader(xml)))
            {
                return serializer.ReadObject(reader);
            }
        }
    }
}
