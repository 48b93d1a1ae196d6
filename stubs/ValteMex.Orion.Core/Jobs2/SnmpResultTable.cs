// Stand-in for the platform's view of a walked SNMP table column (job engine v2 SNMP jobs; the maker's platform, not
// available): one row per variable under the column's OID, with the index parts that follow it.
using System.Collections.Generic;

namespace ValteMex.Orion.Core.Jobs2
{
    public class SnmpResultTable
    {
        public SnmpResultTable(string tableOid, SnmpResult result)
        {
            Rows = new List<SnmpResultRow>();
            if (result == null || result.ResultType != SnmpResultType.Success)
            {
                return;
            }
            string prefix = tableOid.TrimEnd('.') + ".";
            foreach (SnmpOID oid in result.OIDs)
            {
                if (oid.OID != null && oid.OID.StartsWith(prefix))
                {
                    Rows.Add(new SnmpResultRow(oid.OID.Substring(prefix.Length).Split('.'), oid.Value));
                }
            }
        }

        public List<SnmpResultRow> Rows { get; private set; }

        public class SnmpResultRow
        {
            internal SnmpResultRow(string[] suffix, string value)
            {
                SuffValue1 = suffix.Length > 0 ? suffix[0] : null;
                SuffValue2 = suffix.Length > 1 ? suffix[1] : null;
                Value = value;
            }

            public string SuffValue1 { get; private set; }
            public string SuffValue2 { get; private set; }
            public string Value { get; private set; }
        }
    }
}
