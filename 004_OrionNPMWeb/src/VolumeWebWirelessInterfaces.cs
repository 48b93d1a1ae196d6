#pragma warning disable 1591

namespace OrionNPMWeb
{
    /// <summary>
    /// Managed view of a volume object. ComImport with this Guid makes the runtime query the COM
    /// object for exactly this IID, so the Guid must stay equal to the type library's interface ID
    /// or every cast fails. TypeLibType 4304 combines FDispatchable, FNonExtensible, FDual and
    /// FHidden. Because no InterfaceType attribute is given, the runtime treats the interface as
    /// dual, so the declaration order of the members below fixes their vtable slots. Inserting,
    /// removing or reordering a member would send every later call to the wrong slot.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4304)))]
    [System.Runtime.InteropServices.GuidAttribute("38CD7FB9-3899-486F-A3F4-B4E2DE9FE613")]
    public interface _Volume
    {
        
        /// <summary>
        /// Returns a bool success flag. TB is marked Optional and is marshaled as a COM interface
        /// pointer, so a C# caller may leave it out. The DispId must match the type library for
        /// late-bound callers; the same number appears on other interfaces in this file, which is
        /// fine because dispatch IDs are scoped per interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809361)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool Refresh(
                    [System.Runtime.InteropServices.Optional()] 
                    [System.Runtime.InteropServices.InAttribute()] 
                    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] 
                    ADODB.Recordset TB);
        
        /// <summary>
        /// Both arguments are In-only BSTRs, so nothing the COM object does to them is copied back
        /// to the caller. No result is returned; a failing HRESULT surfaces as an exception because
        /// PreserveSig is not set.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809362)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetProperty(
                    [System.Runtime.InteropServices.InAttribute()] 
                    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                    string Property, 
                    [System.Runtime.InteropServices.InAttribute()] 
                    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                    string Value);
        
        /// <summary>
        /// Cooked and HTML default to true, so GetProperty("Name") sends true for both flags. The
        /// BSTR result is converted into a managed string before it returns.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809363)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string GetProperty(
                    [System.Runtime.InteropServices.InAttribute()] 
                    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                    string Property, 
                    [System.Runtime.InteropServices.InAttribute()] 
                    bool Cooked = true, 
                    [System.Runtime.InteropServices.InAttribute()] 
                    bool HTML = true);
        
        /// <summary>
        /// Has the same parameter shape and defaults as GetProperty, but its own DispId and vtable
        /// slot make it a separate COM member. Swapping its position with GetProperty would
        /// silently route each call to the other method.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809365)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string OrionNPMObject_GetProperty(
                    [System.Runtime.InteropServices.InAttribute()] 
                    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                    string Property, 
                    [System.Runtime.InteropServices.InAttribute()] 
                    bool Cooked = true, 
                    [System.Runtime.InteropServices.InAttribute()] 
                    bool HTML = true);
        
        /// <summary>
        /// Unlike Refresh above, this takes no recordset argument; it still reports success as a
        /// bool.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809367)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool OrionNPMObject_Refresh();
        
        /// <summary>
        /// Sends one BSTR in and returns one BSTR. The input is In-only, so the caller's string is
        /// never changed.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809368)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string ParseMacro(
                    [System.Runtime.InteropServices.InAttribute()] 
                    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                    string Macro);
    }

    /// <summary>
    /// Collection interface for volumes, with the same Guid and dual-layout rules as _Volume.
    /// Inheriting IEnumerable lets C# code iterate the COM collection with foreach through the
    /// GetEnumerator member below.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4304)))]
    [System.Runtime.InteropServices.GuidAttribute("ACF09081-A44B-4B9D-AAAC-F2E008D5F065")]
    public interface _Volumes : System.Collections.IEnumerable
    {
        
        /// <summary>
        /// Takes no arguments and returns nothing. A failing HRESULT from the object is raised as
        /// an exception.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809346)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Clear();
        
        /// <summary>
        /// Key is marshaled as a VARIANT (UnmanagedType.Struct) and is marked both In and Out, so
        /// it must be passed as a variable. Any value the callee writes back is copied into that
        /// variable, for example object key = 3; Remove(ref key) may leave key changed after the
        /// call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809347)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Remove(
                    [System.Runtime.InteropServices.InAttribute()] 
                    [System.Runtime.InteropServices.OutAttribute()] 
                    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] 
                    ref object Key);
        
        /// <summary>
        /// DispId -4 is the standard DISPID_NEWENUM, and TypeLibFunc 64 is FHidden. The custom
        /// marshaler wraps the IEnumVARIANT that the COM object returns as a .NET IEnumerator,
        /// which is what makes foreach over _Volumes work. Items arrive typed as object and must be
        /// cast by the caller.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshale" +
            "r, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a" +
            "")]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        System.Collections.IEnumerator GetEnumerator();
        
        /// <summary>
        /// Takes one SQL text as an In-only BSTR and returns nothing. Any result of the selection
        /// stays inside the COM object and is not handed back through this call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809350)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SelectVolumes(
                    [System.Runtime.InteropServices.InAttribute()] 
                    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                    string SQL);
        
        /// <summary>
        /// This parameterless void Refresh belongs to the collection and is a different COM member
        /// from _Volume.Refresh, which takes a recordset and returns bool.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809351)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Refresh();
    }

    /// <summary>
    /// Web report interface, with the same Guid and dual-layout rules as the interfaces above. Its
    /// properties are declared as explicit get_/set_ method pairs marked SpecialName instead of C#
    /// properties. Each pair shares one DispId because COM tells a getter from a setter by invoke
    /// kind rather than by ID, so both halves must keep the same number.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4304)))]
    [System.Runtime.InteropServices.GuidAttribute("D103A126-AD7B-4B2F-B1D2-60B7F95179B8")]
    public interface _WebReport
    {
        
        /// <summary>
        /// Getter half of ReportName; returns the BSTR as a managed string.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027084)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string get_ReportName();
        
        /// <summary>
        /// RHS is a ref BSTR marked In and Out, so the caller must pass a string variable. Whatever
        /// the object leaves in it after the call is copied back into that variable.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027084)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_ReportName(
                            [System.Runtime.InteropServices.InAttribute()] 
                            [System.Runtime.InteropServices.OutAttribute()] 
                            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                            ref string RHS);
        
        /// <summary>
        /// Getter half of Title. It shares DispId 1745027083 with set_Title, which follows it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027083)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string get_Title();
        
        /// <summary>
        /// Setter for Title, with the same by-reference In/Out contract as set_ReportName: pass a
        /// variable, not a literal.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027083)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_Title(
                       [System.Runtime.InteropServices.InAttribute()] 
                       [System.Runtime.InteropServices.OutAttribute()] 
                       [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                       ref string RHS);
        
        /// <summary>
        /// Getter half of SubTitle. Its getter and setter pair on DispId 1745027082.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027082)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string get_SubTitle();
        
        /// <summary>
        /// Setter for SubTitle. The string is marshaled both ways, so the caller's variable may
        /// change after the call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027082)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_SubTitle(
                          [System.Runtime.InteropServices.InAttribute()] 
                          [System.Runtime.InteropServices.OutAttribute()] 
                          [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                          ref string RHS);
        
        /// <summary>
        /// Getter half of Footer, using DispId 1745027081.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027081)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string get_Footer();
        
        /// <summary>
        /// Setter for Footer, passed by reference as a BSTR like the other setters of this
        /// interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027081)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_Footer(
                        [System.Runtime.InteropServices.InAttribute()] 
                        [System.Runtime.InteropServices.OutAttribute()] 
                        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                        ref string RHS);
        
        /// <summary>
        /// Getter half of Filter. This is a report property, separate from the Filter argument that
        /// URL accepts.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027079)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string get_Filter();
        
        /// <summary>
        /// Setter for Filter. It shares DispId 1745027079 with its getter, and the value travels In
        /// and Out.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027079)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_Filter(
                        [System.Runtime.InteropServices.InAttribute()] 
                        [System.Runtime.InteropServices.OutAttribute()] 
                        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                        ref string RHS);
        
        /// <summary>
        /// Getter half of ReportFolder, returned as a BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027078)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string get_ReportFolder();
        
        /// <summary>
        /// Setter for ReportFolder, using the same ref-string In/Out contract as the other setters.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027078)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_ReportFolder(
                              [System.Runtime.InteropServices.InAttribute()] 
                              [System.Runtime.InteropServices.OutAttribute()] 
                              [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                              ref string RHS);
        
        /// <summary>
        /// Returns a bool answer from the object. Because PreserveSig is absent, a failing HRESULT
        /// throws instead of returning false.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809357)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool IsValid();
        
        /// <summary>
        /// Takes no arguments and returns nothing, so any effect is visible only through the
        /// object's other members.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809358)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SelectReport();
        
        /// <summary>
        /// Parameterless void call; errors reach the caller only as exceptions translated from the
        /// HRESULT.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809361)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Build();
        
        /// <summary>
        /// Parameterless void call with the same error behaviour as Build and SelectReport.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809367)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OutputReport();
        
        /// <summary>
        /// Returns a BSTR built from three Optional BSTR arguments, Filter, Sort and DataFormat,
        /// each of which a C# caller may leave out. All three are In-only, so the caller's strings
        /// are not modified.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809377)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string URL(
                    [System.Runtime.InteropServices.OptionalAttribute()] 
                    [System.Runtime.InteropServices.InAttribute()] 
                    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                    string Filter, 
                    [System.Runtime.InteropServices.OptionalAttribute()] 
                    [System.Runtime.InteropServices.InAttribute()] 
                    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                    string Sort, 
                    [System.Runtime.InteropServices.OptionalAttribute()] 
                    [System.Runtime.InteropServices.InAttribute()] 
                    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                    string DataFormat);
    }

    /// <summary>
    /// Web settings interface, with the same Guid and dual-layout rules as above. It exposes bool,
    /// int and string properties as get_/set_ pairs on shared DispIds, plus generic string-keyed
    /// settings access.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4304)))]
    [System.Runtime.InteropServices.GuidAttribute("A1B42C0F-7DA2-47C5-BEFE-BF8CFDD470C9")]
    public interface _WebSettings
    {
        
        /// <summary>
        /// Getter half of AllowRightClick, returning a bool.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027085)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool get_AllowRightClick();
        
        /// <summary>
        /// The bool is passed by reference In and Out, so the caller supplies a variable and sees
        /// any value written back into it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027085)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_AllowRightClick(
                                 [System.Runtime.InteropServices.InAttribute()] 
                                 [System.Runtime.InteropServices.OutAttribute()] 
                                 ref bool RHS);
        
        /// <summary>
        /// Getter half of AdvancedCustomization, on DispId 1745027082.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027082)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool get_AdvancedCustomization();
        
        /// <summary>
        /// Setter for AdvancedCustomization; the ref bool follows the same two-way copy rule as
        /// set_AllowRightClick.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027082)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_AdvancedCustomization(
                                       [System.Runtime.InteropServices.InAttribute()] 
                                       [System.Runtime.InteropServices.OutAttribute()] 
                                       ref bool RHS);
        
        /// <summary>
        /// Returns SessionTimeout as a 32-bit int. Its unit is not stated anywhere in this
        /// interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027080)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int get_SessionTimeout();
        
        /// <summary>
        /// The int is marshaled In and Out by reference, so the caller's variable receives whatever
        /// value the object leaves in it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027080)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_SessionTimeout(
                                [System.Runtime.InteropServices.InAttribute()] 
                                [System.Runtime.InteropServices.OutAttribute()] 
                                ref int RHS);
        
        /// <summary>
        /// Getter half of HelpServer, returned as a BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027079)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string get_HelpServer();
        
        /// <summary>
        /// Setter for HelpServer, taking a ref string that is copied in both directions.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027079)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_HelpServer(
                            [System.Runtime.InteropServices.InAttribute()] 
                            [System.Runtime.InteropServices.OutAttribute()] 
                            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                            ref string RHS);
        
        /// <summary>
        /// Returns AutoRefresh as an int; the interface gives no unit or range for it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027078)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int get_AutoRefresh();
        
        /// <summary>
        /// Setter for AutoRefresh, with a ref int In/Out like set_SessionTimeout.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027078)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_AutoRefresh(
                             [System.Runtime.InteropServices.InAttribute()] 
                             [System.Runtime.InteropServices.OutAttribute()] 
                             ref int RHS);
        
        /// <summary>
        /// Getter half of SiteLogo, on DispId 1745027076.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027076)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string get_SiteLogo();
        
        /// <summary>
        /// Setter for SiteLogo; the BSTR travels both ways by reference.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027076)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_SiteLogo(
                          [System.Runtime.InteropServices.InAttribute()] 
                          [System.Runtime.InteropServices.OutAttribute()] 
                          [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                          ref string RHS);
        
        /// <summary>
        /// Getter half of FirstTime, returning a bool.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027074)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool get_FirstTime();
        
        /// <summary>
        /// Setter for FirstTime; the ref bool can be rewritten by the callee.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027074)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_FirstTime(
                           [System.Runtime.InteropServices.InAttribute()] 
                           [System.Runtime.InteropServices.OutAttribute()] 
                           ref bool RHS);
        
        /// <summary>
        /// Getter half of StyleSheet, returned as a BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027073)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string get_StyleSheet();
        
        /// <summary>
        /// Setter for StyleSheet, the last get/set pair; it follows the same ref-string contract as
        /// the other setters.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027073)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_StyleSheet(
                            [System.Runtime.InteropServices.InAttribute()] 
                            [System.Runtime.InteropServices.OutAttribute()] 
                            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                            ref string RHS);
        
        /// <summary>
        /// Looks up a setting by its string key and returns a BSTR. The caller also passes a
        /// Default string, which is handed to the object alongside the key. Both inputs are
        /// In-only.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809359)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string RetrieveSetting(
                    [System.Runtime.InteropServices.InAttribute()] 
                    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                    string setting, 
                    [System.Runtime.InteropServices.InAttribute()] 
                    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                    string Default);
        
        /// <summary>
        /// Stores a string Value under a string setting key. Both inputs are In-only BSTRs and
        /// nothing is returned.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809360)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SaveSetting(
                    [System.Runtime.InteropServices.InAttribute()] 
                    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                    string setting, 
                    [System.Runtime.InteropServices.InAttribute()] 
                    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                    string Value);
        
        /// <summary>
        /// Parameterless void call; failures reach the caller as exceptions.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809362)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void UpdateSettingsAction();
        
        /// <summary>
        /// Returns an ASPTypeLibrary.Application marshaled as a COM interface pointer, which the
        /// runtime wraps so it can be called as a managed object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809364)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        ASPTypeLibrary.Application Application();
    }

    /// <summary>
    /// Wireless client interface. It offers Refresh, the two GetProperty variants and ParseMacro
    /// with the same shapes as _Volume, but it has no SetProperty and uses its own Guid and
    /// DispIds. An object that implements one of these interfaces therefore cannot be reached
    /// through the other by reusing these members.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4304)))]
    [System.Runtime.InteropServices.GuidAttribute("744E4B15-353E-47D6-9494-8D6D0B1DB6A4")]
    public interface _WirelessClient
    {
        
        /// <summary>
        /// Same Optional recordset argument and bool result as _Volume.Refresh, but dispatched as
        /// 1610809367 on this interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809367)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool Refresh(
                    [System.Runtime.InteropServices.OptionalAttribute()] 
                    [System.Runtime.InteropServices.InAttribute()] 
                    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] 
                    ADODB.Recordset TB);
        
        /// <summary>
        /// Cooked and HTML default to true when a C# caller omits them, and the BSTR result comes
        /// back as a managed string.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809368)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string GetProperty(
                    [System.Runtime.InteropServices.InAttribute()] 
                    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                    string Property, 
                    [System.Runtime.InteropServices.InAttribute()] 
                    bool Cooked = true, 
                    [System.Runtime.InteropServices.InAttribute()] 
                    bool HTML = true);
        
        /// <summary>
        /// Separate COM member from GetProperty despite the identical signature; its vtable slot
        /// and DispId 1610809370 keep the two apart.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809370)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string OrionNPMObject_GetProperty(
                    [System.Runtime.InteropServices.InAttribute()] 
                    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                    string Property, 
                    [System.Runtime.InteropServices.InAttribute()] 
                    bool Cooked = true, 
                    [System.Runtime.InteropServices.InAttribute()] 
                    bool HTML = true);
        
        /// <summary>
        /// Parameterless Refresh variant that returns a bool success flag.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809372)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool OrionNPMObject_Refresh();
        
        /// <summary>
        /// Takes a BSTR and returns a BSTR; the input is In-only.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809373)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string ParseMacro(
                    [System.Runtime.InteropServices.InAttribute()] 
                    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                    string Macro);
    }

    /// <summary>
    /// Wireless session interface with the same member shapes as _WirelessClient. It has its own
    /// Guid, and its DispIds are each one higher, starting at 1610809368, so the two interfaces are
    /// not interchangeable.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4304)))]
    [System.Runtime.InteropServices.GuidAttribute("52B69486-41C2-4C6E-966A-93FF9056027C")]
    public interface _WirelessSession
    {
        
        /// <summary>
        /// Optional recordset argument passed as an interface pointer; returns bool.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809368)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool Refresh(
                    [System.Runtime.InteropServices.OptionalAttribute()] 
                    [System.Runtime.InteropServices.InAttribute()] 
                    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] 
                    ADODB.Recordset TB);
        
        /// <summary>
        /// Defaults of true for Cooked and HTML apply when they are omitted from a C# call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809369)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string GetProperty(
                    [System.Runtime.InteropServices.InAttribute()] 
                    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                    string Property, 
                    [System.Runtime.InteropServices.InAttribute()] 
                    bool Cooked = true, 
                    [System.Runtime.InteropServices.InAttribute()] 
                    bool HTML = true);
        
        /// <summary>
        /// Distinct member from GetProperty on this interface, identified by DispId 1610809371 and
        /// its own slot.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809371)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string OrionNPMObject_GetProperty(
                    [System.Runtime.InteropServices.InAttribute()] 
                    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                    string Property, 
                    [System.Runtime.InteropServices.InAttribute()] 
                    bool Cooked = true, 
                    [System.Runtime.InteropServices.InAttribute()] 
                    bool HTML = true);
        
        /// <summary>
        /// Takes no arguments and returns a bool.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809373)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool OrionNPMObject_Refresh();
        
        /// <summary>
        /// Sends and receives a BSTR. Any failure is raised as an exception rather than returned.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809374)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string ParseMacro(
                    [System.Runtime.InteropServices.InAttribute()] 
                    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                    string Macro);
    }

    /// <summary>
    /// Parameterless void delegate whose signature matches __Report.Changed. ComVisible(false)
    /// keeps the delegate itself out of anything exported to COM.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void __Report_ChangedEventHandler();
    
    /// <summary>
    /// Event-style interface dispatched only through IDispatch, as InterfaceIsIDispatch states.
    /// Calls are made by DispId through Invoke, so member order here sets no vtable layout, but the
    /// DispId values must match. TypeLibType 4240 combines FDispatchable, FNonExtensible and
    /// FHidden, and unlike the other interfaces it carries no FDual.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4240)))]
    [System.Runtime.InteropServices.GuidAttribute("F54AB377-1895-417F-9B52-06BE6E3D7674")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface __Report
    {
        
        /// <summary>
        /// Invoked as DispId 1 with no arguments. PreserveSig stops the runtime from turning a
        /// returned HRESULT into an exception.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.PreserveSigAttribute()]
        void Changed();
    }
}
#pragma warning restore 1591
