// Stand-in for the platform's VMware data access (the maker's platform, not available): the ESX API timeout is the
// appSettings key "VMwareESXAPITimeoutSeconds" (30 when missing). The VIM module's own credential table is not
// here and 007 does not name it: this plain stand-in holds no VMware credential.
using System;
using System.Configuration;
using ValteMex.Orion.Core.Common.Models;

namespace ValteMex.Orion.Core.Common
{
    public static class VMwareDAL
    {
        public static TimeSpan GetVMwareEXSAPITimeout()
        {
            int seconds;
            return TimeSpan.FromSeconds(int.TryParse(ConfigurationManager.AppSettings["VMwareESXAPITimeoutSeconds"], out seconds) ? seconds : 30);
        }

        public static VMCredential GetVMwareCredential(long credentialID)
        {
            throw new NotSupportedException(string.Format("The VIM module's credential store is not here (credential {0}).", credentialID));
        }
    }
}
