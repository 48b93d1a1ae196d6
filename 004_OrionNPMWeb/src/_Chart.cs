/*
 * Declares the COM dual interface for a chart object. One property, CustomPollerID, is a get_/set_
 * pair in the 0x6805xxxx DispId range. The methods, in the 0x6003xxxx range, return URLs, the
 * built chart and report actions, and HTML fragments for periods, samples, chart selection, font
 * size and style. ADODB and ASPTypeLibrary are imported so that types such as Session resolve.
 */
using ADODB;
using ASPTypeLibrary;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace OrionNPMWeb
{
	[ComImport, Guid("6F06ED7B-57AF-4A64-80E2-BE13D2236726"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	public interface _Chart
	{
		/// <summary>
		/// Getter and setter share DispId 0x68050016, so IDispatch callers see one property. The
		/// setter takes the string by reference, and the COM object may write back into it.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68050016)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string get_CustomPollerID();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68050016)]
		void set_CustomPollerID([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string value);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030019)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string ParseMacro([In] [MarshalAs(UnmanagedType.BStr)] string Macro);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003001A)]
		void SelectChart();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003001F)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string ViewURL();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030020)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string URL();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030021)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string DataURL();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030022)]
		void Build();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030023)]
		void DoReport();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030032)]
		void Reset();
		/// <summary>
		/// Name defaults to "Period" and IncludeCustom to true. IncludeCustom is passed by
		/// reference, so any change the COM object makes to it is seen by the caller.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003003B)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetPeriodsHTML([In] [MarshalAs(UnmanagedType.BStr)] [Optional, DefaultParameterValue("Period")] string Name, [In] [Out] [Optional, DefaultParameterValue(true)] ref bool IncludeCustom);
		/// <summary>
		/// Omitting Name passes "SampleSize".
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003003C)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetSamplesHTML([In] [MarshalAs(UnmanagedType.BStr)] string Name = "SampleSize");
		/// <summary>
		/// Unlike its sibling HTML methods, this one returns a VARIANT marshaled to object. Callers
		/// must inspect or cast the result rather than treat it as a string. Name defaults to
		/// "ChartName".
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003003D)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object GetChartSelectionHTML([In] [MarshalAs(UnmanagedType.BStr)] string NetObject, [In] [MarshalAs(UnmanagedType.BStr)] [Optional, DefaultParameterValue("ChartName")] string Name, [In] [MarshalAs(UnmanagedType.BStr)] [Optional] string Selection);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003003E)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetFontSizeHTML();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003003F)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetStyleHTML([In] [MarshalAs(UnmanagedType.BStr)] string Name = "Style");
		/// <summary>
		/// Returns the ASP Session as a COM interface pointer wrapped in the ASPTypeLibrary Session
		/// type.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030047)]
		[return: MarshalAs(UnmanagedType.Interface)]
		Session Session();
	}
}
