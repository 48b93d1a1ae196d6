using System;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Reflection;
using System.IO;
using ValteMex.NPM.Common;
//This part of the code has to work even in partial trust environments, so ValteMex.Logging library is used. 
using log = ValteMex.Logging.Log;


namespace ValteMex.Orion.NetFlow {
    internal static class LicenseEnforcement {
        private static readonly log log = new log();

        private const string GET_LICENSE_COUNT_METHOD_NAME = "GetLicenseCount";
        private const string ORION_LICENSE_REGISTRY_PATH = @"ValteMex.Net\Valtemex 2002\License";

        private const string LICENSE_ENFORCEMENT_EXCEPTION_MESSAGE = "Orion version does not match NetFlow Traffic Analyzer version. Please contact ValteMex to purchase an upgrade of NetFlow Traffic Analyzer";
        private const string COULD_NOT_DETERMINE_LICENSE_COUNT_MESSAGE = "Could not determine Orion License Count";
        private const int UNLIMITED_LICENSE_COUNT = 1000000;

        private static Dictionary<int, int> packageIdToLicenseCount = new Dictionary<int, int>();
        private static List<int> supportedElementsInOrion = new List<int>();

        /// <summary>
        /// Returns the element count to enforce. An unbound package with any Orion count returns
        /// the unlimited count; otherwise the first package whose count equals the largest Orion
        /// count wins. Throws LicenseException when nothing matches.
        /// </summary>
        internal static int EnforceLicensing(List<Package> licensedModulePackages)
        {
            //Initialize Orion supported elements count            
            FillSupportedElementsInOrionList();

            //Iterate over all licensed module packages (normal NTA package and/or custom flow listeners package
            foreach (Package licensedModulePackage in licensedModulePackages)
            {
                //If there is custom listener packages (Flow Sources), or NLX packages, all flows are licensed.
                //But, there has to be Orion NPM license, otherwise we don't process
                if (licensedModulePackage.Unbound && supportedElementsInOrion.Count > 0)
                {
                    log.DebugFormat("License enforcement. NLX or Add'l Collector with licensed Orion.");
                    return LicenseEnforcement.UNLIMITED_LICENSE_COUNT;
                }

                // The list is sorted descending, so only the largest Orion count is compared, e.g.
                // Orion counts 500 and 100 against an NTA package of 100 do not match.
                if (supportedElementsInOrion.Count > 0)
                {
                    int orionElementsSupported = supportedElementsInOrion[0];
                    if (orionElementsSupported == licensedModulePackage.ElementsSupported)
                    {
                        // An expired temporary key throws only when its count matched; a
                        // non-matching package is just skipped.
                        if (licensedModulePackage.TempKey && licensedModulePackage.DaysLeft == -1)
                        {
                            throw new LicenseException("Temporary key expired.");
                        }

                        log.DebugFormat("License enforcement. License count, Orion: {0}, NTA: {1}.", orionElementsSupported, licensedModulePackage.ElementsSupported);
                        return licensedModulePackage.ElementsSupported;
                    }
                }
            }
            throw new LicenseException(LICENSE_ENFORCEMENT_EXCEPTION_MESSAGE);
        }

        /// <summary>
        /// Rebuilds the shared static list on each call. The reflection path adds one count; the
        /// registry fallback may add several.
        /// </summary>
        private static void FillSupportedElementsInOrionList()
        {
            int orionLicenseCount = 0;
            supportedElementsInOrion.Clear();

            //Get Orion License count using OrionConfiguration class
            if (TryGetOrionLicenseCount(out orionLicenseCount))
            {
                // -1 from Orion means unlimited and is mapped to 1000000 so it compares with the
                // NTA unlimited packages.
                if (orionLicenseCount == -1) orionLicenseCount = UNLIMITED_LICENSE_COUNT;
                supportedElementsInOrion.Add(orionLicenseCount);
                log.DebugFormat("Orion License count determined by ValteMex.Orion.Common.dll. Count = {0}.", orionLicenseCount);
            }
            //Get Orion Licenes count using Orion package IDs
            else
            {
                TryGetOrionLicenseCountsUsingPackageIds();
            }
            //Sort list by element count descending
            supportedElementsInOrion.Sort(SortByElementsSupportedDesc);
        }

        private static int SortByElementsSupportedDesc(int e1, int e2)
        {
            return e2.CompareTo(e1);
        }

        /// <summary>
        /// Expects the entry assembly one directory below the Orion folder, e.g. an exe in
        /// Orion\netflow\collector loads Orion\netflow\ValteMex.Orion.Common.dll. Load or invoke
        /// failures throw rather than return false.
        /// </summary>
        internal static bool TryGetOrionLicenseCount(out int licenseCount)
        {
            //Since the collector is installed in Orion\netflow\collector, coreDLLpath is calculated relatively
            string entryAssemblyLocation = Assembly.GetEntryAssembly().Location;
            string entryAssemblyDirectory = Path.GetDirectoryName(entryAssemblyLocation);
            string applicationDirectory = Directory.GetParent(entryAssemblyDirectory).FullName;
            string coreDLLpath = Path.Combine(applicationDirectory, "ValteMex.Orion.Common.dll");

            //Find OrionConfiguration class in ValteMex.Orion.Common.dll
            Assembly orionCommonDLL = Assembly.LoadFrom(coreDLLpath);
            Type orionConfigType = orionCommonDLL.GetType("ValteMex.Orion.Common.OrionConfiguration");
            if (orionConfigType == null)
            {
                log.DebugFormat("License enforcement. Orion's OrionConfiguration class type is not located in Orion's ValteMex.Orion.Common.dll");
                licenseCount = 0;
                return false;
            }

            //Get Orion's method GetLicenseCount
            MethodInfo getLicenseCountMethod = orionConfigType.GetMethod(GET_LICENSE_COUNT_METHOD_NAME, BindingFlags.Static | BindingFlags.Public);
            if (getLicenseCountMethod == null)
            {
                log.DebugFormat("License enforcement. Orion's GetLicenseCount method is not available");
                licenseCount = 0;
                return false;
            }

            //Invoke Orion's GetLicenseCount
            licenseCount = (int)getLicenseCountMethod.Invoke(null, null);
            return true;
        }

