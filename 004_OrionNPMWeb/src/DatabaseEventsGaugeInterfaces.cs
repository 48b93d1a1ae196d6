/*
 * Declares managed views of COM interfaces so .NET code can call into COM objects for database
 * settings and queries, event listing and reports, field formatting, gauges, a home page, a single
 * network interface and a collection of interfaces. Each interface is matched to its COM
 * counterpart by its Guid. None sets InterfaceType, so the runtime treats each as dual: calls go
 * through the vtable in declaration order, and DispIds serve late-bound IDispatch callers. No
 * state is held here. The COM object behind each reference owns all data, and strings and variants
 * are converted at the call boundary.
 */
using System;
using System.Collections;
using System.Dynamic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using ADODB;
using MSXML2;
using OrionNPMWeb;
using Scripting;
using VSFlex8L;

namespace OrionNPMWeb
{
    /// <summary>
    /// Member order fixes each method's vtable slot, so inserting, removing or reordering members
    /// sends every later call to the wrong native function. The Guid must equal the COM IID, or
    /// casting a COM object to this interface throws InvalidCastException.
    /// </summary>
    [ComImport, TypeLibType((short)0x10d0), Guid("91A0441D-8E45-4FAA-830C-9F1D37F8F840")]
    public interface _DatabaseEngine
    {
        /// <summary>
        /// InternalCall means the body is supplied by the COM object through the runtime. The
        /// DispId is only used when the same member is reached through IDispatch rather than the
        /// vtable.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030022)]
        int MaxPollsPerSecond();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030023)]
        int MaxStatPollsPerSecond();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030024)]
        int RetainDetailStats();
        [DispId(0x60030025), MethodImpl(MethodImplOptions.InternalCall)]
        int RetainHourlyStats();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030026)]
        int RetainDailyStats();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030027)]
        int RetainEvents();
        /// <summary>
        /// UnmanagedType.BStr makes the runtime convert the returned BSTR into a managed string and
        /// free the native copy.
        /// </summary>
        [DispId(0x60030028), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string CounterRollOverMethod();
        /// <summary>
        /// Both arguments are [In, Out] by reference, so any value the COM side writes into Name or
        /// Default is copied back to the caller's variables. Default may be omitted, and then its
        /// declared default is sent.
        /// </summary>
        [DispId(0x60030029), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object RetrieveNPMOption([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Name, [In, Out, MarshalAs(UnmanagedType.Struct), Optional, DefaultParameterValue("")] ref object Default);
        /// <summary>
        /// The result is a VARIANT unboxed into object, so its runtime type depends on what the COM
        /// side returns. Callers must cast or convert it themselves.
        /// </summary>
        [DispId(0x6003002a), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ExecuteScalar([In, Out, MarshalAs(UnmanagedType.BStr)] ref string SQL);
        /// <summary>
        /// Table and ByNode travel as VARIANTs by reference. ByNode may be omitted, and then false
        /// is sent.
        /// </summary>
        [DispId(0x6003002b), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object HTMLStatisticsRange([In, Out, MarshalAs(UnmanagedType.Struct)] ref object Table, [In, Out, Optional, DefaultParameterValue(false), MarshalAs(UnmanagedType.Struct)] ref object ByNode);
        [DispId(0x6003002c), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string SQLEngineVersion();
    }

    /// <summary>
    /// Each get_/set_ pair sharing one DispId forms a single COM property, and SpecialName marks
    /// them as its accessors. Every setter passes its value [In, Out] by reference, so the callee
    /// can rewrite the caller's variable.
    /// </summary>
    [ComImport, Guid("8CC18BAD-5B02-4961-BDDD-49B59EE481F0"), TypeLibType((short) 0x10d0)]
    public interface _Events
    {
        [DispId(0x6803000c), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_NetObject();
        [DispId(0x6803000c), SpecialName, MethodImpl(MethodImplOptions.InternalCall)]
        void set_NetObject([MarshalAs(UnmanagedType.Struct), In, Out] ref object p0);
        [SpecialName, DispId(0x6803000b), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_DataFormat();
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803000b)]
        void set_DataFormat([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803000a)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_MaxEvents();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803000a), SpecialName]
        void set_MaxEvents([MarshalAs(UnmanagedType.Struct), In, Out] ref object p0);
        [DispId(0x68030009), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_EventType();
        [DispId(0x68030009), SpecialName, MethodImpl(MethodImplOptions.InternalCall)]
        void set_EventType([MarshalAs(UnmanagedType.Struct), In, Out] ref object p0);
        [DispId(0x68030008), SpecialName, MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_AllowEventClear();
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030008)]
        void set_AllowEventClear([MarshalAs(UnmanagedType.Struct), Out, In] ref object p0);
        [DispId(0x68030007), SpecialName, MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_DeviceType();
        [SpecialName, DispId(0x68030007), MethodImpl(MethodImplOptions.InternalCall)]
        void set_DeviceType([MarshalAs(UnmanagedType.Struct), Out, In] ref object p0);
        [DispId(0x68030003), SpecialName, MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_ShowCleared();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68030003)]
        void set_ShowCleared([MarshalAs(UnmanagedType.Struct), Out, In] ref object p0);
        /// <summary>
        /// Takes no arguments and returns nothing, so any input it uses must come from the property
        /// setters above.
        /// </summary>
        [DispId(0x6003000d), MethodImpl(MethodImplOptions.InternalCall)]
        void SelectEvents();
        [SpecialName, DispId(0x68030002), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Filter();
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030002)]
        void set_Filter([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030010)]
        bool DoDetailReport();
        [DispId(0x60030016), MethodImpl(MethodImplOptions.InternalCall)]
        bool DoSummaryReport();
        /// <summary>
        /// The four Get…HTML methods each return a BSTR converted to a managed string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030018)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPeriodsHTML();
        [DispId(0x60030019), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetEventTypesHTML();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003001a)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetNetObjectsHTML();
        [DispId(0x6003001b), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDeviceTypesHTML();
    }

    /// <summary>
    /// Unlike the string and int members, the Parser, Range and Alignment accessors carry no
    /// MarshalAs. They are marshalled by their declared types' own interop definitions.
    /// </summary>
    [ComImport, TypeLibType((short) 0x10d0), Guid("E7206E8A-0176-4B9C-BD29-09C330C5090F")]
    public interface _FieldFormat
    {
        [SpecialName, DispId(0x68030009), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Name();
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030009)]
        void set_Name([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [SpecialName, DispId(0x68030008), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SelectionName();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030008), SpecialName]
        void set_SelectionName([In, MarshalAs(UnmanagedType.BStr), Out] ref string p0);
        [DispId(0x68030007), SpecialName, MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Header();
        [DispId(0x68030007), SpecialName, MethodImpl(MethodImplOptions.InternalCall)]
        void set_Header([In, MarshalAs(UnmanagedType.BStr), Out] ref string p0);
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030006)]
        FieldParser get_Parser();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030006), SpecialName]
        void set_Parser([In, Out] ref FieldParser p0);
        [DispId(0x68030005), SpecialName, MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_FormatString();
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030005)]
        void set_FormatString([MarshalAs(UnmanagedType.BStr), Out, In] ref string p0);
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030004)]
        ValidRange get_Range();
        [DispId(0x68030004), SpecialName, MethodImpl(MethodImplOptions.InternalCall)]
        void set_Range([Out, In] ref ValidRange p0);
        [DispId(0x68030003), SpecialName, MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Units();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68030003)]
        void set_Units([In, MarshalAs(UnmanagedType.BStr), Out] ref string p0);
        [SpecialName, DispId(0x68030002), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_HyperLink();
        [DispId(0x68030002), SpecialName, MethodImpl(MethodImplOptions.InternalCall)]
        void set_HyperLink([MarshalAs(UnmanagedType.BStr), Out, In] ref string p0);
        [DispId(0x68030001), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        AlignmentSettings get_Alignment();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030001), SpecialName]
        void set_Alignment([Out, In] ref AlignmentSettings p0);
        /// <summary>
        /// Width is a plain 32-bit int with no conversion. The setter still passes it by reference.
        /// </summary>
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030000)]
        int get_Width();
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030000)]
        void set_Width([Out, In] ref int p0);
        /// <summary>
        /// The MSXML node is passed as a COM interface pointer by reference, so the callee may
        /// replace the caller's node reference.
        /// </summary>
        [DispId(0x6003000b), MethodImpl(MethodImplOptions.InternalCall)]
        bool Load([Out, In, MarshalAs(UnmanagedType.Interface)] ref IXMLDOMNode Parent);
    }

    /// <summary>
    /// Unlike most members in this namespace, Build, GaugeStyles and LoadStyle take some parameters
    /// [In] by value, so changes made on the COM side are not copied back.
    /// </summary>
    [ComImport, TypeLibType((short) 0x10d0), Guid("845E47E0-884F-4ABD-9440-CF7FA2CF83A4")]
    public interface _Gauge
    {
        /// <summary>
        /// Send may be omitted, and then true is sent.
        /// </summary>
        [DispId(0x60030016), MethodImpl(MethodImplOptions.InternalCall)]
        void Build([In] bool Send = true);
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030007)]
        bool get_ReverseThreshhold();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030007), SpecialName]
        void set_ReverseThreshhold([Out, In] ref bool p0);
        [DispId(0x68030000), SpecialName, MethodImpl(MethodImplOptions.InternalCall)]
        bool get_CustomScales();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030000), SpecialName]
        void set_CustomScales([Out, In] ref bool p0);
        /// <summary>
        /// The result is a Scripting Dictionary returned as an interface pointer. When GaugeType is
        /// omitted, "Radial" is sent.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030019)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Dictionary GaugeStyles([MarshalAs(UnmanagedType.BStr), In] string GaugeType = "Radial");
        /// <summary>
        /// Style is [In, Out] by reference, so the COM side may rewrite the caller's string. The
        /// bool result is the COM method's own return value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003001a)]
        bool LoadStyle([MarshalAs(UnmanagedType.BStr), Out, In] ref string Style);
    }

    [TypeLibType((short)0x10d0), Guid("48E20093-21C2-484B-9020-C3CE256B15DC"), ComImport]
    public interface _HomePage
    {
        /// <summary>
        /// This is the only member, so it holds the first vtable slot after the IDispatch methods.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030001)]
        void Build();
    }

    [Guid("D5E89610-D365-4057-8994-A425CFB74576"), TypeLibType((short) 0x10d0), ComImport]
    public interface _Interface
    {
        /// <summary>
        /// TB is Optional with no declared default value, so callers may leave it out. When given,
        /// it is passed as an ADODB Recordset interface pointer.
        /// </summary>
        [DispId(0x60030015), MethodImpl(MethodImplOptions.InternalCall)]
        bool Refresh([In, MarshalAs(UnmanagedType.Interface), Optional] ADODB.Recordset TB);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030016)]
        void SetProperty([MarshalAs(UnmanagedType.BStr), In] string Property, [MarshalAs(UnmanagedType.BStr), In] string Value);
        /// <summary>
        /// Property is passed by value. Cooked and HTML default to true when omitted.
        /// </summary>
        [DispId(0x60030017), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetProperty([MarshalAs(UnmanagedType.BStr), In] string Property, [In] bool Cooked = true, [In] bool HTML = true);
        [DispId(0x60030019), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string ParseMacro([In, MarshalAs(UnmanagedType.BStr)] string Macro);
        /// <summary>
        /// This member and OrionNPMObject_Refresh have the same parameter and return shapes as
        /// GetProperty and Refresh above. They have separate DispIds and vtable slots, so they are
        /// distinct COM methods.
        /// </summary>
        [DispId(0x6003001b), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string OrionNPMObject_GetProperty([In, MarshalAs(UnmanagedType.BStr)] string Property, [In] bool Cooked = true, [In] bool HTML = true);
        [DispId(0x6003001d), MethodImpl(MethodImplOptions.InternalCall)]
        bool OrionNPMObject_Refresh();
        /// <summary>
        /// These three read-only properties have no DispId and are declared last. Their getters
        /// therefore take the final vtable slots, after OrionNPMObject_Refresh.
        /// </summary>
        int InterfaceID { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        string Name { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// Returns a Node as a COM interface pointer.
        /// </summary>
        Node Node { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    /// <summary>
    /// Extending IEnumerable lets C# foreach walk the collection through the GetEnumerator member
    /// below.
    /// </summary>
    [Guid("98EF6B70-49CA-4E9C-B255-BF3D14D6886E"), TypeLibType((short) 0x10d0), ComImport]
    public interface _Interfaces : IEnumerable
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030002)]
        void Clear();
        /// <summary>
        /// Key is a VARIANT passed by reference, so it accepts any boxed value the COM side
        /// understands.
        /// </summary>
        [DispId(0x60030003), MethodImpl(MethodImplOptions.InternalCall)]
        void Remove([Out, In, MarshalAs(UnmanagedType.Struct)] ref object Key);
        /// <summary>
        /// DispId -4 is the standard COM new-enumerator ID. The custom marshaler wraps the returned
        /// IEnumVARIANT in a managed IEnumerator, and "new" hides IEnumerable.GetEnumerator so
        /// foreach binds to this COM-backed version.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(-4), TypeLibFunc((short)0x40)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
        /// <summary>
        /// The SQL text is passed by value as a BSTR, so the caller's string is never changed by
        /// the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030006)]
        void SelectInterfaces([In, MarshalAs(UnmanagedType.BStr)] string SQL);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030007)]
        void Refresh();
    }
}
