// Stand-in for the configuration wizard's plug-in contract (the maker's wizard, not available).
using ValteMex.ConfigurationWizard.Common;

namespace ValteMex.ConfigurationWizard.Plugin.Common
{
    public interface IOrionConfigPlugin
    {
        IPluginInfo Info { get; }
        void Configure(IOrionConfigHost host, IComponentInfo component, ConfigurationProgressDelegate progress, ConfigurationLogDelegate log);
    }
}
