// Stand-in for the network monitor's custom-poller template (the maker's platform, not available):
// the template's XML and its name.
using System.Xml;

namespace ValteMex.NPM.Base
{
    public class PollerSchemaTemplate
    {
        public PollerSchemaTemplate(string name, XmlDocument document)
        {
            Name = name;
            Document = document;
        }

        public string Name { get; }
        public XmlDocument Document { get; }
    }
}
