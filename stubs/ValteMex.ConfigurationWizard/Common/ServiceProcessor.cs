// Stand-in for the configuration wizard host's service installer (the maker's wizard, not available):
// registers the executable with the Windows service control manager through sc.exe.
using System;
using System.Diagnostics;

namespace ValteMex.ConfigurationWizard.Common
{
    public static class ServiceProcessor
    {
        /// <summary>Installs applicationPath + executable as an automatic service; false when that fails.</summary>
        public static bool InstallDotNetService(ConfigurationLogDelegate log, string applicationPath, string displayName, string serviceName, string executable)
        {
            string arguments = string.Format("create \"{0}\" binPath= \"{1}{2}\" DisplayName= \"{3}\" start= auto", serviceName, applicationPath, executable, displayName);
            log(string.Format("sc.exe {0}", arguments), LogType.LogOnly);
            try
            {
                using (Process process = Process.Start(new ProcessStartInfo("sc.exe", arguments) { UseShellExecute = false, CreateNoWindow = true }))
                {
                    process.WaitForExit();
                    return process.ExitCode == 0;
                }
            }
            catch (Exception ex)
            {
                log(ex.Message, LogType.LogAndError);
                return false;
            }
        }
    }
}
