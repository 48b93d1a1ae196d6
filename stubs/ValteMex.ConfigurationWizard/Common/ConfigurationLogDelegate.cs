// Stand-in for the configuration wizard host's log callback (the maker's wizard, not available).
namespace ValteMex.ConfigurationWizard.Common
{
    public delegate void ConfigurationLogDelegate(string message, LogType type);
}
