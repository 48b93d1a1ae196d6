using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace ValteMex.NPM.Common.Models
{
	/// <summary>
	/// A monitored network node.
	/// </summary>
	[Serializable]
	[DataContract(Name="Node", Namespace = "http://schemas.valtemex.com/2008/NPM")]
	public class Node : IGetIdentifier<int>
	{
        /// <summary>
        /// Initializes a new <see cref="Node"/> instance.
        /// </summary>
        public Node()
        {
        }

        #region fields

		/// <summary>
		/// Every member shares Order = 1, so DataContractSerializer writes them alphabetically by
		/// the Name given here. These Name strings are the wire contract: renaming a field is
		/// harmless, but changing a Name breaks existing payloads.
		/// </summary>
		[DataMember(Name = "Id", Order = 1)]
		private int id = 0;

		[DataMember(Name = "EngineID", Order = 1)]
		private int engineId = 0;

		/// <summary>
		/// There is no initializer, so SNMPVersion and NodeSubType start at their enum's zero
		/// value, whichever member that is.
		/// </summary>
		[DataMember(Name = "SnmpVersion", Order = 1)]
		private SNMPVersion snmpVersion;

		[DataMember(Name = "SnmpPort", Order = 1)]
		private UInt32 snmpPort = 0;
		
		[DataMember(Name = "NodeSubType", Order = 1)]
		private NodeSubType nodeSubType;

		[DataMember(Name = "VendorIcon", Order = 1)]
		private string vendorIcon;
		
		/// <summary>
		/// This flag is stored independently of UnManageFrom and UnManageUntil; nothing in this
		/// class derives one from the others.
		/// </summary>
		[DataMember(Name = "UnManaged", Order = 1)]
		private bool unManaged = false;

        /// <summary>
        /// Defaults to DateTime.MinValue until assigned; so do UnManageUntil and LastBoot.
        /// </summary>
        [DataMember(Name = "UnManageFrom", Order = 1)]
        private DateTime unManageFrom = DateTime.MinValue;

        [DataMember(Name = "UnManageUntil", Order = 1)]
        private DateTime unManageUntil = DateTime.MinValue;
		
		[DataMember(Name = "BufferNoMemThisHour", Order = 1)]
		private float bufferNoMemThisHour = 0;

		[DataMember(Name = "BufferNoMemToday", Order = 1)]
		private float bufferNoMemToday = 0;

		[DataMember(Name = "BufferSmMissThisHour", Order = 1)]
		private float bufferSmMissThisHour = 0;

		[DataMember(Name = "BufferSmMissToday", Order = 1)]
		private float bufferSmMissToday = 0;

		[DataMember(Name = "BufferMdMissThisHour", Order = 1)]
		private float bufferMdMissThisHour = 0;

		[DataMember(Name = "BufferMdMissToday", Order = 1)]
		private float bufferMdMissToday = 0;

		[DataMember(Name = "BufferBgMissThisHour", Order = 1)]
		private float bufferBgMissThisHour = 0;

		[DataMember(Name = "BufferBgMissToday", Order = 1)]
		private float bufferBgMissToday = 0;

		[DataMember(Name = "BufferLgMissThisHour", Order = 1)]
		private float bufferLgMissThisHour = 0;

		[DataMember(Name = "BufferLgMissToday", Order = 1)]
		private float bufferLgMissToday = 0;

		[DataMember(Name = "BufferHgMissThisHour", Order = 1)]
		private float bufferHgMissThisHour = 0;

		[DataMember(Name = "BufferHgMissToday", Order = 1)]
		private float bufferHgMissToday = 0;
		
		[DataMember(Name = "PercentMemoryUsed", Order = 1)]
		private int percentMemoryUsed = 0;

		/// <summary>
		/// A float holds integers exactly only up to 16,777,216, so larger byte counts are rounded,
		/// e.g. 4,294,967,297 is stored as 4,294,967,296. The same applies to MemoryUsed.
		/// </summary>
		[DataMember(Name = "TotalMemory", Order = 1)]
		private float totalMemory = 0;

		[DataMember(Name = "MemoryUsed", Order = 1)]
		private float memoryUsed = 0;

		/// <summary>
		/// CPU load and the four response times are shorts and cap at 32,767; callers converting
		/// from wider types must range-check first.
		/// </summary>
		[DataMember(Name = "CpuLoad", Order = 1)]
		private short cpuLoad = 0;

		[DataMember(Name = "PercentLoss", Order = 1)]
		private float percentLoss = 0;

		[DataMember(Name = "ResponseTime", Order = 1)]
		private short responseTime = 0;
		
		[DataMember(Name = "AvgResponseTime", Order = 1)]
		private short avgResponseTime = 0;

		[DataMember(Name = "MinResponseTime", Order = 1)]
		private short minResponseTime = 0;

		[DataMember(Name = "MaxResponseTime", Order = 1)]
		private short maxResponseTime = 0;
		
		/// <summary>
		/// With no initializer, NextRediscovery and NextPoll start as default(DateTime), the same
		/// value as DateTime.MinValue.
		/// </summary>
		[DataMember(Name = "NextRediscovery", Order = 1)]
		private DateTime nextRediscovery;
		
		[DataMember(Name = "Allow64BitCounters", Order = 1)]
		private bool allow64BitCounters = false;
		
		/// <summary>
		/// No unit is recorded for this interval; unlike PollInterval and StatCollection it is a
		/// plain int.
		/// </summary>
		[DataMember(Name = "RediscoveryInterval", Order=1)]
		private int rediscoveryInterval;
		
		/// <summary>
		/// StatCollection and PollInterval have no initializer and start at TimeSpan.Zero.
		/// </summary>
		[DataMember(Name = "StatCollection", Order = 1)]
		private TimeSpan statCollection;

		[DataMember(Name = "NextPoll", Order=1)]
		private DateTime nextPoll;

		[DataMember(Name = "PollInterval", Order = 1)]
		private TimeSpan pollInterval;

		[DataMember(Name = "Severity", Order = 1)]
		private int severity = 0;
		
		[DataMember(Name="GroupStatus", Order=1)]
		private string groupStatus;
		
		[DataMember(Name = "StatusDescription", Order = 1)]
		private string statusDescription;
		
		[DataMember(Name = "Status", Order = 1)]
		private string status;
		
		[DataMember(Name = "IOSImage", Order = 1)]
		private string iosImage;
		
		[DataMember(Name = "IOSVersion", Order = 1)]
		private string iosVersion;

        [DataMember(Name = "LastBoot", Order = 1)]
        private DateTime lastBoot = DateTime.MinValue;
		
		[DataMember(Name = "Contact", Order = 1)]
		private string contact;
		
		[DataMember(Name = "MachineType", Order = 1)]
		private string machineType;
		
		[DataMember(Name = "SysObjectID", Order = 1)]
		private string sysObjectID;
		
		[DataMember(Name = "SNMPV2Only", Order = 1)]
		private bool snmpV2Only = false;
		
		[DataMember(Name = "DynamicIP", Order = 1)]
		private bool dynamicIP = false;
		
		[DataMember(Name = "Caption", Order = 1)]
		private string caption;

		[DataMember(Name= "ObjectSubType", Order = 1)]
		private string objectSubType;
		
		[DataMember(Name = "DNS", Order = 1)]
		private string dns;

		[DataMember(Name = "SystemUpTime", Order = 1)]
		private float systemUpTime = 0;

		[DataMember(Name = "Description", Order = 1)]
		private string description;

		[DataMember(Name = "Location", Order = 1)]
		private string location;

		[DataMember(Name = "UnPluggable", Order = 1)]
		private bool unPluggable = false;
		
		[DataMember(Name = "SysName", Order = 1)]
		private string sysName;
		
		[DataMember(Name = "VirtualMachinesCount", Order = 1)]
		private int virtualMachinesCount;

		/// <summary>
		/// The VMware product name as returned from the node
		/// </summary>
		[DataMember(Name="VMwareProductName", Order = 1)]
		private string vmwareProductName;

		/// <summary>
		/// The VMware product version as returned from the node
		/// </summary>
		[DataMember(Name="VMwareProductVersion", Order = 1)]
		private string vmwareProductVersion;

		#endregion fields

		#region properties

		/// <summary>
		/// The name of VMware product, if applicable
		/// </summary>
		public string VMwareProductName
        {
            // IsVMware is true if this or VMwareProductVersion is non-empty; VirtualMachinesCount
            // plays no part.
            get { return vmwareProductName; }
            set { vmwareProductName = value; }
        }

		/// <summary>
		/// The version of VMware product, if applicable
		/// </summary>
        public string VMwareProductVersion
        {
            get { return vmwareProductVersion; }
            set { vmwareProductVersion = value; }
        }

		/// <summary>
		/// The JobID of the VIM polling job that is in charge of polling this node for VM information, or Empty
		/// </summary>
		[DataMember(Name="VMPollingJobID", Order = 1)]
		private Guid vmPollingJobID = Guid.Empty;
        /// <summary>
        /// A non-empty job ID alone is enough for IsVMware to return true, even when both VMware
        /// strings are empty.
        /// </summary>
        public Guid VMPollingJobID
        {
            get { return vmPollingJobID; }
            set { vmPollingJobID = value; }
        }

        /// <summary>
        /// Is this node a VMware node or not
        /// </summary>
        public bool IsVMware { get { return !string.IsNullOrEmpty(VMwareProductName) || !string.IsNullOrEmpty(VMwareProductVersion) || VMPollingJobID != Guid.Empty; } }

        /// <summary>
        /// Property containing the number of VMs running on this node
        /// </summary>
        public int VirtualMachinesCount
        {
            get { return virtualMachinesCount; }
            set { virtualMachinesCount = value; }
        }

		/// <summary>
		/// This exposes the live dictionary, not a copy. There is no setter, so callers add or
		/// remove entries in place.
		/// </summary>
		public IDictionary<string, object> CustomProperties { get { return customProperties; } }

        /// <summary>
        /// Name, Vendor and IpAddress start as empty strings, while the other string fields start
        /// null. DataContractSerializer skips constructors and field initializers, so after
        /// deserialization any member missing from the payload leaves its field null.
        /// </summary>
        [DataMember(Name = "Name", Order = 1)]
        private string name = string.Empty;

        /// <summary>
        /// Node name
        /// </summary>
        [NetworkObjectDisplay(Caption = "Name")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        [DataMember(Name = "Vendor", Order = 1)]
        private string vendor = string.Empty;

        [NetworkObjectDisplay(Caption = "Vendor")]
        public string Vendor
        {
            get { return vendor; }
            set { vendor = value; }
        }

        [DataMember(Name = "IPAddress", Order = 1)]
        private string ipAddress = string.Empty;

        [NetworkObjectDisplay(Caption = "IP Address")]
        public string IpAddress
        {
            get { return ipAddress; }
            set { ipAddress = value; }
        }

        /// <summary>
        /// Each node starts with its own read-only and read-write credential objects. The setters
        /// accept null, which replaces them.
        /// </summary>
        [DataMember(Name = "SNMPReadOnlyCredentials", Order = 1)]
        private SnmpCredentials readOnlyCredentials = new SnmpCredentials();
        public SnmpCredentials ReadOnlyCredentials
        {
            get { return readOnlyCredentials; }
            set { readOnlyCredentials = value; }
        }

        [DataMember(Name = "SNMPReadWriteCredentials", Order = 1)]
        private SnmpCredentials readWriteCredentials = new SnmpCredentials();
        public SnmpCredentials ReadWriteCredentials
        {
            get { return readWriteCredentials; }
            set { readWriteCredentials = value; }
        }

        /// <summary>
        /// On instances built by the constructor, keys compare with InvariantCultureIgnoreCase, so
        /// "Owner" and "owner" name the same entry: the indexer overwrites it and Add throws.
        /// </summary>
        [DataMember(Name = "CustomProperties", Order = 1)]
        private Dictionary<string, object> customProperties = new Dictionary<string, object>(StringComparer.InvariantCultureIgnoreCase);

        /// <summary>
        /// A list of interest objects that are childs of this node
        /// </summary>
        [DataMember(Name = "Interfaces", Order = 1)]
        private Interfaces interfaces = new Interfaces();
        public Interfaces Interfaces 
        { 
            get { return interfaces; } 
            // Null is accepted. GetInterfaceByIndex then returns null, while InterfacesArray
            // throws NullReferenceException.
            set { interfaces = value; } 
        }

        /// <summary>
        /// A list of interest objects that are childs of this node
        /// </summary>
		public Interface[] InterfacesArray { get { return interfaces.ToArray(); } }

		[DataMember(Name = "CustomPollers", Order = 1)]
		private CustomPollers customPollers = new CustomPollers();

		public CustomPollers CustomPollers
		{
			get { return customPollers; }
			set { customPollers = value; }
		}

		/// <summary>
		/// A list of interest objects that are childs of this node
		/// </summary>
		[DataMember(Name = "Volumes", Order = 1)]
        private Volumes volumes = new Volumes();
        public Volumes Volumes 
        { 
            get { return volumes; } 
            // Null is accepted; GetVolumeByIndex then returns null.
            set { volumes = value; } 
        }

        /// <summary>
        /// Gets and sets the ID for the node
        /// </summary>
        public int Id
        {
            // Id and the read-only ID share the id field, so setting Id also changes the
            // IGetIdentifier key.
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// The description of the node
        /// </summary>
        [NetworkObjectDisplay(Caption = "Description")]
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// The Location of the node
        /// </summary>
        [NetworkObjectDisplay(Caption = "Location")]
        public string Location
        {
            get { return location; }
            set { location = value; }
        }

        /// <summary>
        /// The SNMP version of the node
        /// </summary>
        [NetworkObjectDisplay(Caption = "SNMP Version")]
        public SNMPVersion SNMPVersion
        {
            get { return snmpVersion; }
            set { snmpVersion = value; }
        }

        /// <summary>
        /// The type of the node
        /// </summary>
        [NetworkObjectDisplay(Caption = "Machine Type")]
        public string MachineType
        {
            get { return machineType; }
            set { machineType = value; }
        }

        /// <summary>
        /// The DNS of the Node
        /// </summary>
        [NetworkObjectDisplay(Caption = "DNS")]
        public string DNS
        {
            get { return dns; }
            set { dns = value; }
        }

        /// <summary>
        /// SysName returned from the node
        /// </summary>
        [NetworkObjectDisplay(Caption = "SysName")]
        public string SysName
        {
            get { return sysName; }
            set { sysName = value; }
        }
		
		/// <summary>
		/// The id of the engine
		/// </summary>
		[NetworkObjectDisplay(Caption = "Engine ID")]
		public int EngineID
		{
			get { return engineId; }
			set { engineId = value; }
		}

		/// <summary>
		/// SNMP port number
		/// </summary>
		[NetworkObjectDisplay(Caption = "SNMPPort")]
		public UInt32 SNMPPort
		{
			// Unsigned 32-bit, so values above 65,535 are accepted; this class does no range
			// check.
			get { return snmpPort; }
			set { snmpPort = value; }
		}

    	/// <summary>
        /// The image used by core that coresponds to the vendor returned from polling.
        /// </summary>
        public string VendorIcon
        {
            get { return vendorIcon; }
            set { vendorIcon = value; }
        }

        /// <summary>
        /// The sub type of the node
        /// </summary>
        public NodeSubType NodeSubType
        {
            get { return nodeSubType; }
            set { nodeSubType = value; }
        }

		/// <summary>
		/// Whether or not this node has dynamic IP
		/// </summary> 
		[NetworkObjectDisplay(Caption = "DynamicIP")]
		public bool DynamicIP
		{
			get { return dynamicIP; }
			set { dynamicIP = value; }
		}

		/// <summary>
		/// Whether or not this node allows SNMPV2
		/// </summary>
		[NetworkObjectDisplay(Caption = "SNMPV2Only")]
		public bool SNMPV2Only
		{
			get { return snmpV2Only; }
			set { snmpV2Only = value; }
		}
				
		/// <summary>
		/// Percentage of memory used
		/// </summary>
		[NetworkObjectDisplay(Caption = "Percent Memory Used")]	
		public int PercentMemoryUsed
		{
			// Not clamped; values outside 0 to 100 are stored as given.
			get { return percentMemoryUsed; }
			set { percentMemoryUsed = value; }
		}

		/// <summary>
		/// Total Memory in bytes
		/// </summary>
		[NetworkObjectDisplay(Caption = "Total Memory")]	
		public float TotalMemory
		{
			get { return totalMemory; }
			set { totalMemory = value; }
		}

		#region Polling Poperties

		/// <summary>
		/// Next time to poll
		/// </summary>
		[NetworkObjectDisplay(Caption = "Next Poll")]	
		public DateTime NextPoll
		{
			get { return nextPoll; }
			set { nextPoll = value; }
		}
		
		/// <summary>
		/// The statistics collection interval of the node
		/// </summary>
		[NetworkObjectDisplay(Caption = "Stat Collection")]	
		public TimeSpan StatCollection
		{
			get { return statCollection; }
			set { statCollection = value; }
		}

		/// <summary>
		/// The interval at which the node is rediscovered
		/// </summary>
		[NetworkObjectDisplay(Caption = "Rediscovery Interval")]	
		public int RediscoveryInterval
		{
			get { return rediscoveryInterval; }
			set { rediscoveryInterval = value; }
		}

		/// <summary>
		/// Whether or not the node allows 64 bit counters
		/// </summary>
		[NetworkObjectDisplay(Caption = "Allow 64Bit Counters")]	
		public bool Allow64BitCounters
		{
			get { return allow64BitCounters; }
			set { allow64BitCounters = value; }
		}

		/// <summary>
		/// The next time the node will be rediscovered
		/// </summary>
		[NetworkObjectDisplay(Caption = "Next Rediscovery")]	
		public DateTime NextRediscovery
		{
			get { return nextRediscovery; }
			set { nextRediscovery = value; }
		}

		/// <summary>
		/// The max response time to the node
		/// </summary>
		[NetworkObjectDisplay(Caption = "Max Response Time")]	
		public short MaxResponseTime
		{
			get { return maxResponseTime; }
			set { maxResponseTime = value; }
		}

		/// <summary>
		/// The min response time to the node
		/// </summary>
		[NetworkObjectDisplay(Caption = "Min Response Time")]	
		public short MinResponseTime
		{
			get { return minResponseTime; }
			set { minResponseTime = value; }
		}
		
		/// <summary>
		/// The average response time to the node
		/// </summary>
		[NetworkObjectDisplay(Caption = "Avg Response Time")]	
		public short AvgResponseTime
		{
			get { return avgResponseTime; }
			set { avgResponseTime = value; }
		}

		/// <summary>
		/// The current response time to the node
		/// </summary>
		[NetworkObjectDisplay(Caption = "Response Time")]	
		public short ResponseTime
		{
			get { return responseTime; }
			set { responseTime = value; }
		}

		/// <summary>
		/// The percentage of packets lost to the node
		/// </summary>
		[NetworkObjectDisplay(Caption = "Percent Loss")]	
		public float PercentLoss
		{
			get { return percentLoss; }
			set { percentLoss = value; }
		}

		/// <summary>
		/// The load on the CPU in percetage
		/// </summary>
		[NetworkObjectDisplay(Caption = "CPU Load")]	
		public short CPULoad
		{
			get { return cpuLoad; }
			set { cpuLoad = value; }
		}

		/// <summary>
		/// Bytes of memory used.
		/// </summary>
		[NetworkObjectDisplay(Caption = "Memory Used")]	
		public float MemoryUsed
		{
			get { return memoryUsed; }
			set { memoryUsed = value; }
		}

		[NetworkObjectDisplay(Caption = "Poll Interval")]	
		public TimeSpan PollInterval
		{
			get { return pollInterval; }
			set { pollInterval = value; }
		}


		[NetworkObjectDisplay(Caption = "Severity")]	
		public int Severity
		{
			get { return severity; }
			set { severity = value; }
		}

		[NetworkObjectDisplay(Caption = "Group Status")]	
		public string GroupStatus
		{
			get { return groupStatus; }
			set { groupStatus = value; }
		}

		[NetworkObjectDisplay(Caption = "Status Description")]	
		public string StatusDescription
		{
			get { return statusDescription; }
			set { statusDescription = value; }
		}

		[NetworkObjectDisplay(Caption = "Status")]	
		public string Status
		{
			get { return status; }
			set { status = value; }
		}

		[NetworkObjectDisplay(Caption = "IOS Image")]	
		public string IOSImage
		{
			get { return iosImage; }
			set { iosImage = value; }
		}

		[NetworkObjectDisplay(Caption = "IOS Version")]	
		public string IOSVersion
		{
			get { return iosVersion; }
			set { iosVersion = value; }
		}

		[NetworkObjectDisplay(Caption = "Contact")]	
		public string Contact
		{
			get { return contact; }
			set { contact = value; }
		}

		[NetworkObjectDisplay(Caption = "SysObjectID")]	
		public string SysObjectID
		{
			get { return sysObjectID; }
			set { sysObjectID = value; }
		}
		
		[NetworkObjectDisplay(Caption = "UnManage From")]	
		public DateTime UnManageFrom
		{
			// Not validated against UnManageUntil; a start later than the end is stored as given.
			get { return unManageFrom; }
			set { unManageFrom = value; }
		}
		
        /// <summary>
        /// Buffter number of frames lost due to lack of Huge buffers in the last day.
        /// </summary>
        public float BufferHgMissToday
        {
            get { return bufferHgMissToday; }
            set { bufferHgMissToday = value; }
        }

		[NetworkObjectDisplay(Caption = "UnManage Until")]	
        public DateTime UnManageUntil
        {
            get { return unManageUntil; }
            set { unManageUntil = value; }
        }

         /// <summary>
        /// Buffer number of frames lost due to lack of memory.
        /// </summary>
        public float BufferNoMemThisHour
        {
            get { return bufferNoMemThisHour; }
            set { bufferNoMemThisHour = value; }
        }
		
		[NetworkObjectDisplay(Caption = "Caption")]	
		public string Caption
		{
			get { return caption; }
			set { caption = value; }
		}

		[NetworkObjectDisplay(Caption = "ObjectSubType")]	
		public string ObjectSubType
		{
			get { return objectSubType; }
			set { objectSubType = value; }
		}

		/// <summary>
		/// Is the node unpluggable like a laptop.
		/// </summary>
		[NetworkObjectDisplay(Caption = "UnPluggable")]	
		public bool UnPluggable
		{
			// For SNMP nodes this always reads false, whatever was set. The setter still stores
			// the value, so it reappears if NodeSubType later changes away from SNMP.
			get { return NodeSubType == NodeSubType.SNMP ? false : unPluggable;	}
			set { unPluggable = value; }
		}

		/// <summary>
		/// Is the node unmanaged
		/// </summary>
		[NetworkObjectDisplay(Caption = "UnManaged")]	
		public bool UnManaged
		{
			get { return unManaged;	}
			set { unManaged = value; }
		}

		[NetworkObjectDisplay(Caption = "Last Boot")]	
		public DateTime LastBoot
		{
			get { return lastBoot; }
			set { lastBoot = value; }
		}

		[NetworkObjectDisplay(Caption = "SystemUp Time")]
		public float SystemUpTime
		{
			get { return systemUpTime; }
			set { systemUpTime = value; }
		}

		[NetworkObjectDisplay(Caption = "Buffer no Memory Today")]
		public float BufferNoMemToday
		{
			get { return bufferNoMemToday; }
			set { bufferNoMemToday = value; }
		}
		
		
		[NetworkObjectDisplay(Caption = "Buffer Sm Miss This Hour")]
		public float BufferSmMissThisHour
		{
			get { return bufferSmMissThisHour; }
			set { bufferSmMissThisHour = value; }
		}

		[NetworkObjectDisplay(Caption = "Buffer Sm Miss Today")]
		public float BufferSmMissToday
		{
			get { return bufferSmMissToday; }
			set { bufferSmMissToday = value; }
		}

		[NetworkObjectDisplay(Caption = "Buffer Md Miss This Hour")]
		public float BufferMdMissThisHour
		{
			get { return bufferMdMissThisHour; }
			set { bufferMdMissThisHour = value; }
		}

		[NetworkObjectDisplay(Caption = "Buffer Md Miss Today")]
		public float BufferMdMissToday
		{
			get { return bufferMdMissToday; }
			set { bufferMdMissToday = value; }
		}

		[NetworkObjectDisplay(Caption = "Buffer Bg Miss This Hour")]
		public float BufferBgMissThisHour
		{
			get { return bufferBgMissThisHour; }
			set { bufferBgMissThisHour = value; }
		}

		[NetworkObjectDisplay(Caption = "Buffer Bg Miss Today")]
		public float BufferBgMissToday
		{
			get { return bufferBgMissToday; }
			set { bufferBgMissToday = value; }
		}

		[NetworkObjectDisplay(Caption = "Buffer Lg Miss This Hour")]
		public float BufferLgMissThisHour
		{
			get { return bufferLgMissThisHour; }
			set { bufferLgMissThisHour = value; }
		}

		[NetworkObjectDisplay(Caption = "Buffer Lg Miss Today")]
		public float BufferLgMissToday
		{
			get { return bufferLgMissToday; }
			set { bufferLgMissToday = value; }
		}

        /// <summary>
        /// Buffer number of frames lost due to lack of huge buffers in the last hour.
        /// </summary>
        [NetworkObjectDisplay(Caption = "Buffer Hg Miss This Hour")]
        public float BufferHgMissThisHour
        {
            get { return bufferHgMissThisHour; }
            set { bufferHgMissThisHour = value; }
        }
		#endregion

		#endregion

		/// <summary>
		/// Finds a volume based on its index
		/// </summary>
		/// <param name="index">Volume Index to find</param>
		/// <returns>A Volume with this volume index otherwise null</returns>
		public Volume GetVolumeByIndex(int index)
		{
			// Linear scan; if indexes repeat, the first match in enumeration order wins. A null or
			// empty collection, or no match, returns null.
			if(Volumes != null && volumes.Count > 0)
			{
				foreach(Volume volume in Volumes)
				{
					if(volume.VolumeIndex == index)
					{
						return volume;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Finds a Interface based on its index
		/// </summary>
		/// <param name="index">Interface Index to find</param>
		/// <returns>A Interface with this interface index otherwise null</returns>
		public Interface GetInterfaceByIndex(int index)
		{
			// Same rules as GetVolumeByIndex: the first match wins, and null comes back when there
			// is none.
			if(this.Interfaces != null && this.Interfaces.Count > 0)
			{
				foreach(Interface inter in this.Interfaces)
				{
					if(inter.InterfaceIndex == index)
					{
						return inter;
					}
				}
			}
			return null;
		}
        
		/// <summary>
		/// Read-only view of the same field as Id, satisfying IGetIdentifier&lt;int&gt;.
		/// </summary>
		public int ID { get { return id; } }
	}

    /// <summary>
    /// A collection of nodes keyed by their ID.
    /// </summary>
	[Serializable]
	[DataContract(Name="Nodes", Namespace = "http://schemas.valtemex.com/2008/NPM")]
    public class Nodes : Collection<int, Node>
    {
        /// <summary>
        /// Initializes a new <see cref="Nodes"/> instance.
        /// </summary>
        public Nodes()
        {

        }

        /// <summary>
        /// Gets nodes IDs as array of integers.
        /// </summary>
        public IEnumerable<int> NodesIDs
        {
            get { return _values.Keys; }
        }
    }
}
