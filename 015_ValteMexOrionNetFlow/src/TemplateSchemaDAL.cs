/*
 * Loads template schemas from a file named NetflowTemplateSchemas.xml in the entry assembly's
 * directory. Every FlowTemplateSchema element anywhere in the document is handed to XmlSerializer,
 * which calls FlowTemplateSchema.ReadXml on it. The results come from an iterator, so the file
 * check, opening and parsing happen only when the caller starts enumerating.
 */
using System.Xml;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using ValteMex.Logging;

namespace ValteMex.Orion.NetFlow
{
    interface ITemplateSchemaDAL
    {
        IEnumerable<IFlowTemplateSchema> GetTemplateSchemas();
    }
}

namespace ValteMex.Orion.NetFlow.DAL
{
    internal class TemplateSchemaDAL : ITemplateSchemaDAL
    {
        static readonly Log _log = new Log();

        #region ITemplateSchemaDAL Members

        public IEnumerable<IFlowTemplateSchema> GetTemplateSchemas()
        {
            string path = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);            
            string fullFileName = Path.Combine(path, "NetflowTemplateSchemas.xml");

            return GetTemplatesFromFile(fullFileName);
        }

        /// <summary>
        /// Because this method uses yield return, a missing file raises FileNotFoundException on
        /// the first MoveNext, not when the method is called.
        /// </summary>
        private IEnumerable<IFlowTemplateSchema> GetTemplatesFromFile(string fileName)
        {
            if (!File.Exists(fileName))
                throw new FileNotFoundException(fileName);

            FileStream ffstream = File.OpenRead(fileName);
            XmlDocument document = new XmlDocument();
            XmlReader reader = XmlReader.Create(ffstream);

            document.Load(reader);

            XmlNodeList elements = document.GetElementsByTagName("FlowTemplateSchema");
            System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(typeof(FlowTemplateSchema));
            foreach (XmlNode node in elements)
            {
                yield return ser.Deserialize(new XmlNodeReader(node)) as IFlowTemplateSchema;
            }
        }

        
        #endregion
    }
}
