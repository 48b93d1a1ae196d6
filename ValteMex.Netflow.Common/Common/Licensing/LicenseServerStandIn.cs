// Stand-in for the platform's licence server (the maker's licensing, not available): there is no licence here, so it
// always refuses: no valid licence, nothing licensed.
using System;

namespace ValteMex.Netflow.Common.Licensing
{
    public sealed class LicenseServerStandIn : ILicensing
    {
        public bool HasValidLicense { get { return false; } }
        public bool Expired { get { return true; } }
        public bool IsEvaluationOrTempKey { get { return false; } }
        public int TimeRemaining { get { return 0; } }
        public int LicenseLimit { get { return 0; } }
        public InstallTypes InstallType { get { return InstallTypes.UNDEFINED; } }
        public DateTime Expiration { get { return DateTime.MinValue; } }
    }
}
