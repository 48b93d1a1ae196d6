// Stand-in for the network monitor's custom-poller template store (the maker's platform, not available). The
// templates go into the network monitor's own custom-poller tables, which are not here and which the plug-in
// does not name: this plain stand-in only logs the template it is handed.
using ValteMex.Logging;
using ValteMex.NPM.Base;

namespace ValteMex.NPM.DAL
{
    public class PollerSchemaManager
    {
        private static readonly Log log = new Log();

        public void SaveTemplateToDB(PollerSchemaTemplate template)
        {
            log.InfoFormat("Custom-poller template \"{0}\" left to the network monitor's template store", template.Name);
        }
    }
}
