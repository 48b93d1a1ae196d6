// Stand-in for the configuration wizard's plug-in description (the maker's wizard, not available).
using System.Collections.Generic;

namespace ValteMex.ConfigurationWizard.Plugin.Common
{
    public interface IPluginInfo
    {
        string Name { get; }
        bool IsConfigured { get; }
        bool NeedToConfigure { get; }
        List<IComponentInfo> GetComponents();
    }
}
