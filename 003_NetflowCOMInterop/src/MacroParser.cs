/*
 * Turns property macros into display text for the COM-visible Netflow objects.
 * SplitToNameAndMethod breaks a request such as "TotalBytes as Bytes" into a property name and a
 * formatting key. The objects look up the raw value by that name and pass it, with the key, to
 * ParseMacro, which picks a formatting rule by the key and otherwise falls back to the value's
 * plain text. FindAndParseMacros walks a template, asks a NetflowObject for each ${...}
 * placeholder through GetProperty and substitutes the answers. ConvertToValueWithPrefix supplies
 * the K/M/G/T scaling used for byte and packet counts.
 */
namespace NetflowCOMInterop
{
    using System;
    using System.IO;
    using System.Text.RegularExpressions;
    using ValteMex.Netflow.Reporting;
    using ValteMex.Logging;

    internal class MacroParser
    {
        /// <summary>
        /// Logger for this class; its only use here is the debug message written when
        /// FindAndParseMacros fails.
        /// </summary>
        private static Log myLog = new Log("NetflowCOMInterop.MacroParser");

        /// <summary>
        /// Splits a macro that was passed to an OrionCOM _OrionNPMObject.GetProperty method into two pieces:
        /// 'propName' is the name of a property (e.g., 'DestinationIPAddress')
        /// 'propMethod' is the name of a method to apply to the property value ('GetValue', 'FormatTotalTraffic', etc.)
        /// The method name is optional; if none is present SplitPropName sets propName to the entire input
        /// and propMethod to an empty string.
        /// </summary>
        /// <param name="propString">The property to operate on, an optional static method to apply</param>
        /// <param name="propName">OUT: The name of the property</param>
        /// <param name="propMethod">OUT: The name of the method to apply to the property value</param>
        public static void SplitToNameAndMethod(string propString, out string propName, out string propMethod)
        {
            // Accepts exactly two words joined by " as ", with only the keyword matched
            // case-insensitively. Each word is drawn from the A-z range plus underscore, so
            // digits, a third word or spaces anywhere else make the match fail.
            Regex re = new Regex(@"^[A-z_]+ [aA][sS] [A-z_]+$");
            if (re.IsMatch(propString))
            {
                // Once the pattern matches there are exactly two spaces, so the text before the
                // first is the name and the text after the last is the method: "TotalBytes as
                // Bytes" gives "TotalBytes" and "Bytes".
                propName = propString.Substring(0, propString.IndexOf(' '));
                propMethod = propString.Substring(propString.LastIndexOf(' ') + 1);
            }
            else
            {
                // Without an " as " suffix both outputs receive the whole input, so the property
                // name itself becomes the formatting key in ParseMacro; "TotalTrafficRxBytes" is
                // looked up under that name and then formatted as bytes.
                propName = propString;
                propMethod = propString;
            }
        }

        /// <summary>
        /// Convenience overloads default the cooked and HTML flags to true and forward to the
        /// four-argument form.
        /// </summary>
        public static string ParseMacro(string propName, object propValue)
        {
            return ParseMacro(propName, propValue, true, true);
        }

        public static string ParseMacro(string propName, object propValue, bool isCooked)
        {
            return ParseMacro(propName, propValue, isCooked, true);
        }

        /// <summary>
        /// Callers pass the method part from SplitToNameAndMethod as propName, so the key here
        /// selects the formatting rather than the property. Raw (uncooked) requests and a null or
        /// empty key both return propValue.ToString() unchanged.
        /// </summary>
        public static string ParseMacro(string propName, object propValue, bool isCooked, bool isHTML)
        {
            if (!isCooked)
                return propValue.ToString();
            
            if (string.IsNullOrEmpty(propName))
                return propValue.ToString();

            // Upper-casing with the invariant culture makes the comparison independent of culture,
            // so "bytes", "Bytes" and "BYTES" all reach the same case.
            switch (propName.ToUpperInvariant())
            {
                case "PERIOD":
                    // Period values carry "~" between their start and end; "A~B" becomes "A to B".
                    return propValue.ToString().Replace("~"," to ");

                case  "TOTALBYTES":
                case  "TOTAL BYTES":
                case "TOTAL TRAFFIC BYTES":
                case "TOTALTRAFFICBYTES":
                case "TOTALTRAFFICRXBYTES":
                case "TOTALTRAFFICTXBYTES":
                case  "BYTES":
                    return ConvertToValueWithPrefix(Convert.ToDouble(propValue)) + "B";
                case "TOTALPACKETS":
                case "TOTAL PACKETS":
                case "TOTAL TRAFFIC PACKETS":
                case "TOTALTRAFFICPACKETS":
                case "TOTALTRAFFICRXPACKETS":
                case "TOTALTRAFFICTXPACKETS":
                case "PACKETS":
                    // Same scaling with " packets" appended: 950 gives "950 packets" and 2500
                    // gives "2.5 K packets".
                    return ConvertToValueWithPrefix(Convert.ToDouble(propValue)) + " packets";
                case "IPSORT":
                    return Utils.IPFromIPSort(propValue.ToString());
                case "APPLICATIONICON":
                {
                    // Each icon case builds a site-relative GIF path from the value and checks for
                    // the file at the disk location OrionWebHelper.MapPath returns. It emits an
                    // img tag for that file, or for the folder's default.gif when the file is
                    // absent; the value goes into the path and tag as given.
                    string relpath = "/NetPerfMon/images/Applications/" + propValue + ".gif";
                    string fullpath = OrionWebHelper.MapPath(relpath);
                    if (File.Exists(fullpath))
                        return "<img border=\"0\" src=\"" + relpath + "\" >";
                    return "<img border=\"0\" src=\"/NetPerfMon/images/Applications/default.gif\">";
                }
                case "PROTOCOLICON":
                {
                    string relpath = "/NetPerfMon/images/Protocols/" + propValue + ".gif";
                    string fullpath = OrionWebHelper.MapPath(relpath);
                    if (File.Exists(fullpath))
                        return "<img border=\"0\" src=\"" + relpath + "\" >";
                    return "<img border=\"0\" src=\"/NetPerfMon/images/Protocols/default.gif\">";
                }
                case "ENDPOINTICON":
                {
                    string relpath = "/NetPerfMon/images/Endpoints/" + propValue + ".gif";
                    string fullpath = OrionWebHelper.MapPath(relpath);
                    if (File.Exists(fullpath))
                        return "<img border=\"0\" src=\"" + relpath + "\" >";
                    return "<img border=\"0\" src=\"/NetPerfMon/images/Endpoints/default.gif\" >";
                }
                case "COUNTRYCODE":
                {
                    string relpath = "/NetPerfMon/images/Flags/" + propValue + ".gif";
                    string fullpath = OrionWebHelper.MapPath(relpath);
                    if (File.Exists(fullpath))
                        return "<img border=\"0\" src=\"" + relpath + "\" >";
                    return "<img border=\"0\" src=\"/NetPerfMon/images/Flags/default.gif\" >";
                }
                case "IPADDRESSGROUPICON":
                {
                    string relpath = "/NetPerfMon/images/IPAddressGroups/" + propValue + ".gif";
                    string fullpath = OrionWebHelper.MapPath(relpath);
                    if (File.Exists(fullpath))
                        return "<img border=\"0\" src=\"" + relpath + "\" >";
                    return "<img border=\"0\" src=\"/NetPerfMon/images/IPAddressGroups/default.gif\" >";
                }
                case "DOMAINICON":
                {
                    string relpath = "/NetPerfMon/images/Domains/" + propValue + ".gif";
                    string fullpath = OrionWebHelper.MapPath(relpath);
                    if (File.Exists(fullpath))
                        return "<img border=\"0\" src=\"" + relpath + "\" >";
                    return "<img border=\"0\" src=\"/NetPerfMon/images/Domains/default.gif\" >";
                }
                default:
                    // Any other key returns the value's plain text.
                    return propValue.ToString();
            }
        }
    
