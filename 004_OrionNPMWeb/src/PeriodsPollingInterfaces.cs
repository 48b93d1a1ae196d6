/*
 * Declares managed views of COM interfaces so .NET code can call into a COM type library for time
 * periods, pie charts, polling engines and profiles. Each interface is a ComImport declaration
 * with no managed body; the runtime sends every call to the COM object through the interface GUID
 * and the DispId on each member. Member order and attributes must match the type library, because
 * declaration order sets the vtable slots of these interfaces.
 */
namespace OrionNPMWeb
{
    using System;
    using System.Collections;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// The Guid must equal the interface ID in the type library; with a different value, casting a
    /// COM object to this interface fails at run time.
    /// </summary>
    [TypeLibType(4304), Guid("17D50599-689A-4FFF-8611-66124C39AEE6")]
    [ComImport]
    public interface _Periods : IEnumerable
    {
        [DispId(1610809346)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Clear();
        /// <summary>
        /// Key travels as a VARIANT by reference, so the COM side can read it and may also write
        /// back into the caller's variable.
        /// </summary>
        [DispId(1610809347)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Remove([In, Out, MarshalAs(UnmanagedType.Struct)] ref object Key);
        /// <summary>
        /// DispId -4 is the standard enumerator slot, and the custom marshaler wraps the returned
        /// IEnumVARIANT as an IEnumerator so a foreach over the collection works; new hides the
        /// inherited IEnumerable member.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-4)]
        [TypeLibFunc(0x40)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
        [DispId(1610809350)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Refresh();
        [DispId(1610809351)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Period GetPeriod([In][MarshalAs(UnmanagedType.BStr)] string PeriodName);
        [DispId(1610809352)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        string GetPeriodsHTML([In][MarshalAs(UnmanagedType.BStr)] string Name, [In][MarshalAs(UnmanagedType.BStr)] string Selected);
        /// <summary>
        /// The DateTime travels as a COM DATE, so its range and precision are those of that type
        /// rather than the full DateTime range.
        /// </summary>
        [DispId(1610809353)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        DateTime Period2DateTime([In][MarshalAs(UnmanagedType.BStr)] string PeriodName);
        /// <summary>
        /// Every argument is passed by reference and marked In and Out, so the call fills the
        /// caller's variables. The last three are optional in the type library, but C# still needs
        /// a variable for each ref argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809354)]
        void Parse([In, Out, MarshalAs(UnmanagedType.BStr)] ref string PeriodName, [In, Out] ref DateTime PeriodBegin, [In, Out] ref DateTime PeriodEnd, [In, Out, Optional] ref short SampleSize, [In, Out, Optional, MarshalAs(UnmanagedType.BStr)] ref string SampleName, [In, Out, Optional] ref bool IsCustom);
        [DispId(1610809355)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GenerateSelectionList([In, Optional, MarshalAs(UnmanagedType.BStr)] string Selection);
    }

    [ComImport, TypeLibType(4304), Guid("EFABD5CB-F8B2-48C1-97A9-4A81E0069A2B")]
    public interface _PieChart
    {
        /// <summary>
        /// Each property is split into get_ and set_ methods marked SpecialName that share one
        /// DispId; both halves must keep the same DispId for dispatch calls to reach the same
        /// property.
        /// </summary>
        [DispId(0x68030013)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        string get_Title();
        /// <summary>
        /// The setter takes its value by reference, so a variable is needed even when assigning a
        /// constant, and the COM side may alter it.
        /// </summary>
        [SpecialName, DispId(0x68030013)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_Title([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(0x68030012)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SubTitle();
        [DispId(0x68030012)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_SubTitle([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030011)]
        string get_SubTitle2();
        [DispId(0x68030011)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_SubTitle2([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x68030010)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [SpecialName]
        string get_Footer();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(0x68030010)]
        void set_Footer([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x6803000f)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [SpecialName]
        string get_Footer2();
        [SpecialName]
        [DispId(0x6803000f)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_Footer2([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x6803000d)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool get_Legend();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6803000d)]
        [SpecialName]
        void set_Legend([In, Out] ref bool p0);
        [SpecialName]
        [DispId(0x6803000c)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool get_Flat();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(0x6803000c)]
        void set_Flat([In, Out] ref bool p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6803000b)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [SpecialName]
        string get_Group();
        [SpecialName]
        [DispId(0x6803000b)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_Group([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [SpecialName]
        [DispId(0x68030009)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ChartID();
        [SpecialName]
        [DispId(0x68030009)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_ChartID([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [SpecialName]
        [DispId(0x68030003)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Slices();
        [SpecialName]
        [DispId(0x68030003)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_Slices([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// StartColor is a 16-bit short, so values outside -32768 to 32767 cannot be passed.
        /// </summary>
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x68030002)]
        short get_StartColor();
        [DispId(0x68030002)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_StartColor([In, Out] ref short p0);
        /// <summary>
        /// The result comes back as a VARIANT unpacked into object, so callers must check its
        /// runtime type before using it.
        /// </summary>
        [DispId(0x60030014)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object AddSlice([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Slice);
        /// <summary>
        /// SelectChart, CacheChart, SendChart and Build take no arguments and return nothing; any
        /// work they do is in the COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030015)]
        void SelectChart();
        [DispId(0x60030017)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CacheChart();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030018)]
        void SendChart();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030019)]
        void Build();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030024)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFontSizeHTML();
        /// <summary>
        /// Returns the ASP Session object as an interface pointer from ASPTypeLibrary, not a
        /// managed session.
        /// </summary>
        [DispId(0x6003002d)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ASPTypeLibrary.Session Session();
    }

    [TypeLibType(4304), ComImport, Guid("B5E2FCFA-AAC7-49CF-9726-E718139E5E21")]
    public interface _PollingEngine
    {
        /// <summary>
        /// EngineID uses the same get_ and set_ pattern with a shared DispId; the setter takes the
        /// int by reference.
        /// </summary>
        [DispId(0x68030008)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        int get_EngineID();
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x68030008)]
        void set_EngineID([In, Out] ref int p0);
        /// <summary>
        /// Both arguments are passed by reference; Cooked is a VARIANT with a default of true, and
        /// the value comes back as a VARIANT whose type depends on the property asked for.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6003000b)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetProperty([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Property, [In, Out, DefaultParameterValue(true), Optional, MarshalAs(UnmanagedType.Struct)] ref object Cooked);
        /// <summary>
        /// The Recordset argument is optional; the bool result is whatever the COM method reports.
        /// </summary>
        [DispId(0x6003000c)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Refresh([In, Optional, MarshalAs(UnmanagedType.Interface)] ADODB.Recordset TB);
    }

    /// <summary>
    /// This collection exposes only enumeration and Refresh, so items are reached by iterating, not
    /// by key.
    /// </summary>
    [ComImport, TypeLibType(4304), Guid("E54E74C0-BD98-4D4D-9C6F-6AE18A3B1A8D")]
    public interface _PollingEngines : IEnumerable
    {
        /// <summary>
        /// Same enumerator pattern as the periods collection: DispId -4 plus the marshaler turn the
        /// COM enumerator into an IEnumerator.
        /// </summary>
        [TypeLibFunc(0x40)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
        [DispId(0x60030005)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Refresh();
    }

    [ComImport, Guid("104FA254-F7D5-4FC2-98FE-EFB4A3B50905"), TypeLibType(4304)]
    public interface _QOSProfile
    {
        [DispId(0x60030003)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Refresh([In, Optional, MarshalAs(UnmanagedType.Interface)] ADODB.Recordset TB);
        /// <summary>
        /// Unlike the polling engine version, every argument here is passed by value with defaults
        /// of true, and the result is marshaled as a BSTR string rather than a VARIANT.
        /// </summary>
        [DispId(0x60030004)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetProperty([In, MarshalAs(UnmanagedType.BStr)] string Property, [In, Optional, DefaultParameterValue(true)] bool Cooked, [In, Optional, DefaultParameterValue(true)] bool HTML);
    }
}
