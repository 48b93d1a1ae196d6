namespace OrionNPMWeb
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	/// <summary>
	/// ComImport with this Guid makes new ReportClass() ask COM to create the native class with
	/// that CLSID; if that class is not registered, creation throws a COMException instead of
	/// returning an object.
	/// </summary>
	[Guid("73F218E7-3EC4-487C-B3D9-CA801DAEC1A5")]
	[ClassInterface((short) 0)]
	[ComSourceInterfaces("OrionNPMWeb.__Report\0\0")]
	[TypeLibType((short) 2)]
	[ComImport]
	public class ReportClass : _Report, Report, __Report_Event
	{
		/// <summary>
		/// InternalCall extern methods have no managed body, so the runtime forwards each call to
		/// the matching slot on the native object. The BStr return is turned into a managed string,
		/// and the marshaler frees the native BSTR.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x6803001f)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string get_ReportType();
		/// <summary>
		/// Setters take the value by ref with In and Out, so callers must pass a variable rather
		/// than a literal. The marshaler copies the variable back after the call, so its contents
		/// after the call come from the native side.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x6803001f)]
		public virtual extern void set_ReportType([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x6803001e)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string get_ReportTypeDescription();
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x6803001e)]
		public virtual extern void set_ReportTypeDescription([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x6803001d)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string get_Schema();
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x6803001d)]
		public virtual extern void set_Schema([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
		/// <summary>
		/// Without an explicit MarshalAs, a bool in a COM interop signature crosses as VARIANT_BOOL
		/// rather than as a four-byte Win32 BOOL.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x6803001b)]
		public virtual extern bool get_CookedData();
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x6803001b)]
		public virtual extern void set_CookedData([In][Out] ref bool p0);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x6803001a)]
		public virtual extern bool get_AllowOnWeb();
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x6803001a)]
		public virtual extern void set_AllowOnWeb([In][Out] ref bool p0);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x68030018)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string get_Title();
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x68030018)]
		public virtual extern void set_Title([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x68030017)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string get_Group();
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x68030017)]
		public virtual extern void set_Group([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x68030015)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string get_Grouping();
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x68030015)]
		public virtual extern void set_Grouping([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x68030014)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string get_SubTitle();
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x68030014)]
		public virtual extern void set_SubTitle([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x68030013)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string get_Description();
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x68030013)]
		public virtual extern void set_Description([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x68030012)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string get_Footer();
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x68030012)]
		public virtual extern void set_Footer([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
		/// <summary>
		/// This setter is declared ahead of its getter, unlike the other pairs. Declaration order
		/// in a ComImport class maps to interface slots, so reordering members here can route calls
		/// to the wrong native methods.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x68030011)]
		public virtual extern void set_IsDirty([In][Out] ref bool p0);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x68030011)]
		public virtual extern bool get_IsDirty();
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x68030010)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string get_SQL();
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x68030010)]
		public virtual extern void set_SQL([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
		/// <summary>
		/// The enum type comes from a separate interop library. Changing that reference alters the
		/// signature this slot expects, even though the underlying value is still an integer enum.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x6803000e)]
		public virtual extern VSPrinter8Lib.OrientationSettings get_Orientation();
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x6803000e)]
		public virtual extern void set_Orientation([In][Out] ref VSPrinter8Lib.OrientationSettings p0);
		/// <summary>
		/// TopX is another type in this namespace, passed by value through the getter and by ref
		/// through the setter in the same way as the enums.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x6803000d)]
		public virtual extern TopX get_TopX();
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x6803000d)]
		public virtual extern void set_TopX([In][Out] ref TopX p0);
		/// <summary>
		/// The count crosses as a 32-bit int, while the percent below crosses as a 16-bit short.
		/// Values outside the short range cannot be passed to set_TopXPercent without a narrowing
		/// cast.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x6803000c)]
		public virtual extern int get_TopXCount();
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x6803000c)]
		public virtual extern void set_TopXCount([In][Out] ref int p0);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x6803000b)]
		public virtual extern short get_TopXPercent();
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x6803000b)]
		public virtual extern void set_TopXPercent([In][Out] ref short p0);
		/// <summary>
		/// Both XML accessors move the text as a plain BSTR. Nothing on the managed side parses or
		/// checks it before it reaches the native object.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x6803000a)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string get_FieldsXML();
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x6803000a)]
		public virtual extern void set_FieldsXML([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x68030009)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string get_FilterXML();
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x68030009)]
		public virtual extern void set_FilterXML([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x68030008)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string get_Icon();
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x68030008)]
		public virtual extern void set_Icon([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x68030007)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string get_GroupPosition();
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x68030007)]
		public virtual extern void set_GroupPosition([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
		/// <summary>
		/// TimeFrame is passed the same way as TopX, while the named and relative variants below
		/// are plain strings, so a caller can set the time range through more than one property.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x68030006)]
		public virtual extern TimeFrame get_TimeFrame();
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x68030006)]
		public virtual extern void set_TimeFrame([In][Out] ref TimeFrame p0);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x68030005)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string get_NamedTimeFrame();
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x68030005)]
		public virtual extern void set_NamedTimeFrame([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x68030004)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string get_RelativeTimeFrame();
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x68030004)]
		public virtual extern void set_RelativeTimeFrame([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
		/// <summary>
		/// A DateTime without MarshalAs crosses as an OLE Automation DATE, a double counting days.
		/// Precision below about a millisecond is lost on the round trip, and the Kind of the value
		/// is not carried across.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x68030003)]
		public virtual extern DateTime get_StartingDateTime();
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x68030003)]
		public virtual extern void set_StartingDateTime([In][Out] ref DateTime p0);
		/// <summary>
		/// The ending value uses the same DATE marshaling as the starting value. Nothing on the
		/// managed side checks that it falls after the start.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x68030002)]
		public virtual extern DateTime get_EndingDateTime();
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x68030002)]
		public virtual extern void set_EndingDateTime([In][Out] ref DateTime p0);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x68030001)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string get_ShowFolders();
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(0x68030001)]
		public virtual extern void set_ShowFolders([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
		/// <summary>
		/// The file name goes by ref, so the caller's variable may hold different text after the
		/// call. Success is reported through the bool result, which arrives as a VARIANT_BOOL.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(0x60030022)]
		public virtual extern bool Load([In][Out][MarshalAs(UnmanagedType.BStr)] ref string Filename);
		/// <summary>
		/// Optional with DefaultParameterValue lets C# and VB callers omit the argument. The
		/// compiler then supplies the declared default at the call site, and callers that pass a
		/// variable by ref get back whatever the marshaler copies out.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(0x60030023)]
		public virtual extern bool Save([In][Out][Optional][DefaultParameterValue("")][MarshalAs(UnmanagedType.BStr)] ref string Filename);
	}
}
