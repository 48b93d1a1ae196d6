// Stand-in for the maker's SNMP library (ValteMex.Net.SNMP, not available): an agent's answer: its variables, or the error (0 is none).
namespace ValteMex.Net.SNMP
{
    public class SNMPResponse
    {
        public SNMPResponse()
        {
            OIDs = new SNMPOIDList();
            ErrorDescription = string.Empty;
        }

        public int ErrorNumber { get; set; }
        public string ErrorDescription { get; set; }
        public SNMPOIDList OIDs { get; private set; }
    }
}
