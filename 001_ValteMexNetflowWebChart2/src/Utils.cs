/*
 * Formats a byte-like count as a value scaled by powers of a divisor, rounded to two places, with
 * a unit suffix.
 */
using System;

namespace ValteMex.Netflow.Web.Chart2
{
    public static class Utils
    {
        public static string DataMacro(long number, int delimeter)
        {
            // Divisors below 1000 become 1000, so with 1000 each tier reads from 1 upward, while
            // 1024 gives binary-style values: 1500000 becomes 1.43 M.
            if (delimeter < 1000) delimeter = 1000;
            string intervalName;
            double intervalValue;

            // Tiers are chosen by decimal thresholds whatever the divisor; zero and negative
            // numbers fall through to the unscaled case.
            if (number >= 1000000000000000L)
            {
                intervalValue = number / Math.Pow(delimeter, 5);
                intervalName = " Peta";
            }
            else if (number >= 1000000000000L)
            {
                intervalValue = number / Math.Pow(delimeter, 4);
                intervalName = " T";
            }
            else if (number >= 1000000000)
            {
                intervalValue = number / Math.Pow(delimeter, 3);
                intervalName = " G";
            }
            else if (number >= 1000000)
            {
                intervalValue = number / Math.Pow(delimeter, 2);
                intervalName = " M";
            }
            else if (number >= 1000)
            {
                intervalValue = number / Math.Pow(delimeter, 1);
                intervalName = " K";
            }
            else
            {
                intervalValue = number;
                intervalName = " ";
            }

            // Rounding is to even on midpoints, and the decimal separator follows the current
            // culture.
            return Convert.ToString(Math.Round(intervalValue, 2)) + intervalName;
        }
    }
}
