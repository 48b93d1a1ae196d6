// Stand-in for the configuration wizard's plug-in base class (the maker's wizard, not available): the host
// reads Info and calls Configure once for each component of the plug-in.
using ValteMex.ConfigurationWizard.Common;

namespace ValteMex.ConfigurationWizard.Plugin.Common
{
    public abstract class OrionConfigPlugin : IOrionConfigPlugin
    {
        public IPluginInfo Info
        {
            get { return GetPluginInfo(); }
        }

        public void Configure(IOrionConfigHost host, IComponentInfo component, ConfigurationProgressDelegate progress, ConfigurationLogDelegate log)
        {
            DoConfigure(host, component, progress, log);
        }

        protected abstract void DoConfigure(IOrionConfigHost host, IComponentInfo component, ConfigurationProgressDelegate progress, ConfigurationLogDelegate log);

        protected abstract IPluginInfo GetPluginInfo();
    }
}
