using System;

namespace ValteMex.NPM.Common.Models
{
    /// <summary>
    /// Type of a network object.
    /// </summary>
    [Serializable]
    public enum NetworkObjectType
    {
        /// <summary>
        /// An SNMP or ICMP Node.
        /// </summary>
        Node = 0,
        /// <summary>
        /// An Interface on a Node
        /// </summary>
        Interface = 1,
        /// <summary>
        /// A Volume presented on a Node
        /// </summary>
        Volume = 2,
        /// <summary>
        /// A virtual system hosted on VMWare ESX server
        /// </summary>
        VMWare = 3
    }

}
