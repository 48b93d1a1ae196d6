/*
 * Declares managed views of COM interfaces so .NET code can call objects from a COM server:
 * resource lists, SQL-backed resources, sample sizes, a server application object, settings and
 * style sheets. No logic lives here. Each ComImport interface is bound by GUID to an existing COM
 * type, and the runtime marshaller converts strings to BSTRs, objects to VARIANTs and enumerators
 * to IEnumerator as each MarshalAs attribute specifies. The collection interfaces return their
 * items through GetEnumerator, so they work with foreach. Properties appear as get_/set_ method
 * pairs that share one DispId, and the setters take their value by reference.
 */
namespace OrionNPMWeb
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// With no InterfaceType attribute the runtime treats this interface as dual and calls members
    /// through the vtable in declaration order, so reordering or inserting members changes which
    /// native method runs.
    /// </summary>
    [ComImport, TypeLibType((short) 4304), Guid("F80914FB-E7D8-4F65-B664-7D0DE18D8D93")]
    public interface _Resources : System.Collections.IEnumerable
    {
        /// <summary>
        /// Column is a 16-bit short, so values above 32767 cannot be passed; the new Resource
        /// arrives as a COM interface pointer wrapped by the runtime.
        /// </summary>
        [DispId(0x60030003)] [return: MarshalAs(UnmanagedType.Interface)]
        Resource NewResource([In, MarshalAs(UnmanagedType.BStr)] string ResourceName, [In, MarshalAs(UnmanagedType.BStr)] string ResourceFile, [In] short Column);
        [DispId(0x60030004)]
        void Clear();
        [DispId(0x60030005)]
        void RePosition();
        /// <summary>
        /// Key is marshalled as a VARIANT and passed by reference, so the caller must supply a
        /// variable, and the server may overwrite it.
        /// </summary>
        [DispId(0x60030006)]
        void Remove([MarshalAs(UnmanagedType.Struct), In, Out] ref object Key);
        /// <summary>
        /// DispId -4 is the standard COM slot for the new-enumerator member; the custom marshaller
        /// wraps the returned IEnumVARIANT as a .NET IEnumerator, which is what lets foreach walk
        /// the collection.
        /// </summary>
        [TypeLibFunc((short) 0x40), DispId(-4)] [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();
        [DispId(0x60030009)]
        void Refresh();
        [DispId(0x6003000a)]
        void Sync();
        /// <summary>
        /// Each Shift method takes the id by reference, so it must be called with an int variable
        /// rather than a constant, and that variable may hold a changed value afterwards.
        /// </summary>
        [DispId(0x6003000b)]
        void ShiftResourceUp([In, Out] ref int ResourceID);
        [DispId(0x6003000c)]
        void ShiftResourceDown([In, Out] ref int ResourceID);
        [DispId(0x6003000d)]
        void ShiftResourceToTop([In, Out] ref int ResourceID);
        [DispId(0x6003000e)]
        void ShiftResourceToBottom([In, Out] ref int ResourceID);
    }

    [ComImport, TypeLibType((short) 4304), Guid("6B8163BB-CDBF-4C99-A0C9-8297268F1246")]
    public interface _SQLResource
    {
        /// <summary>
        /// The getter and setter share DispId 0x68030008, which makes them the two halves of one
        /// COM property.
        /// </summary>
        [DispId(0x68030008)]
        bool get_ApplyLimitation();
        [DispId(0x68030008)]
        void set_ApplyLimitation([In, Out] ref bool p0);
        [DispId(0x68030007)] [return: MarshalAs(UnmanagedType.BStr)]
        string get_SortBy();
        [DispId(0x68030007)]
        void set_SortBy([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x68030006)] [return: MarshalAs(UnmanagedType.BStr)]
        string get_SQL();
        [DispId(0x68030006)]
        void set_SQL([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// A false result comes back as a plain bool, not an exception, so callers must check it;
        /// only a failing HRESULT would throw.
        /// </summary>
        [DispId(0x6003000a)]
        bool Execute();
        /// <summary>
        /// The SQL text is passed by reference and the result returns as a VARIANT, so its .NET
        /// type depends on the value the server yields, and an empty VARIANT becomes null.
        /// </summary>
        [DispId(0x6003000b)] [return: MarshalAs(UnmanagedType.Struct)]
        object ExecuteScalar([In, Out, MarshalAs(UnmanagedType.BStr)] ref string SQL);
        [DispId(0x6003000c)]
        void MoveNext();
        [DispId(0x6003000d)]
        void MoveFirst();
        /// <summary>
        /// Returns an ADODB Fields collection as a COM interface pointer, so column values are read
        /// through the ADODB library.
        /// </summary>
        [DispId(0x6003000e)] [return: MarshalAs(UnmanagedType.Interface)]
        ADODB.Fields Fields();
        [DispId(0x60030010)] [return: MarshalAs(UnmanagedType.BStr)]
        string GroupStatus([In] short index);
        [DispId(0x60030011)]
        short GroupFooter();
        [DispId(0x60030012)]
        bool GenerateDetail();
        [DispId(0x60030013)]
        short GroupHeader();
        [DispId(0x60030014)] [return: MarshalAs(UnmanagedType.BStr)]
        string GroupName([In] short index);
        [DispId(0x60030015)]
        short GroupCount([In] short index);
        [DispId(0x60030016)] [return: MarshalAs(UnmanagedType.BStr)]
        string GroupValue([In] short index);
        [DispId(0x60030017)] [return: MarshalAs(UnmanagedType.BStr)]
        string GetPeriodsHTML();
        /// <summary>
        /// Cooked defaults to true, so GetProperty(name) and GetProperty(name, true) send the same
        /// call.
        /// </summary>
        [DispId(0x60030018)] [return: MarshalAs(UnmanagedType.BStr)]
        string GetProperty([In, MarshalAs(UnmanagedType.BStr)] string Property, [In] bool Cooked = true);
        [DispId(0x60030019)]
        void InsertGroupingJava();
        [DispId(0x6003001a)] [return: MarshalAs(UnmanagedType.BStr)]
        string GetPropertyHTMLDropdown([In, Out, MarshalAs(UnmanagedType.BStr)] ref string FieldList, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string SelectedItem);
        /// <summary>
        /// Unlike ExecuteScalar, this method takes SQL by value, so a string literal works and the
        /// caller's variable is never changed.
        /// </summary>
        [DispId(0x6003001c)] [return: MarshalAs(UnmanagedType.Struct)]
        object ApplyCustomLimitation([In, MarshalAs(UnmanagedType.BStr)] string SQL);
    }

    /// <summary>
    /// IsAlias sends the sample name as a BSTR and returns the server's bool answer.
    /// </summary>
    [ComImport, TypeLibType((short) 4304), Guid("A6C48383-72DF-4563-AB7E-74C619E17FDE")]
    public interface _SampleSize
    {
        [DispId(0x60030004)]
        bool IsAlias([In, MarshalAs(UnmanagedType.BStr)] string SampleName);
    }

    [ComImport, TypeLibType((short) 4304), Guid("E26C1611-DC0D-4CAA-AE0F-629A38F1C5B9")]
    public interface _SampleSizes : System.Collections.IEnumerable
    {
        /// <summary>
        /// Minutes is a 32-bit int, so sizes up to 2147483647 minutes fit; the new item returns as
        /// a SampleSize interface.
        /// </summary>
        [DispId(0x60030001)] [return: MarshalAs(UnmanagedType.Interface)]
        SampleSize Add([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, MarshalAs(UnmanagedType.BStr)] string GraphName, [In] int Minutes, [In, MarshalAs(UnmanagedType.BStr)] string WebName);
        [DispId(0x60030002)]
        void Remove([MarshalAs(UnmanagedType.Struct), In, Out] ref object Key);
        /// <summary>
        /// This uses the same enumerator wiring as _Resources, so foreach yields each item typed as
        /// object, which needs a cast.
        /// </summary>
        [TypeLibFunc((short) 0x40), DispId(-4)] [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();
        [DispId(0x60030005)]
        void Refresh();
        [DispId(0x60030006)] [return: MarshalAs(UnmanagedType.Interface)]
        SampleSize GetSample([In, MarshalAs(UnmanagedType.BStr)] string SampleName);
    }

    [ComImport, Guid("95E32965-1FB6-4F4C-8F3E-78445C7F034A"), TypeLibType((short) 4304)]
    public interface _ServerApplication
    {
        /// <summary>
        /// TB is marked optional, so C# callers may omit it and call Refresh().
        /// </summary>
        [DispId(0x60030011)]
        bool Refresh([In, Optional, MarshalAs(UnmanagedType.Interface)] ADODB.Recordset TB);
        /// <summary>
        /// Cooked and HTML both default to true, so GetProperty(p) equals GetProperty(p, true,
        /// true); OrionNPMObject_GetProperty has the same parameters and defaults.
        /// </summary>
        [DispId(0x60030012)] [return: MarshalAs(UnmanagedType.BStr)]
        string GetProperty([In, MarshalAs(UnmanagedType.BStr)] string Property, [In] bool Cooked = true, [In] bool HTML = true);
        [DispId(0x60030014)] [return: MarshalAs(UnmanagedType.BStr)]
        string OrionNPMObject_GetProperty([In, MarshalAs(UnmanagedType.BStr)] string Property, [In] bool Cooked = true, [In] bool HTML = true);
        [DispId(0x60030016)]
        bool OrionNPMObject_Refresh();
        [DispId(0x60030017)] [return: MarshalAs(UnmanagedType.BStr)]
        string ParseMacro([In, MarshalAs(UnmanagedType.BStr)] string Macro);
    }

    [ComImport, Guid("0DC963A3-C04F-4494-8B96-92A7B728477E"), TypeLibType((short) 4304)]
    public interface _Settings
    {
        [DispId(0x60030015)]
        void SaveSetting([In, MarshalAs(UnmanagedType.BStr)] string SettingID, [In, MarshalAs(UnmanagedType.BStr)] string Value);
        /// <summary>
        /// Default travels as a VARIANT, so a value of any type can be given, and the returned
        /// VARIANT's .NET type depends on what the server hands back.
        /// </summary>
        [DispId(0x60030016)] [return: MarshalAs(UnmanagedType.Struct)]
        object LookupSetting([In, MarshalAs(UnmanagedType.BStr)] string SettingID, [In, MarshalAs(UnmanagedType.Struct)] object Default);
        [DispId(0x60030017)] [return: MarshalAs(UnmanagedType.Struct)]
        object GetSetting([In, MarshalAs(UnmanagedType.BStr)] string SettingID, [In, MarshalAs(UnmanagedType.Struct)] object Default);
        [DispId(0x68030012)]
        double get_NextCacheClear();
        [DispId(0x68030012)]
        void set_NextCacheClear([In, Out] ref double p0);
        /// <summary>
        /// Cache timeouts are 16-bit shorts, so 32767 is the largest value a setter can send, and
        /// each setter needs a variable, e.g. short t = 30; set_MapCacheTimeout(ref t).
        /// </summary>
        [DispId(0x68030011)]
        short get_MapCacheTimeout();
        [DispId(0x68030011)]
        void set_MapCacheTimeout([In, Out] ref short p0);
        [DispId(0x68030010)]
        short get_ObjectCacheTimeout();
        [DispId(0x68030010)]
        void set_ObjectCacheTimeout([In, Out] ref short p0);
        [DispId(0x6803000f)]
        short get_GaugeCacheTimeout();
        [DispId(0x6803000f)]
        void set_GaugeCacheTimeout([In, Out] ref short p0);
        [DispId(0x6803000e)]
        short get_ReportCacheTimeout();
        [DispId(0x6803000e)]
        void set_ReportCacheTimeout([In, Out] ref short p0);
        [DispId(0x6803000d)]
        short get_ChartCacheTimeout();
        [DispId(0x6803000d)]
        void set_ChartCacheTimeout([In, Out] ref short p0);
        [DispId(0x6803000c)] [return: MarshalAs(UnmanagedType.BStr)]
        string get_FontSize();
        [DispId(0x6803000c)]
        void set_FontSize([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// MaxEvents is a VARIANT rather than a number, so the getter may return any boxed type,
        /// and callers should convert the value rather than cast it directly.
        /// </summary>
        [DispId(0x68030008)] [return: MarshalAs(UnmanagedType.Struct)]
        object get_MaxEvents();
        [DispId(0x68030008)]
        void set_MaxEvents([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        [DispId(0x60030018)]
        void Refresh();
        [DispId(0x60030019)]
        void UpdateSettingsAction();
        [DispId(0x6003001a)] [return: MarshalAs(UnmanagedType.BStr)]
        string GetFontSizeHTML();
        [DispId(0x6003001b)] [return: MarshalAs(UnmanagedType.BStr)]
        string GetThreshholdsHTML([In, Out, MarshalAs(UnmanagedType.Struct)] ref object Pattern);
        /// <summary>
        /// Name and Default are both passed by reference; Default is marked optional, with an
        /// empty-string default recorded in metadata.
        /// </summary>
        [DispId(0x6003001c)] [return: MarshalAs(UnmanagedType.Struct)]
        object RetrieveOption([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Name, [Optional, DefaultParameterValue(""), In, Out, MarshalAs(UnmanagedType.Struct)] ref object Default);
        [DispId(0x6003001d)]
        void SaveOption([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Name, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Value);
    }

    [ComImport, Guid("9A9E2BB5-ECD0-4793-92AB-2DA188D3CE5F"), TypeLibType((short) 4304)]
    public interface _StyleSheets : System.Collections.IEnumerable
    {
        /// <summary>
        /// As in the other collections, only enumeration and Refresh are exposed, so items are
        /// reached solely through foreach.
        /// </summary>
        [DispId(-4), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();
        [DispId(0x60030006)]
        void Refresh();
    }
}
