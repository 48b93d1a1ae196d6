using System;
using System.Configuration;

namespace ValteMex.Netflow.Common.Licensing
{
    /// <summary>
    /// The platform installation the module runs in.
    /// </summary>
    public static class LicenseHelper
    {
        /// <summary>The platform's install type, named by the appSettings key "OrionInstallationType"; UNDEFINED when unset.</summary>
        public static InstallTypes OrionInstallationType
        {
            get
            {
                InstallTypes value;
                return Enum.TryParse(ConfigurationManager.AppSettings["OrionInstallationType"], out value) ? value : InstallTypes.UNDEFINED;
            }
        }
    }
}
