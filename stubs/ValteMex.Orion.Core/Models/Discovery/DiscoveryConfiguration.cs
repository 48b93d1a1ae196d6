// Stand-in for the platform's discovery-profile configuration (the maker's platform, not available).
using System;
using System.Collections.Generic;
using ValteMex.Orion.Core.Common.Models;
using ValteMex.Orion.Core.Models.Enums;
using ValteMex.Orion.Core.Models.OldDiscoveryModels;

namespace ValteMex.Orion.Core.Models.Discovery
{
    public class DiscoveryConfiguration
    {
        public int? ProfileID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int EngineID { get; set; }
        public DiscoveryComplexStatus Status { get; set; } = new DiscoveryComplexStatus(DiscoveryStatus.None, string.Empty);
        public int SnmpRetries { get; set; }
        public TimeSpan SnmpTimeout { get; set; }
        public TimeSpan SearchTimeout { get; set; }
        public TimeSpan RepeatInterval { get; set; }
        public int HopCount { get; set; }
        public int SipSocket { get; set; }
        public DateTime LastRun { get; set; }
        public Guid JobID { get; set; }
        public int RuntimeInSeconds { get; set; }
        public bool DuplicateNodes { get; set; }
        public bool OperationallyUp { get; set; }
        public bool OperationallyDown { get; set; }
        public bool Shutdown { get; set; }
        public DiscoverySelectionMethod SelectionMethod { get; set; }
        public TimeSpan JobTimeout { get; set; }
        public DateTime ScheduleRunAtTime { get; set; }
        public TimeSpan ScheduleRunFrequency { get; set; }
        public bool ActiveProfile { get; set; }
        public string MyAddress { get; set; }
        public bool DisableICMP { get; set; }
        public bool PollForESX { get; set; }
        public TimeSpan ESXTimeout { get; set; }
        public DiscoveryPluginItems<DiscoveryPluginConfigurationBase> PluginConfigurations { get; set; } = new DiscoveryPluginItems<DiscoveryPluginConfigurationBase>();
        public List<IPAddressRange> AddressRange { get; } = new List<IPAddressRange>();
        public List<Subnet> SubnetList { get; } = new List<Subnet>();
        public List<string> BulkList { get; } = new List<string>();
        public List<VMCredential> VMwareCredentials { get; } = new List<VMCredential>();
        public List<SnmpEntry> Snmp { get; } = new List<SnmpEntry>();
    }
}
