/*
 * Declares the COM dual interface for a modem object. Refresh takes an optional ADODB Recordset,
 * SetProperty and GetProperty pass named values as BSTRs, and ParseMacro returns the string the
 * object produces from a macro.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace OrionNPMWeb
{
	[ComImport, Guid("58EE9257-A8C2-4D57-9B2A-18038026224A"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	public interface _CATVModem
	{
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030010)]
		bool Refresh([In] [Optional] [MarshalAs(UnmanagedType.Interface)] ADODB.Recordset TB);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030011)]
		void SetProperty([In] [MarshalAs(UnmanagedType.BStr)] string Property, [In] [MarshalAs(UnmanagedType.BStr)] string Value);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030012)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetProperty([In] [MarshalAs(UnmanagedType.BStr)] string Property, [In] bool Cooked = true, [In] bool HTML = true);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030014)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string ParseMacro([In] [MarshalAs(UnmanagedType.BStr)] string Macro);
		/// <summary>
		/// The OrionNPMObject_ members have their own DispIds, 0x60030018 and 0x6003001A, separate
		/// from GetProperty and Refresh. IDispatch callers therefore reach them under distinct IDs.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030018)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string OrionNPMObject_GetProperty([In] [MarshalAs(UnmanagedType.BStr)] string Property, [In] bool Cooked = true, [In] bool HTML = true);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003001A)]
		bool OrionNPMObject_Refresh();
	}
}
