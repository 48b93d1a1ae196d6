/*
 * Wraps a COM coclass that has no managed code of its own. Constructing ApplicationClass creates
 * the COM object identified by the class Guid, and each extern member forwards to that object
 * through the interfaces in its base list. Strings cross the boundary as BSTRs and object results
 * as VARIANTs. Other results come back as COM interface pointers, typed with types from this
 * namespace, the Scripting library's Dictionary and the classic ASP type library. Factory and
 * lookup members such as NewView or GetNode hand back further COM objects, while the Generate...
 * and Get...HTML members return strings. Activate, Deactivate and CanBePooled are COM+
 * object-control callbacks, so COM+ pooling and activation drive those calls rather than page
 * code.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Scripting;
using ASPTypeLibrary;
using COMSVCSLib;

namespace OrionNPMWeb
{
    /// <summary>
    /// ComImport makes the runtime use this Guid as the CLSID to create, so the class cannot carry
    /// managed method bodies. ClassInterfaceType.None means no extra class interface is generated,
    /// leaving only the listed interfaces visible to COM clients. FCanCreate marks the coclass as
    /// creatable.
    /// </summary>
    [ComImport, ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("3637C68E-97DF-45A1-A80E-FBEB35C72DED")]
    public class ApplicationClass : _Application, Application, ObjectControl
    {
        /// <summary>
        /// Each extern InternalCall member has no managed body, and the runtime dispatches the call
        /// to the COM object. The DispId is the identifier that late-bound IDispatch callers use,
        /// so changing it would send those callers to a different member or to none. The Web name
        /// goes in as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003001e)]
        public virtual extern bool SelectWeb([In, MarshalAs(UnmanagedType.BStr)] string Web);
        [DispId(0x6003001f), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool WebEngineReady();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030020)]
        public virtual extern bool AutoLogin();
        /// <summary>
        /// Both credentials cross as BSTRs, and the bool result comes straight from the COM
        /// implementation. The wrapper adds no checks of its own on empty or null arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030022)]
        public virtual extern bool Login([In, MarshalAs(UnmanagedType.BStr)] string AccountID, [In, MarshalAs(UnmanagedType.BStr)] string Password);
        /// <summary>
        /// MarshalAs Struct on the return means the value comes back as a VARIANT and is unwrapped
        /// into a managed object. Its runtime type depends on what the COM side stored in it, so
        /// callers must test or cast it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030023)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object Logout();
        /// <summary>
        /// Interface-marshalled returns arrive as COM interface pointers wrapped in runtime
        /// callable wrappers of the named type, and a null pointer surfaces as null.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030024)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern NodeAvailability NodeAvailability();
        /// <summary>
        /// NewSQLResource, NewPieChart and NewNetworkMap take no arguments. Each returns an
        /// interface-typed wrapper that keeps its COM object alive until the wrapper is collected
        /// or released with Marshal.ReleaseComObject.
        /// </summary>
        [DispId(0x60030025), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern SQLResource NewSQLResource();
        [DispId(0x60030026), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PieChart NewPieChart();
        [DispId(0x60030027), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern NetworkMap NewNetworkMap();
        /// <summary>
        /// The getter and setter of CurrentView share one DispId, as COM property get and put
        /// accessors do, so late-bound code sees a single CurrentView property.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030010)] public virtual extern View get_CurrentView();
        /// <summary>
        /// The setter takes the View by ref with In and Out. The COM side receives the caller's
        /// reference and may write a different interface pointer back into the caller's variable.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030010)] public virtual extern void set_CurrentView([In, Out, MarshalAs(UnmanagedType.Interface)] ref View value);
        /// <summary>
        /// CurrentResource follows the same get and put pairing as CurrentView, under its own
        /// shared DispId.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x6803000e), MethodImpl(MethodImplOptions.InternalCall)] public virtual extern Resource get_CurrentResource();
        [DispId(0x6803000e), MethodImpl(MethodImplOptions.InternalCall)] public virtual extern void set_CurrentResource([In, Out, MarshalAs(UnmanagedType.Interface)] ref Resource value);
        /// <summary>
        /// Callers may omit MenuName, in which case the default written in the signature is passed.
        /// </summary>
        [DispId(0x60030028), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern MenuBar SelectMenuBar([In, MarshalAs(UnmanagedType.BStr)] string MenuName = "");
        [DispId(0x60030029), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern MenuItem SelectMenuItem([In] int MenuItemID);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003002a)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern View NewView();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003002b)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern View SelectViewByID([In] int ViewID);
        /// <summary>
        /// SelectViewByID returns a View interface, but this title lookup returns a VARIANT, so the
        /// result must be cast before it can be used as a View.
        /// </summary>
        [DispId(0x6003002c), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object SelectViewByTitle([In, MarshalAs(UnmanagedType.BStr)] string ViewTitle);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003002d)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Resource SelectResourceByID([In] int ResourceID);
        /// <summary>
        /// ClearAll is optional, defaulting to false, and is passed by reference with In and Out.
        /// When the caller supplies a variable, the COM side can change it.
        /// </summary>
        [DispId(0x6003002e), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void CleanCache([In, Out, Optional, DefaultParameterValue(false)] ref bool ClearAll);
        /// <summary>
        /// WithSpacers follows the same optional by-ref pattern as ClearAll. Cooked is a plain
        /// optional input that receives bool's default, false, when a C# caller omits it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003002f)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Dictionary GetPropertyList([In, MarshalAs(UnmanagedType.BStr)] string ObjectType, [In, Out, Optional, DefaultParameterValue(false)] ref bool WithSpacers, [In, Optional] bool Cooked);
        [DispId(0x60030030), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Dictionary GetFieldList([In, MarshalAs(UnmanagedType.BStr)] string ObjectType, [In, Optional] bool Cooked);
        [DispId(0x60030031), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetRandomNetObject([In, MarshalAs(UnmanagedType.BStr)] string ObjectType);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030032)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Dictionary GetUserPropertyList([In, MarshalAs(UnmanagedType.BStr)] string ObjectType);
        /// <summary>
        /// The id string is handed over unchanged, and the result is typed as the general
        /// _OrionNPMObject interface. GetNode, GetInterface and the other Get... members below
        /// instead return a specific interface type for their kind of object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030033)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern _OrionNPMObject GetNetObject([In, MarshalAs(UnmanagedType.BStr)] string id);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030034)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Node GetNode([In, MarshalAs(UnmanagedType.BStr)] string NodeID);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030035)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Interface GetInterface([In, MarshalAs(UnmanagedType.BStr)] string InterfaceID);
        [DispId(0x60030036), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Volume GetVolume([In, MarshalAs(UnmanagedType.BStr)] string VolumeID);
        [DispId(0x60030037), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ServerApplication GetApplication([In, MarshalAs(UnmanagedType.BStr)] string AppID);
        [DispId(0x60030038), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern NetworkService GetNetworkService([In, MarshalAs(UnmanagedType.BStr)] string NetworkServiceID);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030039)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern CATVModem GetModem([In, MarshalAs(UnmanagedType.BStr)] string ModemMACAddress);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003003a)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern WirelessClient GetWirelessClient([In, MarshalAs(UnmanagedType.BStr)] string ClientMACAddress);
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x6003003b), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern WirelessSession GetWirelessSession([In, MarshalAs(UnmanagedType.BStr)] string SessionID);
        /// <summary>
        /// This is the only Get... lookup keyed by numbers. It takes an int NodeID together with a
        /// 16-bit short Profile.
        /// </summary>
        [DispId(0x6003003c), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern QOSProfile GetQOSProfile([In] int NodeID, [In] short Profile);
        /// <summary>
        /// The SQL text passes through unchanged as a BSTR. SelectInterfaces and SelectVolumes
        /// below share this signature and also return Nodes.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x6003003d), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern Nodes SelectNodes([In, MarshalAs(UnmanagedType.BStr)] string SQL);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003003e)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Nodes SelectInterfaces([In, MarshalAs(UnmanagedType.BStr)] string SQL);
        [DispId(0x6003003f), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Nodes SelectVolumes([In, MarshalAs(UnmanagedType.BStr)] string SQL);
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030040)]
        public virtual extern string ParseMacros([In, MarshalAs(UnmanagedType.BStr)] string Macro);
        /// <summary>
        /// Value is marshalled as a VARIANT, so any scalar can be passed. Cooked and HTML both
        /// default to true when omitted, unlike the optional Cooked flags above, which fall back to
        /// false.
        /// </summary>
        [DispId(0x60030041), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string DataMacro([In, MarshalAs(UnmanagedType.BStr)] string Property, [In, MarshalAs(UnmanagedType.Struct)] object Value, [In] bool Cooked = true, [In] bool HTML = true);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030042)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Dictionary NetworkMapList();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030043)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetNetworkMapsSelectionHTML([In, Optional, MarshalAs(UnmanagedType.BStr)] string SelectedMap);
        /// <summary>
        /// Size is a 16-bit short that defaults to 1, and Selection may be left out.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030044)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetGroupingListHTML([In, MarshalAs(UnmanagedType.BStr)] string PropertyName, [In, Optional, DefaultParameterValue((short)1)] short Size, [In, Optional, MarshalAs(UnmanagedType.BStr)] string Selection);
        [DispId(0x60030045), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GenerateSelectListFromDictionary([In, MarshalAs(UnmanagedType.Interface)] Dictionary Values, [In, Optional, MarshalAs(UnmanagedType.BStr)] string Selection);
        /// <summary>
        /// Options and Values marshal as SAFEARRAYs passed by reference with In and Out, so the COM
        /// side can replace the caller's array variables.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030046)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GenerateSelectListFromArray([In, Out] ref Array Options, [In, Out] ref Array Values, [In, Optional, MarshalAs(UnmanagedType.BStr)] string Selection);
        /// <summary>
        /// This has the same shape as the array overload, but Options and Values are by-ref BSTRs,
        /// so the strings in the caller's variables may be rewritten.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030047)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GenerateSelectListFromList([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Options, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string Values, [In, Optional, MarshalAs(UnmanagedType.BStr)] string Selection);
        [DispId(0x60030048), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GenerateSelectListFromProperty([In, MarshalAs(UnmanagedType.BStr)] string FieldList, [In, Optional, MarshalAs(UnmanagedType.BStr)] string SelectedField);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030049)]
        public virtual extern void InsertGroupingJava();
        /// <summary>
        /// All three parameters are optional by-ref values. NetObjectType defaults to Node and
        /// ApplyLimitation to true, and any variable the caller passes may come back changed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003004a)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetNetObjectSelectionHTML([In, Out, Optional, MarshalAs(UnmanagedType.BStr), DefaultParameterValue("Node")] ref string NetObjectType, [In, Out, Optional, MarshalAs(UnmanagedType.BStr)] ref string SelectedDevice, [In, Out, Optional, DefaultParameterValue(true)] ref bool ApplyLimitation);
        [DispId(0x6003004b), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string FindCATVModem([In, MarshalAs(UnmanagedType.BStr)] string SearchCriteria, [In, MarshalAs(UnmanagedType.BStr)] string SearchMethod);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003004c)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string LookupStatistic([In, MarshalAs(UnmanagedType.BStr)] string Application, [In, MarshalAs(UnmanagedType.BStr)] string StatisticName);
        [DispId(0x6003004d), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Dictionary InstalledWebApps();
        /// <summary>
        /// PollerID and PlotStyle are required by-ref BSTRs, and ChartType is an optional by-ref
        /// BSTR with an empty default. The COM side can write back into all three.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003004e)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string FindChartName([In, Out, MarshalAs(UnmanagedType.BStr)] ref string PollerID, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string PlotStyle, [In, Out, Optional, DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr)] ref string ChartType);
        /// <summary>
        /// Takes and returns a BSTR. The wrapper itself alters nothing, so whatever transformation
        /// happens is done inside the COM implementation.
        /// </summary>
        [DispId(0x6003004f), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string CleanSQLParam([In, MarshalAs(UnmanagedType.BStr)] string Value);
        /// <summary>
        /// These five accessors return classic ASP intrinsic objects. The full qualification binds
        /// Application to ASPTypeLibrary's type rather than to the Application interface in this
        /// class's base list.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030056)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ASPTypeLibrary.Application Application();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030057)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ASPTypeLibrary.Server Server();
        [DispId(0x60030058), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ASPTypeLibrary.Session Session();
        [DispId(0x60030059), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ASPTypeLibrary.Request Request();
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003005a)]
        public virtual extern ASPTypeLibrary.Response Response();
        /// <summary>
        /// Has the same shape as GetRandomNetObject: it takes an object type name and returns a
        /// BSTR.
        /// </summary>
        [DispId(0x6003005c), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetRandomNetFlowNetObject([In, MarshalAs(UnmanagedType.BStr)] string ObjectType);
        /// <summary>
        /// Activate, Deactivate and CanBePooled carry no DispId because they implement the COM+
        /// ObjectControl interface. COM+ calls Activate when the object enters an activation
        /// context, before client calls reach it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Activate();
        /// <summary>
        /// COM+ calls Deactivate when the object leaves its context, before the object is pooled or
        /// released.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Deactivate();
        /// <summary>
        /// COM+ asks CanBePooled after deactivation, and a true result lets it keep the instance in
        /// its object pool instead of destroying it. Any state still held after Deactivate would
        /// then carry into the next activation.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool CanBePooled();
    }
}
