using System;
using System.Xml;

namespace ValteMex.JobEngine {
    /// <summary>
    /// Builds XML Elements representing new distribution policies. Append these
    /// elements to VendorReconfigurationSettings.AdditionalDistributionPolicies
    /// </summary>
    public sealed class DistributionPolicySpecBuilder {
        /// <summary>
        /// Document element of the policy; each Add call appends a rule under it in call order.
        /// </summary>
        private XmlElement root;
        private XmlDocument document = new XmlDocument();

        /// <summary>
        /// Constructs the builder.
        /// </summary>
        /// <param name="id">Unique policy identifier.</param>
        /// <param name="jobNamespace">Namespace of the job.</param>
        public DistributionPolicySpecBuilder(string id, string jobNamespace) {
            // Both id and jobNamespace must be non-null and non-empty.
            if (id == null) {
                throw new ArgumentNullException("id");
            }
            if (id.Length == 0) {
                throw new ArgumentException("id");
            }
            if (jobNamespace == null) {
                throw new ArgumentNullException("jobNamespace");
            }
            if (jobNamespace.Length == 0) {
                throw new ArgumentException("jobNamespace");
            }
            // For id "p1" and namespace "ns" this yields <distributionPolicy jobNamespace="ns"
            // id="p1" />.
            root = document.CreateElement("distributionPolicy");
            document.AppendChild(root);
            root.SetAttribute("jobNamespace", jobNamespace);
            root.SetAttribute("id", id);
        }

        /// <summary>
        /// Adds static routing rule to the policy.
        /// </summary>
        /// <param name="targetEnginePoolName">Name of the engine pool where the job should be executed. </param>
        /// <param name="addresses">Addresses of the job engines that should execute the job. </param>
        public void AddStaticRoutingRule(string targetEnginePoolName, HostAddress[] addresses) {
            // The pool name must be non-empty and the array must hold at least one address. A null
            // entry throws when its type is read.
            if (targetEnginePoolName == null) {
                throw new ArgumentNullException("targetEnginePoolName");
            }
            if (targetEnginePoolName.Length == 0) {
                throw new ArgumentException("engine pool name is empty", "targetEnginePoolName");
            }
            if (addresses == null) {
                throw new ArgumentNullException("addresses");
            }
            if (addresses.Length == 0) {
                throw new ArgumentException("array of address is empty","addresses");
            }

            // This element will contain host addresses.
            XmlElement staticAssignment = document.CreateElement("staticAssignment");
            // Each call adds its own staticAssignment element, so two calls for the same pool
            // produce two elements.
            root.AppendChild(staticAssignment);
            staticAssignment.SetAttribute("targetEnginePool", targetEnginePoolName);

            // Addresses keep array order and duplicates are kept. An unmapped type such as None
            // throws after the staticAssignment element and the earlier addresses are already in
            // the document.
            foreach (HostAddress ha in addresses) {
                string elementName;
                // Determine element name based on address type
                switch (ha.AddressType) {
                    case AddressType.DnsHostName:
                        elementName = "dnsHost";
                        break;
                    case AddressType.DnsFullyQualified:
                        elementName = "dnsFqdn";
                        break;
                    case AddressType.NetBiosComputerName:
                        elementName = "netbios";
                        break;
                    case AddressType.IPV4:
                        elementName = "ipv4";
                        break;
                    case AddressType.IPV6:
                        elementName = "ipv6";
                        break;
                    default:
                        throw new ArgumentException("Invalid address type");
                }

                XmlElement addr = document.CreateElement(elementName);
                staticAssignment.AppendChild(addr);
                // A text node escapes the address; an empty address gives an empty element.
                addr.AppendChild(document.CreateTextNode(ha.Address));
            }
        }

        /// <summary>
        /// Add default distribution rule to the policy.
        /// </summary>
        /// <param name="targetEnginePoolName">Name of thte engine pool where the job should be executed. </param>
        public void AddDefaultRule(string targetEnginePoolName) {
            if (targetEnginePoolName == null) {
                throw new ArgumentNullException("targetEnginePoolName");
            }
            if (targetEnginePoolName.Length == 0) {
                throw new ArgumentException("engine pool name is empty", "targetEnginePoolName");
            }

            // Repeated calls add repeated default elements.
            XmlElement e = document.CreateElement("default");
            root.AppendChild(e);
            e.SetAttribute("targetEnginePool", targetEnginePoolName);
        }

        /// <summary>
        /// Add rule that identifies the legacy job engine.
        /// </summary>
        public void AddLegacyEngineRule() {
            XmlElement e = document.CreateElement("legacyJobEngine");
            root.AppendChild(e);
        }

        /// <summary>
        /// This is the live element owned by this builder's document, so later Add calls still
        /// change it. Another document must import it before appending it.
        /// </summary>
        public XmlElement RootElement { get { return root; } }
    }
}
