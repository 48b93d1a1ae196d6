/*
 * Reads registry values under the 32-bit local machine software hive to decide whether the install
 * is an evaluation and how many days it has left, then turns that into an HTML status line.
 * LicenseMessage calls IsEval and then EvalDaysLeft. EvalDaysLeft scans value names under one key,
 * and TagBad can force its result to -1. Every key is opened read-only and disposed after use.
 */
using System;
using Microsoft.Win32;
using ValteMex.Common.Utility;

namespace ValteMex.Netflow.Web.Utility
{
    public static class LicenseHelper
    {
        private static readonly string EVAL_OR_RELEASE_VALUE = "EvalOrRelease";
        private static readonly string EVAL = "Eval";
        private static readonly string NTA_REG_KEY = @"ValteMex.net\NetFlow Traffic Analysis\Settings";
        private static readonly string ORION_KEY = @"Microsoft\Windows\CurrentVersion\IThreadSupportEx";
        private static readonly string TAG = @"Classes\Typelib\{D2A49E75-BE44-454f-B589-1FF4F2596090}\1.0\0\FLAGS";
                
        public static string LicenseMessage
        {
            get
            {
                // Non-evaluation installs get an empty string, so nothing is shown.
                if (IsEval)
                {                    
                    short evalDays = EvalDaysLeft;
                    // Any result of zero or below, including the -1 EvalDaysLeft returns when
                    // nothing qualifies, shows the expired message. A count of 1 gives "Eval
                    // expires in 1 day", and 5 gives "5 days".
                    if (evalDays > 0)
                    {
                        string res = "<div class='evalRowNormal'>";

                        res += "Eval expires in " + evalDays.ToString();
                        if (evalDays == 1)
                        {
                            res += " day";
                        }
                        else
                        {
                            res += " days";
                        }
                        res += "</div>";
                        return res;
                    }
                    else
                    {                        
                        string res = "<div class='evalRowExpired'>";
                        res += "Evaluation time expired!";
                        res += "</div>";
                        return res;
                    }
                }
                return string.Empty;
            }
        }
       
        public static bool IsEval
        {
            get
            {
                using (RegistryKey pKey = RegistryHelper.LocalMachineSoftware32.OpenSubKey(NTA_REG_KEY, false))
                {
                    if (null != pKey)
                    {
                        // string.Compare is case-sensitive here, so only the exact value "Eval"
                        // counts; a missing key gives false.
                        if (0 == string.Compare(EVAL, pKey.GetValue(EVAL_OR_RELEASE_VALUE).ToString()))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        public static short EvalDaysLeft
        {
            get
            {
                // The result stays -1 when the key is missing or no value name qualifies.
                short daysleft = -1;

                DateTime ThirtyDaysLater = DateTime.Now.AddDays(30);
                // Convert.ToInt32 rounds the OA date, a day count held as a double, to the nearest
                // whole number, so the limit is a whole-day count about 30 days ahead.
                int ThirtyDaysLaterAsOADate = Convert.ToInt32(ThirtyDaysLater.ToOADate());

                using (RegistryKey pKey = RegistryHelper.LocalMachineSoftware32.OpenSubKey(ORION_KEY, false))
                {
                    if (pKey != null)
                    {
                        string[] names = pKey.GetValueNames();
                        foreach (string name in names)
                        {
                            // evaluate the value as a OrionID 
                            int OrionId = (Convert.ToInt32(name) - 345) / 2;

                            // Is it a CM Product
                            if ((OrionId >= 5610 && OrionId <= 5615) || (OrionId >= 5800 && OrionId <= 5807))
                            {
                                // Each value name must be numeric or Convert.ToInt32 throws. It is
                                // mapped through the formula above, and only names landing in the
                                // two ranges have their value read as a whole-day OA date, with -1
                                // when the value is absent.
                                int ModuleDate = Convert.ToInt32(pKey.GetValue(name, -1));

                                // ignore the lic methodology and just look @ the dates...
                                if (ModuleDate <= ThirtyDaysLaterAsOADate)
                                {
                                    int dateCheck = Convert.ToInt32(System.DateTime.Now.ToOADate());

                                    // Find first module that passes test & show days left...
                                    if (ModuleDate > dateCheck)
                                    {
                                        // Only a date after today and no more than 30 days ahead
                                        // counts, and the first qualifying name ends the search; a
                                        // date of 45012 with today at 45000 gives 12.
                                        daysleft = Convert.ToInt16(ModuleDate - dateCheck);
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    // Runs whenever the license key was opened, even when no name qualified, and
                    // replaces any count with -1.
                    if (TagBad())
                    {
                        return -1;
                    }
                }

                return daysleft;
            }
        }

        private static bool TagBad()
        {
            using (RegistryKey pKey = RegistryHelper.LocalMachineSoftware32.OpenSubKey(TAG, false))
            {
                if (null != pKey)
                {
                    // Only a default value of exactly "1" counts; a missing key or value gives
                    // false.
                    if (pKey.GetValue("", "").ToString().Equals("1"))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
