// Stand-in for the network monitor's custom-poller template (the maker's platform, not available): its name.
namespace ValteMex.NPM.Base
{
    public class PollerSchemaTemplate
    {
        public PollerSchemaTemplate(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
