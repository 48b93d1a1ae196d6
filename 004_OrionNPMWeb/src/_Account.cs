/*
 * Gives .NET code a typed way to call an existing COM account object through runtime-generated COM
 * interop; nothing in the interface is implemented in managed code. Each call marshals its
 * arguments, passes into the COM object that answers to the GUID, and marshals the results and any
 * by-ref arguments back. Properties appear as separate get_/set_ methods that share one dispatch
 * ID, most values travel as VARIANTs boxed in object, and strings travel as BSTRs. Login, Logout,
 * ChangePassword, the indexed limitation members, Refresh and Sync are plain methods, and nothing
 * declared here enforces an order of calls among them.
 */
namespace OrionNPMWeb
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The GUID must equal the interface ID the COM object answers to, or casting a COM wrapper to
    /// this interface throws InvalidCastException. ComImport makes the runtime treat the type as
    /// defined in COM, so instances come only from COM object wrappers. No InterfaceType attribute
    /// is given, so the interface is treated as dual and declaration order sets the vtable slots.
    /// Inserting, removing or reordering members shifts every later slot, and early-bound calls
    /// then reach the wrong COM method.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("CD7F2F3D-ED89-407D-AEDD-D1D0F20411EA")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4304)))]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface _Account
    {

        /// <summary>
        /// InternalCall, here and on every member below, means the runtime's COM call path supplies
        /// the body, so there is no managed code to step into. Logout takes and returns nothing. A
        /// failure reported by the COM object reaches the caller only as an exception translated
        /// from its HRESULT.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809386)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Logout();

        /// <summary>
        /// Password is passed In/Out by reference as a BSTR. The COM side receives the caller's
        /// string, and anything it writes back replaces the caller's variable when the call
        /// returns. A null string goes across as a null BSTR. The bool result has no MarshalAs, so
        /// it uses the COM interop default of VARIANT_BOOL.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809387)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool Login([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string Password);

        /// <summary>
        /// get_Password and set_Password share DispId 1745027110, which is how COM pairs the get
        /// and put halves of one property. Late-bound callers reach both through a single dispatch
        /// member invoked with different flags. Through this interface they stay two ordinary
        /// methods, because no C# property syntax is declared.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027110)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string get_Password();

        /// <summary>
        /// The value is In/Out by ref, so the caller must pass an assignable variable, not a
        /// literal. That variable may hold a different string afterwards if the COM side writes to
        /// it. The name p0 only marks the position of the property value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027110)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_Password([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);

        /// <summary>
        /// Unlike Login, both passwords are In only and passed by value, so neither of the caller's
        /// variables can change. They go across as two separate BSTR arguments in the order old,
        /// then new, so swapping them at a call site swaps them on the COM side as well. The bool
        /// result marshals as VARIANT_BOOL, the same as Login's.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809388)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool ChangePassword([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string OldPassword, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string NewPassword);

        /// <summary>
        /// UnmanagedType.Struct on an object marks a VARIANT. The result arrives as whatever boxed
        /// type the VARIANT held: VT_DATE becomes DateTime, VT_EMPTY becomes null, and VT_NULL
        /// becomes DBNull.Value. Callers should test the runtime type before casting.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027109)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_Expires();

        /// <summary>
        /// A boxed value is sent as the matching VARIANT type: an int as VT_I4, a string as
        /// VT_BSTR, a DateTime as VT_DATE and a null reference as VT_EMPTY. Because the parameter
        /// is In/Out by ref, the caller's object variable may hold a different box after the call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027109)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_Expires([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object p0);

        /// <summary>
        /// Enabled is a VARIANT, not a bool. A direct (bool) cast on the result throws
        /// InvalidCastException unless the VARIANT held VT_BOOL, and it throws
        /// NullReferenceException when the result is null.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027108)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_Enabled();

        /// <summary>
        /// To send a boolean VARIANT, pass a boxed bool, which marshals as VT_BOOL. A boxed int
        /// would arrive as VT_I4 instead, and how that is treated is left to the COM side.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027108)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_Enabled([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object p0);

        /// <summary>
        /// AlertSound and Password are the only get_/set_ pairs typed as string rather than
        /// VARIANT. The value crosses as a bare BSTR, so a null BSTR from the COM side comes back
        /// as a null string rather than as a boxed value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027106)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string get_AlertSound();

        /// <summary>
        /// The setter has the same In/Out by-ref BSTR shape as set_Password, so pass a string
        /// variable, which may be overwritten by the call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027106)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_AlertSound([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);

        /// <summary>
        /// HomePageViewID starts a run of view-ID properties. Each one is a VARIANT get/put pair,
        /// and their DispIds count down from 1745027105 to 1745027084. The numeric type inside the
        /// VARIANT is chosen by the COM object. Unboxing a boxed short or double straight to int
        /// throws, so read these values with Convert.ToInt32 or a type test.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027105)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_HomePageViewID();

        /// <summary>
        /// Every setter in the view-ID run takes ref object. To send a literal such as 5, first
        /// assign it to an object variable and pass that variable.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027105)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_HomePageViewID([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object p0);

        /// <summary>
        /// SummaryViewID has its own DispId, 1745027104, so reading or writing it never goes
        /// through any other view-ID accessor.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027104)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_SummaryViewID();

        [System.Runtime.InteropServices.DispIdAttribute(1745027104)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_SummaryViewID([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object p0);

        /// <summary>
        /// BBSummaryViewID has the same shape as SummaryViewID but a separate DispId, 1745027103.
        /// The two are therefore dispatched independently, and setting one does not change what the
        /// other's getter is asked for.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027103)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_BBSummaryViewID();

        [System.Runtime.InteropServices.DispIdAttribute(1745027103)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_BBSummaryViewID([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object p0);

        /// <summary>
        /// NodeDetailsViewID, InterfaceDetailsViewID and VolumeDetailsViewID occupy DispIds
        /// 1745027102 down to 1745027100 in declaration order. Keep that order, because the vtable
        /// slot follows declaration position, not the DispId.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027102)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_NodeDetailsViewID();

        [System.Runtime.InteropServices.DispIdAttribute(1745027102)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_NodeDetailsViewID([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object p0);

        [System.Runtime.InteropServices.DispIdAttribute(1745027101)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_InterfaceDetailsViewID();

        [System.Runtime.InteropServices.DispIdAttribute(1745027101)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_InterfaceDetailsViewID([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object p0);

        [System.Runtime.InteropServices.DispIdAttribute(1745027100)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_VolumeDetailsViewID();

        [System.Runtime.InteropServices.DispIdAttribute(1745027100)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_VolumeDetailsViewID([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object p0);

        /// <summary>
        /// ModemDetailsViewID keeps the same VARIANT get/put pattern. A null result means the
        /// VARIANT was VT_EMPTY, and DBNull.Value means VT_NULL, so check for both before
        /// converting to a number.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027099)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_ModemDetailsViewID();

        [System.Runtime.InteropServices.DispIdAttribute(1745027099)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_ModemDetailsViewID([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object p0);

        /// <summary>
        /// The two wireless view IDs, WirelessClientViewID and WirelessSessionViewID, are separate
        /// dispatch members, 1745027098 and 1745027097, each with its own getter and setter.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027098)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_WirelessClientViewID();

        [System.Runtime.InteropServices.DispIdAttribute(1745027098)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_WirelessClientViewID([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object p0);

        [System.Runtime.InteropServices.DispIdAttribute(1745027097)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_WirelessSessionViewID();

        [System.Runtime.InteropServices.DispIdAttribute(1745027097)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_WirelessSessionViewID([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object p0);

        /// <summary>
        /// NetworkServiceViewID and ApplicationViewID, 1745027096 and 1745027095, close the
        /// non-NetFlow part of the view-ID run. The NetFlow pairs that follow continue the same
        /// downward DispId sequence.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027096)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_NetworkServiceViewID();

        [System.Runtime.InteropServices.DispIdAttribute(1745027096)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_NetworkServiceViewID([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object p0);

        [System.Runtime.InteropServices.DispIdAttribute(1745027095)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_ApplicationViewID();

        [System.Runtime.InteropServices.DispIdAttribute(1745027095)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_ApplicationViewID([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object p0);

        /// <summary>
        /// NetFlowSummaryViewID opens the NetFlow view IDs at 1745027094. Each later NetFlow pair
        /// takes the next lower DispId, down to NetFlowInterfaceDetailsViewID at 1745027084.
        /// NetFlowTypeOfServiceViewID is the exception and is declared separately at the end.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027094)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_NetFlowSummaryViewID();

        [System.Runtime.InteropServices.DispIdAttribute(1745027094)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_NetFlowSummaryViewID([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object p0);

        [System.Runtime.InteropServices.DispIdAttribute(1745027093)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_NetFlowEndpointViewID();

        [System.Runtime.InteropServices.DispIdAttribute(1745027093)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_NetFlowEndpointViewID([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object p0);

        /// <summary>
        /// NetFlowApplicationViewID and NetFlowProtocolViewID have the same VARIANT shape. A value
        /// written through a setter here is sent to the COM side as whatever VARIANT type the boxed
        /// object maps to.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027092)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_NetFlowApplicationViewID();

        [System.Runtime.InteropServices.DispIdAttribute(1745027092)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_NetFlowApplicationViewID([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object p0);

        [System.Runtime.InteropServices.DispIdAttribute(1745027091)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_NetFlowProtocolViewID();

        [System.Runtime.InteropServices.DispIdAttribute(1745027091)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_NetFlowProtocolViewID([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object p0);

        /// <summary>
        /// NetFlowConversationViewID, NetFlowCountryViewID and NetFlowCityViewID take DispIds
        /// 1745027090 down to 1745027088. Each getter is matched only to the setter with the same
        /// DispId.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027090)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_NetFlowConversationViewID();

        [System.Runtime.InteropServices.DispIdAttribute(1745027090)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_NetFlowConversationViewID([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object p0);

        [System.Runtime.InteropServices.DispIdAttribute(1745027089)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_NetFlowCountryViewID();

        [System.Runtime.InteropServices.DispIdAttribute(1745027089)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_NetFlowCountryViewID([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object p0);

        [System.Runtime.InteropServices.DispIdAttribute(1745027088)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_NetFlowCityViewID();

        [System.Runtime.InteropServices.DispIdAttribute(1745027088)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_NetFlowCityViewID([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object p0);

        /// <summary>
        /// NetFlowDomainViewID and NetFlowIPAddressGroupViewID follow at 1745027087 and 1745027086.
        /// Like every view ID, they return object, so type-check the result before using it as a
        /// number.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027087)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_NetFlowDomainViewID();

        [System.Runtime.InteropServices.DispIdAttribute(1745027087)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_NetFlowDomainViewID([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object p0);

        [System.Runtime.InteropServices.DispIdAttribute(1745027086)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_NetFlowIPAddressGroupViewID();

        [System.Runtime.InteropServices.DispIdAttribute(1745027086)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_NetFlowIPAddressGroupViewID([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object p0);

        /// <summary>
        /// NetFlowNodeDetailsViewID and NetFlowInterfaceDetailsViewID are distinct from the plain
        /// NodeDetailsViewID and InterfaceDetailsViewID declared earlier. They have their own
        /// DispIds, 1745027085 and 1745027084, so setting one of these never goes through the other
        /// pair's accessor.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027085)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_NetFlowNodeDetailsViewID();

        [System.Runtime.InteropServices.DispIdAttribute(1745027085)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_NetFlowNodeDetailsViewID([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object p0);

        [System.Runtime.InteropServices.DispIdAttribute(1745027084)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_NetFlowInterfaceDetailsViewID();

        [System.Runtime.InteropServices.DispIdAttribute(1745027084)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_NetFlowInterfaceDetailsViewID([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object p0);

        /// <summary>
        /// DefaultNetObject and DefaultNetObjectID are two separate dispatch members, 1745027083
        /// and 1745027082. Writing one does not go through the other's accessor, and both carry
        /// untyped VARIANTs.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027083)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_DefaultNetObject();

        [System.Runtime.InteropServices.DispIdAttribute(1745027083)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_DefaultNetObject([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object p0);

        [System.Runtime.InteropServices.DispIdAttribute(1745027082)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_DefaultNetObjectID();

        [System.Runtime.InteropServices.DispIdAttribute(1745027082)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_DefaultNetObjectID([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object p0);

        /// <summary>
        /// MenuName is declared as a VARIANT, unlike AlertSound. A string value therefore comes
        /// back boxed in object and must be cast or converted, and it may also be null or
        /// DBNull.Value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027081)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_MenuName();

        [System.Runtime.InteropServices.DispIdAttribute(1745027081)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_MenuName([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object p0);

        /// <summary>
        /// AllowAdmin, AllowCustomize, AllowEventClear and ToolsetIntegration take DispIds
        /// 1745027079 down to 1745027076 and share Enabled's VARIANT get/put shape. A (bool) cast
        /// on any of them throws if the COM side returns a number or an empty VARIANT.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027079)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_AllowAdmin();

        [System.Runtime.InteropServices.DispIdAttribute(1745027079)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_AllowAdmin([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object p0);

        [System.Runtime.InteropServices.DispIdAttribute(1745027078)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_AllowCustomize();

        [System.Runtime.InteropServices.DispIdAttribute(1745027078)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_AllowCustomize([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object p0);

        [System.Runtime.InteropServices.DispIdAttribute(1745027077)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_AllowEventClear();

        [System.Runtime.InteropServices.DispIdAttribute(1745027077)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_AllowEventClear([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object p0);

        /// <summary>
        /// ToolsetIntegration's setter, declared next, needs a variable argument like the others,
        /// and the variable may be replaced after the call because the parameter is In/Out.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027076)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_ToolsetIntegration();

        [System.Runtime.InteropServices.DispIdAttribute(1745027076)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_ToolsetIntegration([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object p0);

        /// <summary>
        /// This is the getter of an indexed property whose index is a short. The index is In/Out by
        /// ref, so pass a variable. The int result is a plain 32-bit value with no VARIANT
        /// wrapping, so it needs no type test. No range check happens on the managed side, and a
        /// failing HRESULT for a bad index surfaces as an exception.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027074)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int get_LimitationID([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref short index);

        /// <summary>
        /// Shares DispId 1745027074 with get_LimitationID. The index comes first and the value p1
        /// last, which is the COM put convention for indexed properties. Both are In/Out by ref, so
        /// both must be variables, and either may hold a different value after the call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027074)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_LimitationID([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref short index, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref int p1);

        /// <summary>
        /// Returns a short, the same type as the index taken by the LimitationID accessors and
        /// SetLimitation. The result can therefore be passed to them directly, with no conversion
        /// and no risk of narrowing.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809389)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        short AvailableLimitationIndex();

        /// <summary>
        /// index, TypeID and Definition are In only and passed by value, so none of the caller's
        /// variables change. Definition goes across as a BSTR. The result is the Limitation COM
        /// interface, marshaled as an interface pointer and wrapped in a runtime callable wrapper.
        /// Marshal.ReleaseComObject can drop that reference before garbage collection does.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809390)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Limitation SetLimitation([System.Runtime.InteropServices.InAttribute()] short index, [System.Runtime.InteropServices.InAttribute()] int TypeID, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Definition);

        /// <summary>
        /// The result is a bare BSTR marshaled to string, not a VARIANT, so a null BSTR comes back
        /// as a null string. The method takes no arguments and reads nothing from the caller.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809391)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string LimitationEditHTML();

        /// <summary>
        /// TB is an ADODB Recordset interface from the ADODB interop library, so the project must
        /// reference that library. It is In/Out by ref and marked Optional in the COM signature. A
        /// variable holding null sends a null interface pointer, and afterwards the variable may
        /// refer to a different recordset returned by the COM side.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809394)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Refresh([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] ref ADODB.Recordset TB);

        /// <summary>
        /// Sync takes and returns nothing. This declaration does not tie it to Refresh or to any
        /// setter, so any required sequence between them is not enforced here.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809395)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Sync();

        /// <summary>
        /// NetFlowTypeOfServiceViewID is declared last and has DispId 1745027124, the highest on
        /// the interface and outside the sequence of the other view IDs. Its vtable slot depends on
        /// being the last member, so moving it beside the other NetFlow pairs would shift slots and
        /// misroute early-bound calls.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027124)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_NetFlowTypeOfServiceViewID();

        /// <summary>
        /// The setter follows the same VARIANT In/Out by-ref pattern as every other view-ID setter.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027124)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_NetFlowTypeOfServiceViewID([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object p0);
    }
}
