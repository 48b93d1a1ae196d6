using System.Collections.Generic;

namespace ValteMex.Orion.NetFlow
{
    internal static class SFlowCommon
    {
        /// <summary>
        /// An agent may describe one sampled packet twice (a raw header record and an IPv4 record);
        /// of PDUs equal in every flow field the first is kept.
        /// </summary>
        public static void RemoveDuplicatePDUs(List<SFlowPDU> pdus)
        {
            var seen = new HashSet<string>();
            pdus.RemoveAll(pdu => !seen.Add(string.Join("|", pdu.ReportingIP, pdu.SourceIPAddress, pdu.DestinationIPAddress,
                pdu.SourcePort, pdu.DestinationPort, pdu.IPProtocolType, pdu.TOS, pdu.InputIfIndex, pdu.OutputIfIndex,
                pdu.NumberOfPackets, pdu.NumberOfLayer3Octets)));
        }
    }
}
