/*
 * Declares managed wrappers for three COM coclasses, so .NET code can create and call the account
 * and alert components through the interfaces each class lists. Every class is marked ComImport
 * with a fixed Guid and has no managed bodies. Each extern InternalCall method is forwarded by the
 * runtime to the underlying COM object, which holds all state. AdvancedAlertsClass and AlertsClass
 * also implement the COM+ ObjectControl interface, so the COM+ runtime can notify them around
 * activation and ask whether they may be pooled.
 */
namespace OrionNPMWeb
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using COMSVCSLib;

    /// <summary>
    /// The Guid is the CLSID used when an instance is created. The class also implements
    /// IEnumerable, so a foreach over an instance goes through GetEnumerator below.
    /// </summary>
    [ComImport]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("C4415B23-63FE-4178-BBD7-342C43D38785")]
    public class AccountsClass : _Accounts, Accounts, System.Collections.IEnumerable
    {
        /// <summary>
        /// AccountID is marshaled as a BSTR in both directions, so the COM side can hand a changed
        /// string back into the caller's variable. The result comes back as a COM interface pointer
        /// wrapped as Account.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x60030001)]
        public extern virtual Account NewAccount([MarshalAs(UnmanagedType.BStr)] [In] [Out] ref string AccountID);

        [DispId(0x60030003)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void Clear();

        /// <summary>
        /// Key is marshaled as a VARIANT and passed by reference, so the caller's object may be
        /// replaced when the call returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030004)]
        public extern virtual void Remove([MarshalAs(UnmanagedType.Struct)] [In] [Out] ref object Key);

        /// <summary>
        /// DispId -4 is the standard DISPID_NEWENUM. The custom marshaler turns the IEnumVARIANT
        /// that COM returns into a managed IEnumerator, and FHidden keeps the member out of type
        /// library browsers.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public extern virtual System.Collections.IEnumerator GetEnumerator();

        [DispId(0x60030007)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void Refresh();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030008)]
        public extern virtual void Sync();

        [DispId(0x60030009)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void SelectAccountAction();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6003000a)]
        public extern virtual void SelectDefaultNetObjectAction();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6003000b)]
        public extern virtual void ChangePasswordAction();

        [DispId(0x6003000c)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void AddAccountAction();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6003000d)]
        public extern virtual void EditAccountAction();

        [DispId(0x6003000e)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void ConfigureLimitationAction();
    }

    /// <summary>
    /// FCanCreate marks this coclass as creatable. The ObjectControl members at the end belong to
    /// COM+ rather than to the alert interfaces.
    /// </summary>
    [ComImport]
    [Guid("C70449E8-ED13-41E4-8981-A15EAE412EA9")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    public class AdvancedAlertsClass : _AdvancedAlerts, AdvancedAlerts, ObjectControl
    {
        /// <summary>
        /// Each of these HTML getters returns a BSTR, which the marshaler converts to a managed
        /// string.
        /// </summary>
        [DispId(0x60030004)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual string GetGroupByHTML();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030005)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public extern virtual string GetAlertTypesHTML();

        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030006)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual string GetNetObjectsHTML();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030007)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public extern virtual string GetDeviceTypesHTML();

        [DispId(0x60030008)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void SelectAlerts();

        [DispId(0x6003000a)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual bool DoDetailReport();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6003000c)]
        public extern virtual void AcknowledgeAlertsAction();

        /// <summary>
        /// Activate, Deactivate and CanBePooled carry no DispId because they implement
        /// ObjectControl. COM+ calls them when it activates or deactivates the object and when it
        /// decides whether to pool it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void Activate();

        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void Deactivate();

        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual bool CanBePooled();
    }

    /// <summary>
    /// Exposes the same alert methods as AdvancedAlertsClass, adds three properties, and uses its
    /// own DispIds.
    /// </summary>
    [ComImport]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("310DF130-0C90-42AC-9872-170F7F2AB9F3")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class AlertsClass : _Alerts, Alerts, ObjectControl
    {
        /// <summary>
        /// Each get_ and set_ pair shares one DispId, which makes them the get and put halves of a
        /// single COM property. AlertID and DeviceType travel as VARIANTs, and the setter takes the
        /// value by reference.
        /// </summary>
        [DispId(0x68030002)] [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall)] public virtual extern object get_AlertID();
        [DispId(0x68030002)] [MethodImpl(MethodImplOptions.InternalCall)] public virtual extern void set_AlertID([MarshalAs(UnmanagedType.Struct)] ref object value);

        [DispId(0x68030001)] [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] public virtual extern object get_DeviceType();
        [DispId(0x68030001)] [MethodImpl(MethodImplOptions.InternalCall)] public virtual extern void set_DeviceType([MarshalAs(UnmanagedType.Struct)] ref object value);

        /// <summary>
        /// GroupBy is a string property marshaled as a BSTR both ways.
        /// </summary>
        [DispId(0x68030000)] [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] public virtual extern string get_GroupBy();
        [DispId(0x68030000)] [MethodImpl(MethodImplOptions.InternalCall)] public virtual extern void set_GroupBy([MarshalAs(UnmanagedType.BStr)] ref string value);

        /// <summary>
        /// SelectAlerts is 0x60030005 here but 0x60030008 on AdvancedAlertsClass, so DispIds must
        /// not be copied between the two classes when calling them late-bound.
        /// </summary>
        [DispId(0x60030005)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void SelectAlerts();

        [DispId(0x60030006)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual bool DoDetailReport();

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6003000d)]
        public extern virtual string GetGroupByHTML();

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6003000e)]
        public extern virtual string GetAlertTypesHTML();

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6003000f)]
        public extern virtual string GetNetObjectsHTML();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030010)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public extern virtual string GetDeviceTypesHTML();

        /// <summary>
        /// These three methods are the COM+ ObjectControl notifications, as on AdvancedAlertsClass.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void Activate();

        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void Deactivate();

        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual bool CanBePooled();
    }
}
