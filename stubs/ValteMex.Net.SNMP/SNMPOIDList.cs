// Stand-in for the maker's SNMP library (ValteMex.Net.SNMP, not available): the variables of a response.
using System.Collections.Generic;

namespace ValteMex.Net.SNMP
{
    public class SNMPOIDList : List<SNMPOID>
    {
        public SNMPOID Item(int index)
        {
            return this[index];
        }
    }
}
