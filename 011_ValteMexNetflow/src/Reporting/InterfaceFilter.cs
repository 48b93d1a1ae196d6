namespace ValteMex.Netflow.Reporting
{
    /// <summary>The source of a report: one interface, "I:12"; its node is looked up.</summary>
    public class InterfaceFilter : Common.Filters.NetflowFilterBase, INetflowSourceFilter, INetflowInterfaceFilter
    {
        public InterfaceFilter(string filterID)
            : base(filterID, @"^[iI]:\d+$", null)
        {
        }

        public override string Prefix { get { return "I:"; } }
        public long InterfaceID { get { return long.Parse(ids[0]); } }
        public long NodeID { get { return LookupFunctionsDAL.LookupNodeIDFromInterfaceID(InterfaceID); } }

        /// <summary>Ingress is traffic received on the interface, egress traffic sent on it.</summary>
        public string FilterSQL(bool ingress, bool egress)
        {
            return ReportingFilterSql.InList(ids, false, ingress ? "InterfaceIDRx" : null, egress ? "InterfaceIDTx" : null);
        }

        public string FilterName
        {
            get { return "traversing through " + GetName(ids[0]); }
        }

        public override string GetName(string id)
        {
            return LookupFunctionsDAL.LookupInterfaceName(long.Parse(id));
        }

        public override void Include(string[] newIds) { SingleIdOnly(); }
        public override void Exclude(string[] newIds) { SingleIdOnly(); }
    }
}
