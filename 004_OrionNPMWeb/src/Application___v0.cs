/*
 * Declares the managed view of a hidden COM automation interface, identified by the GUID below, so
 * that .NET code can call an unmanaged application object through the runtime's COM interop.
 * Callers get an object implementing Application___v0 from COM and invoke its members. For each
 * call the runtime marshals strings as BSTRs, object-typed values as VARIANTs and interface-typed
 * values as COM interface pointers. Most members return further COM interfaces (accounts, views,
 * resources, menus, engines, network objects), so navigation starts here and continues through
 * those returned objects. Five methods near the end expose the classic ASP intrinsic objects.
 */
namespace OrionNPMWeb {
    using TlbImp = System.Runtime.InteropServices;
    
    
    /// <summary>
    /// ComImport tells the runtime that this type is defined in COM, so calls are routed to the
    /// unmanaged object. The Guid is the interface identifier used when querying that object, so it
    /// must not change. No InterfaceType attribute is given, so the runtime treats the interface as
    /// dual. That makes the member order below the vtable order: inserting, removing or reordering
    /// members would send early-bound calls to the wrong slot. FHidden only marks the interface as
    /// hidden in type browsers.
    /// </summary>
    [TlbImp.ComImport()]
    [TlbImp.Guid("2B188C21-84D9-46BF-B94D-AF45F7D8F219" +
        "")]
    [TlbImp.TypeLibType(TlbImp.TypeLibTypeFlags.FHidden)]
    public interface Application___v0 {
        
        /// <summary>
        /// Each DispId is the dispatch identifier that late-bound callers use through IDispatch,
        /// and it must match the COM object's own numbering. Changing one breaks late-bound calls
        /// to that member without any compile error. Web is sent as a BSTR, and the bool result
        /// uses COM's VARIANT_BOOL, the default for bool in COM interfaces.
        /// </summary>
        [TlbImp.DispId(1610809374)]
        bool SelectWeb([TlbImp.In()] [TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)] string Web);
        
        [TlbImp.DispId(1610809375)]
        bool WebEngineReady();
        
