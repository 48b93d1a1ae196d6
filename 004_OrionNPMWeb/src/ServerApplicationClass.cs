/*
 * Declares managed wrappers for four COM classes so .NET code can create them and call their
 * members directly. None of the methods has a managed body: each is extern with InternalCall and
 * MethodCodeType.Runtime, so the runtime forwards every call to the COM object behind the wrapper.
 * Arguments are marshaled as the attributes say: strings as BSTRs, object values as VARIANTs, and
 * recordsets and gauges as interface pointers. Properties appear as get_/set_ method pairs that
 * share one DispId, and every setter takes its value by reference. ADODB recordsets go in through
 * ServerApplicationClass.Refresh and SubsetClass.Sample, and StyleSheetsClass exposes its COM
 * enumerator as an IEnumerator so foreach works on it.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using ADODB;
using PEGO32CLib;

namespace OrionNPMWeb
{
	/// <summary>
	/// Creating this class with new activates the COM coclass registered under this Guid; no
	/// managed code runs. ClassInterfaceType.None means no extra class interface is generated, so
	/// members are reached through the listed interfaces. FCanCreate marks the coclass as creatable
	/// in its type library.
	/// </summary>
	[ComImport, ClassInterface(ClassInterfaceType.None), Guid("EFE3CD9B-FDCB-4E08-8067-50BAFC6BAEB4"), TypeLibType(TypeLibTypeFlags.FCanCreate)]
	public class ServerApplicationClass : _ServerApplication, ServerApplication, _OrionNPMObject
	{
		/// <summary>
		/// The recordset is [Optional], but a call with no arguments binds to the parameterless
		/// Refresh overload further down, because C# prefers a candidate that needs no default
		/// filled in. Pass a Recordset, or null, to reach this member and its DispId.
		/// </summary>
		[DispId(1610809361), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern bool Refresh([In][MarshalAs(UnmanagedType.Interface)][Optional] Recordset TB);

		/// <summary>
		/// Cooked and HTML both default to true, so GetProperty(name) sends true for both flags
		/// unless the caller passes false. The BSTR result is marshaled into a managed string.
		/// </summary>
		[DispId(1610809362), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string GetProperty([In][MarshalAs(UnmanagedType.BStr)] string Property, [In] bool Cooked = true, [In] bool HTML = true);

		/// <summary>
		/// Same parameter list and defaults as GetProperty, but it has its own DispId, so it is a
		/// separate COM member rather than an alias.
		/// </summary>
		[DispId(1610809364), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string OrionNPMObject_GetProperty([In][MarshalAs(UnmanagedType.BStr)] string Property, [In] bool Cooked = true, [In] bool HTML = true);

		/// <summary>
		/// Takes no recordset, unlike the Refresh that carries a DispId above, and reports its
		/// outcome as a bool.
		/// </summary>
		[DispId(1610809366), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern bool OrionNPMObject_Refresh();

		/// <summary>
		/// This overload takes the macro by value, so the caller's string never changes. A call
		/// written as ParseMacro(s) binds here, while ParseMacro(ref s) binds to the by-reference
		/// overload below.
		/// </summary>
		[DispId(1610809367), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string ParseMacro([In][MarshalAs(UnmanagedType.BStr)] string Macro);

		/// <summary>
		/// Parameterless overload with no DispId. Plain Refresh() calls resolve here rather than to
		/// Refresh(Recordset).
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern bool Refresh();

		/// <summary>
		/// Explicit interface implementation: it can be reached only through a reference typed as
		/// _OrionNPMObject. It declares no defaults of its own, so the Cooked and HTML values come
		/// from the caller or from that interface's declaration.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string _OrionNPMObject.GetProperty([In][MarshalAs(UnmanagedType.BStr)] string Property, [In] bool Cooked, [In] bool HTML);

		/// <summary>
		/// The gauge is passed in and out by reference, so after the call the caller's variable may
		/// refer to a different object than the one passed. The bool is the COM method's return
		/// value.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern bool SetupGauge([In][Out][MarshalAs(UnmanagedType.Interface)] ref Gauge Gauge);

		/// <summary>
		/// By-reference overload: besides returning a string, the COM method can rewrite the
		/// caller's string variable.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string ParseMacro([In][Out][MarshalAs(UnmanagedType.BStr)] ref string Macro);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string DeviceType();
	}

	/// <summary>
	/// Wraps a COM settings object. Values are read and written by string ID through the
	/// VARIANT-based methods, and typed get_/set_ pairs cover cache timeouts, font size and the
	/// event limit.
	/// </summary>
	[ComImport, Guid("6B10C86F-ABCE-471E-BBE8-7657918A7BE3"), ClassInterface(ClassInterfaceType.None)]
	public class SettingsClass : _Settings, Settings
	{
		/// <summary>
		/// Value is a BSTR, so a numeric setting has to be turned into text before it is saved.
		/// </summary>
		[DispId(1610809365), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void SaveSetting([In][MarshalAs(UnmanagedType.BStr)] string SettingID, [In][MarshalAs(UnmanagedType.BStr)] string Value);

		/// <summary>
		/// Default is marshaled as a VARIANT, so any boxed value can be passed, and null arrives as
		/// an empty VARIANT. The result is also an object, which the caller must cast to the
		/// expected type.
		/// </summary>
		[DispId(1610809366), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object LookupSetting([In][MarshalAs(UnmanagedType.BStr)] string SettingID, [In][MarshalAs(UnmanagedType.Struct)] object Default);

		/// <summary>
		/// Same signature as LookupSetting but with its own DispId, so the two are distinct COM
		/// members; any difference in behaviour lies on the COM side.
		/// </summary>
		[DispId(1610809367), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object GetSetting([In][MarshalAs(UnmanagedType.BStr)] string SettingID, [In][MarshalAs(UnmanagedType.Struct)] object Default);

		/// <summary>
		/// Each get_/set_ pair shares one DispId, which is how COM models a property with get and
		/// put accessors. No C# property is declared, so callers use these as ordinary methods.
		/// </summary>
		[DispId(1745027090), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] public virtual extern double get_NextCacheClear();
		/// <summary>
		/// The value is passed by reference, so callers need a variable rather than a literal, for
		/// example double d = 5; set_NextCacheClear(ref d);.
		/// </summary>
		[DispId(1745027090), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] public virtual extern void set_NextCacheClear([In, Out] ref double value);

		/// <summary>
		/// The cache timeouts are 16-bit shorts, so a value above 32767 cannot be represented and
		/// an int must be cast to short before the call.
		/// </summary>
		[DispId(1745027089), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] public virtual extern short get_MapCacheTimeout();
		[DispId(1745027089), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] public virtual extern void set_MapCacheTimeout([In, Out] ref short value);

		[DispId(1745027088), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] public virtual extern short get_ObjectCacheTimeout();
		[DispId(1745027088), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] public virtual extern void set_ObjectCacheTimeout([In, Out] ref short value);

		[DispId(1745027087), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] public virtual extern short get_GaugeCacheTimeout();
		[DispId(1745027087), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] public virtual extern void set_GaugeCacheTimeout([In, Out] ref short value);

		[DispId(1745027086), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] public virtual extern short get_ReportCacheTimeout();
		[DispId(1745027086), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] public virtual extern void set_ReportCacheTimeout([In, Out] ref short value);

		[DispId(1745027085), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] public virtual extern short get_ChartCacheTimeout();
		[DispId(1745027085), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] public virtual extern void set_ChartCacheTimeout([In, Out] ref short value);

		[DispId(1745027084), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] public virtual extern string get_FontSize();
		[DispId(1745027084), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] public virtual extern void set_FontSize([In, Out, MarshalAs(UnmanagedType.BStr)] ref string value);

		/// <summary>
		/// Unlike the timeouts, MaxEvents travels as a VARIANT, so get_MaxEvents returns an object
		/// whose runtime type depends on what the COM side stores; convert it before doing
		/// arithmetic.
		/// </summary>
		[DispId(1745027080), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Struct)] public virtual extern object get_MaxEvents();
		[DispId(1745027080), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] public virtual extern void set_MaxEvents([In, Out, MarshalAs(UnmanagedType.Struct)] ref object value);

		[DispId(1610809368), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void Refresh();

		[DispId(1610809369), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void UpdateSettingsAction();

		[DispId(1610809370), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string GetFontSizeHTML();

		/// <summary>
		/// Pattern is an in/out VARIANT, so the COM method may replace the caller's object while it
		/// builds the returned HTML string.
		/// </summary>
		[DispId(1610809371), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string GetThreshholdsHTML([In][Out][MarshalAs(UnmanagedType.Struct)] ref object Pattern);

		/// <summary>
		/// Name and Default are both passed by reference, and Default is marked optional with a
		/// declared default of an empty string. The result is an object that the caller must cast.
		/// </summary>
		[DispId(1610809372), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object RetrieveOption([In][Out][MarshalAs(UnmanagedType.BStr)] ref string Name, [In][Out][Optional][MarshalAs(UnmanagedType.Struct)][DefaultParameterValue("")] ref object Default);

		/// <summary>
		/// Both arguments are in/out references, so the call may change the caller's Name and Value
		/// variables; Value travels as a VARIANT.
		/// </summary>
		[DispId(1610809373), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void SaveOption([In][Out][MarshalAs(UnmanagedType.BStr)] ref string Name, [In][Out][MarshalAs(UnmanagedType.Struct)] ref object Value);
	}

	/// <summary>
	/// Implementing IEnumerable lets foreach walk the COM collection's items. Each item arrives as
	/// object and needs a cast.
	/// </summary>
	[ComImport, Guid("165AB9EC-3E4C-4C20-8221-4976A248CF04"), ClassInterface(ClassInterfaceType.None)]
	public class StyleSheetsClass : _StyleSheets, StyleSheets, IEnumerable
	{
		/// <summary>
		/// The custom marshaler converts the COM enumerator this member returns into a managed
		/// IEnumerator, which is what foreach and the IEnumerable implementation rely on.
		/// </summary>
		[DispId(-4), TypeLibFunc((short)64), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		public virtual extern IEnumerator GetEnumerator();

		[DispId(1610809350), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void Refresh();
	}

	/// <summary>
	/// Wraps a COM object that carries display settings (name, color, line and point style) along
	/// with bandwidth, direction, field and scaling values. NewPeriod and Sample are its only
	/// members that are not property accessors.
	/// </summary>
	[ComImport, Guid("D4DB43D1-416A-4AF2-A3AB-FDA1061D8988"), ClassInterface(ClassInterfaceType.None)]
	public class SubsetClass : _Subset, Subset
	{
		[DispId(1745027084), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] public virtual extern string get_Name();
		[DispId(1745027084), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] public virtual extern void set_Name([In, Out, MarshalAs(UnmanagedType.BStr)] ref string value);

		/// <summary>
		/// Color is a plain 32-bit int rather than a color type, so callers pass the numeric value
		/// directly.
		/// </summary>
		[DispId(1745027083), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] public virtual extern int get_Color();
		[DispId(1745027083), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] public virtual extern void set_Color([In, Out] ref int value);

		[DispId(1745027082), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] public virtual extern eLineType get_LineStyle();
		[DispId(1745027082), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] public virtual extern void set_LineStyle([In, Out] ref eLineType value);

		[DispId(1745027081), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] public virtual extern short get_PointStyle();
		[DispId(1745027081), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] public virtual extern void set_PointStyle([In, Out] ref short value);

		[DispId(1745027080), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] public virtual extern double get_InBandwidth();
		[DispId(1745027080), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] public virtual extern void set_InBandwidth([In, Out] ref double value);

		[DispId(1745027079), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] public virtual extern double get_OutBandwidth();
		[DispId(1745027079), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] public virtual extern void set_OutBandwidth([In, Out] ref double value);

		[DispId(1745027078), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] public virtual extern string get_Direction();
		[DispId(1745027078), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] public virtual extern void set_Direction([In, Out, MarshalAs(UnmanagedType.BStr)] ref string value);

		[DispId(1745027077), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] public virtual extern string get_SubsetType();
		[DispId(1745027077), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] public virtual extern void set_SubsetType([In, Out, MarshalAs(UnmanagedType.BStr)] ref string value);

		[DispId(1745027076), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] public virtual extern string get_Field();
		[DispId(1745027076), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] public virtual extern void set_Field([In, Out, MarshalAs(UnmanagedType.BStr)] ref string value);

		/// <summary>
		/// ScalingFactor, like InBandwidth and OutBandwidth, is a double, so fractional values pass
		/// through without rounding.
		/// </summary>
		[DispId(1745027075), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] public virtual extern double get_ScalingFactor();
		[DispId(1745027075), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] public virtual extern void set_ScalingFactor([In, Out] ref double value);

		/// <summary>
		/// Takes and returns nothing, so any effect is on the COM object's own state.
		/// </summary>
		[DispId(1610809357), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void NewPeriod();

		/// <summary>
		/// The recordset is passed in and out by reference, so the caller's Recordset variable may
		/// point to a different recordset after the call. The result is an object that the caller
		/// must cast.
		/// </summary>
		[DispId(1610809358), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object Sample([In][Out][MarshalAs(UnmanagedType.Interface)] ref Recordset TB);
	}
}
