/*
 * Declares, for managed callers, a COM interface that a separate COM object implements; no member
 * has a managed body, so every call passes through the runtime callable wrapper. Its members take
 * and return plain flags, BSTR strings, VARIANTs, SAFEARRAYs, Scripting.Dictionary objects,
 * classic ASP intrinsic objects and other interface types from this namespace. Returned interface
 * pointers are wrapped again by the runtime, so callers can chain from this interface into the
 * objects it hands out. Keep the declaration order, DispIds and signatures exactly as they are,
 * since callers reach each member either by vtable slot or by DispId through IDispatch.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace OrionNPMWeb
{
    /// <summary>
    /// The Guid is the interface ID that the runtime passes to QueryInterface when a COM object is
    /// cast to this type. If it changes, that cast throws InvalidCastException. No InterfaceType
    /// attribute is given, so the interface is treated as dual. Both its vtable layout and its
    /// DispIds must therefore match the implementing object.
    /// </summary>
    [TypeLibType((short)4304), Guid("6DB99696-5B55-4132-A3EA-399A9650160F")]
    [ComImport]
    public interface _Application
    {
        /// <summary>
        /// InternalCall on a ComImport interface means the runtime supplies the call. The bool
        /// result is marshaled as a VARIANT_BOOL, the default for COM interop, and the string is
        /// copied into a BSTR that lives only for the call.
        /// </summary>
        [DispId(1610809374)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool SelectWeb([In][MarshalAs(UnmanagedType.BStr)] string Web);
        
        [DispId(1610809375)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool WebEngineReady();
        
        [DispId(1610809376)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool AutoLogin();
        
        /// <summary>
        /// Both credentials are sent as separate [In] BSTRs, so the callee cannot change the
        /// caller's strings. The only result is the bool flag.
        /// </summary>
        [DispId(1610809378)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Login([In][MarshalAs(UnmanagedType.BStr)] string AccountID, [In][MarshalAs(UnmanagedType.BStr)] string Password);
        
        /// <summary>
        /// The result comes back as a VARIANT mapped to object. Callers must check its runtime
        /// type, and an empty VARIANT arrives as null.
        /// </summary>
        [DispId(1610809379)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Logout();
        
        /// <summary>
        /// The method has the same name as the interface type it returns. Each call gives back a
        /// COM interface pointer wrapped in a runtime callable wrapper.
        /// </summary>
        [DispId(1610809380)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        NodeAvailability NodeAvailability();
        
        [DispId(1610809381)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        SQLResource NewSQLResource();
        
        [DispId(1610809382)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        PieChart NewPieChart();
        
        [DispId(1610809383)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        NetworkMap NewNetworkMap();
        
        /// <summary>
        /// The getter and setter share one DispId, so through IDispatch they form a single
        /// property. In C# they stay ordinary methods, so callers must write get_CurrentView()
        /// rather than use property syntax.
        /// </summary>
        [DispId(1745027088)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        View get_CurrentView();
        
        /// <summary>
        /// The view is passed by [In][Out] reference, so the callee may replace the object the
        /// caller's variable points to. Re-read the variable after the call.
        /// </summary>
        [DispId(1745027088)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_CurrentView([In][Out][MarshalAs(UnmanagedType.Interface)] ref View p0);
        
        /// <summary>
        /// This getter pairs with set_CurrentResource through their shared DispId, as the
        /// CurrentView pair does.
        /// </summary>
        [DispId(1745027086)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Resource get_CurrentResource();
        
        /// <summary>
        /// As with set_CurrentView, the ref parameter lets the callee swap the caller's Resource
        /// reference.
        /// </summary>
        [DispId(1745027086)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_CurrentResource([In][Out][MarshalAs(UnmanagedType.Interface)] ref Resource p0);
        
        /// <summary>
        /// The C# default of "" lets callers write SelectMenuBar() and still send an empty BSTR
        /// rather than a null one.
        /// </summary>
        [DispId(1610809384)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MenuBar SelectMenuBar([In][MarshalAs(UnmanagedType.BStr)] string MenuName = "");
        
        [DispId(1610809385)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MenuItem SelectMenuItem([In] int MenuItemID);
        
        [DispId(1610809386)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        View NewView();
        
        [DispId(1610809387)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        View SelectViewByID([In] int ViewID);
        
        /// <summary>
        /// Unlike SelectViewByID, which returns a typed View, this returns a VARIANT. Callers must
        /// cast the result and handle null themselves.
        /// </summary>
        [DispId(1610809388)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object SelectViewByTitle([In][MarshalAs(UnmanagedType.BStr)] string ViewTitle);
        
        [DispId(1610809389)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Resource SelectResourceByID([In] int ResourceID);
        
        /// <summary>
        /// C# allows both the argument and the ref keyword to be omitted on ComImport methods. In
        /// that case the compiler passes a temporary that holds false, and any value the callee
        /// writes back is discarded.
        /// </summary>
        [DispId(1610809390)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CleanCache([In][Out][Optional][DefaultParameterValue(false)] ref bool ClearAll);
        
        /// <summary>
        /// WithSpacers follows the same omit-the-ref rule as CleanCache. Cooked is marked
        /// [Optional] without a DefaultParameterValue, so an omitted value is passed as
        /// default(bool), that is false.
        /// </summary>
        [DispId(1610809391)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Scripting.Dictionary GetPropertyList([In][MarshalAs(UnmanagedType.BStr)] string ObjectType, [In][Out][Optional][DefaultParameterValue(false)] ref bool WithSpacers, [In][Optional] bool Cooked);
        
        /// <summary>
        /// Cooked gets the same treatment here as in GetPropertyList: leaving it out sends false.
        /// </summary>
        [DispId(1610809392)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Scripting.Dictionary GetFieldList([In][MarshalAs(UnmanagedType.BStr)] string ObjectType, [In][Optional] bool Cooked);
        
        [DispId(1610809393)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetRandomNetObject([In][MarshalAs(UnmanagedType.BStr)] string ObjectType);
        
        [DispId(1610809394)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Scripting.Dictionary GetUserPropertyList([In][MarshalAs(UnmanagedType.BStr)] string ObjectType);
        
        /// <summary>
        /// Only an ID string goes in. The returned object is typed as the _OrionNPMObject
        /// interface, and the more specific Get* methods below return their own types.
        /// </summary>
        [DispId(1610809395)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        _OrionNPMObject GetNetObject([In][MarshalAs(UnmanagedType.BStr)] string id);
        
        [DispId(1610809396)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Node GetNode([In][MarshalAs(UnmanagedType.BStr)] string NodeID);
        
        [DispId(1610809397)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Interface GetInterface([In][MarshalAs(UnmanagedType.BStr)] string InterfaceID);
        
        [DispId(1610809398)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Volume GetVolume([In][MarshalAs(UnmanagedType.BStr)] string VolumeID);
        
        [DispId(1610809399)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ServerApplication GetApplication([In][MarshalAs(UnmanagedType.BStr)] string AppID);
        
        [DispId(1610809400)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        NetworkService GetNetworkService([In][MarshalAs(UnmanagedType.BStr)] string NetworkServiceID);
        
        [DispId(1610809401)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CATVModem GetModem([In][MarshalAs(UnmanagedType.BStr)] string ModemMACAddress);
        
        [DispId(1610809402)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        WirelessClient GetWirelessClient([In][MarshalAs(UnmanagedType.BStr)] string ClientMACAddress);
        
        [DispId(1610809403)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        WirelessSession GetWirelessSession([In][MarshalAs(UnmanagedType.BStr)] string SessionID);
        
        /// <summary>
        /// Unlike the string-keyed getters, this takes numeric keys. Profile is a 16-bit short, so
        /// an int argument needs an explicit cast and must lie in -32768..32767.
        /// </summary>
        [DispId(1610809404)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        QOSProfile GetQOSProfile([In] int NodeID, [In] short Profile);
        
        /// <summary>
        /// SelectNodes, SelectInterfaces and SelectVolumes all take a raw SQL string, passed
        /// verbatim as a BSTR, and all three return the same Nodes interface type.
        /// </summary>
        [DispId(1610809405)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Nodes SelectNodes([In][MarshalAs(UnmanagedType.BStr)] string SQL);
        
        [DispId(1610809406)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Nodes SelectInterfaces([In][MarshalAs(UnmanagedType.BStr)] string SQL);
        
        [DispId(1610809407)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Nodes SelectVolumes([In][MarshalAs(UnmanagedType.BStr)] string SQL);
        
        [DispId(1610809408)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string ParseMacros([In][MarshalAs(UnmanagedType.BStr)] string Macro);
        
        /// <summary>
        /// Value crosses as a VARIANT, so any boxed primitive or COM object can be passed. Both
        /// Cooked and HTML default to true when omitted.
        /// </summary>
        [DispId(1610809409)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string DataMacro([In][MarshalAs(UnmanagedType.BStr)] string Property, [In][MarshalAs(UnmanagedType.Struct)] object Value, [In] bool Cooked = true, [In] bool HTML = true);
        
        [DispId(1610809410)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Scripting.Dictionary NetworkMapList();
        
        [DispId(1610809411)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetNetworkMapsSelectionHTML([In][Optional][MarshalAs(UnmanagedType.BStr)] string SelectedMap);
        
        /// <summary>
        /// Size defaults to 1 and is a short, so an int argument needs a cast. PropertyName is the
        /// only required argument.
        /// </summary>
        [DispId(1610809412)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetGroupingListHTML([In][MarshalAs(UnmanagedType.BStr)] string PropertyName, [In][Optional][DefaultParameterValue((short)1)] short Size, [In][Optional][MarshalAs(UnmanagedType.BStr)] string Selection);
        
        [DispId(1610809413)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GenerateSelectListFromDictionary([In][MarshalAs(UnmanagedType.Interface)] Scripting.Dictionary Values, [In][Optional][MarshalAs(UnmanagedType.BStr)] string Selection);
        
        /// <summary>
        /// Each System.Array crosses as a SAFEARRAY in both directions. Because both arrays are
        /// passed by ref, the callee may return different arrays in either variable.
        /// </summary>
        [DispId(1610809414)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GenerateSelectListFromArray([In][Out] ref Array Options, [In][Out] ref Array Values, [In][Optional][MarshalAs(UnmanagedType.BStr)] string Selection);
        
        /// <summary>
        /// Both lists go in as BSTRs passed by reference, so after the call the caller's Options
        /// and Values strings may hold whatever the callee wrote back.
        /// </summary>
        [DispId(1610809415)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GenerateSelectListFromList([In][Out][MarshalAs(UnmanagedType.BStr)] ref string Options, [In][Out][MarshalAs(UnmanagedType.BStr)] ref string Values, [In][Optional][MarshalAs(UnmanagedType.BStr)] string Selection);
        
        [DispId(1610809416)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GenerateSelectListFromProperty([In][MarshalAs(UnmanagedType.BStr)] string FieldList, [In][Optional][MarshalAs(UnmanagedType.BStr)] string SelectedField);
        
        [DispId(1610809417)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InsertGroupingJava();
        
        /// <summary>
        /// All three parameters are optional refs, with defaults of "Node", none and true
        /// respectively. Callers can call this with no arguments, and any writes the callee makes
        /// to omitted arguments are lost.
        /// </summary>
        [DispId(1610809418)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetNetObjectSelectionHTML([In][Out][Optional][DefaultParameterValue("Node")][MarshalAs(UnmanagedType.BStr)] ref string NetObjectType, [In][Out][Optional][MarshalAs(UnmanagedType.BStr)] ref string SelectedDevice, [In][Out][Optional][DefaultParameterValue(true)] ref bool ApplyLimitation);
        
        [DispId(1610809419)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string FindCATVModem([In][MarshalAs(UnmanagedType.BStr)] string SearchCriteria, [In][MarshalAs(UnmanagedType.BStr)] string SearchMethod);
        
        [DispId(1610809420)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string LookupStatistic([In][MarshalAs(UnmanagedType.BStr)] string Application, [In][MarshalAs(UnmanagedType.BStr)] string StatisticName);
        
        [DispId(1610809421)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Scripting.Dictionary InstalledWebApps();
        
        /// <summary>
        /// PollerID and PlotStyle are required ref strings, while ChartType is optional with an
        /// empty-string default. All three may come back changed.
        /// </summary>
        [DispId(1610809422)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string FindChartName([In][Out][MarshalAs(UnmanagedType.BStr)] ref string PollerID, [In][Out][MarshalAs(UnmanagedType.BStr)] ref string PlotStyle, [In][Out][Optional][DefaultParameterValue("")][MarshalAs(UnmanagedType.BStr)] ref string ChartType);
        
        [DispId(1610809423)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string CleanSQLParam([In][MarshalAs(UnmanagedType.BStr)] string Value);
        
        /// <summary>
        /// This member and the four after it return classic ASP intrinsic objects from
        /// ASPTypeLibrary, each wrapped as its own runtime callable wrapper.
        /// </summary>
        [DispId(1610809430)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ASPTypeLibrary.Application Application();
        
        [DispId(1610809431)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ASPTypeLibrary.Server Server();
        
        [DispId(1610809432)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ASPTypeLibrary.Session Session();
        
        [DispId(1610809433)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ASPTypeLibrary.Request Request();
        
        [DispId(1610809434)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ASPTypeLibrary.Response Response();
        
        /// <summary>
        /// Its signature matches GetRandomNetObject: one BSTR type name goes in and one BSTR comes
        /// back.
        /// </summary>
        [DispId(1610809436)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetRandomNetFlowNetObject([In][MarshalAs(UnmanagedType.BStr)] string ObjectType);
    }
}
