// Stand-in for the configuration wizard host program (the maker's wizard, not available): a plain host that
// holds the settings and the loaded plug-ins, so a plug-in can be configured without the wizard's windows.
using System.Collections.Generic;
using ValteMex.ConfigurationWizard.Plugin.Common;

namespace ValteMex.ConfigurationWizard.Common
{
    public class OrionConfigHost : IOrionConfigHost
    {
        public ConfigurationInfo Info { get; } = new ConfigurationInfo();
        public IList<IOrionConfigPlugin> Plugins { get; } = new List<IOrionConfigPlugin>();
    }
}
