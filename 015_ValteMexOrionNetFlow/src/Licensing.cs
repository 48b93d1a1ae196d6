// Stand-in for the platform's licence check that the collector's start asks (the maker's licensing, not
// available): there is no licence server here, so the check always refuses. Nothing may pass it.
using System.Collections.Generic;
using ValteMex.NPM.Common;

namespace ValteMex.Orion.NetFlow
{
    internal sealed class Licensing
    {
        private static readonly Licensing _instance = new Licensing();

        public static Licensing Instance
        {
            get { return _instance; }
        }

        /// <summary>Raised with the days left of an evaluation; a refused licence has none.</summary>
        public event TrialLicenseReminderEventHandler TrialLicenseReminder;

        /// <summary>The licensed module packages; a refused licence has none.</summary>
        public List<Package> LicensedPackages
        {
            get { return new List<Package>(); }
        }

        public bool EvaluationMode
        {
            get { return false; }
        }

        public bool IsTrialStillValid()
        {
            return false;
        }

        public void CheckLicense()
        {
            throw new LicenseException("No licence server answers on this machine: the NetFlow licence is refused.");
        }
    }
}