        /// <summary>
        /// Replaces each ${key} placeholder in macroString with netObject.GetProperty(key, true,
        /// true). Null or empty input yields an empty string, and a null object returns the input
        /// untouched.
        /// </summary>
        public static string FindAndParseMacros(string macroString, NetflowObject netObject)
        {
            try
            {                
                if (string.IsNullOrEmpty(macroString)) 
                    return string.Empty;
                
                if (netObject == null)
                    return macroString;
                
                int searchStart = 0;
                // When a value is found, every occurrence of that placeholder is replaced at once
                // and searchStart stays where it is, so the scan resumes at the same position.
                // When the value is empty, the placeholder stays in the text and the scan moves
                // past its closing brace. Example: "${A}/${B}" with A="1" and B empty becomes
                // "1/${B}", and the loop ends once IndexOf from position 6 finds nothing.
                while (macroString.IndexOf("${", searchStart) >= 0)
                {
                    int macroStart = macroString.IndexOf("${", searchStart);
                    // A "${" with no later "}" makes macroEnd -1, so the Substring length is
                    // negative and throws ArgumentOutOfRangeException, which the catch logs and
                    // rethrows.
                    int macroEnd = macroString.IndexOf("}", macroStart + 2);
                    string macroKey = macroString.Substring(macroStart + 2, macroEnd - (macroStart + 2));
                    string macroVal = netObject.GetProperty(macroKey, true, true);
                
                    if (!String.IsNullOrEmpty(macroVal))
                    {
                        macroString = macroString.Replace("${" + macroKey + "}", macroVal);
                    }
                    else
                    {
                        searchStart = macroEnd + 1;
                    }
                }
				return macroString;
            }
            catch (Exception ex)
            {
                // The logged string may already have some placeholders substituted, since
                // macroString is reassigned inside the loop; the bare throw keeps the original
                // stack trace.
                myLog.DebugFormat("Caught exception parsing macro string \"{0}\" : \"{1}\".", macroString, ex.Message);
                throw;
            }

        }

        /// <summary>
        /// Scales a count by powers of 1000, chosen from its base-10 logarithm, and adds a K, M, G
        /// or T suffix. Values below 1000, and zero (whose logarithm is negative infinity), come
        /// back through plain ToString. Values of 1e15 and above, and negative values (whose
        /// logarithm is NaN and so fails every comparison), come back as an empty string.
        /// </summary>
        private static string ConvertToValueWithPrefix(double propValue)
        {
            double mag = 0;
            mag = Math.Log10(propValue);
            if (mag < 3)
                return propValue.ToString();
            else if (mag < 6)
            {
                double valK = propValue / 1000;
                // The "0.##" format keeps at most two decimals and drops trailing zeros: 2500
                // gives "2.5 K" and 2000 gives "2 K".
                return valK.ToString("0.##") + " K";
            }
            else if (mag < 9)
            {
                double valM = propValue / 1000000;
                return valM.ToString("0.##") + " M";
            }
            else if (mag < 12)
            {
                double valG = propValue / 1000000000;
                return valG.ToString("0.##") + " G";
            }
            else if (mag < 15)
            {
                double valT = propValue / 1000000000000;
                return valT.ToString("0.##") + " T";
            }
            else
                return "";
        }
    }
}
