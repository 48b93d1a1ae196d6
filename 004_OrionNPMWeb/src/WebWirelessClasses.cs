/*
 * Declares managed wrappers for four COM classes so .NET code can create and call them: a report
 * object, a site settings object, and two wireless objects that share a common object interface.
 * Every method is extern with InternalCall and has no body, so each call goes through the
 * runtime's COM interop to the component named by the class's Guid, and nothing is computed in
 * managed code. Properties appear as get_/set_ method pairs that share one dispatch id, and
 * strings cross the boundary as BSTRs. The report class also takes part in COM+ activation through
 * ObjectControl, and the wireless classes accept ADO recordsets.
 */
namespace OrionNPMWeb
{
    using ADODB;
    using ASPTypeLibrary;
    using COMSVCSLib;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Creating this class with new asks COM for the component with this CLSID. With
    /// ClassInterfaceType.None no class interface is exposed, so callers reach it through
    /// _WebReport, WebReport and ObjectControl.
    /// </summary>
    [ComImport, ClassInterface(ClassInterfaceType.None), Guid("5E9DCB73-6B76-4F28-9296-1F92221BF1D9"), TypeLibType((short) 2)]
    public class WebReportClass : _WebReport, WebReport, ObjectControl
    {
        /// <summary>
        /// The getter and setter carry the same dispatch id because they are the two halves of one
        /// COM property. Changing one id without the other splits the property for late-bound
        /// callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x6802000c)][return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_ReportName();
        /// <summary>
        /// The value goes by reference and is marshaled in and back out, so callers must pass a
        /// variable, and the component may rewrite it during the call. The same holds for every ref
        /// setter in this file.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x6802000c)]
        public virtual extern void set_ReportName([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x6802000b)][return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_Title();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x6802000b)]
        public virtual extern void set_Title([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x6802000a)][return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_SubTitle();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x6802000a)]
        public virtual extern void set_SubTitle([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68020009)][return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_Footer();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68020009)]
        public virtual extern void set_Footer([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68020007)][return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_Filter();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68020007)]
        public virtual extern void set_Filter([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68020006)][return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_ReportFolder();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68020006)]
        public virtual extern void set_ReportFolder([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// Methods without SpecialName are plain COM methods rather than property accessors.
        /// Late-bound callers invoke them by dispatch id, so these ids must match the component's
        /// own.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000d)]
        public virtual extern bool IsValid();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000e)]
        public virtual extern void SelectReport();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020011)]
        public virtual extern void Build();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020017)]
        public virtual extern void OutputReport();
        /// <summary>
        /// All three parameters are marked Optional, so COM and late-bound callers may leave any of
        /// them out. Each one that is supplied travels as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020021)][return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string URL([In, Optional, MarshalAs(UnmanagedType.BStr)] string Filter, [In, Optional, MarshalAs(UnmanagedType.BStr)] string Sort, [In, Optional, MarshalAs(UnmanagedType.BStr)] string DataFormat);
        /// <summary>
        /// Activate, Deactivate and CanBePooled implement ObjectControl, which COM+ calls on pooled
        /// or just-in-time activated objects. Activate runs when the object is taken into use,
        /// Deactivate when it is released, and CanBePooled decides whether the object returns to
        /// the pool.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Activate();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Deactivate();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool CanBePooled();
    }

    /// <summary>
    /// Exposed only through _WebSettings and WebSettings. Unlike the report class it does not
    /// implement ObjectControl, so COM+ gets no activation or pooling callbacks from it.
    /// </summary>
    [ComImport, ClassInterface(ClassInterfaceType.None), Guid("3BCBC39D-2115-4600-A90F-B5C2BDEA5920")]
    public class WebSettingsClass : _WebSettings, WebSettings
    {
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x6802000d)]
        public virtual extern bool get_AllowRightClick();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x6802000d)]
        public virtual extern void set_AllowRightClick([In, Out] ref bool p0);
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x6802000a)]
        public virtual extern bool get_AdvancedCustomization();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x6802000a)]
        public virtual extern void set_AdvancedCustomization([In, Out] ref bool p0);
        /// <summary>
        /// SessionTimeout and AutoRefresh cross as plain 32-bit ints in both directions, and their
        /// setters also take the value by reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68020008)]
        public virtual extern int get_SessionTimeout();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68020008)]
        public virtual extern void set_SessionTimeout([In, Out] ref int p0);
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68020007)][return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_HelpServer();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68020007)]
        public virtual extern void set_HelpServer([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68020006)]
        public virtual extern int get_AutoRefresh();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68020006)]
        public virtual extern void set_AutoRefresh([In, Out] ref int p0);
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68020004)][return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_SiteLogo();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68020004)]
        public virtual extern void set_SiteLogo([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68020002)]
        public virtual extern bool get_FirstTime();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68020002)]
        public virtual extern void set_FirstTime([In, Out] ref bool p0);
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68020001)][return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_StyleSheet();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68020001)]
        public virtual extern void set_StyleSheet([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// Both arguments pass by value as BSTRs, unlike the property setters, so literals and
        /// expressions can be passed directly.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000f)][return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string RetrieveSetting([In, MarshalAs(UnmanagedType.BStr)] string setting, [In, MarshalAs(UnmanagedType.BStr)] string Default);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020010)]
        public virtual extern void SaveSetting([In, MarshalAs(UnmanagedType.BStr)] string setting, [In, MarshalAs(UnmanagedType.BStr)] string Value);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020012)]
        public virtual extern void UpdateSettingsAction();
        /// <summary>
        /// Returns the ASP type library's Application object as a COM interface pointer, handing
        /// callers the ASP-side object itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020014)][return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ASPTypeLibrary.Application Application();
    }

    /// <summary>
    /// Besides its own interfaces, this class implements _OrionNPMObject, which
    /// WirelessSessionClass implements as well, so both can be handled through that one interface.
    /// </summary>
    [ComImport, Guid("B39B3786-95B0-4EE7-93EA-F51FAF727D08"), ClassInterface(ClassInterfaceType.None), TypeLibType((short) 2)]
    public class WirelessClientClass : _WirelessClient, WirelessClient, _OrionNPMObject
    {
        /// <summary>
        /// Accepts an optional ADODB Recordset. A separate parameterless Refresh overload exists
        /// below, so a C# call with no argument binds to that one instead, since C# prefers a
        /// candidate that needs no default filled in.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020017)]
        public virtual extern bool Refresh([In, Optional, MarshalAs(UnmanagedType.Interface)] Recordset TB);
        /// <summary>
        /// Cooked and HTML default to true, so a call naming only the property passes true for
        /// both. Pass false explicitly to switch either off.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020018)][return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetProperty([In, MarshalAs(UnmanagedType.BStr)] string Property, [In] bool Cooked = true, [In] bool HTML = true);
        /// <summary>
        /// The OrionNPMObject_ prefixed members have their own dispatch ids. This lets late-bound
        /// callers reach them by name apart from the class's own GetProperty and Refresh.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002001a)][return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string OrionNPMObject_GetProperty([In, MarshalAs(UnmanagedType.BStr)] string Property, [In] bool Cooked = true, [In] bool HTML = true);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002001c)]
        public virtual extern bool OrionNPMObject_Refresh();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002001d)][return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string ParseMacro([In, MarshalAs(UnmanagedType.BStr)] string Macro);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Refresh();
        /// <summary>
        /// This is an explicit interface implementation, reachable only through a _OrionNPMObject
        /// reference. That is how it avoids clashing with the public GetProperty of the same
        /// signature above.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)]
        extern string _OrionNPMObject.GetProperty([In, MarshalAs(UnmanagedType.BStr)] string Property, [In] bool Cooked = true, [In] bool HTML = true);
        /// <summary>
        /// The Gauge passes by reference in both directions, so the component can hand back a
        /// different Gauge object than the one supplied, and the caller's variable holds that
        /// result after the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool SetupGauge([In, Out, MarshalAs(UnmanagedType.Interface)] ref Gauge Gauge);
        /// <summary>
        /// This ParseMacro differs from the by-value overload above only in taking its argument by
        /// ref. C# therefore selects it only when the call writes ref on a string variable, and the
        /// component may change that variable.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string ParseMacro([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Macro);
        [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string DeviceType();
    }

    /// <summary>
    /// Built like WirelessClientClass with the same member set, but each dispatch id is one higher:
    /// Refresh uses 0x18 here against 0x17 there, and ParseMacro 0x1e against 0x1d. Ids cannot be
    /// copied between the two classes.
    /// </summary>
    [ComImport, Guid("96C2DE33-40EE-4332-9FBE-E4BA3FB5F39A"), ClassInterface(ClassInterfaceType.None), TypeLibType((short) 2)]
    public class WirelessSessionClass : _WirelessSession, WirelessSession, _OrionNPMObject
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020018)]
        public virtual extern bool Refresh([In, Optional, MarshalAs(UnmanagedType.Interface)] Recordset TB);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020019)][return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetProperty([In, MarshalAs(UnmanagedType.BStr)] string Property, [In] bool Cooked = true, [In] bool HTML = true);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002001b)][return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string OrionNPMObject_GetProperty([In, MarshalAs(UnmanagedType.BStr)] string Property, [In] bool Cooked = true, [In] bool HTML = true);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002001d)]
        public virtual extern bool OrionNPMObject_Refresh();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002001e)][return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string ParseMacro([In, MarshalAs(UnmanagedType.BStr)] string Macro);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Refresh();
        /// <summary>
        /// The same explicit-interface rule as in the client class applies here: callers reach this
        /// only after casting to _OrionNPMObject.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)]
        extern string _OrionNPMObject.GetProperty([In, MarshalAs(UnmanagedType.BStr)] string Property, [In] bool Cooked = true, [In] bool HTML = true);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool SetupGauge([In, Out, MarshalAs(UnmanagedType.Interface)] ref Gauge Gauge);
        [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string ParseMacro([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Macro);
        /// <summary>
        /// Like the client's DeviceType, this carries no dispatch id here, and its string result
        /// comes entirely from the COM component as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string DeviceType();
    }
}
