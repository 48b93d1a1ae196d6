#pragma warning disable 1591

namespace OrionNPMWeb
{
    using System;
    
    
    /// <summary>
    /// ComImport plus the GUID tells the runtime this is an existing COM interface, so the runtime
    /// asks the COM object for that GUID instead of defining a new interface. With no InterfaceType
    /// attribute, a ComImport interface is treated as dual and called through its vtable in
    /// declaration order. Reordering or inserting members here would send calls to the wrong slot.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("B5A77EC6-FC10-4ED8-A129-D513E5B79AFB")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden | System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FNonExtensible | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface _Accounts : System.Collections.IEnumerable {
        
        /// <summary>
        /// AccountID is a by-reference BSTR marked In and Out, so the string is copied to COM and
        /// any value the COM side writes back replaces the caller's variable. The result comes back
        /// as an interface pointer wrapped as Account.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809345)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        OrionNPMWeb.Account NewAccount([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string AccountID);
        
        [System.Runtime.InteropServices.DispIdAttribute(1610809347)]
        void Clear();
        
        /// <summary>
        /// The key is marshaled as a VARIANT, since UnmanagedType.Struct on an object means
        /// VARIANT, so a number or a string can be passed. Like the other ref parameters, it is
        /// copied back after the call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809348)]
        void Remove([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Key);
        
        /// <summary>
        /// DISPID -4 is the standard DISPID_NEWENUM that COM clients use to enumerate a collection.
        /// The custom marshaler wraps the IEnumVARIANT returned by the COM object as an
        /// IEnumerator, which is what lets foreach over the IEnumerable base work.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, Cus" +
            "tomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a" +
            "")]
        System.Collections.IEnumerator GetEnumerator();
        
        /// <summary>
        /// This and the following members take no arguments and return nothing. Any inputs and
        /// results they use must come from state held on the COM object, not from the call itself.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809351)]
        void Refresh();
        
        [System.Runtime.InteropServices.DispIdAttribute(1610809352)]
        void Sync();
        
        [System.Runtime.InteropServices.DispIdAttribute(1610809353)]
        void SelectAccountAction();
        
        [System.Runtime.InteropServices.DispIdAttribute(1610809354)]
        void SelectDefaultNetObjectAction();
        
        [System.Runtime.InteropServices.DispIdAttribute(1610809355)]
        void ChangePasswordAction();
        
        [System.Runtime.InteropServices.DispIdAttribute(1610809356)]
        void AddAccountAction();
        
        [System.Runtime.InteropServices.DispIdAttribute(1610809357)]
        void EditAccountAction();
        
        [System.Runtime.InteropServices.DispIdAttribute(1610809358)]
        void ConfigureLimitationAction();
    }
    
    
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("A96C195A-0B69-48F2-BEFD-77B8D24BB3E7")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden | System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FNonExtensible | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface _AdvancedAlerts {
        
        /// <summary>
        /// Each Get...HTML member returns a BSTR, which the marshaler converts to a managed string
        /// and frees on the COM side.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809348)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetGroupByHTML();
        
        [System.Runtime.InteropServices.DispIdAttribute(1610809349)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetAlertTypesHTML();
        
        [System.Runtime.InteropServices.DispIdAttribute(1610809350)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetNetObjectsHTML();
        
        [System.Runtime.InteropServices.DispIdAttribute(1610809351)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetDeviceTypesHTML();
        
        [System.Runtime.InteropServices.DispIdAttribute(1610809352)]
        void SelectAlerts();
        
        /// <summary>
        /// The bool return has no MarshalAs, so COM interop's default applies and it is marshaled
        /// as a VARIANT_BOOL.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809354)]
        bool DoDetailReport();
        
        [System.Runtime.InteropServices.DispIdAttribute(1610809356)]
        void AcknowledgeAlertsAction();
    }
    
    
    /// <summary>
    /// _Alerts reuses several _AdvancedAlerts member names but has its own GUID and different
    /// DISPIDs. The two are separate COM interfaces, and a call is routed by whichever interface
    /// the object was cast to.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("B30487BB-C3A7-41B4-ABF8-901707B48687")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden | System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FNonExtensible | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface _Alerts {
        
        /// <summary>
        /// SpecialName together with a shared DISPID marks get_AlertID and set_AlertID as the
        /// property-get and property-put halves of one COM property. They appear here as plain
        /// methods, not a C# property. The value is a VARIANT, read by calling get_AlertID() and
        /// written by passing a variable to set_AlertID by reference.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(1745027074)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_AlertID();
        
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(1745027074)]
        void set_AlertID([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object value);
        
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(1745027073)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_DeviceType();
        
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(1745027073)]
        void set_DeviceType([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object value);
        
        /// <summary>
        /// GroupBy is a string property pair. set_GroupBy takes its value as an in/out BSTR, so the
        /// argument must be a variable, not a literal.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(1745027072)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string get_GroupBy();
        
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(1745027072)]
        void set_GroupBy([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string value);
        
        [System.Runtime.InteropServices.DispIdAttribute(1610809349)]
        void SelectAlerts();
        
        [System.Runtime.InteropServices.DispIdAttribute(1610809350)]
        bool DoDetailReport();
        
        /// <summary>
        /// Here the Get...HTML members come after SelectAlerts and DoDetailReport, the reverse of
        /// their order in _AdvancedAlerts. Because vtable slots follow declaration order, each
        /// interface's order must stay as written.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809357)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetGroupByHTML();
        
        [System.Runtime.InteropServices.DispIdAttribute(1610809358)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetAlertTypesHTML();
        
        [System.Runtime.InteropServices.DispIdAttribute(1610809359)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetNetObjectsHTML();
        
        [System.Runtime.InteropServices.DispIdAttribute(1610809360)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetDeviceTypesHTML();
    }
}
#pragma warning restore 1591
