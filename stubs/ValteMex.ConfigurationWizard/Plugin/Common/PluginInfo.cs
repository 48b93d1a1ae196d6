// Stand-in for the configuration wizard's plug-in description (the maker's wizard, not available): a module
// starts unconfigured and in need of configuration; the host sets both as it goes.
using System.Collections.Generic;

namespace ValteMex.ConfigurationWizard.Plugin.Common
{
    public class PluginInfo : IPluginInfo
    {
        private readonly List<IComponentInfo> _components = new List<IComponentInfo>();

        public PluginInfo(int moduleId, string name, string description)
        {
            ModuleId = moduleId;
            Name = name;
            Description = description;
            NeedToConfigure = true;
        }

        public int ModuleId { get; }
        public string Name { get; }
        public string Description { get; }
        public bool IsConfigured { get; set; }
        public bool NeedToConfigure { get; set; }

        public List<IComponentInfo> GetComponents()
        {
            return _components;
        }
    }
}
