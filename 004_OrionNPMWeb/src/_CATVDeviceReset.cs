/*
 * Declares a COM dual interface with two calls, ResetModem and ResetCPE. Each takes a MAC address
 * as a BSTR and returns the COM object's boolean result.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace OrionNPMWeb
{
	[ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable), Guid("10F9DB64-EB4B-4DB3-800D-20E3BE36E37D")]
	public interface _CATVDeviceReset
	{
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030001)]
		bool ResetModem([In] [MarshalAs(UnmanagedType.BStr)] string MACAddress);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030002)]
		bool ResetCPE([In] [MarshalAs(UnmanagedType.BStr)] string MACAddress);
	}
}
