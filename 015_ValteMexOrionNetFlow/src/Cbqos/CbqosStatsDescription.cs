/*
 * Fixed list of the class-map statistics polled from cbQosCMStatsTable, each with a numeric Id,
 * its MIB object name and its column OID. The constructor is private, so the three entries in
 * Values are the only instances.
 */
using System.Collections.Generic;

namespace ValteMex.Orion.NetFlow.Cbqos
{
    /// <summary>
    /// The class-map statistics polled from cbQosCMStatsTable: their ID, name and column OID.
    /// </summary>
    internal class CbqosStatsDescription
    {
        /// <summary>
        /// Ids run from 1 to 3 in list order.
        /// </summary>
        public static readonly IList<CbqosStatsDescription> Values = new[]
        {
            new CbqosStatsDescription(1, "cbQosCMPrePolicyByte64", "1.3.6.1.4.1.9.9.166.1.15.1.1.6"),
            new CbqosStatsDescription(2, "cbQosCMPostPolicyByte64", "1.3.6.1.4.1.9.9.166.1.15.1.1.10"),
            new CbqosStatsDescription(3, "cbQosCMDropByte64", "1.3.6.1.4.1.9.9.166.1.15.1.1.17")
        };

        private CbqosStatsDescription(int id, string name, string requestOid)
        {
            Id = id;
            Name = name;
            RequestOid = requestOid;
        }

        public int Id { get; private set; }
        public string Name { get; private set; }
        public string RequestOid { get; private set; }
    }
}
