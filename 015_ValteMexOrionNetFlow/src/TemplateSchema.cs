/*
 * Defines a template schema: a set of elements keyed by ID, an optional list of protocol versions
 * it applies to, and a description. Instances are filled from XML through IXmlSerializable.
 * ReadXml walks the Elements, Versions and Description sections and routes each parsed element
 * through AddElement.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml;
using System;
using System.ComponentModel;

namespace ValteMex.Orion.NetFlow
{
    public interface IFlowTemplateSchema
    {
        string Description { get; }
        bool SupportVersion(int version);
        SchemaElementsCollection Elements { get; }
    }

    [Serializable]
    public class FlowTemplateSchema : IFlowTemplateSchema, IXmlSerializable
    {
        public FlowTemplateSchema()
        {
            
        }

        public FlowTemplateSchema(params IFlowSchemaElement[] elements)
        {
            foreach (IFlowSchemaElement element in elements)
                AddElement(element);
        }

        public string Description { get; set; }

        
        #region IFlowTemplateSchema Members

        /// <summary>
        /// An empty version list means the schema fits every version. With versions {5, 9}, version
        /// 9 returns true and version 10 returns false.
        /// </summary>
        public bool SupportVersion(int version)
        {
            if (_supportedVersions.Count == 0 || _supportedVersions.Exists(delegate(int n) { return n == version; }))
                return true;
            return false;
        }

        SchemaElementsCollection _elements = new SchemaElementsCollection();
        
        public SchemaElementsCollection Elements
        {
            get { return _elements; }
        }

        #endregion

        List<int> _supportedVersions = new List<int>();

        public List<int> SupportedVersions
        {
            get
            {
                return _supportedVersions;
            }
        }

        /// <summary>
        /// Keys by the element's own ID, not its map ID. Dictionary.Add throws ArgumentException
        /// when a second element has the same ID.
        /// </summary>
        public void AddElement(IFlowSchemaElement elem)
        {
            _elements.Add(elem.ID, elem);
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.IsStartElement("Elements"))
                {
                    // Consumes consecutive Element siblings and stops at the first node that is
                    // not an Element start tag.
                    while (reader.Read() && reader.IsStartElement("Element"))
                    {
                        FlowSchemaElement element = new FlowSchemaElement();

                        // Each attribute sets one property and unknown attribute names are
                        // ignored. Missing attributes keep the parameterless defaults: ID 0,
                        // Mandatory, default value 0, and map ID 0, which resolves to the ID.
                        if (reader.MoveToFirstAttribute())
                        {
                            do
                            {
                                switch (reader.Name)
                                {
                                    case "ID": element.ID = reader.ReadContentAsInt(); break;
                                    // Enum.Parse accepts a member name such as Mandatory or
                                    // Optional, or a numeric string, and throws on anything else.
                                    case "CheckType": element.CheckType = (ElementCheckType)Enum.Parse(typeof(ElementCheckType), reader.ReadContentAsString()); break;
                                    case "DefaultValue": element.DefaultValue = (ulong)reader.ReadContentAsLong(); break;
                                    case "MapToID": element.MapToID = reader.ReadContentAsInt(); break;
                                }

                            } while (reader.MoveToNextAttribute());
                        }
                        AddElement(element);
                   }
                }
                else if (reader.IsStartElement("Versions"))
                {
                    // Steps from the Versions start tag onto its first child.
                    // ReadElementContentAsInt then advances past each Version element, so the loop
                    // moves forward on its own.
                    reader.Read();
                    while (reader.IsStartElement("Version"))
                    {
                        SupportedVersions.Add(reader.ReadElementContentAsInt());
                    }
                }
                else if (reader.IsStartElement("Description"))
                    Description = reader.ReadString();
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            throw new System.NotSupportedException();
        }

        #endregion
    }
}
