using System.Collections.Generic;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// A named group of address ranges. The web pages edit groups with several ranges; the collector
    /// reads each enabled group as the single range it was loaded with. A group not yet stored has no
    /// ID (0).
    /// </summary>
    public class IPAddressGroup
    {
        private readonly List<Range> _ranges = new List<Range>();

        public IPAddressGroup(int id)
            : this(id, true)
        {
        }

        public IPAddressGroup(int id, bool enabled)
        {
            ID = id;
            Enabled = enabled;
        }

        /// <summary>A group with the one range from start to end (IPSort values).</summary>
        public IPAddressGroup(int id, double ipRangeStart, double ipRangeEnd)
            : this(id)
        {
            AddRange(0, NetflowIPAddress.FromLong((long)ipRangeStart), NetflowIPAddress.FromLong((long)ipRangeEnd));
        }

        public int ID { get; set; }
        public string Name { get; set; }
        public bool Enabled { get; set; }

        public bool IsNew
        {
            get { return ID <= 0; }
        }

        public IList<Range> Ranges
        {
            get { return _ranges; }
        }

        /// <summary>The start of the first range; 0 without ranges.</summary>
        public double IPRangeStart
        {
            get { return _ranges.Count == 0 ? 0 : _ranges[0].Start.ToLong(); }
        }

        /// <summary>The end of the first range; 0 without ranges.</summary>
        public double IPRangeEnd
        {
            get { return _ranges.Count == 0 ? 0 : _ranges[0].End.ToLong(); }
        }

        public void AddRange(int rangeID, NetflowIPAddress start, NetflowIPAddress end)
        {
            _ranges.Add(new Range(rangeID, start, end));
        }
    }
}
