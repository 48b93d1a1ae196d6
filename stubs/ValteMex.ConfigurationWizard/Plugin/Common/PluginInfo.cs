// Stand-in for the configuration wizard's plug-in description (the maker's wizard, not available): a module
// starts unconfigured and in need of configuration.
using System.Collections.Generic;

namespace ValteMex.ConfigurationWizard.Plugin.Common
{
    public class PluginInfo : IPluginInfo
    {
        private readonly List<IComponentInfo> _components = new List<IComponentInfo>();

        public PluginInfo(int moduleId, string name, string description)
        {
            Name = name;
        }

        public string Name { get; }
        public bool IsConfigured { get; }
        public bool NeedToConfigure { get; } = true;

        public List<IComponentInfo> GetComponents()
        {
            return _components;
        }
    }
}
