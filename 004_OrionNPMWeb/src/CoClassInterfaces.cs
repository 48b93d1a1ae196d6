// Declarations the interop assembly lost: the coclass interfaces (one per XClass, sharing the IID of _X),
// the class interfaces of which only the class survives (no IID known, so they and their coclass
// interfaces are not ComImport), the event interface of Report, and the names the other declarations
// use without a declaration.
using System.Runtime.InteropServices;

namespace OrionNPMWeb
{
    /// <summary>
    /// These fifteen interfaces have no attributes and no members. Each is a plain managed
    /// interface with no fixed IID, and the runtime does not treat it as an imported COM interface.
    /// Some of the coclass-style interfaces below derive from them, and nothing can be called
    /// through any of them.
    /// </summary>
    public interface _ChartDetails { }
    public interface _ChartScales { }
    public interface _Charts { }
    public interface _CircuitAnalysis { }
    public interface _CustomPoller { }
    public interface _NetflowAppLimiter { }
    public interface _NetflowCountryLimiter { }
    public interface _NetflowDomainLimiter { }
    public interface _NetflowEndpointLimiter { }
    public interface _NetflowGroupLimiter { }
    public interface _NetflowInterfaceLimiter { }
    public interface _NetflowNodeLimiter { }
    public interface _NetflowProtocolLimiter { }
    public interface _Traps { }
    /// <summary>
    /// __Report_Event is the second base of Report. Being empty, it adds no event members, so
    /// Report offers only what it inherits from _Report.
    /// </summary>
    public interface __Report_Event { }
    /// <summary>
    /// With ComImport and CoClass together, C# accepts new Account(): the compiler creates an
    /// AccountClass and casts it to Account, and the same holds for every line below that carries
    /// both attributes. The interface declares nothing itself, so calls go through the members
    /// inherited from _Account. Casting a COM object to it makes the runtime ask that object for
    /// the IID given in the Guid attribute.
    /// </summary>
    [ComImport, Guid("CD7F2F3D-ED89-407D-AEDD-D1D0F20411EA"), CoClass(typeof(AccountClass))] public interface Account : _Account { }
    [ComImport, Guid("B5A77EC6-FC10-4ED8-A129-D513E5B79AFB"), CoClass(typeof(AccountsClass))] public interface Accounts : _Accounts { }
    [ComImport, Guid("A96C195A-0B69-48F2-BEFD-77B8D24BB3E7"), CoClass(typeof(AdvancedAlertsClass))] public interface AdvancedAlerts : _AdvancedAlerts { }
    [ComImport, Guid("B30487BB-C3A7-41B4-ABF8-901707B48687"), CoClass(typeof(AlertsClass))] public interface Alerts : _Alerts { }
    [ComImport, Guid("6DB99696-5B55-4132-A3EA-399A9650160F"), CoClass(typeof(ApplicationClass))] public interface Application : _Application { }
    [ComImport, Guid("BAA744EE-F96C-49D2-967F-AEA13FD52CAE"), CoClass(typeof(AxisClass))] public interface Axis : _Axis { }
    [ComImport, Guid("10F9DB64-EB4B-4DB3-800D-20E3BE36E37D"), CoClass(typeof(CATVDeviceResetClass))] public interface CATVDeviceReset : _CATVDeviceReset { }
    [ComImport, Guid("58EE9257-A8C2-4D57-9B2A-18038026224A"), CoClass(typeof(CATVModemClass))] public interface CATVModem : _CATVModem { }
    [ComImport, Guid("6F06ED7B-57AF-4A64-80E2-BE13D2236726"), CoClass(typeof(ChartClass))] public interface Chart : _Chart { }
    /// <summary>
    /// ChartDetails through CustomPoller carry neither ComImport nor CoClass. C# allows new on an
    /// interface only when both are present, so unlike their neighbours these five cannot be
    /// instantiated that way. They only name a type over their empty bases.
    /// </summary>
    public interface ChartDetails : _ChartDetails { }
    public interface ChartScales : _ChartScales { }
    public interface Charts : _Charts { }
    public interface CircuitAnalysis : _CircuitAnalysis { }
    public interface CustomPoller : _CustomPoller { }
    [ComImport, Guid("845E47E0-884F-4ABD-9440-CF7FA2CF83A4"), CoClass(typeof(GaugeClass))] public interface Gauge : _Gauge { }
    [ComImport, Guid("48E20093-21C2-484B-9020-C3CE256B15DC"), CoClass(typeof(HomePageClass))] public interface HomePage : _HomePage { }
    [ComImport, Guid("D5E89610-D365-4057-8994-A425CFB74576"), CoClass(typeof(InterfaceClass))] public interface Interface : _Interface { }
    [ComImport, Guid("98EF6B70-49CA-4E9C-B255-BF3D14D6886E"), CoClass(typeof(InterfacesClass))] public interface Interfaces : _Interfaces { }
    [ComImport, Guid("66AA72AA-B1CF-47A4-8501-549A0106AE3C"), CoClass(typeof(LayoutGroupClass))] public interface LayoutGroup : _LayoutGroup { }
    [ComImport, Guid("656EF164-3B4B-4FE5-847B-3CA57325F364"), CoClass(typeof(LayoutGroupsClass))] public interface LayoutGroups : _LayoutGroups { }
    [ComImport, Guid("8547A297-C03D-48D4-A3AC-D41965FBDFEE"), CoClass(typeof(LicenseDetailsClass))] public interface LicenseDetails : _LicenseDetails { }
    [ComImport, Guid("97B58BC3-3B8F-48E7-8C16-BA4F468C08B5"), CoClass(typeof(LimitationClass))] public interface Limitation : _Limitation { }
    [ComImport, Guid("A3C3819A-EDB6-4A04-A183-F67F0276C5B0"), CoClass(typeof(LimitationQueryClass))] public interface LimitationQuery : _LimitationQuery { }
    [ComImport, Guid("8DEF5E12-3C83-45C2-9B0E-982FB1005515"), CoClass(typeof(LimitationTypeClass))] public interface LimitationType : _LimitationType { }
    [ComImport, Guid("B329B872-B655-419C-AF07-34A31622EE8C"), CoClass(typeof(LimitationTypesClass))] public interface LimitationTypes : _LimitationTypes { }
    [ComImport, Guid("610B05B9-69EE-47C9-A6ED-C6A89646C6F1"), CoClass(typeof(MenuBarClass))] public interface MenuBar : _MenuBar { }
    [ComImport, Guid("0067469C-E331-41AB-A340-CE8462CFB63F"), CoClass(typeof(MenuBarsClass))] public interface MenuBars : _MenuBars { }
    [ComImport, Guid("29675F7B-1D5C-4714-ADF9-73F72CB59E7E"), CoClass(typeof(MenuItemClass))] public interface MenuItem : _MenuItem { }
    [ComImport, Guid("1BCD8EE6-C9B7-41FD-93A0-27BE050EB5D0"), CoClass(typeof(MenuItemsClass))] public interface MenuItems : _MenuItems { }
    [ComImport, Guid("C41B3DDC-2689-4C70-BF0F-811B8E07E2F5"), CoClass(typeof(NetFlowNetObjectClass))] public interface NetFlowNetObject : _NetFlowNetObject { }
    [ComImport, Guid("14A79E6D-7CF8-4EC7-B316-E3822B8CA2A3"), CoClass(typeof(NetObjectCacheClass))] public interface NetObjectCache : _NetObjectCache { }
    [ComImport, Guid("F12626BD-5C96-4FC2-8935-8C238F83EF23"), CoClass(typeof(NetObjectExtensionClass))] public interface NetObjectExtension : _NetObjectExtension { }
    [ComImport, Guid("D6AA949E-6B7D-4FBE-80EB-8458F1FD2C40"), CoClass(typeof(NetObjectExtensionsClass))] public interface NetObjectExtensions : _NetObjectExtensions { }
    [ComImport, Guid("C86177E2-5FF0-452C-950A-D3761B49FF44"), CoClass(typeof(NetObjectTypesClass))] public interface NetObjectTypes : _NetObjectTypes { }
    /// <summary>
    /// The six limiters from NetflowAppLimiter to NetflowInterfaceLimiter are plain interfaces over
    /// empty bases. They cannot be created with new, and no members can be called through them.
    /// </summary>
    public interface NetflowAppLimiter : _NetflowAppLimiter { }
    public interface NetflowCountryLimiter : _NetflowCountryLimiter { }
    public interface NetflowDomainLimiter : _NetflowDomainLimiter { }
    public interface NetflowEndpointLimiter : _NetflowEndpointLimiter { }
    public interface NetflowGroupLimiter : _NetflowGroupLimiter { }
    public interface NetflowInterfaceLimiter : _NetflowInterfaceLimiter { }
    /// <summary>
    /// NetflowLimiter and NetflowLimiters are imported with a CoClass, so new NetflowLimiter()
    /// creates a NetflowLimiterClass. The per-kind limiters around them have no such route.
    /// </summary>
    [ComImport, Guid("7B32EF68-590A-448D-BB4F-B8E6D7E50562"), CoClass(typeof(NetflowLimiterClass))] public interface NetflowLimiter : _NetflowLimiter { }
    [ComImport, Guid("51C8A508-CB1B-422D-B8F7-F776A75E8688"), CoClass(typeof(NetflowLimitersClass))] public interface NetflowLimiters : _NetflowLimiters { }
    /// <summary>
    /// Like the limiters above, NetflowNodeLimiter and NetflowProtocolLimiter are plain, memberless
    /// and cannot be constructed.
    /// </summary>
    public interface NetflowNodeLimiter : _NetflowNodeLimiter { }
    public interface NetflowProtocolLimiter : _NetflowProtocolLimiter { }
    [ComImport, Guid("00720383-6E36-4B09-AB9C-6C3B55EFD92C"), CoClass(typeof(NetworkMapClass))] public interface NetworkMap : _NetworkMap { }
    [ComImport, Guid("675F3BBE-AB61-45F9-9E1D-027890240D6A"), CoClass(typeof(NetworkServiceClass))] public interface NetworkService : _NetworkService { }
    [ComImport, Guid("254E81B8-B3DB-4526-A8C3-2C8DEF8DA3AD"), CoClass(typeof(NodeClass))] public interface Node : _Node { }
    [ComImport, Guid("46E554BF-45A9-464F-B20A-16A467567E76"), CoClass(typeof(NodeAvailabilityClass))] public interface NodeAvailability : _NodeAvailability { }
    [ComImport, Guid("1F4768B6-856D-4AF7-BDB4-5C4FEC109E2B"), CoClass(typeof(NodesClass))] public interface Nodes : _Nodes { }
    [ComImport, Guid("682A1296-F1B3-4189-BC5F-74ED54195B97"), CoClass(typeof(OrionNPMObjectClass))] public interface OrionNPMObject : _OrionNPMObject { }
    [ComImport, Guid("7AA2B13F-9C3D-44C2-9C9F-C10F10A165AE"), CoClass(typeof(OverViewClass))] public interface OverView : _OverView { }
    [ComImport, Guid("93B459DC-381A-45A7-BBEB-22F4608CECA8"), CoClass(typeof(PeriodClass))] public interface Period : _Period { }
    [ComImport, Guid("17D50599-689A-4FFF-8611-66124C39AEE6"), CoClass(typeof(PeriodsClass))] public interface Periods : _Periods { }
    [ComImport, Guid("EFABD5CB-F8B2-48C1-97A9-4A81E0069A2B"), CoClass(typeof(PieChartClass))] public interface PieChart : _PieChart { }
    [ComImport, Guid("B5E2FCFA-AAC7-49CF-9726-E718139E5E21"), CoClass(typeof(PollingEngineClass))] public interface PollingEngine : _PollingEngine { }
    [ComImport, Guid("E54E74C0-BD98-4D4D-9C6F-6AE18A3B1A8D"), CoClass(typeof(PollingEnginesClass))] public interface PollingEngines : _PollingEngines { }
    [ComImport, Guid("104FA254-F7D5-4FC2-98FE-EFB4A3B50905"), CoClass(typeof(QOSProfileClass))] public interface QOSProfile : _QOSProfile { }
    /// <summary>
    /// Report derives from two interfaces, but only _Report contributes members, because
    /// __Report_Event is empty.
    /// </summary>
    [ComImport, Guid("DEA82331-901B-4085-B942-EBA271387DCA"), CoClass(typeof(ReportClass))] public interface Report : _Report, __Report_Event { }
    [ComImport, Guid("B750BE49-5305-41AC-8414-C94187172673"), CoClass(typeof(ReportFieldClass))] public interface ReportField : _ReportField { }
    [ComImport, Guid("DCEC007F-189C-4860-9112-BB0A30288410"), CoClass(typeof(ReportGroupClass))] public interface ReportGroup : _ReportGroup { }
    [ComImport, Guid("21999A81-73AE-478B-AA6E-0D243B14577D"), CoClass(typeof(ReportListClass))] public interface ReportList : _ReportList { }
    [ComImport, Guid("A6A8116C-DFD6-439D-BF74-D61D575BF45B"), CoClass(typeof(ResourceClass))] public interface Resource : _Resource { }
    [ComImport, Guid("DC25643A-1A44-4F16-A279-AB0908420477"), CoClass(typeof(ResourceOptionClass))] public interface ResourceOption : _ResourceOption { }
    [ComImport, Guid("422AE0CA-C245-423F-815A-81327860834C"), CoClass(typeof(ResourceOptionsClass))] public interface ResourceOptions : _ResourceOptions { }
    [ComImport, Guid("4EF6079F-E35A-409E-A2C4-6FE1337ECC85"), CoClass(typeof(ResourcePropertiesClass))] public interface ResourceProperties : _ResourceProperties { }
    [ComImport, Guid("95E32965-1FB6-4F4C-8F3E-78445C7F034A"), CoClass(typeof(ServerApplicationClass))] public interface ServerApplication : _ServerApplication { }
    [ComImport, Guid("0DC963A3-C04F-4494-8B96-92A7B728477E"), CoClass(typeof(SettingsClass))] public interface Settings : _Settings { }
    [ComImport, Guid("9A9E2BB5-ECD0-4793-92AB-2DA188D3CE5F"), CoClass(typeof(StyleSheetsClass))] public interface StyleSheets : _StyleSheets { }
    [ComImport, Guid("DF19F64A-7FEF-4CD7-ACC2-4484DD1EA6D9"), CoClass(typeof(SubsetClass))] public interface Subset : _Subset { }
    [ComImport, Guid("717C40DA-0ADD-41EB-8FC5-393020E0B77B"), CoClass(typeof(SysLogClass))] public interface SysLog : _SysLog { }
    [ComImport, Guid("FDA0D46D-6BB2-409D-9C2D-13CC0ED9FCF4"), CoClass(typeof(TimeUnitClass))] public interface TimeUnit : _TimeUnit { }
    [ComImport, Guid("E73ABEC5-E78C-46A4-826C-0FAC4171E183"), CoClass(typeof(TimeUnitsClass))] public interface TimeUnits : _TimeUnits { }
    /// <summary>
    /// Traps is a plain interface over the empty _Traps, with no IID and no CoClass, so new Traps()
    /// does not compile.
    /// </summary>
    public interface Traps : _Traps { }
    [ComImport, Guid("D103A126-AD7B-4B2F-B1D2-60B7F95179B8"), CoClass(typeof(WebReportClass))] public interface WebReport : _WebReport { }
    [ComImport, Guid("A1B42C0F-7DA2-47C5-BEFE-BF8CFDD470C9"), CoClass(typeof(WebSettingsClass))] public interface WebSettings : _WebSettings { }
    [ComImport, Guid("744E4B15-353E-47D6-9494-8D6D0B1DB6A4"), CoClass(typeof(WirelessClientClass))] public interface WirelessClient : _WirelessClient { }
    [ComImport, Guid("52B69486-41C2-4C6E-966A-93FF9056027C"), CoClass(typeof(WirelessSessionClass))] public interface WirelessSession : _WirelessSession { }
    /// <summary>
    /// Volume through DatabaseEngine are imported with a Guid but have no CoClass, so new Volume()
    /// does not compile. An instance has to come from a return value or from casting an existing
    /// COM object, and that cast asks the object for the Guid shown.
    /// </summary>
    [ComImport, Guid("38CD7FB9-3899-486F-A3F4-B4E2DE9FE613")] public interface Volume : _Volume { }
    [ComImport, Guid("6B8163BB-CDBF-4C99-A0C9-8297268F1246")] public interface SQLResource : _SQLResource { }
    [ComImport, Guid("A6C48383-72DF-4563-AB7E-74C619E17FDE")] public interface SampleSize : _SampleSize { }
    [ComImport, Guid("E26C1611-DC0D-4CAA-AE0F-629A38F1C5B9")] public interface SampleSizes : _SampleSizes { }
    [ComImport, Guid("91A0441D-8E45-4FAA-830C-9F1D37F8F840")] public interface DatabaseEngine : _DatabaseEngine { }
    /// <summary>
    /// These last seven have no base and no members. Nothing can be constructed or called through
    /// them; a value of one of these types can only be held, passed or compared.
    /// </summary>
    public interface View { }
    public interface Views { }
    public interface ValidRange { }
    public interface FieldParser { }
    public interface ResourceProperty { }
    public interface CustomPollers { }
    public interface ChartScale { }
}
