using System;

namespace ValteMex.NPM.Common.Models
{
    #region Enums
    /// <summary>
    /// Values are explicit, so stored numbers stay valid if members are reordered.
    /// </summary>
    public enum DiscoverySelectionMethod { IPRanges = 0, Subnets = 1, BulkUpload = 2 };

    /// <summary>
    /// Option bits start at 0x400, leaving the lower bits unused here; each new option needs its
    /// own unused power of two.
    /// </summary>
    [Flags]
    public enum DiscoveryOptionFlags
    {
        None = 0,
        PrivateNets = 0x400,    // Include private subnets
        OneXNets = 0x800,       // Enable /30 & /31
        UsePortIndex = 0x1000,  // Use Port index for interface polling
        UseSyncDns = 0x2000,
        UseVlanIndexing = 0x4000,   // Grab Bridging Table for every vlan
        MapSwitchPorts = 0x8000,    // When no CDP or STP, use bridge table to map a port (slow)

        // Job and/or engine options
        [Obsolete("Do not use encryption for snmp credentials")]
        EncryptSnmpOutput = 0x10000,
        CollectStatistics = 0x20000,       // Collect statistics
        WriteSnmpIf = 0x40000,              // Save writable snmp interfaces.

        // Additional Options.
        CollectIPv6Addresses = 0x80000,     //Collect IPv6 Addresses.

        SeedRouterInput = 0x100000,

        CollectStorage = 0x200000,  //collect volume info
        CollectVMware = 0x400000 //collect vmware info
    }

    /// <summary>
    /// Combine search methods with bitwise OR, for example Ping | Snmp gives 0xA.
    /// </summary>
    [Flags]
    public enum DiscoverySearchFlags
    {
        None = 0,

        NR = 0x1,

        Ping = 0x2,
        Retrospect = 0x4,
        Snmp = 0x8,

        // Add SNMPv2c to search
        Snmpv2c = 0x10,

        // Add SNMPv3 to search
        Snmpv3 = 0x20,

        // Add Timbuktu to search
        Timbuktu = 0x40,

        // Add Netbios to search
        Netbios = 0x80,

        // Add SIP devices to search
        Sip = 0x100,

        Addc = 0x200
    }

    /// <summary>
    /// Unknown is 0, the value of an uninitialized status.
    /// </summary>
    public enum DiscoveryStatus
    {
        Unknown,
        InProgress,
        Finished,
        Error,
        NotScheduled,
        Scheduled
    }

    /// <summary>
    /// Several change kinds can be set at once, for example AddNode | Interface gives 0x8040.
    /// </summary>
    [Flags]
    public enum DiscoveryChangeFlags
    {
        None = 0x0,

        AddSubnet = 0x1,
        Name = 0x2,
        DiscoveryString = 0x4,
        DiscoveryFlag = 0x8,
        IPAddress = 0x10,
        SwitchMorph = 0x20,
        AddNode = 0x40,
        Icon = 0x80,
        EthernetAddr = 0x100,
        ResponderKey = 0x200,
        Fqdn = 0x400,
        Switch = 0x800,
        SwitchPort = 0x1000,
        SwitchToSwitch = 0x2000,

        NewEtherAddress = 0x4000,
        Interface = 0x8000,
        Storage = 0x10000,
        VMware = 0x20000
    }

    #endregion

}
