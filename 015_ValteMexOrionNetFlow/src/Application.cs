/*
 * Models traffic applications and the lookup tables built around them. ApplicationDefinition is
 * the key type of ApplicationIDmappingCollection, which maps a port plus protocol flags to an
 * application ID. Application holds an editable application with its ports and IP groups.
 * ApplicationsInfoBag bundles the port table and the ID-mapping table so they travel together, and
 * the other collection classes are Dictionary subclasses that only add constructors.
 */
using System.Collections.Generic;

namespace ValteMex.Orion.NetFlow
{
    public class ApplicationDefinition
    {
        private int _mapToPort;
        private bool _tcp; // false for IP Option application
        private bool _udp; // false for IP protocol application

        public ApplicationDefinition(int mapToPort, bool TCP, bool UDP)
        {
            _mapToPort = mapToPort;
            _tcp = TCP;
            _udp = UDP;
        }

        /// <summary>
        /// Hashes on the port alone, so definitions that Equals treats as equal land in the same
        /// bucket even when their protocol flags differ.
        /// </summary>
        public override int GetHashCode()
        {
            return _mapToPort;
        }

        public override bool Equals(object obj)
        {
            if (obj is ApplicationDefinition)
            {
                ApplicationDefinition other = obj as ApplicationDefinition;
                // Equal when the ports match and both sides accept at least one common protocol:
                // (80, TCP and UDP) equals (80, TCP only), but (80, TCP only) does not equal (80,
                // UDP only).
                return other._mapToPort == this._mapToPort &&
                (
                    (other._tcp && this._tcp) || (other._udp && this._udp)
                );
            }
            return false;
        }
    }

    public class Application
    {
        /// <summary>
        /// Null until the application has an ID; IsNew reports this, and the ID getter throws
        /// InvalidOperationException while it is null.
        /// </summary>
        private int? _id;
        /// <summary>
        /// Created once per instance; Ports and IPGroups return these same lists, so callers edit
        /// them in place.
        /// </summary>
        private List<ApplicationPort> _ports = new List<ApplicationPort>();
        private List<ApplicationGroup> _ipgroups = new List<ApplicationGroup>();

        public Application()
        {
            _id = null;
            Protocols = ApplicationProtocol.Both;
        }

        public Application(int id)
        {
            _id = id;
            Protocols = ApplicationProtocol.Both;
        }

        public int ID
        {
            get { return _id.Value; }
            internal set { _id = value; }
        }

        public bool IsNew
        {
            get { return !_id.HasValue; }
        }

        public string Name { get; set; }

        public bool Enabled { get; set; }

        /// <summary>
        /// Application ID port is mapped to
        /// </summary>
        public int MapTo { get; internal set; }

        /// <summary>
        /// internal protocol(s) of an application
        /// Protocol of IP header of packet for IP Proto application
        /// Protocol described by IP Option for IP Option application
        /// </summary>
        public ApplicationProtocol Protocols { get; set; }

        public List<ApplicationPort> Ports
        {
            get { return _ports; }
        }

        public List<ApplicationGroup> IPGroups
        {
            get { return _ipgroups; }
        }
    }

    public class ApplicationsInfoBag
    {
        public ApplicationsInfoBag(ApplicationPortsCollection applicationPortsCollection, ApplicationIDmappingCollection applicationIDmappingCollection)
        {
            ApplicationPorts = applicationPortsCollection;
            ApplicationIDmapping = applicationIDmappingCollection;
        }

        public ApplicationPortsCollection ApplicationPorts { get; private set; }
        public ApplicationIDmappingCollection ApplicationIDmapping { get; private set; }

        /// <summary>
        /// Static, so one value is shared by every bag and read without an instance.
        /// </summary>
        public static int UnmonitoredApplicationID { get; set; }
    }

    public class ApplicationIDmappingCollection : Dictionary<ApplicationDefinition, int>
    {
        public ApplicationIDmappingCollection()
            : base() { }

        public ApplicationIDmappingCollection(int capacity)
            : base(capacity) { }
    }

    public class ApplicationPortsCollection : Dictionary<int, List<ApplicationPort>>
    {
        public ApplicationPortsCollection()
            : base() { }

        public ApplicationPortsCollection(int capacity)
            : base(capacity) { }
    }

    public class ApplicationGroupsCollection : Dictionary<int, List<ApplicationGroup>>
    {
        public ApplicationGroupsCollection() : base() { }
    }
}
