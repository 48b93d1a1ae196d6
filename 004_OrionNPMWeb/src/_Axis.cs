/*
 * Declares the COM dual interface through which .NET code reads and writes the settings of one
 * chart axis held by a COM object. Each setting is a get_/set_ method pair sharing one DispId, so
 * late-bound callers see the pair as a single property. Strings cross as BSTRs, and every setter
 * takes its value by reference.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace OrionNPMWeb
{
	/// <summary>
	/// The Guid is the interface ID the runtime asks the COM object for. With ComImport, the
	/// runtime supplies each method body and maps methods to vtable slots in the order they are
	/// declared. Reordering or inserting members here would send calls to the wrong slots.
	/// </summary>
	[ComImport, Guid("BAA744EE-F96C-49D2-967F-AEA13FD52CAE"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	public interface _Axis
	{
		/// <summary>
		/// DispIds run downward from 0x68050007 here to 0x68050000 for LabelFormat, one per
		/// property. Changing one breaks IDispatch callers that bind by that number.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68050007)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string get_Axis();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68050007)]
		void set_Axis([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string value);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68050006)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string get_AutoScale();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68050006)]
		void set_AutoScale([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string value);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68050005)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string get_Label();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68050005)]
		void set_Label([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string value);

		/// <summary>
		/// The value type is an enum from the PEGO32CLib interop library, so this interface
		/// compiles only against that reference.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68050004)]
		PEGO32CLib.eManualScaleControl get_ManualScale();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68050004)]
		void set_ManualScale([In] [Out] ref PEGO32CLib.eManualScaleControl value);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68050003)]
		double get_Max();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68050003)]
		void set_Max([In] [Out] ref double value);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68050002)]
		double get_Min();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68050002)]
		void set_Min([In] [Out] ref double value);

		/// <summary>
		/// Color crosses as a plain 32-bit integer, with no conversion on the managed side.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68050001)]
		int get_Color();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68050001)]
		void set_Color([In] [Out] ref int value);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68050000)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string get_LabelFormat();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68050000)]
		void set_LabelFormat([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string value);
	}
}