        /// <summary>
        /// A property and its getter carry the same DispId because COM exposes a property get as a
        /// dispatch member under that id. The returned BSTR is copied into a new managed string on
        /// every read.
        /// </summary>
        [TlbImp.DispId(1745027101)]
        string LastDatabaseError {
            [TlbImp.DispId(1745027101)]
            [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)]
            get;
        }
        
        [TlbImp.DispId(1610809376)]
        bool AutoLogin();
        
        /// <summary>
        /// The [In] attribute on both parameters means the runtime copies the strings only toward
        /// the COM object and never writes them back into the caller's variables.
        /// </summary>
        [TlbImp.DispId(1610809378)]
        bool Login(
                [TlbImp.In()] [TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)] string AccountID, 
                [TlbImp.In()] [TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)] string Password);
        
        /// <summary>
        /// UnmanagedType.Struct on an object return means COM hands back a VARIANT. The runtime
        /// converts it to a boxed managed value or a COM wrapper, and an empty VARIANT becomes
        /// null, so callers must check the runtime type before using the result.
        /// </summary>
        [TlbImp.DispId(1610809379)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Struct)]
        object Logout();
        
        [TlbImp.DispId(1745027100)]
        bool IsLoggedIn {
            [TlbImp.DispId(1745027100)]
            get;
        }
        
        /// <summary>
        /// Interface-typed results arrive as COM interface pointers wrapped in runtime callable
        /// wrappers, and a null pointer from COM becomes null here. The same applies to every
        /// Interface-marshaled property and method below.
        /// </summary>
        [TlbImp.DispId(1745027099)]
        Account CurrentAccount {
            [TlbImp.DispId(1745027099)]
            [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)]
            get;
        }
        
        [TlbImp.DispId(1745027098)]
        Accounts Accounts {
            [TlbImp.DispId(1745027098)]
            [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)]
            get;
        }
        
        [TlbImp.DispId(1745027097)]
        LimitationTypes LimitationTypes {
            [TlbImp.DispId(1745027097)]
            [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)]
            get;
        }
        
        [TlbImp.DispId(1745027096)]
        LicenseDetails LicenseDetails {
            [TlbImp.DispId(1745027096)]
            [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)]
            get;
        }
        
        [TlbImp.DispId(1745027095)]
        DatabaseEngine DatabaseEngine {
            [TlbImp.DispId(1745027095)]
            [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)]
            get;
        }
        
        [TlbImp.DispId(1745027094)]
        PollingEngines PollingEngines {
            [TlbImp.DispId(1745027094)]
            [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)]
            get;
        }
        
        [TlbImp.DispId(1745027093)]
        string MainDatabaseLocation {
            [TlbImp.DispId(1745027093)]
            [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)]
            get;
        }
        
        [TlbImp.DispId(1610809380)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)]
        NodeAvailability NodeAvailability();
        
        [TlbImp.DispId(1610809381)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)]
        SQLResource NewSQLResource();
        
        [TlbImp.DispId(1610809382)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)]
        PieChart NewPieChart();
        
        [TlbImp.DispId(1610809383)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)]
        NetworkMap NewNetworkMap();
        
        [TlbImp.DispId(1745027092)]
        CustomPollers CustomPollers {
            [TlbImp.DispId(1745027092)]
            [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)]
            get;
        }
        
        [TlbImp.DispId(1745027091)]
        Settings Settings {
            [TlbImp.DispId(1745027091)]
            [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)]
            get;
        }
        
        [TlbImp.DispId(1745027090)]
        WebSettings WebSettings {
            [TlbImp.DispId(1745027090)]
            [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)]
            get;
        }
        
        [TlbImp.DispId(1745027089)]
        string RootPath {
            [TlbImp.DispId(1745027089)]
            [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// get_CurrentView and set_CurrentView share DispId 1745027088 and together form the
        /// CurrentView property on the COM side. They are declared as two methods because the
        /// setter takes its value by reference, which a C# property setter cannot express.
        /// </summary>
        [TlbImp.DispId(1745027088)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)]
        View get_CurrentView();
        
        /// <summary>
        /// Because the value is [In][Out] by ref, the COM object may replace the reference during
        /// the set. The caller's View variable can therefore hold a different wrapper after the
        /// call.
        /// </summary>
        [TlbImp.DispId(1745027088)]
        void set_CurrentView([TlbImp.In()] [TlbImp.Out()] [TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)] ref View value);
        
        /// <summary>
        /// CurrentColumn is marshaled as a 16-bit short, so values run from -32768 to 32767. Its
        /// setter takes the value by plain value, so unlike CurrentView it can be an ordinary C#
        /// property whose get and set share one DispId.
        /// </summary>
        [TlbImp.DispId(1745027087)]
        short CurrentColumn {
            [TlbImp.DispId(1745027087)]
            get;
            [TlbImp.DispId(1745027087)]
            [param: TlbImp.In()]
            set;
        }
        
        /// <summary>
        /// get_CurrentResource and set_CurrentResource follow the same split-accessor pattern as
        /// CurrentView: one DispId, with the setter taking a by-reference value.
        /// </summary>
        [TlbImp.DispId(1745027086)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)]
        Resource get_CurrentResource();
        
        /// <summary>
        /// As with set_CurrentView, the caller's Resource variable may be overwritten by the COM
        /// side during the set.
        /// </summary>
        [TlbImp.DispId(1745027086)]
        void set_CurrentResource([TlbImp.In()] [TlbImp.Out()] [TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)] ref Resource value);
        
        [TlbImp.DispId(1745027085)]
        MenuBars MenuBars {
            [TlbImp.DispId(1745027085)]
            [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)]
            get;
        }
        
        [TlbImp.DispId(1610809384)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)]
        MenuBar SelectMenuBar([TlbImp.In()] [TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)] string MenuName = "");
        
        /// <summary>
        /// Menu items, views and resources are selected by 32-bit int IDs passed by value, whereas
        /// the network-object getters further down take string IDs.
        /// </summary>
        [TlbImp.DispId(1610809385)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)]
        MenuItem SelectMenuItem([TlbImp.In()] int MenuItemID);
        
        [TlbImp.DispId(1745027084)]
        Views Views {
            [TlbImp.DispId(1745027084)]
            [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)]
            get;
        }
        
        [TlbImp.DispId(1610809386)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)]
        View NewView();
        
        [TlbImp.DispId(1610809387)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)]
        View SelectViewByID([TlbImp.In()] int ViewID);
        
        /// <summary>
        /// SelectViewByTitle returns a VARIANT rather than a View, unlike SelectViewByID, so its
        /// result must be type-checked or cast before use.
        /// </summary>
        [TlbImp.DispId(1610809388)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Struct)]
        object SelectViewByTitle([TlbImp.In()] [TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)] string ViewTitle);
        
        [TlbImp.DispId(1610809389)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)]
        Resource SelectResourceByID([TlbImp.In()] int ResourceID);
        
        [TlbImp.DispId(1745027083)]
        string CacheDir {
            [TlbImp.DispId(1745027083)]
            [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// ClearAll is optional and by-reference. When it is omitted, DefaultParameterValue
        /// supplies false. Because it is [In][Out], the COM side can write a value back into a
        /// variable the caller passes.
        /// </summary>
        [TlbImp.DispId(1610809390)]
        void CleanCache([TlbImp.In()] [TlbImp.Out()] [TlbImp.Optional()] [TlbImp.DefaultParameterValue(false)] ref bool ClearAll);
        
        /// <summary>
        /// These read-only string properties each cross into COM on every read and return a freshly
        /// copied string, so callers that use a value repeatedly should keep it in a local.
        /// </summary>
        [TlbImp.DispId(1745027082)]
        string Name {
            [TlbImp.DispId(1745027082)]
            [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)]
            get;
        }
        
        [TlbImp.DispId(1745027081)]
        string Version {
            [TlbImp.DispId(1745027081)]
            [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)]
            get;
        }
        
        [TlbImp.DispId(1745027080)]
        string DLL {
            [TlbImp.DispId(1745027080)]
            [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)]
            get;
        }
        
        [TlbImp.DispId(1745027079)]
        string ServerName {
            [TlbImp.DispId(1745027079)]
            [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)]
            get;
        }
        
        [TlbImp.DispId(1745027078)]
        string DatabaseFilename {
            [TlbImp.DispId(1745027078)]
            [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)]
            get;
        }
        
        [TlbImp.DispId(1745027077)]
        string SelectedWeb {
            [TlbImp.DispId(1745027077)]
            [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// WithSpacers is optional and by-reference with a default of false, so a variable passed
        /// for it may be rewritten. Cooked is optional by value with no default attribute, so a C#
        /// caller that omits it sends false, the default for bool. The result is a Scripting
        /// Runtime Dictionary wrapper.
        /// </summary>
        [TlbImp.DispId(1610809391)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)]
        Scripting.Dictionary GetPropertyList(
                    [TlbImp.In()] [TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)] string ObjectType, 
                    [TlbImp.In()] [TlbImp.Out()] [TlbImp.Optional()] [TlbImp.DefaultParameterValue(false)] ref bool WithSpacers, 
                    [TlbImp.In()] [TlbImp.Optional()] bool Cooked);
        
        /// <summary>
        /// Cooked behaves as in GetPropertyList: when omitted from C#, false is sent.
        /// </summary>
        [TlbImp.DispId(1610809392)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)]
        Scripting.Dictionary GetFieldList(
                    [TlbImp.In()] [TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)] string ObjectType, 
                    [TlbImp.In()] [TlbImp.Optional()] bool Cooked);
        
        [TlbImp.DispId(1610809393)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)]
        string GetRandomNetObject([TlbImp.In()] [TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)] string ObjectType);
        
        [TlbImp.DispId(1610809394)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)]
        Scripting.Dictionary GetUserPropertyList([TlbImp.In()] [TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)] string ObjectType);
        
        /// <summary>
        /// GetNetObject returns the general network-object interface for any id. The typed getters
        /// that follow each return a specific interface for one kind of object.
        /// </summary>
        [TlbImp.DispId(1610809395)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)]
        _OrionNPMObject GetNetObject([TlbImp.In()] [TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)] string id);
        
        [TlbImp.DispId(1610809396)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)]
        Node GetNode([TlbImp.In()] [TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)] string NodeID);
        
        [TlbImp.DispId(1610809397)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)]
        Interface GetInterface([TlbImp.In()] [TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)] string InterfaceID);
        
        [TlbImp.DispId(1610809398)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)]
        Volume GetVolume([TlbImp.In()] [TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)] string VolumeID);
        
        [TlbImp.DispId(1610809399)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)]
        ServerApplication GetApplication([TlbImp.In()] [TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)] string AppID);
        
        [TlbImp.DispId(1610809400)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)]
        NetworkService GetNetworkService([TlbImp.In()] [TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)] string NetworkServiceID);
        
        [TlbImp.DispId(1610809401)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)]
        CATVModem GetModem([TlbImp.In()] [TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)] string ModemMACAddress);
        
        [TlbImp.DispId(1610809402)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)]
        WirelessClient GetWirelessClient([TlbImp.In()] [TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)] string ClientMACAddress);
        
        [TlbImp.DispId(1610809403)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)]
        WirelessSession GetWirelessSession([TlbImp.In()] [TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)] string SessionID);
        
        /// <summary>
        /// This getter differs from the string-keyed getters around it: it is keyed by a 32-bit
        /// node number plus a 16-bit profile number. A profile value above 32767 therefore cannot
        /// be passed.
        /// </summary>
        [TlbImp.DispId(1610809404)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)]
        QOSProfile GetQOSProfile(
                    [TlbImp.In()] int NodeID, 
                    [TlbImp.In()] short Profile);
        
        /// <summary>
        /// The SQL text is sent unchanged as a BSTR, and nothing on the managed side builds or
        /// checks it. The three Select methods here share one signature shape: a SQL string in, a
        /// collection interface out.
        /// </summary>
        [TlbImp.DispId(1610809405)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)]
        Nodes SelectNodes([TlbImp.In()] [TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)] string SQL);
        
        [TlbImp.DispId(1610809406)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)]
        Nodes SelectInterfaces([TlbImp.In()] [TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)] string SQL);
        
        [TlbImp.DispId(1610809407)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)]
        Nodes SelectVolumes([TlbImp.In()] [TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)] string SQL);
        
        [TlbImp.DispId(1610809408)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)]
        string ParseMacros([TlbImp.In()] [TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)] string Macro);
        
        /// <summary>
        /// Value travels as a VARIANT, so any managed value with a COM equivalent can be passed.
        /// When omitted, Cooked and HTML both default to true: for example, DataMacro(p, v) sends
        /// p, v, true, true.
        /// </summary>
        [TlbImp.DispId(1610809409)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)]
        string DataMacro(
                    [TlbImp.In()] [TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)] string Property, 
                    [TlbImp.In()] [TlbImp.MarshalAs(TlbImp.UnmanagedType.Struct)] object Value, 
                    [TlbImp.In()] bool Cooked = true, 
                    [TlbImp.In()] bool HTML = true);
        
        /// <summary>
        /// PeriodEngine and Periods have distinct DispIds even though both return the Periods type.
        /// They are separate members on the COM side, and nothing here shows one aliasing the
        /// other.
        /// </summary>
        [TlbImp.DispId(1745027076)]
        Periods PeriodEngine {
            [TlbImp.DispId(1745027076)]
            [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)]
            get;
        }
        
        [TlbImp.DispId(1745027075)]
        Periods Periods {
            [TlbImp.DispId(1745027075)]
            [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)]
            get;
        }
        
        [TlbImp.DispId(1745027074)]
        SampleSizes SampleSizes {
            [TlbImp.DispId(1745027074)]
            [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)]
            get;
        }
        
        [TlbImp.DispId(1610809410)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)]
        Scripting.Dictionary NetworkMapList();
        
        [TlbImp.DispId(1610809411)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)]
        string GetNetworkMapsSelectionHTML([TlbImp.In()] [TlbImp.Optional()] [TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)] string SelectedMap);
        
        /// <summary>
        /// Size is optional with a default of (short)1. A call that passes only PropertyName
        /// therefore sends Size as 1, while Selection, being optional with no default, is left to
        /// the omitted-argument value.
        /// </summary>
        [TlbImp.DispId(1610809412)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)]
        string GetGroupingListHTML(
                    [TlbImp.In()] [TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)] string PropertyName, 
                    [TlbImp.In()] [TlbImp.Optional()] [TlbImp.DefaultParameterValue((short)1)] short Size, 
                    [TlbImp.In()] [TlbImp.Optional()] [TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)] string Selection);
        
        /// <summary>
        /// Values is sent as an interface pointer to an existing Scripting Dictionary, so the COM
        /// side reads the caller's dictionary object directly rather than a copy of its entries.
        /// </summary>
        [TlbImp.DispId(1610809413)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)]
        string GenerateSelectListFromDictionary(
                    [TlbImp.In()] [TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)] Scripting.Dictionary Values, 
                    [TlbImp.In()] [TlbImp.Optional()] [TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)] string Selection);
        
        /// <summary>
        /// Both arrays are [In][Out] by ref, so the COM side can replace either array. After the
        /// call the caller's variables may refer to different arrays.
        /// </summary>
        [TlbImp.DispId(1610809414)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)]
        string GenerateSelectListFromArray(
                    [TlbImp.In()] [TlbImp.Out()] ref System.Array Options, 
                    [TlbImp.In()] [TlbImp.Out()] ref System.Array Values, 
                    [TlbImp.In()] [TlbImp.Optional()] [TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)] string Selection);
        
        /// <summary>
        /// Options and Values are by-reference BSTRs, so both strings may be rewritten in the
        /// caller's variables. Selection is optional and passed by value.
        /// </summary>
        [TlbImp.DispId(1610809415)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)]
        string GenerateSelectListFromList(
                    [TlbImp.In()] [TlbImp.Out()] [TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)] ref string Options, 
                    [TlbImp.In()] [TlbImp.Out()] [TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)] ref string Values, 
                    [TlbImp.In()] [TlbImp.Optional()] [TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)] string Selection);
        
        [TlbImp.DispId(1610809416)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)]
        string GenerateSelectListFromProperty(
                    [TlbImp.In()] [TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)] string FieldList, 
                    [TlbImp.In()] [TlbImp.Optional()] [TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)] string SelectedField);
        
        [TlbImp.DispId(1610809417)]
        void InsertGroupingJava();
        
        /// <summary>
        /// All three parameters are optional and by-reference. When omitted, NetObjectType is sent
        /// as "Node" and ApplyLimitation as true. When the caller supplies variables, the COM side
        /// may overwrite them on return.
        /// </summary>
        [TlbImp.DispId(1610809418)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)]
        string GetNetObjectSelectionHTML(
                    [TlbImp.In()] [TlbImp.Out()] [TlbImp.Optional()] [TlbImp.DefaultParameterValue("Node")] [TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)] ref string NetObjectType, 
                    [TlbImp.In()] [TlbImp.Out()] [TlbImp.Optional()] [TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)] ref string SelectedDevice, 
                    [TlbImp.In()] [TlbImp.Out()] [TlbImp.Optional()] [TlbImp.DefaultParameterValue(true)] ref bool ApplyLimitation);
        
        [TlbImp.DispId(1610809419)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)]
        string FindCATVModem(
                    [TlbImp.In()] [TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)] string SearchCriteria, 
                    [TlbImp.In()] [TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)] string SearchMethod);
        
        [TlbImp.DispId(1610809420)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)]
        string LookupStatistic(
                    [TlbImp.In()] [TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)] string Application, 
                    [TlbImp.In()] [TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)] string StatisticName);
        
        [TlbImp.DispId(1610809421)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)]
        Scripting.Dictionary InstalledWebApps();
        
        /// <summary>
        /// PollerID and PlotStyle are required by-reference strings. ChartType is an optional
        /// by-reference string. Any of the three may be rewritten by the COM side before the result
        /// string is returned.
        /// </summary>
        [TlbImp.DispId(1610809422)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)]
        string FindChartName(
                    [TlbImp.In()] [TlbImp.Out()] [TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)] ref string PollerID, 
                    [TlbImp.In()] [TlbImp.Out()] [TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)] ref string PlotStyle, 
                    [TlbImp.In()] [TlbImp.Out()] [TlbImp.Optional()] [TlbImp.DefaultParameterValue("")] [TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)] ref string ChartType);
        
        [TlbImp.DispId(1610809423)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)]
        string CleanSQLParam([TlbImp.In()] [TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)] string Value);
        
        [TlbImp.DispId(1745027073)]
        string ExampleDateTimeFormats {
            [TlbImp.DispId(1745027073)]
            [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Tracing is a read-write bool whose getter and setter share one DispId. The setter takes
        /// its value by plain value, so an ordinary C# property is enough.
        /// </summary>
        [TlbImp.DispId(1745027072)]
        bool Tracing {
            [TlbImp.DispId(1745027072)]
            get;
            [TlbImp.DispId(1745027072)]
            [param: TlbImp.In()]
            set;
        }
        
        /// <summary>
        /// These five methods return the classic ASP intrinsic objects as typed interfaces. They
        /// are methods rather than properties, so each call crosses into COM and wraps whatever
        /// object the COM side holds at that moment.
        /// </summary>
        [TlbImp.DispId(1610809430)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)]
        ASPTypeLibrary.Application Application();
        
        [TlbImp.DispId(1610809431)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)]
        ASPTypeLibrary.Server Server();
        
        [TlbImp.DispId(1610809432)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)]
        ASPTypeLibrary.Session Session();
        
        [TlbImp.DispId(1610809433)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)]
        ASPTypeLibrary.Request Request();
        
        [TlbImp.DispId(1610809434)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.Interface)]
        ASPTypeLibrary.Response Response();
        
        /// <summary>
        /// This is the last vtable slot of the dual interface. New members cannot be slotted in
        /// before it without shifting early-bound calls, so its position at the end must be kept.
        /// </summary>
        [TlbImp.DispId(1610809436)]
        [return: TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)]
        string GetRandomNetFlowNetObject([TlbImp.In()] [TlbImp.MarshalAs(TlbImp.UnmanagedType.BStr)] string ObjectType);
    }
}
