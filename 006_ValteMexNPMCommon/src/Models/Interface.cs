using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace ValteMex.NPM.Common.Models
{  
	/// <summary>
	/// Interface entity class
	/// </summary>
	[DataContract(Namespace = "http://schemas.netmon.example/2008/NPM", Name = "Interface")]
	[Serializable]
	public class Interface : IGetIdentifier<Int32>
	{
		/// <summary>
		/// The contract namespace and name in the DataContract attribute are part of the wire
		/// format. Changing either stops existing WCF peers from matching this type. customPollers
		/// has no DataMember, so DataContract serialization never carries it and a deserialized
		/// instance has it null. Because the class is also [Serializable], field-based binary
		/// serialization includes every field, this one too.
		/// </summary>
		private CustomPollers customPollers;
		/// <summary>
		/// Keys match case-insensitively under the invariant culture, so "Owner" and "OWNER" name
		/// one entry. A second Add with only a case difference throws instead of creating a new
		/// key. DataContract deserialization does not run field initializers. A received instance
		/// therefore holds whatever dictionary the serializer builds from the payload, and it is
		/// null when the payload has no CustomProperties element.
		/// </summary>
		[DataMember(Order = 1, Name= "CustomProperties")]
		private Dictionary<string, Object> customProperties = new Dictionary<string, Object>(StringComparer.InvariantCultureIgnoreCase);

		/// <summary>
		/// Property representing custom properties.
		/// Do not modify
		/// </summary>
		public IDictionary<string, Object> CustomProperties
		{
			// There is no setter, so the dictionary instance can only be replaced by
			// deserialization. Callers add and remove entries on it directly.
			get
			{
				// This returns the live backing dictionary, not a copy. Every caller holding the
				// reference sees every change, and values are untyped objects that readers must
				// cast.
				return this.customProperties;
			}
		}

        /// <summary>
        /// Property representing custom pollers.
        /// </summary>
        public CustomPollers CustomPollers
        {
            // This may be null, both on a new instance and after DataContract deserialization,
            // since the field is not a data member.
            get { return this.customPollers; }
            // The reference is stored as given. No copy is made and null is accepted.
            set { this.customPollers = value; }
        }	
		
		/// <summary>
		/// All data members share Order = 1. Within one order, DataContractSerializer writes
		/// members alphabetically by Name, so the Name strings decide both the element names and
		/// their sequence. The private field names can change freely. The Name values cannot change
		/// without breaking peers.
		/// </summary>
		[DataMember(Order = 1, Name= "NodeID")]
		private Int32 nodeID;

		/// <summary>
		/// InterfaceID doubles as the entity identifier returned by ID. Its default is 0 when it is
		/// never set or is absent from the payload.
		/// </summary>
		[DataMember(Order = 1, Name= "InterfaceID")]
		private Int32 interfaceID;

		[DataMember(Order = 1, Name= "ObjectSubType")]
		private string objectSubType;

		[DataMember(Order = 1, Name= "InterfaceName")]
		private string interfaceName;

		/// <summary>
		/// An Int32 index. Absent input leaves it at 0.
		/// </summary>
		[DataMember(Order = 1, Name= "InterfaceIndex")]
		private Int32 interfaceIndex;

		[DataMember(Order = 1, Name= "InterfaceType")]
		private Int32 interfaceType;

		[DataMember(Order = 1, Name= "InterfaceTypeName")]
		private string interfaceTypeName;

		[DataMember(Order = 1, Name= "InterfaceTypeDescription")]
		private string interfaceTypeDescription;

		/// <summary>
		/// This is a Double, unlike the float traffic rates below, so comparisons against InBps or
		/// OutBps mix precisions.
		/// </summary>
		[DataMember(Order = 1, Name= "InterfaceSpeed")]
		private Double interfaceSpeed;

		[DataMember(Order = 1, Name= "InterfaceMTU")]
		private Int32 interfaceMTU;

		/// <summary>
		/// DateTime members missing from a payload stay at DateTime.MinValue, which reads as
		/// 0001-01-01, not as null. Any code testing for "not set" must compare against that value.
		/// The same holds for every DateTime field in this class.
		/// </summary>
		[DataMember(Order = 1, Name= "InterfaceLastChange")]
		private DateTime interfaceLastChange;

		[DataMember(Order = 1, Name= "PhysicalAddress")]
		private string physicalAddress;

		/// <summary>
		/// This flag is stored independently of UnManageFrom and UnManageUntil. Nothing here keeps
		/// the three consistent, or requires From to be earlier than Until.
		/// </summary>
		[DataMember(Order = 1, Name= "UnManaged")]
		private Boolean unManaged;

		[DataMember(Order = 1, Name= "UnManageFrom")]
		private DateTime unManageFrom;

		[DataMember(Order = 1, Name= "UnManageUntil")]
		private DateTime unManageUntil;

		/// <summary>
		/// Int16 holds -32768 to 32767. A status code written here must fit that range, or an
		/// explicit cast from a wider type will wrap.
		/// </summary>
		[DataMember(Order = 1, Name= "AdminStatus")]
		private Int16 adminStatus;

		[DataMember(Order = 1, Name= "OperStatus")]
		private Int16 operStatus;

		[DataMember(Order = 1, Name= "InBandwidth")]
		private Double inBandwidth;

		[DataMember(Order = 1, Name= "OutBandwidth")]
		private Double outBandwidth;

		[DataMember(Order = 1, Name= "Caption")]
		private string caption;

		[DataMember(Order = 1, Name= "PollInterval")]
		private Int32 pollInterval;

		[DataMember(Order = 1, Name= "RediscoveryInterval")]
		private Int32 rediscoveryInterval;

		[DataMember(Order = 1, Name= "FullName")]
		private string fullName;

		[DataMember(Order = 1, Name= "Status")]
		private string status;

		[DataMember(Order = 1, Name= "StatusLED")]
		private string statusLED;

		[DataMember(Order = 1, Name= "AdminStatusLED")]
		private string adminStatusLED;

		[DataMember(Order = 1, Name= "OperStatusLED")]
		private string operStatusLED;

		[DataMember(Order = 1, Name= "InterfaceIcon")]
		private string interfaceIcon;

		/// <summary>
		/// Rates and counters in this class are single-precision floats. They hold whole numbers
		/// exactly only up to 2^24 = 16,777,216. For example, 16,777,217 is stored as 16,777,216,
		/// so large bit rates or daily counts round to the nearest representable value.
		/// </summary>
		[DataMember(Order = 1, Name= "OutBps")]
		private float outBps;

		[DataMember(Order = 1, Name= "InBps")]
		private float inBps;

		[DataMember(Order = 1, Name= "OutPercentUtil")]
		private float outPercentUtil;

		[DataMember(Order = 1, Name= "InPercentUtil")]
		private float inPercentUtil;

		[DataMember(Order = 1, Name= "OutPps")]
		private float outPps;

		[DataMember(Order = 1, Name= "InPps")]
		private float inPps;

		/// <summary>
		/// Int16 caps packet sizes at 32767. Assigning a larger computed average needs a cast,
		/// which wraps silently in an unchecked context, for example 40000 becomes -25536.
		/// </summary>
		[DataMember(Order = 1, Name= "InPktSize")]
		private Int16 inPktSize;

		[DataMember(Order = 1, Name= "OutPktSize")]
		private Int16 outPktSize;

		[DataMember(Order = 1, Name= "OutUcastPps")]
		private float outUcastPps;

		[DataMember(Order = 1, Name= "OutMcastPps")]
		private float outMcastPps;

		[DataMember(Order = 1, Name= "InUcastPps")]
		private float inUcastPps;

		[DataMember(Order = 1, Name= "InMcastPps")]
		private float inMcastPps;

		/// <summary>
		/// This hourly count is stored separately from the daily count. The class does not derive
		/// one from the other or check that the hourly value is no larger than the daily one.
		/// </summary>
		[DataMember(Order = 1, Name= "InDiscardsThisHour")]
		private float inDiscardsThisHour;

		[DataMember(Order = 1, Name= "InDiscardsToday")]
		private float inDiscardsToday;

		[DataMember(Order = 1, Name= "InErrorsThisHour")]
		private float inErrorsThisHour;

		[DataMember(Order = 1, Name= "InErrorsToday")]
		private float inErrorsToday;

		[DataMember(Order = 1, Name= "OutDiscardsThisHour")]
		private float outDiscardsThisHour;

		[DataMember(Order = 1, Name= "OutDiscardsToday")]
		private float outDiscardsToday;

		[DataMember(Order = 1, Name= "OutErrorsThisHour")]
		private float outErrorsThisHour;

		[DataMember(Order = 1, Name= "OutErrorsToday")]
		private float outErrorsToday;

		/// <summary>
		/// The peak value and its time are separate members. Updating one without the other leaves
		/// them describing different samples.
		/// </summary>
		[DataMember(Order = 1, Name= "MaxInBpsToday")]
		private float maxInBpsToday;

		[DataMember(Order = 1, Name= "MaxInBpsTime")]
		private DateTime maxInBpsTime;

		[DataMember(Order = 1, Name= "MaxOutBpsToday")]
		private float maxOutBpsToday;

		[DataMember(Order = 1, Name= "MaxOutBpsTime")]
		private DateTime maxOutBpsTime;

		[DataMember(Order = 1, Name= "NextRediscovery")]
		private DateTime nextRediscovery;

		[DataMember(Order = 1, Name= "NextPoll")]
		private DateTime nextPoll;

		/// <summary>
		/// This is kept as a string, not a flag or a number, so consumers compare text.
		/// </summary>
		[DataMember(Order = 1, Name= "Counter64")]
		private string counter64;

		/// <summary>
		/// Int16, so the same -32768 to 32767 range applies.
		/// </summary>
		[DataMember(Order = 1, Name= "StatCollection")]
		private Int16 statCollection;

		[DataMember(Order = 1, Name= "SignalNoise")]
		private float signalNoise;

		[DataMember(Order = 1, Name= "MinSignalNoise")]
		private float minSignalNoise;

		[DataMember(Order = 1, Name= "MaxSignalNoise")]
		private float maxSignalNoise;

		[DataMember(Order = 1, Name= "AvgSignalNoise")]
		private float avgSignalNoise;

		/// <summary>
		/// Like the other float counters, this total is exact only up to 16,777,216.
		/// </summary>
		[DataMember(Order = 1, Name= "TotalCodewords")]
		private float totalCodewords;

		/// <summary>
		/// The three percentages and the three codeword counts are independent members. Nothing
		/// here makes the percentages sum to 100 or match the counts divided by TotalCodewords.
		/// </summary>
		[DataMember(Order = 1, Name= "PercentCodewordsUnerrored")]
		private float percentCodewordsUnerrored;

		[DataMember(Order = 1, Name= "PercentCodewordsCorrected")]
		private float percentCodewordsCorrected;

		[DataMember(Order = 1, Name= "PercentCodewordsUncorrectable")]
		private float percentCodewordsUncorrectable;

		[DataMember(Order = 1, Name= "LastSync")]
		private DateTime lastSync;

		[DataMember(Order = 1, Name= "InterfaceAlias")]
		private string interfaceAlias;

		[DataMember(Order = 1, Name= "IfName")]
		private string ifName;

		/// <summary>
		/// The default is 0 when the value is absent from the payload.
		/// </summary>
		[DataMember(Order = 1, Name= "Severity")]
		private Int32 severity;

		[DataMember(Order = 1, Name= "CodewordsUnerrored")]
		private float codewordsUnerrored;

		[DataMember(Order = 1, Name= "CodewordsCorrected")]
		private float codewordsCorrected;

		[DataMember(Order = 1, Name= "CodewordsUnCorrectable")]
		private float codewordsUnCorrectable;

		/// <summary>
		/// This is a plain stored flag. InBandwidth and OutBandwidth do not consult it.
		/// </summary>
		[DataMember(Order = 1, Name= "CustomBandwidth")]
		private Boolean customBandwidth;

		[DataMember(Order = 1, Name= "UnPluggable")]
		private Boolean unPluggable;

		/// <summary>
		/// Gets InterfaceID for Interface
		/// </summary>
		/// <value>
		/// Gets or sets InterfaceID for Interface
		/// </value>
		public Int32 InterfaceID
		{
			// All accessors below are plain field reads and writes. None validates, raises change
			// notification, or touches another member.
			get
			{
				return this.interfaceID;
			}

			set
			{
				// Changing this also changes ID, which reads the same field.
				this.interfaceID = value;
			}
		}

		/// <summary>
		/// Gets NodeID for Interface
		/// </summary>
		/// <value>
		/// Gets or sets NodeID for Interface
		/// </value>
		public Int32 NodeID
		{
			get
			{
				return this.nodeID;
			}

			set
			{
				this.nodeID = value;
			}
		}

		/// <summary>
		/// Gets ObjectSubType for Interface
		/// </summary>
		/// <value>
		/// Gets or sets ObjectSubType for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "ObjectSubType")]
		public string ObjectSubType
		{
			get
			{
				return this.objectSubType;
			}

			set
			{
				this.objectSubType = value;
			}
		}

		/// <summary>
		/// Gets InterfaceName for Interface
		/// </summary>
		/// <value>
		/// Gets or sets InterfaceName for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "InterfaceName")]
		public string InterfaceName
		{
			get
			{
				return this.interfaceName;
			}

			set
			{
				this.interfaceName = value;
			}
		}

		/// <summary>
		/// Gets InterfaceIndex for Interface
		/// </summary>
		/// <value>
		/// Gets or sets InterfaceIndex for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Interface Index")]
		public Int32 InterfaceIndex
		{
			get
			{
				return this.interfaceIndex;
			}

			set
			{
				this.interfaceIndex = value;
			}
		}

		/// <summary>
		/// Gets InterfaceType for Interface
		/// </summary>
		/// <value>
		/// Gets or sets InterfaceType for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Interface Type")]
		public Int32 InterfaceType
		{
			get
			{
				return this.interfaceType;
			}

			set
			{
				this.interfaceType = value;
			}
		}

		/// <summary>
		/// Gets InterfaceTypeName for Interface
		/// </summary>
		/// <value>
		/// Gets or sets InterfaceTypeName for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Interface Type Name")]
		public string InterfaceTypeName
		{
			get
			{
				return this.interfaceTypeName;
			}

			set
			{
				this.interfaceTypeName = value;
			}
		}

		/// <summary>
		/// Gets InterfaceTypeDescription for Interface
		/// </summary>
		/// <value>
		/// Gets or sets InterfaceTypeDescription for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Interface Type Description")]
		public string InterfaceTypeDescription
		{
			get
			{
				return this.interfaceTypeDescription;
			}

			set
			{
				this.interfaceTypeDescription = value;
			}
		}

		/// <summary>
		/// Gets InterfaceSpeed for Interface
		/// </summary>
		/// <value>
		/// Gets or sets InterfaceSpeed for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Interface Speed")]
		public Double InterfaceSpeed
		{
			get
			{
				return this.interfaceSpeed;
			}

			set
			{
				this.interfaceSpeed = value;
			}
		}

		/// <summary>
		/// Gets InterfaceMTU for Interface
		/// </summary>
		/// <value>
		/// Gets or sets InterfaceMTU for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Interface MTU")]
		public Int32 InterfaceMTU
		{
			get
			{
				return this.interfaceMTU;
			}

			set
			{
				this.interfaceMTU = value;
			}
		}

		/// <summary>
		/// Gets InterfaceLastChange for Interface
		/// </summary>
		/// <value>
		/// Gets or sets InterfaceLastChange for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Interface Last Change")]
		public DateTime InterfaceLastChange
		{
			get
			{
				return this.interfaceLastChange;
			}

			set
			{
				this.interfaceLastChange = value;
			}
		}

		/// <summary>
		/// Gets PhysicalAddress for Interface
		/// </summary>
		/// <value>
		/// Gets or sets PhysicalAddress for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Physical Address")]
		public string PhysicalAddress
		{
			get
			{
				return this.physicalAddress;
			}

			set
			{
				this.physicalAddress = value;
			}
		}

		/// <summary>
		/// Gets UnManaged for Interface
		/// </summary>
		/// <value>
		/// Gets or sets UnManaged for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "UnManaged")]
		public Boolean UnManaged
		{
			get
			{
				return this.unManaged;
			}

			set
			{
				this.unManaged = value;
			}
		}

		/// <summary>
		/// Gets UnManageFrom for Interface
		/// </summary>
		/// <value>
		/// Gets or sets UnManageFrom for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "UnManage From")]
		public DateTime UnManageFrom
		{
			get
			{
				return this.unManageFrom;
			}

			set
			{
				this.unManageFrom = value;
			}
		}

		/// <summary>
		/// Gets UnManageUntil for Interface
		/// </summary>
		/// <value>
		/// Gets or sets UnManageUntil for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "UnManage Until")]
		public DateTime UnManageUntil
		{
			get
			{
				return this.unManageUntil;
			}

			set
			{
				this.unManageUntil = value;
			}
		}

		/// <summary>
		/// Gets AdminStatus for Interface
		/// </summary>
		/// <value>
		/// Gets or sets AdminStatus for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Admin Status")]
		public Int16 AdminStatus
		{
			get
			{
				return this.adminStatus;
			}

			set
			{
				this.adminStatus = value;
			}
		}

		/// <summary>
		/// Gets OperStatus for Interface
		/// </summary>
		/// <value>
		/// Gets or sets OperStatus for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Oper Status")]
		public Int16 OperStatus
		{
			get
			{
				return this.operStatus;
			}

			set
			{
				this.operStatus = value;
			}
		}

		/// <summary>
		/// Gets InBandwidth for Interface
		/// </summary>
		/// <value>
		/// Gets or sets InBandwidth for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "In Bandwidth")]
		public Double InBandwidth
		{
			get
			{
				return this.inBandwidth;
			}

			set
			{
				this.inBandwidth = value;
			}
		}

		/// <summary>
		/// Gets OutBandwidth for Interface
		/// </summary>
		/// <value>
		/// Gets or sets OutBandwidth for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Out Bandwidth")]
		public Double OutBandwidth
		{
			get
			{
				return this.outBandwidth;
			}

			set
			{
				this.outBandwidth = value;
			}
		}

		/// <summary>
		/// Gets Caption for Interface
		/// </summary>
		/// <value>
		/// Gets or sets Caption for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Caption")]
		public string Caption
		{
			get
			{
				return this.caption;
			}

			set
			{
				this.caption = value;
			}
		}

		/// <summary>
		/// Gets PollInterval for Interface
		/// </summary>
		/// <value>
		/// Gets or sets PollInterval for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Poll Interval")]
		public Int32 PollInterval
		{
			get
			{
				return this.pollInterval;
			}

			set
			{
				this.pollInterval = value;
			}
		}

		/// <summary>
		/// Gets RediscoveryInterval for Interface
		/// </summary>
		/// <value>
		/// Gets or sets RediscoveryInterval for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Rediscovery Interval")]
		public Int32 RediscoveryInterval
		{
			get
			{
				return this.rediscoveryInterval;
			}

			set
			{
				this.rediscoveryInterval = value;
			}
		}

		/// <summary>
		/// Gets FullName for Interface
		/// </summary>
		/// <value>
		/// Gets or sets FullName for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Full Name")]
		public string FullName
		{
			get
			{
				return this.fullName;
			}

			set
			{
				this.fullName = value;
			}
		}

		/// <summary>
		/// Gets Status for Interface
		/// </summary>
		/// <value>
		/// Gets or sets Status for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Status")]
		public string Status
		{
			get
			{
				return this.status;
			}

			set
			{
				this.status = value;
			}
		}

		/// <summary>
		/// Gets StatusLED for Interface
		/// </summary>
		/// <value>
		/// Gets or sets StatusLED for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Status LED")]
		public string StatusLED
		{
			get
			{
				return this.statusLED;
			}

			set
			{
				this.statusLED = value;
			}
		}

		/// <summary>
		/// Gets AdminStatusLED for Interface
		/// </summary>
		/// <value>
		/// Gets or sets AdminStatusLED for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Admin Status LED")]
		public string AdminStatusLED
		{
			get
			{
				return this.adminStatusLED;
			}

			set
			{
				this.adminStatusLED = value;
			}
		}

		/// <summary>
		/// Gets OperStatusLED for Interface
		/// </summary>
		/// <value>
		/// Gets or sets OperStatusLED for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Oper Status LED")]
		public string OperStatusLED
		{
			get
			{
				return this.operStatusLED;
			}

			set
			{
				this.operStatusLED = value;
			}
		}

		/// <summary>
		/// Gets InterfaceIcon for Interface
		/// </summary>
		/// <value>
		/// Gets or sets InterfaceIcon for Interface
		/// </value>
		public string InterfaceIcon
		{
			get
			{
				return this.interfaceIcon;
			}

			set
			{
				this.interfaceIcon = value;
			}
		}

		/// <summary>
		/// Gets OutBps for Interface
		/// </summary>
		/// <value>
		/// Gets or sets OutBps for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Out Bps")]
		public float OutBps
		{
			get
			{
				return this.outBps;
			}

			set
			{
				this.outBps = value;
			}
		}

		/// <summary>
		/// Gets InBps for Interface
		/// </summary>
		/// <value>
		/// Gets or sets InBps for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "In Bps")]
		public float InBps
		{
			get
			{
				return this.inBps;
			}

			set
			{
				this.inBps = value;
			}
		}

		/// <summary>
		/// Gets OutPercentUtil for Interface
		/// </summary>
		/// <value>
		/// Gets or sets OutPercentUtil for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Out PercentUtil")]
		public float OutPercentUtil
		{
			get
			{
				return this.outPercentUtil;
			}

			set
			{
				this.outPercentUtil = value;
			}
		}

		/// <summary>
		/// Gets InPercentUtil for Interface
		/// </summary>
		/// <value>
		/// Gets or sets InPercentUtil for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "In PercentUtil")]
		public float InPercentUtil
		{
			get
			{
				return this.inPercentUtil;
			}

			set
			{
				this.inPercentUtil = value;
			}
		}

		/// <summary>
		/// Gets OutPps for Interface
		/// </summary>
		/// <value>
		/// Gets or sets OutPps for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Out Pps")]
		public float OutPps
		{
			get
			{
				return this.outPps;
			}

			set
			{
				this.outPps = value;
			}
		}

		/// <summary>
		/// Gets InPps for Interface
		/// </summary>
		/// <value>
		/// Gets or sets InPps for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "In Pps")]
		public float InPps
		{
			get
			{
				return this.inPps;
			}

			set
			{
				this.inPps = value;
			}
		}

		/// <summary>
		/// Gets InPktSize for Interface
		/// </summary>
		/// <value>
		/// Gets or sets InPktSize for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "In PktSize")]
		public Int16 InPktSize
		{
			get
			{
				return this.inPktSize;
			}

			set
			{
				this.inPktSize = value;
			}
		}

		/// <summary>
		/// Gets OutPktSize for Interface
		/// </summary>
		/// <value>
		/// Gets or sets OutPktSize for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Out PktSize")]
		public Int16 OutPktSize
		{
			get
			{
				return this.outPktSize;
			}

			set
			{
				this.outPktSize = value;
			}
		}

		/// <summary>
		/// Gets OutUcastPps for Interface
		/// </summary>
		/// <value>
		/// Gets or sets OutUcastPps for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Out UcastPps")]
		public float OutUcastPps
		{
			get
			{
				return this.outUcastPps;
			}

			set
			{
				this.outUcastPps = value;
			}
		}

		/// <summary>
		/// Gets OutMcastPps for Interface
		/// </summary>
		/// <value>
		/// Gets or sets OutMcastPps for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Out McastPps")]
		public float OutMcastPps
		{
			get
			{
				return this.outMcastPps;
			}

			set
			{
				this.outMcastPps = value;
			}
		}

		/// <summary>
		/// Gets InUcastPps for Interface
		/// </summary>
		/// <value>
		/// Gets or sets InUcastPps for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "In UcastPps")]
		public float InUcastPps
		{
			get
			{
				return this.inUcastPps;
			}

			set
			{
				this.inUcastPps = value;
			}
		}

		/// <summary>
		/// Gets InMcastPps for Interface
		/// </summary>
		/// <value>
		/// Gets or sets InMcastPps for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "In McastPps")]
		public float InMcastPps
		{
			get
			{
				return this.inMcastPps;
			}

			set
			{
				this.inMcastPps = value;
			}
		}

		/// <summary>
		/// Gets InDiscardsThisHour for Interface
		/// </summary>
		/// <value>
		/// Gets or sets InDiscardsThisHour for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "In Discards This Hour")]
		public float InDiscardsThisHour
		{
			get
			{
				return this.inDiscardsThisHour;
			}

			set
			{
				this.inDiscardsThisHour = value;
			}
		}

		/// <summary>
		/// Gets InDiscardsToday for Interface
		/// </summary>
		/// <value>
		/// Gets or sets InDiscardsToday for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "In Discards Today")]
		public float InDiscardsToday
		{
			get
			{
				return this.inDiscardsToday;
			}

			set
			{
				this.inDiscardsToday = value;
			}
		}

		/// <summary>
		/// Gets InErrorsThisHour for Interface
		/// </summary>
		/// <value>
		/// Gets or sets InErrorsThisHour for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "In Errors This Hour")]
		public float InErrorsThisHour
		{
			get
			{
				return this.inErrorsThisHour;
			}

			set
			{
				this.inErrorsThisHour = value;
			}
		}

		/// <summary>
		/// Gets InErrorsToday for Interface
		/// </summary>
		/// <value>
		/// Gets or sets InErrorsToday for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "In Errors Today")]
		public float InErrorsToday
		{
			get
			{
				return this.inErrorsToday;
			}

			set
			{
				this.inErrorsToday = value;
			}
		}

		/// <summary>
		/// Gets OutDiscardsThisHour for Interface
		/// </summary>
		/// <value>
		/// Gets or sets OutDiscardsThisHour for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Out Discards This Hour")]
		public float OutDiscardsThisHour
		{
			get
			{
				return this.outDiscardsThisHour;
			}

			set
			{
				this.outDiscardsThisHour = value;
			}
		}

		/// <summary>
		/// Gets OutDiscardsToday for Interface
		/// </summary>
		/// <value>
		/// Gets or sets OutDiscardsToday for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Out Discards Today")]
		public float OutDiscardsToday
		{
			get
			{
				return this.outDiscardsToday;
			}

			set
			{
				this.outDiscardsToday = value;
			}
		}

		/// <summary>
		/// Gets OutErrorsThisHour for Interface
		/// </summary>
		/// <value>
		/// Gets or sets OutErrorsThisHour for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Out Errors This Hour")]
		public float OutErrorsThisHour
		{
			get
			{
				return this.outErrorsThisHour;
			}

			set
			{
				this.outErrorsThisHour = value;
			}
		}

		/// <summary>
		/// Gets OutErrorsToday for Interface
		/// </summary>
		/// <value>
		/// Gets or sets OutErrorsToday for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Out Errors Today")]
		public float OutErrorsToday
		{
			get
			{
				return this.outErrorsToday;
			}

			set
			{
				this.outErrorsToday = value;
			}
		}

		/// <summary>
		/// Gets MaxInBpsToday for Interface
		/// </summary>
		/// <value>
		/// Gets or sets MaxInBpsToday for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Max InBps Today")]
		public float MaxInBpsToday
		{
			get
			{
				return this.maxInBpsToday;
			}

			set
			{
				this.maxInBpsToday = value;
			}
		}

		/// <summary>
		/// Gets MaxInBpsTime for Interface
		/// </summary>
		/// <value>
		/// Gets or sets MaxInBpsTime for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Max InBps Time")]
		public DateTime MaxInBpsTime
		{
			get
			{
				return this.maxInBpsTime;
			}

			set
			{
				this.maxInBpsTime = value;
			}
		}

		/// <summary>
		/// Gets MaxOutBpsToday for Interface
		/// </summary>
		/// <value>
		/// Gets or sets MaxOutBpsToday for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Max OutBps Today")]
		public float MaxOutBpsToday
		{
			get
			{
				return this.maxOutBpsToday;
			}

			set
			{
				this.maxOutBpsToday = value;
			}
		}

		/// <summary>
		/// Gets MaxOutBpsTime for Interface
		/// </summary>
		/// <value>
		/// Gets or sets MaxOutBpsTime for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Max OutBps Time")]
		public DateTime MaxOutBpsTime
		{
			get
			{
				return this.maxOutBpsTime;
			}

			set
			{
				this.maxOutBpsTime = value;
			}
		}

		/// <summary>
		/// Gets NextRediscovery for Interface
		/// </summary>
		/// <value>
		/// Gets or sets NextRediscovery for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Next Rediscovery")]
		public DateTime NextRediscovery
		{
			get
			{
				return this.nextRediscovery;
			}

			set
			{
				this.nextRediscovery = value;
			}
		}

		/// <summary>
		/// Gets NextPoll for Interface
		/// </summary>
		/// <value>
		/// Gets or sets NextPoll for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Next Poll")]
		public DateTime NextPoll
		{
			get
			{
				return this.nextPoll;
			}

			set
			{
				this.nextPoll = value;
			}
		}

		/// <summary>
		/// Gets Counter64 for Interface
		/// </summary>
		/// <value>
		/// Gets or sets Counter64 for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Counter64")]
		public string Counter64
		{
			get
			{
				return this.counter64;
			}

			set
			{
				this.counter64 = value;
			}
		}

		/// <summary>
		/// Gets StatCollection for Interface
		/// </summary>
		/// <value>
		/// Gets or sets StatCollection for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Stat Collection")]
		public Int16 StatCollection
		{
			get
			{
				return this.statCollection;
			}

			set
			{
				this.statCollection = value;
			}
		}

		/// <summary>
		/// Gets SignalNoise for Interface
		/// </summary>
		/// <value>
		/// Gets or sets SignalNoise for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "SignalNoise")]
		public float SignalNoise
		{
			get
			{
				return this.signalNoise;
			}

			set
			{
				this.signalNoise = value;
			}
		}

		/// <summary>
		/// Gets MinSignalNoise for Interface
		/// </summary>
		/// <value>
		/// Gets or sets MinSignalNoise for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Min SignalNoise")]
		public float MinSignalNoise
		{
			get
			{
				return this.minSignalNoise;
			}

			set
			{
				this.minSignalNoise = value;
			}
		}

		/// <summary>
		/// Gets MaxSignalNoise for Interface
		/// </summary>
		/// <value>
		/// Gets or sets MaxSignalNoise for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Max SignalNoise")]
		public float MaxSignalNoise
		{
			get
			{
				return this.maxSignalNoise;
			}

			set
			{
				this.maxSignalNoise = value;
			}
		}

		/// <summary>
		/// Gets AvgSignalNoise for Interface
		/// </summary>
		/// <value>
		/// Gets or sets AvgSignalNoise for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Avg SignalNoise")]
		public float AvgSignalNoise
		{
			get
			{
				return this.avgSignalNoise;
			}

			set
			{
				this.avgSignalNoise = value;
			}
		}

		/// <summary>
		/// Gets TotalCodewords for Interface
		/// </summary>
		/// <value>
		/// Gets or sets TotalCodewords for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Total Codewords")]
		public float TotalCodewords
		{
			get
			{
				return this.totalCodewords;
			}

			set
			{
				this.totalCodewords = value;
			}
		}

		/// <summary>
		/// Gets PercentCodewordsUnerrored for Interface
		/// </summary>
		/// <value>
		/// Gets or sets PercentCodewordsUnerrored for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Percent Codewords Unerrored")]
		public float PercentCodewordsUnerrored
		{
			get
			{
				return this.percentCodewordsUnerrored;
			}

			set
			{
				this.percentCodewordsUnerrored = value;
			}
		}

		/// <summary>
		/// Gets PercentCodewordsCorrected for Interface
		/// </summary>
		/// <value>
		/// Gets or sets PercentCodewordsCorrected for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Percent Codewords Corrected")]
		public float PercentCodewordsCorrected
		{
			get
			{
				return this.percentCodewordsCorrected;
			}

			set
			{
				this.percentCodewordsCorrected = value;
			}
		}

		/// <summary>
		/// Gets PercentCodewordsUncorrectable for Interface
		/// </summary>
		/// <value>
		/// Gets or sets PercentCodewordsUncorrectable for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Percent Codewords Uncorrectable")]
		public float PercentCodewordsUncorrectable
		{
			get
			{
				return this.percentCodewordsUncorrectable;
			}

			set
			{
				this.percentCodewordsUncorrectable = value;
			}
		}

		/// <summary>
		/// Gets LastSync for Interface
		/// </summary>
		/// <value>
		/// Gets or sets LastSync for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Last Sync")]
		public DateTime LastSync
		{
			get
			{
				return this.lastSync;
			}

			set
			{
				this.lastSync = value;
			}
		}

		/// <summary>
		/// Gets InterfaceAlias for Interface
		/// </summary>
		/// <value>
		/// Gets or sets InterfaceAlias for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Interface Alias")]
		public string InterfaceAlias
		{
			get
			{
				return this.interfaceAlias;
			}

			set
			{
				this.interfaceAlias = value;
			}
		}

		/// <summary>
		/// Gets IfName for Interface
		/// </summary>
		/// <value>
		/// Gets or sets IfName for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "IfName")]
		public string IfName
		{
			get
			{
				return this.ifName;
			}

			set
			{
				this.ifName = value;
			}
		}

		/// <summary>
		/// Gets Severity for Interface
		/// </summary>
		/// <value>
		/// Gets or sets Severity for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Severity")]
		public Int32 Severity
		{
			get
			{
				return this.severity;
			}

			set
			{
				this.severity = value;
			}
		}

		/// <summary>
		/// Gets CodewordsUnerrored for Interface
		/// </summary>
		/// <value>
		/// Gets or sets CodewordsUnerrored for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Codewords Unerrored")]
		public float CodewordsUnerrored
		{
			get
			{
				return this.codewordsUnerrored;
			}

			set
			{
				this.codewordsUnerrored = value;
			}
		}

		/// <summary>
		/// Gets CodewordsCorrected for Interface
		/// </summary>
		/// <value>
		/// Gets or sets CodewordsCorrected for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Codewords Corrected")]
		public float CodewordsCorrected
		{
			get
			{
				return this.codewordsCorrected;
			}

			set
			{
				this.codewordsCorrected = value;
			}
		}

		/// <summary>
		/// Gets CodewordsUnCorrectable for Interface
		/// </summary>
		/// <value>
		/// Gets or sets CodewordsUnCorrectable for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Codewords UnCorrectable")]
		public float CodewordsUnCorrectable
		{
			get
			{
				return this.codewordsUnCorrectable;
			}

			set
			{
				this.codewordsUnCorrectable = value;
			}
		}

		/// <summary>
		/// Gets CustomBandwidth for Interface
		/// </summary>
		/// <value>
		/// Gets or sets CustomBandwidth for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "Custom Bandwidth")]
		public Boolean CustomBandwidth
		{
			get
			{
				return this.customBandwidth;
			}

			set
			{
				this.customBandwidth = value;
			}
		}

		/// <summary>
		/// Gets UnPluggable for Interface
		/// </summary>
		/// <value>
		/// Gets or sets UnPluggable for Interface
		/// </value>
		[NetworkObjectDisplay(Caption = "UnPluggable")]
		public Boolean UnPluggable
		{
			get
			{
				return this.unPluggable;
			}

			set
			{
				this.unPluggable = value;
			}
		}
		/// <summary>
		/// Get identifier
		/// </summary>
		public Int32 ID
		{
			// This is the IGetIdentifier<Int32> identifier. It is read-only and always equal to
			// InterfaceID, since both read the same field. An unset interface reports 0.
			get
			{
				// This reads the backing field, not the InterfaceID property, so changes to that
				// property's accessors do not reach ID.
				return interfaceID;
			}
		}
	}
}
