/*
 * Declares managed wrappers for COM coclasses. Each class is marked ComImport with a Guid, so
 * creating one asks COM for the object registered under that class ID. Every member is an extern
 * InternalCall with no managed body; calls are forwarded to that COM object through the interfaces
 * the class lists. Strings cross the boundary as BSTRs, and members with a DispId keep the
 * dispatch ID used for late-bound calls. Property accessors come in get_/set_ pairs that share one
 * DispId, and ChartClass also implements COM+ ObjectControl, so COM+ drives its activation and
 * pooling.
 */
using ADODB;
using ASPTypeLibrary;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using COMSVCSLib;
using PEGO32CLib;

namespace OrionNPMWeb
{
	[ComImport, Guid("EFF39732-7C64-4113-9175-96C919029331"), ClassInterface(ClassInterfaceType.None)]
	public class AxisClass : _Axis, Axis
	{
		/// <summary>
		/// The getter and the setter below share DispId 0x68030007; IDispatch tells them apart by
		/// invoke kind (property get versus property put), not by ID. The same pairing holds for
		/// every accessor pair in this class.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030007), SpecialName]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string get_Axis();
		/// <summary>
		/// The setter takes its value by ref, marked In and Out. A caller must therefore pass an
		/// assignable variable rather than a literal, and any change the COM side makes to it is
		/// copied back into that variable.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030007), SpecialName]
		public virtual extern void set_Axis([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030006), SpecialName]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string get_AutoScale();
		[DispId(0x68030006), SpecialName, MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void set_AutoScale([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030005), SpecialName]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string get_Label();
		[SpecialName, DispId(0x68030005), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void set_Label([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030004), SpecialName]
		public virtual extern eManualScaleControl get_ManualScale();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030004), SpecialName]
		public virtual extern void set_ManualScale([In, Out] ref eManualScaleControl p0);
		[SpecialName, DispId(0x68030003), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern double get_Max();
		[DispId(0x68030003), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
		public virtual extern void set_Max([In, Out] ref double p0);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030002), SpecialName]
		public virtual extern double get_Min();
		[MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68030002)]
		public virtual extern void set_Min([In, Out] ref double p0);
		[DispId(0x68030001), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
		public virtual extern int get_Color();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030001), SpecialName]
		public virtual extern void set_Color([In, Out] ref int p0);
		[SpecialName, MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030000)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string get_LabelFormat();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030000), SpecialName]
		public virtual extern void set_LabelFormat([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
	}

	/// <summary>
	/// Several operations appear more than once here because _CATVModem and _OrionNPMObject both
	/// declare them. The OrionNPMObject_-prefixed members and the explicit implementation below
	/// carry the second interface's forms.
	/// </summary>
	[ComImport, Guid("D82BD552-F41B-43B6-B6E7-66BB07B7D799"), ClassInterface(ClassInterfaceType.None)]
	public class CATVModemClass : _CATVModem, CATVModem, _OrionNPMObject
	{
		/// <summary>
		/// TB is marked Optional, so C# callers may leave it out. The bool result is whatever the
		/// COM object reports.
		/// </summary>
		[DispId(0x60030010), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern bool Refresh([In, Optional, MarshalAs(UnmanagedType.Interface)] Recordset TB);
		[DispId(0x60030011), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SetProperty([In, MarshalAs(UnmanagedType.BStr)] string Property, [In, MarshalAs(UnmanagedType.BStr)] string Value);
		/// <summary>
		/// Cooked and HTML both default to true, so GetProperty(name) requests both; pass false
		/// explicitly to turn either one off.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030012)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string GetProperty([In, MarshalAs(UnmanagedType.BStr)] string Property, [In] bool Cooked = true, [In] bool HTML = true);
		[DispId(0x60030014), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string ParseMacro([In, MarshalAs(UnmanagedType.BStr)] string Macro);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030018)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string OrionNPMObject_GetProperty([In, MarshalAs(UnmanagedType.BStr)] string Property, [In] bool Cooked = true, [In] bool HTML = true);
		[DispId(0x6003001a), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern bool OrionNPMObject_Refresh();
		/// <summary>
		/// This overload carries no DispId, so it is reached through the vtable slot of the
		/// interface that declares it.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern bool Refresh();
		/// <summary>
		/// As an explicit implementation, this member is reachable only through an _OrionNPMObject
		/// reference. Unlike the public GetProperty, this declaration gives Cooked and HTML no
		/// defaults.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern string _OrionNPMObject.GetProperty([In, MarshalAs(UnmanagedType.BStr)] string Property, [In] bool Cooked, [In] bool HTML);
		/// <summary>
		/// Gauge is passed by ref in both directions, so the COM object may leave a different Gauge
		/// instance in the caller's variable.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern bool SetupGauge([In, Out, MarshalAs(UnmanagedType.Interface)] ref Gauge Gauge);
		/// <summary>
		/// This overload differs from the earlier ParseMacro only in taking Macro by ref. C#
		/// selects it when the call uses the ref keyword, and the COM side may rewrite the caller's
		/// string.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string ParseMacro([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Macro);
		[return: MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern string DeviceType();
	}

	/// <summary>
	/// FCanCreate marks the coclass as creatable, so it can be instantiated directly with new. Both
	/// methods take a MAC address as a BSTR and return the COM object's bool result.
	/// </summary>
	[ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("2A857023-DF90-4FA0-B5C2-3FD6D6EACD98"), ClassInterface(ClassInterfaceType.None)]
	public class CATVDeviceResetClass : _CATVDeviceReset, CATVDeviceReset
	{
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030001)]
		public virtual extern bool ResetModem([In, MarshalAs(UnmanagedType.BStr)] string MACAddress);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030002)]
		public virtual extern bool ResetCPE([In, MarshalAs(UnmanagedType.BStr)] string MACAddress);
	}

	/// <summary>
	/// Besides its chart members, this class implements COM+ ObjectControl, whose three methods at
	/// the end are invoked by the COM+ runtime rather than by page code.
	/// </summary>
	[ComImport, Guid("8CAF8C21-089A-493F-BF8C-87D911DE711E"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate)]
	public class ChartClass : _Chart, Chart, ObjectControl
	{
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030016), SpecialName]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string get_CustomPollerID();
		/// <summary>
		/// CustomPollerID is a string property stored on the COM object, and its setter takes the
		/// value by ref like the accessors in AxisClass.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68030016)]
		public virtual extern void set_CustomPollerID([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
		[DispId(0x60030019), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string ParseMacro([In, MarshalAs(UnmanagedType.BStr)] string Macro);
		[DispId(0x6003001a), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SelectChart();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003001f)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string ViewURL();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030020)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string URL();
		[DispId(0x60030021), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string DataURL();
		[DispId(0x60030022), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Build();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030023)]
		public virtual extern void DoReport();
		[DispId(0x60030032), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Reset();
		/// <summary>
		/// Name defaults to "Period" and IncludeCustom to true. Because IncludeCustom is also ref
		/// In/Out, C# callers that supply it must pass a variable with ref, and the COM side may
		/// change it.
		/// </summary>
		[DispId(0x6003003b), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string GetPeriodsHTML([MarshalAs(UnmanagedType.BStr), Optional, DefaultParameterValue("Period"), In] string Name, [In, Optional, DefaultParameterValue(true), Out] ref bool IncludeCustom);
		/// <summary>
		/// Name defaults to "SampleSize", so the parameterless call uses that name.
		/// </summary>
		[DispId(0x6003003c), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string GetSamplesHTML([MarshalAs(UnmanagedType.BStr), In] string Name = "SampleSize");
		/// <summary>
		/// The result is a VARIANT (UnmanagedType.Struct) boxed as object, so callers must cast or
		/// check its runtime type. NetObject is required, Name defaults to "ChartName", and
		/// Selection may be omitted.
		/// </summary>
		[DispId(0x6003003d), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object GetChartSelectionHTML([MarshalAs(UnmanagedType.BStr), In] string NetObject, [MarshalAs(UnmanagedType.BStr), Optional, DefaultParameterValue("ChartName"), In] string Name, [MarshalAs(UnmanagedType.BStr), In, Optional] string Selection);
		[DispId(0x6003003e), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string GetFontSizeHTML();
		[DispId(0x6003003f), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string GetStyleHTML([MarshalAs(UnmanagedType.BStr), In] string Name = "Style");
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030047)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern ASPTypeLibrary.Session Session();
		/// <summary>
		/// COM+ calls Activate when the object enters an activation context and Deactivate when it
		/// leaves; both run inside the COM object.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Activate();
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Deactivate();
		/// <summary>
		/// COM+ asks CanBePooled after deactivation. Returning true lets COM+ keep the instance in
		/// a pool for reuse instead of releasing it.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern bool CanBePooled();
	}
}
