// Stand-in for the configuration wizard host's progress callback (the maker's wizard, not available).
namespace ValteMex.ConfigurationWizard.Common
{
    public delegate void ConfigurationProgressDelegate(string message, int current, int maximum);
}