        /// <summary>
        /// Adds one count for each known NPM package ID found as a value name under the license
        /// key; unknown IDs are ignored.
        /// </summary>
        internal static void TryGetOrionLicenseCountsUsingPackageIds()
        {
            //Package Id's for NPM not included in package IDs for NTA are in HKLM\\SW_64\ValteMex.Net\Valtemex 2002\License
            InitPackageIdToLicenseCountDic();
            // Reads the 32-bit registry view read-only. If the key is absent OpenSubKey returns
            // null and the next line throws.
            using (RegistryKey valtemexLocalMachineKey = ValteMex.Common.Utility.RegistryHelper.LocalMachineSoftware32.OpenSubKey(ORION_LICENSE_REGISTRY_PATH, false))
            {

                string[] licenseValueNames = valtemexLocalMachineKey.GetValueNames();
                foreach (string licenseValueName in licenseValueNames)
                {
                    // Value names must be plain integers, or int.Parse throws and stops the
                    // fallback.
                    int packageId = int.Parse(licenseValueName);

                    if (packageIdToLicenseCount.ContainsKey(packageId))
                    {
                        int orionLicenseCountFromPackageId = packageIdToLicenseCount[packageId];
                        if (-1 == orionLicenseCountFromPackageId)
                        {
                            orionLicenseCountFromPackageId = UNLIMITED_LICENSE_COUNT;
                        }
                        supportedElementsInOrion.Add(orionLicenseCountFromPackageId);
                        log.DebugFormat("License enforcement determined by using package IDs. Add Orion package ID: {0}, license count: {1}.", packageId, orionLicenseCountFromPackageId);
                    }
                }
                
            }
        }

        /// <summary>
        /// Maps NPM package IDs to element counts; -1 stands for unlimited and is mapped later.
        /// Safe to call repeatedly since it uses the indexer rather than Add.
        /// </summary>
        private static void InitPackageIdToLicenseCountDic()
        {
            //Package IDs for Orion NPM Licenses
            packageIdToLicenseCount[5178] = 10; //PackageType.NPMLicense10;
            packageIdToLicenseCount[5175] = 25; //PackageType.NPMLicense25;
            packageIdToLicenseCount[5185] = 25; //PackageType.NPMMLicense25;
            packageIdToLicenseCount[5177] = 50; //PackageType.NPMLicense50;
            packageIdToLicenseCount[5174] = 100; //PackageType.NPMLicense100;
            packageIdToLicenseCount[5184] = 100; //PackageType.NPMMLicense100;
            packageIdToLicenseCount[5173] = 250; //PackageType.NPMLicense250;
            packageIdToLicenseCount[5183] = 250; //PackageType.NMPMLicense250;
            packageIdToLicenseCount[5172] = 500; //PackageType.NPMLicense500;
            packageIdToLicenseCount[5182] = 500; //PackageType.NPMMLicense500;
            packageIdToLicenseCount[5171] = 2000; //PackageType.NPMLicense2000;
            packageIdToLicenseCount[5181] = 2000; //PackageType.NPMMLicense2000;
            packageIdToLicenseCount[5170] = -1; //PackageType.NPMLicenseUnlimited;
            packageIdToLicenseCount[5176] = -1; //PackageType.NPMLicenseInstance;
            packageIdToLicenseCount[5180] = -1; //PackageType.NPMMLicenseUnlimited;
            packageIdToLicenseCount[5186] = -1; //PackageType.NPMMLicenseInstance;
            packageIdToLicenseCount[5190] = -1; //PackageType.NPMLicenseEVAL;
        }

        //For proper NTA licensing, a newly created license flow type is needed. Until than, we use the comparison to NPM elements supported.
        internal static int GetElementsSupportedForNTAPackageID(string packageID)
        {
            // Unknown IDs give 0, which never equals an Orion count, so such packages are never
            // accepted.
            int elementsSupported = 0;
            switch (packageID)
            {
                case "OR:5614":
                case "OR:5615":
                    elementsSupported = UNLIMITED_LICENSE_COUNT;
                    break;
                case "OR:5613":
                    elementsSupported = 2000;
                    break;
                case "OR:5612":
                    elementsSupported = 500;
                    break;
                case "OR:5611":
                    elementsSupported = 250;
                    break;
                case "OR:5610":
                    elementsSupported = 100;
                    break;
                default:
                    elementsSupported = 0;
                    break;
            }
            return elementsSupported;
        }
    }
}
