// Stand-in for the configuration wizard host's module helpers (the maker's wizard, not available). The host's
// own steps (running the database scripts, restoring the views backup, unpacking the web site and creating
// its web application) belong to the wizard program; this plain stand-in reports and logs them only.
using System.IO;
using ValteMex.ConfigurationWizard.Common;

namespace ValteMex.ConfigurationWizard.Plugin.Common
{
    public static class ModuleHelper
    {
        public static void ConfigureDatabase(IOrionConfigHost host, ConfigurationProgressDelegate progress, ConfigurationLogDelegate log, string structureScript, string dataScript, string backupFile)
        {
            Report(progress, log, "Configuring database", structureScript, dataScript, backupFile);
        }

        public static void ConfigureWebsite(IOrionConfigHost host, ConfigurationProgressDelegate progress, ConfigurationLogDelegate log, string applicationUrl, string websiteZip, string backupFile)
        {
            Report(progress, log, "Configuring web site /" + applicationUrl, host.Info.ApplicationPath + websiteZip, host.Info.ApplicationPath + backupFile);
        }

        private static void Report(ConfigurationProgressDelegate progress, ConfigurationLogDelegate log, string step, params string[] files)
        {
            progress(step, 0, files.Length);
            for (int i = 0; i < files.Length; i++)
            {
                log(string.Format("{0}: {1} {2} (left to the wizard host)", step, files[i], File.Exists(files[i]) ? "found" : "missing"), LogType.LogOnly);
                progress(step, i + 1, files.Length);
            }
        }
    }
}
