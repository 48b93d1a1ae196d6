// Stand-in for the configuration wizard's component kinds (the maker's wizard, not available).
namespace ValteMex.ConfigurationWizard.Plugin.Common
{
    public enum ComponentType
    {
        Database,
        Website,
        Service
    }
}
