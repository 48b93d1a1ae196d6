// Stand-in for the configuration wizard's component description (the maker's wizard, not available).
namespace ValteMex.ConfigurationWizard.Plugin.Common
{
    public interface IComponentInfo
    {
        int ComponentId { get; }
    }
}
