using System;
using System.Collections.Generic;
using System.Web.UI;
using ValteMex.Netflow.DAL;
using ValteMex.Netflow.Config;
using DatabaseFunctions=ValteMex.Orion.Common.DatabaseFunctions;
using Common=ValteMex.Orion.Web.DataEngine.Common;

namespace ValteMex.Netflow.Reporting
{
	/// <summary>
	/// Formatting and progressive-loading helpers shared by reporting pages.
	/// </summary>
	public class NetFlowCommon
	{
		/// <summary>
		/// Converts a count to a human readable format.
        ///  The value is divided by a power of the supplied delimeter,
        ///  which is never less than 1000.
        ///  
        ///  If less than 1000, return as is
        ///  If less than 1000 ^ 2, convert to K
        ///  If less than 1000 ^ 3, convert to M
        ///  If less than 1000 ^ 4, convert to G
        ///  If less than 1000 ^ 5, convert to T
        ///  Otherwise convert to Peta
		/// </summary>
		/// <param name="number">Value to convert.</param>
		/// <param name="delimeter">Divisor for each unit step.</param>
		/// <returns>The rounded value followed by its unit prefix.</returns>
        public static String DataMacro(long number, int delimeter)
        {
            // Divisors below 1000 are raised to 1000, so 1024 is the only useful alternative, e.g.
            // 2048 with 1024 gives "2 K".
            if( delimeter < 1000 )
                delimeter = 1000;
            
            string key;
            double display = number;
            
            // The thresholds are fixed powers of 1000 even when the divisor is 1024, so 1,000,000
            // with 1024 shows "0.95 M".
            if( number >= 1000000000000000 )
            {
                display = (double)( number / Math.Pow( delimeter, 5 ));
                key = " Peta";
            }
            else if( number >= 1000000000000 )
            {
                display = (double)( number / Math.Pow( delimeter, 4 ));
                key = " T";
            }
            else if( number >= 1000000000 )
            {
                display = (double)( number / Math.Pow( delimeter, 3 ));
                key = " G";
            }
            else if( number >= 1000000 )
            {
                display = (double)( number / Math.Pow( delimeter, 2 ));
                key = " M";
            }
            else if( number >= 1000 )
            {
                display = (double)( number / Math.Pow( delimeter, 1 ));
                key = " K";
            }
            else
            {
                display = number;
                key = " ";
            }

			// Rounding keeps two decimals and uses the current culture, e.g. 1,234,567 with 1000
			// gives "1.23 M".
			string retVal = Convert.ToString( Math.Round( display, 2 ) ) + key;            
            return retVal;
        }

        /// <summary>
        /// Converts a numeric string of bits per second to a readable rate; non-numeric input
        /// throws from Convert.ToSingle.
        /// </summary>
        public static string ConvertToBps(string number)
        {
            string key;
            int delimeter = 1000;
            float display = Convert.ToSingle(number);

            if( display >= 1000000000000000 )
            {
                display = (float)( display / Math.Pow( delimeter, 5 ));
                key = " Peta bps";
            }
            else if (display >= 1000000000000)
            {
                display = (float)(display / Math.Pow(delimeter, 4));
                key = " Tbps";
            }
            else if (display >= 1000000000)
            {
                display = (float)(display / Math.Pow(delimeter, 3));
                key = " Gbps";
            }
            else if( display >= 1000000 )
            {
                display = (float)(display / Math.Pow(delimeter, 2));
                key = " Mbps";
            }
            else if( display >= 9600 )
            {
                display = (float)(display / Math.Pow(delimeter, 1));
                key = " Kbps";
            }
            else
            {
                display = (float)display;
                key = " bps";
            }

            string retVal = Convert.ToString(Math.Round(display, 2)) + key;            
            return retVal;
        }


        
        /// <summary>
        /// Determines whether the resource should be loaded progressively for the given time period.
        /// </summary>
        /// <param name="resourceName">Name of the resource.</param>
        /// <param name="timePeriod">Time period shown by the resource.</param>
        /// <returns>True if progressive loading applies.</returns>
        public static bool IsProgressive( string resourceName, TimePeriod timePeriod )
        {
            // Seconds are dropped so the period length is measured in whole minutes from now.
            DateTime trunkedDate = DateTime.Now;
            trunkedDate = new DateTime( trunkedDate.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, 0 );
            
            
            // StartTime must have a value; a null start throws InvalidOperationException.
            TimeSpan deltaTime = trunkedDate.Subtract( timePeriod.StartTime );
            
            if( GlobalSettingsDAL.ProgressiveCharting &&
                ModuleConfig.UseAsync &&
                deltaTime.TotalMinutes > ModuleConfig.EnableProgressiveChartTimeThreshold )
            {
                // Keys are resource names with spaces removed; a resource not listed loads
                // progressively by default.
                Dictionary<string, bool> intervals = ModuleConfig.LoadByIntervals;
                return (!intervals.ContainsKey(resourceName.Replace(" ", "")) || intervals[resourceName.Replace(" ", "")]);
            }

            return false;
        }
	}
}
