// Stand-in for the configuration wizard host's log kinds (the maker's wizard, not available).
namespace ValteMex.ConfigurationWizard.Common
{
    public enum LogType
    {
        LogOnly,
        LogAndError
    }
}
