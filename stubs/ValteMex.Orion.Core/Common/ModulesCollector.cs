// Stand-in for the platform's list of installed modules (the maker's platform, not available): the modules are
// named in the appSettings key "OrionModules" as "NAME=version;NAME=version" (none when it is missing).
using System;
using System.Configuration;

namespace ValteMex.Orion.Core.Common
{
    public static class ModulesCollector
    {
        /// <summary>The installed version of the module, or null when it is not installed.</summary>
        public static Version GetModuleVersion(string module)
        {
            foreach (string item in (ConfigurationManager.AppSettings["OrionModules"] ?? string.Empty).Split(';'))
            {
                string[] pair = item.Split('=');
                if (pair.Length == 2 && string.Equals(pair[0].Trim(), module, StringComparison.OrdinalIgnoreCase))
                    return new Version(pair[1].Trim());
            }
            return null;
        }
    }
}
