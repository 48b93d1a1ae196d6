/*
 * Extracts the trailing index parts that a response OID has beyond the request OID.
 */
using System;

namespace ValteMex.Orion.NetFlow.SNMP
{
    //Helper class to parse an OID and get values of its suffix.
    internal static class OidParser
    {
        public static void GetOidSuffValues(string requestOID, string responseOID, out string suffValue1, out string suffValue2)
        {
            suffValue1 = null;
            suffValue2 = null;

            var requestOidParts = requestOID.Split('.');
            var responseOidParts = responseOID.Split('.');

            // Only the part counts are compared, not the prefix. One extra part fills suffValue1,
            // two extra parts fill both in order, and any other difference leaves both null.
            // Example: request 1.3.6 and response 1.3.6.4.9 give suffValue1 "4" and suffValue2
            // "9".
            if (responseOidParts.Length == requestOidParts.Length + 1)
            {
                 suffValue1 = responseOidParts[responseOidParts.Length - 1];
            }
            else if (responseOidParts.Length == requestOidParts.Length + 2)
            {
                suffValue1 = responseOidParts[responseOidParts.Length - 2];
                suffValue2 = responseOidParts[responseOidParts.Length - 1];
            }
        }
    }
}
