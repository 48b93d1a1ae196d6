/*
 * Dotted-decimal SNMP object identifiers held as compile-time string constants. Three shapes
 * occur. A string ending in ".0" names a scalar instance that is complete as is. A string ending
 * in "." is a prefix that needs an instance index appended directly. Any other string names a
 * table column or subtree, so it can start a walk, or a caller must add "." before an index.
 * Nothing checks the strings, so a wrong digit names a different object rather than failing.
 */
namespace ValteMex.Netflow.SNMPDiscovery
{
	/// <summary>
	/// Const values are copied into every assembly that reads them at compile time, so changing one
	/// means rebuilding those callers as well.
	/// </summary>
	public static class OID
	{
		/// <summary>
		/// These are table columns with a trailing dot, so a row index is appended directly; for
		/// example, cpmCPUTotal1min + "1" gives "1.3.6.1.4.1.9.9.109.1.1.1.1.4.1".
		/// </summary>
		public const string cpmCPUTotal1min = "1.3.6.1.4.1.9.9.109.1.1.1.1.4.";
		public const string cpmCPUTotal5min = "1.3.6.1.4.1.9.9.109.1.1.1.1.5.";
		public const string dot11StationID = "1.2.840.10036.1.1.1.1.";
		/// <summary>
		/// These are MIB-II system group scalars, and each already carries the ".0" instance
		/// suffix.
		/// </summary>
		public const string sysDescr = "1.3.6.1.2.1.1.1.0";
		public const string sysObjectID = "1.3.6.1.2.1.1.2.0";
		public const string sysContact = "1.3.6.1.2.1.1.4.0";
		public const string sysName = "1.3.6.1.2.1.1.5.0";
		public const string sysLocation = "1.3.6.1.2.1.1.6.0";
		public const string CiscoAvgBusy1 = "1.3.6.1.4.1.9.2.1.57.0";
		public const string CiscoAvgBusy5 = "1.3.6.1.4.1.9.2.1.58.0";
		public const string CiscoFreeMem = "1.3.6.1.4.1.9.2.1.8.0";
		public const string CiscoProcessorRam = "1.3.6.1.4.1.9.3.6.6.0";
		public const string hrProcessorLoad = "1.3.6.1.2.1.25.3.3.1.2";
		public const string hrMemorySize = "1.3.6.1.2.1.25.2.2.0";
		public const string hrSWRunPerfMem = "1.3.6.1.2.1.25.5.1.1.2";
		/// <summary>
		/// These enterprise prefixes end in a dot, so a prefix test against a returned sysObjectID
		/// matches only whole arcs; for example, "1.3.6.1.4.1.9." does not match
		/// "1.3.6.1.4.1.91.5".
		/// </summary>
		public const string Cisco_OID = "1.3.6.1.4.1.9.";
		public const string Lannet_OID = "1.3.6.1.4.1.81.";
		public const string Windows_OID = "1.3.6.1.4.1.311.";
		public const string Extreme_OID = "1.3.6.1.4.1.1916.";
		public const string Foundry_OID = "1.3.6.1.4.1.1991.";
		public const string RapidCity_OID = "1.3.6.1.4.1.2272.";
		public const string Juniper_OID = "1.3.6.1.4.1.2636.";
		public const string RiverDelta_OID = "1.3.6.1.4.1.4981.";
		public const string Cadant_OID = "1.3.6.1.4.1.4998.";
		public const string VMWareESX_OID = "1.3.6.1.4.1.6876.1.3.0";
		public const string VMWareESX_OID_Answer = "1.3.6.1.4.1.6876.60.1";
		/// <summary>
		/// VMWareESX_MachineType_OID equals vmwProdName + ".0", and VMWareESX_IOSVersion_OID equals
		/// vmwProdVersion + ".0", so each scalar appears here in two forms.
		/// </summary>
		public const string VMWareESX_MachineType_OID = "1.3.6.1.4.1.6876.1.1.0";
		public const string VMWareESX_IOSVersion_OID = "1.3.6.1.4.1.6876.1.2.0";
		public const string vmwProdName = "1.3.6.1.4.1.6876.1.1";
		public const string vmwProdVersion = "1.3.6.1.4.1.6876.1.2";
		public const string vmwDisplayName = "1.3.6.1.4.1.6876.2.1.1.2";
		public const string vmwConfigFile = "1.3.6.1.4.1.6876.2.1.1.3";
		public const string vmwGuestOS = "1.3.6.1.4.1.6876.2.1.1.4";
		public const string vmwVMID = "1.3.6.1.4.1.6876.2.1.1.7";
		public const string vmwGuestState = "1.3.6.1.4.1.6876.2.1.1.6";
		public const string vmwNumCPUs = "1.3.6.1.4.1.6876.3.1.1";
		public const string vmwCpuShares = "1.3.6.1.4.1.6876.3.1.2.1.2";
		public const string vmwCpuUtil = "1.3.6.1.4.1.6876.3.1.2.1.3";
		public const string vmwMemSize = "1.3.6.1.4.1.6876.3.2.1";
		public const string vmwMemShares = "1.3.6.1.4.1.6876.3.2.4.1.2";
		public const string vmwMemConfigured = "1.3.6.1.4.1.6876.3.2.4.1.3";
		public const string vmwMemUtil = "1.3.6.1.4.1.6876.3.2.4.1.4";
		public const string vmwNetVMID = "1.3.6.1.4.1.6876.3.4.1.3";
		public const string vmwIfAddr = "1.3.6.1.4.1.6876.3.4.1.4";
		public const string vmwKbTx = "1.3.6.1.4.1.6876.3.4.1.7";
		public const string vmwKbRx = "1.3.6.1.4.1.6876.3.4.1.9";
		public const string extremeCpuAggregateUtilization = "1.3.6.1.4.1.1916.1.1.1.28.0";
		public const string snAgGblCpuUtil1MinAvg = "1.3.6.1.4.1.1991.1.1.2.1.52.0";
		public const string snAgGblDynMemTotal = "1.3.6.1.4.1.1991.1.1.2.1.54.0";
		public const string snAgGblDynMemFree = "1.3.6.1.4.1.1991.1.1.2.1.55.0";
		public const string rcSysCpuUtil = "1.3.6.1.4.1.2272.1.1.20.0";
		public const string rcSysDramSize = "1.3.6.1.4.1.2272.1.1.46.0";
		public const string rcSysDramUsed = "1.3.6.1.4.1.2272.1.1.47.0";
		public const string rcSysDramFree = "1.3.6.1.4.1.2272.1.1.48.0";
		/// <summary>
		/// These end in "." and need an instance appended; for example, memTotalReal + "0" gives
		/// "1.3.6.1.4.1.2021.4.5.0".
		/// </summary>
		public const string memTotalSwap = "1.3.6.1.4.1.2021.4.3.";
		public const string memAvailSwap = "1.3.6.1.4.1.2021.4.4.";
		public const string memTotalReal = "1.3.6.1.4.1.2021.4.5.";
		public const string memAvailReal = "1.3.6.1.4.1.2021.4.6.";
		/// <summary>
		/// laLoad1Min and laLoad5Min are laLoad with the indexes 1 and 2 already appended.
		/// </summary>
		public const string laLoad = "1.3.6.1.4.1.2021.10.1.3.";
		public const string laLoad1Min = "1.3.6.1.4.1.2021.10.1.3.1";
		public const string laLoad5Min = "1.3.6.1.4.1.2021.10.1.3.2";
		public const string ssCpuIdle = "1.3.6.1.4.1.2021.11.11.0";
		public const string rdnTotalAllocatableMem = "1.3.6.1.4.1.4981.1.20.1.1.1.4.";
		public const string rdnTotalMemAllocated = "1.3.6.1.4.1.4981.1.20.1.1.1.5.";
		public const string rdnTotalFreeMem = "1.3.6.1.4.1.4981.1.20.1.1.1.6.";
		public const string rdnTotalCPUUtilization5Sec = "1.3.6.1.4.1.4981.1.20.1.1.1.7";
		public const string rdnTotalCPUUtilization1Min = "1.3.6.1.4.1.4981.1.20.1.1.1.8.";
		public const string rdnTotalCPUUtilization5Min = "1.3.6.1.4.1.4981.1.20.1.1.1.9.";
		public const string cadCpuCardId = "1.3.6.1.4.1.4998.1.1.5.3.1.1.1.1.";
		public const string cadCpuRecentTime = "1.3.6.1.4.1.4998.1.1.5.3.1.1.1.2.";
		public const string cadCpuTotalTime = "1.3.6.1.4.1.4998.1.1.5.3.1.1.1.3.";
		public const string cadIdleCpuRecentTime = "1.3.6.1.4.1.4998.1.1.5.3.1.1.1.4.";
		public const string cadIdleCpuTotalTime = "1.3.6.1.4.1.4998.1.1.5.3.1.1.1.5.";
		public const string cadMeCardId = "1.3.6.1.4.1.4998.1.1.5.3.2.1.1.1.";
		public const string cadMeHeapSize = "1.3.6.1.4.1.4998.1.1.5.3.2.1.1.2.";
		public const string cadMeHeapRemaining = "1.3.6.1.4.1.4998.1.1.5.3.2.1.1.3.";
		/// <summary>
		/// The hrStorage columns share the prefix 1.3.6.1.2.1.25.2.3.1 and differ only in the last
		/// arc, so the row indexes from walking one column address the same rows in the others.
		/// Capacity in bytes is Size times AllocationUnits; for example, 1000 × 4096 gives
		/// 4,096,000 bytes.
		/// </summary>
		public const string hrStorageIndex = "1.3.6.1.2.1.25.2.3.1.1";
		public const string hrStorageType = "1.3.6.1.2.1.25.2.3.1.2";
		public const string hrStorageDescr = "1.3.6.1.2.1.25.2.3.1.3";
		public const string hrStorageAllocationUnits = "1.3.6.1.2.1.25.2.3.1.4";
		public const string hrStorageSize = "1.3.6.1.2.1.25.2.3.1.5";
		public const string hrStorageUsed = "1.3.6.1.2.1.25.2.3.1.6";
		public const string hrStorageAllocationFailures = "1.3.6.1.2.1.25.2.3.1.7";
		public const string NovellVolume = "1.3.6.1.4.1.23.2.27.2.1.1";
		public const string NovellAllocMemoryPool = "1.3.6.1.4.1.23.2.27.2.1.3";
		public const string NovellCacheBuffers = "1.3.6.1.4.1.23.2.27.2.1.4";
		public const string NovellCacheMovableMemory = "1.3.6.1.4.1.23.2.27.2.1.5";
		public const string NovellCacheNonMovablePool = "1.3.6.1.4.1.23.2.27.2.1.6";
		public const string NovellCodeAndDataMemory = "1.3.6.1.4.1.23.2.27.2.1.7";
		public const string NovellDOSMemory = "1.3.6.1.4.1.23.2.27.2.1.8";
		public const string locifDescr = "1.3.6.1.4.1.9.2.2.1.1.28";
		public const string ifAlias = "1.3.6.1.2.1.31.1.1.1.18";
		public const string ifName = "1.3.6.1.2.1.31.1.1.1.1";
		public const string ifNumber = "1.3.6.1.2.1.2.1.0";
		/// <summary>
		/// ifInOctets and ifOutOctets are Counter32 values that wrap at 2^32. A rate therefore
		/// takes the difference of two samples modulo 4294967296.
		/// </summary>
		public const string ifInOctets = "1.3.6.1.2.1.2.2.1.10";
		public const string ifOutOctets = "1.3.6.1.2.1.2.2.1.16";
		/// <summary>
		/// The ipRoute columns sit under ipRoutingTable (…4.21.1) and are indexed by destination
		/// address, so each row's suffix is four dotted octets.
		/// </summary>
		public const string ipRoutingTable = "1.3.6.1.2.1.4.21.1";
		public const string ipRouteDest = "1.3.6.1.2.1.4.21.1.1";
		public const string ipRouteMask = "1.3.6.1.2.1.4.21.1.11";
		public const string ipRouteType = "1.3.6.1.2.1.4.21.1.8";
		public const string ipRouteNextHop = "1.3.6.1.2.1.4.21.1.7";
		public const string ipForwarding = "1.3.6.1.2.1.4.1.0";
		public const string ipEntNetMask = "1.3.6.1.2.1.4.20.1.3";
		public const string ifDescr = "1.3.6.1.2.1.2.2.1.2";
		public const string ifSpeed = "1.3.6.1.2.1.2.2.1.5";
		/// <summary>
		/// ifHighSpeed ends in a dot and reports megabits per second, whereas ifSpeed has no dot
		/// and reports bits per second; for example, index 3 gives "1.3.6.1.2.1.31.1.1.1.15.3".
		/// </summary>
		public const string ifHighSpeed = "1.3.6.1.2.1.31.1.1.1.15.";
		public const string ifType = "1.3.6.1.2.1.2.2.1.3";
		public const string ifMTU = "1.3.6.1.2.1.2.2.1.4";
		public const string ifMAC = "1.3.6.1.2.1.2.2.1.6";
		public const string ifAdminStatus = "1.3.6.1.2.1.2.2.1.7";
		public const string ifOperStatus = "1.3.6.1.2.1.2.2.1.8";
		public const string atifIndex = "1.3.6.1.2.1.3.1.1.1";
		public const string atPhysAddress = "1.3.6.1.2.1.3.1.1.2";
		public const string ifLastChange = "1.3.6.1.2.1.2.2.1.9";
		public const string ifInErrors = "1.3.6.1.2.1.2.2.1.14";
		public const string ifOutErrors = "1.3.6.1.2.1.2.2.1.20";
		public const string portName = "1.3.6.1.4.1.9.5.1.4.1.1.4";
		public const string cbQosObjectsIndex = "1.3.6.1.4.1.9.9.166.1.5.1.1";
	}
}
