using System;
using System.Runtime.Serialization;

namespace ValteMex.NPM.Common.Models
{
    /// <summary>The interfaces of a node keyed by their ID.</summary>
    [Serializable]
    [DataContract(Name = "Interfaces", Namespace = "http://schemas.valtemex.com/2008/NPM")]
    public class Interfaces : Collection<int, Interface>
    {
    }

    /// <summary>The volumes of a node keyed by their ID.</summary>
    [Serializable]
    [DataContract(Name = "Volumes", Namespace = "http://schemas.valtemex.com/2008/NPM")]
    public class Volumes : Collection<int, Volume>
    {
    }

    /// <summary>A volume of a node.</summary>
    [Serializable]
    [DataContract(Name = "Volume", Namespace = "http://schemas.valtemex.com/2008/NPM")]
    public class Volume : IGetIdentifier<int>
    {
        [DataMember(Name = "VolumeID", Order = 1)]
        public int ID { get; set; }

        [DataMember(Name = "VolumeIndex", Order = 1)]
        public int VolumeIndex { get; set; }
    }

    /// <summary>The time units of a custom poller keyed by their ID.</summary>
    [Serializable]
    [DataContract(Name = "TimeUnits", Namespace = "http://schemas.valtemex.com/2008/NPM")]
    public class TimeUnits : Collection<int, TimeUnit>
    {
    }

    /// <summary>Custom pollers keyed by their ID.</summary>
    [Serializable]
    [DataContract(Name = "CustomPollers", Namespace = "http://schemas.valtemex.com/2008/NPM")]
    public class CustomPollers : Collection<Guid, CustomPoller>
    {
    }

    /// <summary>The data of a VM host poll.</summary>
    [Serializable]
    [DataContract(Name = "VMHostScratch", Namespace = "http://schemas.valtemex.com/2008/NPM")]
    public class VMHostScratch : IGetIdentifier<int>
    {
        [DataMember(Name = "HostID", Order = 1)]
        public int ID { get; set; }
    }

    /// <summary>The SNMP credentials of a node.</summary>
    [Serializable]
    [DataContract(Name = "SnmpCredentials", Namespace = "http://schemas.valtemex.com/2008/NPM")]
    public class SnmpCredentials
    {
        [DataMember(Name = "CommunityString", Order = 1)]
        public string CommunityString { get; set; }

        [DataMember(Name = "SNMPv3UserName", Order = 1)]
        public string SNMPv3UserName { get; set; }

        [DataMember(Name = "SNMPv3AuthType", Order = 1)]
        public SNMPv3AuthType SNMPv3AuthType { get; set; }

        [DataMember(Name = "SNMPv3AuthPassword", Order = 1)]
        public string SNMPv3AuthPassword { get; set; }

        [DataMember(Name = "SNMPv3PrivacyType", Order = 1)]
        public SNMPv3PrivacyType SNMPv3PrivacyType { get; set; }

        [DataMember(Name = "SNMPv3PrivacyPassword", Order = 1)]
        public string SNMPv3PrivacyPassword { get; set; }
    }
}
