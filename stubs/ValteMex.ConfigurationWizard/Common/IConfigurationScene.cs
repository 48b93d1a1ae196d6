// Stand-in for a page of the configuration wizard (the maker's wizard, not available).
namespace ValteMex.ConfigurationWizard.Common
{
    public interface IConfigurationScene
    {
        IOrionConfigHost Host { get; }
    }
}
