/*
 * Managed declarations of COM interfaces that let .NET code call existing COM components: HTML
 * list builders, SQL limiting by a named limitation, display settings for a grouped field,
 * collections of layout groups and limitation types, licence and Windows service details, and a
 * menu bar. No member has a managed body. The runtime forwards each call to the COM object behind
 * the reference, so state such as a limitation's name or a group's font lives in that object and
 * is read back through the matching get_ method. The warning for public members without XML
 * documentation is turned off here and restored after the namespace.
 */
#pragma warning disable CS1591

namespace OrionNPMWeb
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using ADODB;
    using COMSVCSLib;
    
    
    /// <summary>
    /// Bound by interface ID, so casting a COM object reference to this interface asks it for this
    /// GUID. With no InterfaceType attribute the interface is treated as dual, so early-bound calls
    /// use vtable slots in declaration order; reordering, inserting or removing members would send
    /// calls to the wrong slot.
    /// </summary>
    [Guid("A3C3819A-EDB6-4A04-A183-F67F0276C5B0")]
    [TypeLibType(((short)(4304)))]
    [ComImport()]
    public interface _LimitationQuery
    {
        
        [DispId(1610809350)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Clear();

        /// <summary>
        /// Shares DispId 1745027076 with set_LimitationName, so late-bound callers see one
        /// LimitationName property, and SpecialName marks both as property accessors rather than
        /// ordinary methods.
        /// </summary>
        [DispId(1745027076)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_LimitationName();

        /// <summary>
        /// The new value is passed by reference with In and Out, so the caller must supply a
        /// variable, and the COM side may write a different string back into it when the call
        /// returns.
        /// </summary>
        [DispId(1745027076)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_LimitationName([In()] [MarshalAs(UnmanagedType.BStr)] [Out()] ref string p0);

        [DispId(1745027075)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Limitation();

        [DispId(1745027075)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_Limitation([In()] [MarshalAs(UnmanagedType.BStr)] [Out()] ref string p0);

        [DispId(1610809354)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCompleteListHTML();

        /// <summary>
        /// SQL is passed by value, unlike the setters, so the caller's variable is never replaced;
        /// the limited statement is available only as the return value.
        /// </summary>
        [DispId(1610809355)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string LimitSQL([In()] [MarshalAs(UnmanagedType.BStr)] string SQL);
    }
    
    /// <summary>
    /// A bag of display settings for one grouped field, held in the COM object: field name, header,
    /// value, link, colours, font and text styles. Each get_/set_ pair shares one DispId, and every
    /// setter follows the by-reference pattern of set_LimitationName.
    /// </summary>
    [Guid("66AA72AA-B1CF-47A4-8501-549A0106AE3C")]
    [TypeLibType(((short)(4304)))]
    [ComImport()]
    public interface _LayoutGroup
    {
        
        [DispId(1745027086)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Field();

        [DispId(1745027086)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_Field([In()] [MarshalAs(UnmanagedType.BStr)] [Out()] ref string p0);

        [DispId(1745027085)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_GroupHeader();

        [DispId(1745027085)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_GroupHeader([In()] [MarshalAs(UnmanagedType.BStr)] [Out()] ref string p0);

        /// <summary>
        /// Alignment crosses as a 16-bit short, so a value outside short's range cannot be sent or
        /// returned through this property.
        /// </summary>
        [DispId(1745027083)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        short get_Alignment();

        [DispId(1745027083)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_Alignment([In()] [Out()] ref short p0);

        [DispId(1745027082)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CurrentValue();

        [DispId(1745027082)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_CurrentValue([In()] [MarshalAs(UnmanagedType.BStr)] [Out()] ref string p0);

        [DispId(1745027081)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_WebURL();

        [DispId(1745027081)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_WebURL([In()] [MarshalAs(UnmanagedType.BStr)] [Out()] ref string p0);

        /// <summary>
        /// ForeColor and BackColor are plain 32-bit ints. Any colour encoding inside the number is
        /// applied by the COM object, not checked here.
        /// </summary>
        [DispId(1745027080)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int get_ForeColor();

        [DispId(1745027080)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_ForeColor([In()] [Out()] ref int p0);

        [DispId(1745027079)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int get_BackColor();

        [DispId(1745027079)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_BackColor([In()] [Out()] ref int p0);

        [DispId(1745027078)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        short get_FontSize();

        [DispId(1745027078)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_FontSize([In()] [Out()] ref short p0);

        [DispId(1745027077)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_FontName();

        [DispId(1745027077)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_FontName([In()] [MarshalAs(UnmanagedType.BStr)] [Out()] ref string p0);

        /// <summary>
        /// In COM interop a bool parameter or return defaults to VARIANT_BOOL marshaling. The
        /// managed side still sees ordinary true and false for this flag and the four font-style
        /// flags below.
        /// </summary>
        [DispId(1745027076)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool get_Transparent();

        [DispId(1745027076)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_Transparent([In()] [Out()] ref bool p0);

        [DispId(1745027075)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool get_FontBold();

        [DispId(1745027075)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_FontBold([In()] [Out()] ref bool p0);

        [DispId(1745027074)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool get_FontItalic();

        [DispId(1745027074)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_FontItalic([In()] [Out()] ref bool p0);

        [DispId(1745027073)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool get_FontUnderline();

        [DispId(1745027073)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_FontUnderline([In()] [Out()] ref bool p0);

        [DispId(1745027072)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool get_FontStrike();

        [DispId(1745027072)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_FontStrike([In()] [Out()] ref bool p0);
    }
    
    /// <summary>
    /// Extends IEnumerable, so a foreach over the collection reaches the COM enumerator declared at
    /// the end of this interface.
    /// </summary>
    [Guid("656EF164-3B4B-4FE5-847B-3CA57325F364")]
    [TypeLibType(((short)(4304)))]
    [ComImport()]
    public interface _LayoutGroups : IEnumerable
    {
        
        /// <summary>
        /// The group is passed by reference, so the argument must be a variable the COM side may
        /// overwrite. The collection's group comes back separately as the return value.
        /// </summary>
        [DispId(1610809345)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        LayoutGroup Add([In()] [Out()] [MarshalAs(UnmanagedType.Interface)] ref LayoutGroup LayoutGroup);

        [DispId(1610809346)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Clear();

        /// <summary>
        /// Key is marshaled as a VARIANT, so any value that converts to a VARIANT, such as an int
        /// or a string, can be passed; how the key is matched is decided by the COM object.
        /// </summary>
        [DispId(1610809347)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Remove([In()] [Out()] [MarshalAs(UnmanagedType.Struct)] ref object Key);
        
        /// <summary>
        /// DispId -4 is the standard COM identifier for a collection's enumerator. The custom
        /// marshaler wraps the returned enumerator as a .NET IEnumerator, and 'new' hides the
        /// inherited IEnumerable method so calls bind to this slot. The marshaler's assembly must
        /// load at run time for enumeration to work.
        /// </summary>
        [DispId(-4)]
        [TypeLibFunc(((short)(64)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler" +
            ", CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11" +
            "d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();
    }
    
    [Guid("8DEF5E12-3C83-45C2-9B0E-982FB1005515")]
    [TypeLibType(((short)(4304)))]
    [ComImport()]
    public interface _LimitationType
    {
        [DispId(1610809354)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Delete();

        /// <summary>
        /// TB is an optional ADODB Recordset passed by reference, so a caller can hand over a
        /// recordset or leave it out; the bool result comes from the COM object.
        /// </summary>
        [DispId(1610809356)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Refresh([In()] [Out()] [Optional()] [MarshalAs(UnmanagedType.Interface)] ref Recordset TB);

        [DispId(1610809357)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Sync();

        /// <summary>
        /// AccountID and Definition are passed by value as BSTRs. ExcludeIndex is a 16-bit short
        /// marked Optional.
        /// </summary>
        [DispId(1610809358)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLimitationSelectionHTML([In()] [MarshalAs(UnmanagedType.BStr)] string AccountID, [In()] [MarshalAs(UnmanagedType.BStr)] string Definition, [Optional()] [In()] short ExcludeIndex);
    }
    
    /// <summary>
    /// Has the same Refresh and Sync call shapes as _LimitationType but different DispIds, so a
    /// late-bound call made against one interface's IDs will not land on the other's methods.
    /// </summary>
    [Guid("97B58BC3-3B8F-48E7-8C16-BA4F468C08B5")]
    [TypeLibType(((short)(4304)))]
    [ComImport()]
    public interface _Limitation
    {
        
        [DispId(1610809355)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Refresh([In()] [Out()] [Optional()] [MarshalAs(UnmanagedType.Interface)] ref Recordset TB);

        [DispId(1610809356)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Sync();

        [DispId(1610809357)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string CompleteList();
    }
    
    [Guid("8547A297-C03D-48D4-A3AC-D41965FBDFEE")]
    [TypeLibType(((short)(4304)))]
    [ComImport()]
    public interface _LicenseDetails
    {
        
        /// <summary>
        /// Licensed and LicenseKey are VARIANT-typed, so they arrive as object. Callers must check
        /// the runtime type before converting, and writing goes through a ref object variable.
        /// </summary>
        [DispId(1745027103)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_Licensed();

        [DispId(1745027103)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_Licensed([In()] [Out()] [MarshalAs(UnmanagedType.Struct)] ref object p0);

        [DispId(1745027078)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_LicenseKey();

        [DispId(1745027078)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_LicenseKey([In()] [Out()] [MarshalAs(UnmanagedType.Struct)] ref object p0);

        [DispId(1610809376)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string FileVersionsHTML();

        [DispId(1610809377)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string ServicesHTML();

        /// <summary>
        /// Each service-control method takes the service name by reference, so a string variable is
        /// needed, and the COM side may change its contents on return.
        /// </summary>
        [DispId(1610809378)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void StopService([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string ServiceName);

        [DispId(1610809379)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void StartService([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string ServiceName);

        [DispId(1610809380)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void PauseService([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string ServiceName);

        [DispId(1610809381)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ResumeService([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string ServiceName);

        /// <summary>
        /// Looks a service up by name and returns it as a SWServices.WinService interface
        /// reference.
        /// </summary>
        [DispId(1610809382)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        SWServices.WinService FindService([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string ServiceName);
    }
    
    /// <summary>
    /// A second enumerable COM collection, with the same Clear, Remove and enumerator pattern as
    /// _LayoutGroups, plus creation, refresh, HTML and selection calls.
    /// </summary>
    [Guid("B329B872-B655-419C-AF07-34A31622EE8C")]
    [TypeLibType(((short)(4304)))]
    [ComImport()]
    public interface _LimitationTypes : IEnumerable
    {
        
        /// <summary>
        /// Name, Table, Field and Method are required. Description is marked Optional, and the
        /// created type is returned as a LimitationType.
        /// </summary>
        [DispId(1610809346)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        LimitationType NewLimitationType([In()] [MarshalAs(UnmanagedType.BStr)] string Name, [In()] [MarshalAs(UnmanagedType.BStr)] string Table, [In()] [MarshalAs(UnmanagedType.BStr)] string Field, [In()] [MarshalAs(UnmanagedType.BStr)] string Method, [Optional()] [In()] [MarshalAs(UnmanagedType.BStr)] string Description);

        [DispId(1610809347)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Clear();

        [DispId(1610809348)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Remove([In()] [Out()] [MarshalAs(UnmanagedType.Struct)] ref object Key);
        
        [DispId(-4)]
        [TypeLibFunc(((short)(64)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler" +
            ", CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11" +
            "d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();

        /// <summary>
        /// IncludeAdvanced is an optional bool passed by reference, so when supplied it must be a
        /// variable the COM side may overwrite.
        /// </summary>
        [DispId(1610809351)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Refresh([In()] [Out()] [Optional()] ref bool IncludeAdvanced);

        [DispId(1610809352)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Sync();

        /// <summary>
        /// The selected type is identified by a 32-bit ID passed by value, and the HTML is built by
        /// the COM object.
        /// </summary>
        [DispId(1610809353)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLimitationsHTML([In()] int SelectedLimitationTypeID);

        [DispId(1610809354)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SelectLimitationAction();

        [DispId(1610809355)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SelectViewLimitationAction();

        [DispId(1610809356)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SelectAccountLimitationAction();

        /// <summary>
        /// Returns the LimitationType for the given 32-bit ID as an interface reference.
        /// </summary>
        [DispId(1610809357)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        LimitationType SelectLimitationTypeByID([In()] int LimitationTypeID);
    }
    
    /// <summary>
    /// Menu bar rendering calls; each takes at most one bool and returns nothing, so any output is
    /// held or written by the COM object.
    /// </summary>
    [Guid("610B05B9-69EE-47C9-A6ED-C6A89646C6F1")]
    [TypeLibType(((short)(4304)))]
    [ComImport()]
    public interface _MenuBar
    {
        
        /// <summary>
        /// IncludeTabs defaults to true, so a C# call Build() passes true.
        /// </summary>
        [DispId(1610809348)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Build([In()] bool IncludeTabs = true);

        [DispId(1610809351)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BuildLogo();

        [DispId(1610809352)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BuildTabs();

        /// <summary>
        /// WithLogo defaults to false, so BuildMenuBar() without an argument passes false.
        /// </summary>
        [DispId(1610809353)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BuildMenuBar([In()] bool WithLogo = false);

        [DispId(1610809354)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BuildMenuItemList();

        [DispId(1610809355)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Refresh();

        [DispId(1610809356)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Sync();

        [DispId(1610809359)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void EditMenuBarAction();

        [DispId(1610809360)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SelectMenuItemsAction();
    }
}
#pragma warning restore CS1591
