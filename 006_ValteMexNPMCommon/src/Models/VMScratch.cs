using System;
using System.Runtime.Serialization;

namespace ValteMex.NPM.Common.Models
{
	/// <summary>
	/// Class that represents the data returned by a VM poll.
	/// </summary>
	[Serializable]
	[DataContract(Name="VMScratch", Namespace = "http://schemas.valtemex.com/2008/NPM")]
	public class VMScratch : IGetIdentifier<Guid>
	{
		/// <summary>
		/// The guid of the VM that this scratch object contains information for
		/// </summary>
		[DataMember(Name="VirtualMachineID", Order = 1)]
		private Guid virtualMachineID;
		public DateTime SampleTime { get { return sampleTime; } set {sampleTime = value;} }

		[DataMember(Name="SampleTime", Order = 1)]
		private DateTime sampleTime;
		
		/// <summary>
		/// These member names are lower-case ("cpuUtil", "kbTx"). Matching is case-sensitive, so
		/// recapitalizing them breaks existing payloads.
		/// </summary>
		[DataMember(Name="cpuUtil", Order = 1)]
		private float _cpuUtil;
		public float cpuUtil { get {return _cpuUtil;} set {_cpuUtil = value;} }

		/// <summary>
		/// The kilobytes transmitted
		/// </summary>
		/// <remarks>This is a RateCounter</remarks>
		[DataMember(Name="kbTx", Order = 1)]
		private float _kbTx;
		public float kbTx { get { return _kbTx; } set { _kbTx = value; } }

		/// <summary>
		/// The kilobytes received
		/// </summary>
		/// <remarks>This is a RateCounter</remarks>
		[DataMember(Name="rbRx", Order = 1)]
		private float _kbRx;
		public float kbRx { get { return _kbRx; } set { _kbRx = value; } }

        public Guid VirtualMachineID { get { return virtualMachineID; } set { virtualMachineID = value; } }

		/// <summary>
		/// With explicit implementation, ID is reachable only through IGetIdentifier&lt;Guid&gt;,
		/// and it always equals VirtualMachineID.
		/// </summary>
		Guid IGetIdentifier<Guid>.ID {get {return VirtualMachineID;}}
	}


	/// <summary>
	/// Collection of VMHostScratch objects, pluralized name intentional
	/// </summary>
	[Serializable]
	[DataContract(Name="VMHostScratches", Namespace = "http://schemas.valtemex.com/2008/NPM")]
	public class VMHostScratches : Collection<int, VMHostScratch>
	{
	}
}
