// Stand-in for the configuration wizard host as its plug-ins see it (the maker's wizard, not available).
using System.Collections.Generic;
using ValteMex.ConfigurationWizard.Plugin.Common;

namespace ValteMex.ConfigurationWizard.Common
{
    public interface IOrionConfigHost
    {
        ConfigurationInfo Info { get; }
        IList<IOrionConfigPlugin> Plugins { get; }
    }
}
