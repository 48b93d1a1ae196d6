/*
 * Declares four dual COM interfaces. Managed code uses them to call COM objects whose
 * implementation lives outside this code. Their members cover named properties, methods that
 * return HTML strings, and methods that take an ADODB recordset. Each member is an InternalCall
 * stub that the runtime routes through the COM object's vtable, marshaling strings as BSTR and
 * object values as VARIANT. No state is kept on the managed side. Because these are ComImport dual
 * interfaces, the order in which members are declared fixes their vtable slots. Reordering,
 * inserting or removing a member therefore misaligns calls with the COM object.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace OrionNPMWeb
{
	/// <summary>
	/// The Guid must match the IID the COM object answers to in QueryInterface, or casting an
	/// object to _Subset throws InvalidCastException. The TypeLibType flags only describe the
	/// interface and do not change how C# calls it.
	/// </summary>
	[ComImport, Guid("DF19F64A-7FEF-4CD7-ACC2-4484DD1EA6D9"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	public interface _Subset
	{
		/// <summary>
		/// get_Name and set_Name share DispId 0x6803000C, so late-bound clients see them as one
		/// read/write Name property. Every get_/set_ pair below follows the same pairing.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803000C)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string get_Name();
		/// <summary>
		/// The string is passed by reference as a BSTR marked In and Out, so the COM side may write
		/// back into the caller's variable. Callers must therefore pass an assignable variable.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803000C)]
		void set_Name([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803000B)]
		int get_Color();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803000B)]
		void set_Color([In, Out] ref int p0);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803000A)]
		PEGO32CLib.eLineType get_LineStyle();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803000A)]
		void set_LineStyle([In, Out] ref PEGO32CLib.eLineType p0);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030009)]
		short get_PointStyle();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030009)]
		void set_PointStyle([In, Out] ref short p0);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030008)]
		double get_InBandwidth();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030008)]
		void set_InBandwidth([In, Out] ref double p0);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030007)]
		double get_OutBandwidth();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030007)]
		void set_OutBandwidth([In, Out] ref double p0);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030006)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string get_Direction();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030006)]
		void set_Direction([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030005)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string get_SubsetType();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030005)]
		void set_SubsetType([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030004)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string get_Field();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030004)]
		void set_Field([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030003)]
		double get_ScalingFactor();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030003)]
		void set_ScalingFactor([In, Out] ref double p0);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003000D)]
		void NewPeriod();
		/// <summary>
		/// The recordset crosses as a COM interface pointer passed by reference. The result is a
		/// VARIANT that arrives as a boxed value, or null when the COM side leaves it empty.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003000E)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object Sample([MarshalAs(UnmanagedType.Interface), In, Out] ref ADODB.Recordset TB);
	}
	/// <summary>
	/// Most _SysLog properties are VARIANT-typed, so their getters return object and their setters
	/// take ref object. The COM side receives the VARIANT type the boxed value maps to: for
	/// example, a boxed int arrives as VT_I4 and a string as VT_BSTR.
	/// </summary>
	[ComImport, Guid("717C40DA-0ADD-41EB-8FC5-393020E0B77B"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	public interface _SysLog
	{
		/// <summary>
		/// NetObject is read and written as a VARIANT, so a caller must cast the returned object to
		/// the type the COM side actually stored.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030015)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object get_NetObject();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030015)]
		void set_NetObject([MarshalAs(UnmanagedType.Struct), In, Out] ref object p0);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030014)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string get_DataFormat();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030014)]
		void set_DataFormat([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030013)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object get_MaxMessages();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030013)]
		void set_MaxMessages([MarshalAs(UnmanagedType.Struct), In, Out] ref object p0);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030012)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object get_Facility();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030012)]
		void set_Facility([MarshalAs(UnmanagedType.Struct), In, Out] ref object p0);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803000E)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object get_Severity();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803000E)]
		void set_Severity([MarshalAs(UnmanagedType.Struct), In, Out] ref object p0);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803000D)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object get_MessageType();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803000D)]
		void set_MessageType([MarshalAs(UnmanagedType.Struct), In, Out] ref object p0);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803000C)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object get_Message();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803000C)]
		void set_Message([MarshalAs(UnmanagedType.Struct), In, Out] ref object p0);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803000B)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object get_AllowClear();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803000B)]
		void set_AllowClear([MarshalAs(UnmanagedType.Struct), In, Out] ref object p0);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803000A)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object get_MachineType();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803000A)]
		void set_MachineType([MarshalAs(UnmanagedType.Struct), In, Out] ref object p0);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030009)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object get_Vendor();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030009)]
		void set_Vendor([MarshalAs(UnmanagedType.Struct), In, Out] ref object p0);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030003)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object get_ShowCleared();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030003)]
		void set_ShowCleared([MarshalAs(UnmanagedType.Struct), In, Out] ref object p0);
		/// <summary>
		/// SelectMessages takes no arguments and returns nothing, so any effect it has is on the
		/// COM object's own state rather than on a returned value.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030016)]
		void SelectMessages();
		/// <summary>
		/// With no MarshalAs attribute, a bool on a COM interface method is marshaled as
		/// VARIANT_BOOL, where true is -1 and false is 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030019)]
		bool DoDetailReport();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030002)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object get_GroupBy();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030002)]
		void set_GroupBy([MarshalAs(UnmanagedType.Struct), In, Out] ref object p0);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003001F)]
		bool DoSummaryReport();
		/// <summary>
		/// Each Get...HTML method returns a BSTR that the marshaler converts to a managed string.
		/// All of the markup comes from the COM object.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030021)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetPeriodsHTML();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030022)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetMessageTypesHTML();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030023)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetSeveritiesHTML();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030024)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetFacilitiesHTML();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030025)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetNetObjectsHTML();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030026)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetMachineTypesHTML();
	}
	/// <summary>
	/// _TimeUnit exposes only methods and no properties, so it has no get_/set_ pairs sharing a
	/// DispId.
	/// </summary>
	[ComImport, Guid("FDA0D46D-6BB2-409D-9C2D-13CC0ED9FCF4"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	public interface _TimeUnit
	{
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030003)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetAbbv();
		/// <summary>
		/// Selected is optional with a default of false. Because the interface is ComImport, C#
		/// lets callers omit this ref argument, and the compiler then passes a temporary that holds
		/// false.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030004)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string OptionHTML([Optional, In, Out, DefaultParameterValue(false)] ref bool Selected);
		/// <summary>
		/// The recordset is passed In and Out by reference, so the callee may replace the caller's
		/// reference. The bool result is marshaled as VARIANT_BOOL.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030005)]
		bool Refresh([MarshalAs(UnmanagedType.Interface), In, Out] ref ADODB.Recordset TB);
	}
	/// <summary>
	/// Inheriting IEnumerable lets foreach run over a _TimeUnits object. The redeclared
	/// GetEnumerator below gives that member this interface's own slot, with COM marshaling
	/// attached.
	/// </summary>
	[ComImport, Guid("E73ABEC5-E78C-46A4-826C-0FAC4171E183"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	public interface _TimeUnits : IEnumerable
	{
		/// <summary>
		/// DispId -4 is the standard DISPID_NEWENUM. The COM object returns an IEnumVARIANT, which
		/// EnumeratorToEnumVariantMarshaler wraps as an IEnumerator, so each item seen in a foreach
		/// is a VARIANT converted to object.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FNonBrowsable), DispId(-4)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		new IEnumerator GetEnumerator();
		/// <summary>
		/// This Refresh takes no arguments and returns nothing. Because it sits on a different
		/// interface, it is a separate COM member from _TimeUnit.Refresh, which takes a recordset
		/// and returns a bool.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030002)]
		void Refresh();
	}
}
