// Stand-in for the platform's list of discovery plug-in items (the maker's platform, not available): it is
// stored as <Items><Item Type="assembly-qualified type">DataContract XML</Item>...</Items>.
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Linq;

namespace ValteMex.Orion.Core.Models.Discovery
{
    public class DiscoveryPluginItems<T> : List<T> where T : class
    {
        public DiscoveryPluginItems()
        {
        }

        public DiscoveryPluginItems(string xml)
        {
            if (string.IsNullOrEmpty(xml))
                return;
            foreach (XElement item in XElement.Parse(xml).Elements("Item"))
            {
                Type type = Type.GetType((string)item.Attribute("Type"), true);
                using (XmlReader reader = item.Elements().First().CreateReader())
                    Add((T)new DataContractSerializer(type).ReadObject(reader));
            }
        }

        public string ToXml()
        {
            XElement items = new XElement("Items");
            foreach (T value in this)
            {
                StringWriter text = new StringWriter();
                using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
                    new DataContractSerializer(value.GetType()).WriteObject(writer, value);
                items.Add(new XElement("Item", new XAttribute("Type", value.GetType().AssemblyQualifiedName), XElement.Parse(text.ToString())));
            }
            return items.ToString(SaveOptions.DisableFormatting);
        }
    }
}
