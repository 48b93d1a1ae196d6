// Stand-in for the network monitor's custom-poller schema reader (the maker's platform, not available):
// reads a template file; its name is the root element's "name" attribute, else the file name.
using System.IO;
using System.Xml;

namespace ValteMex.NPM.Base
{
    public class PollerSchema
    {
        public PollerSchemaTemplate LoadFile(string path)
        {
            XmlDocument document = new XmlDocument();
            using (Stream stream = File.OpenRead(path))
            {
                document.Load(stream);
            }
            string name = document.DocumentElement.GetAttribute("name");
            return new PollerSchemaTemplate(name.Length > 0 ? name : Path.GetFileNameWithoutExtension(path));
        }
    }
}
