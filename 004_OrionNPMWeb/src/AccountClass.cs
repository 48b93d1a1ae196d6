/*
 * Lets .NET code drive a COM account object through a runtime callable wrapper. ComImport and the
 * Guid bind the class to a registered COM class, so constructing it asks COM to create that
 * object, and each method below is forwarded to it rather than running managed code. The class has
 * no fields, so all account state (credentials, view settings, permissions, limitations) lives in
 * the COM object and is read or written one call at a time. Most members are get_/set_ pairs that
 * share one DispId, which is how COM pairs a property's get and put; the rest are plain methods
 * such as Login, ChangePassword, Refresh and Sync.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace OrionNPMWeb
{

    /// <summary>
    /// ComImport requires the class to have no managed implementation, and the Guid gives the COM
    /// class identifier used when an instance is created. With ClassInterfaceType.None no class
    /// interface is generated, so callers reach the object through the _Account and Account
    /// interfaces it lists.
    /// </summary>
    [ComImport()]
    [Guid("D4256661-7B25-4044-8AA0-25BB0593EFC8")]
    [ClassInterface(ClassInterfaceType.None)]
    public class AccountClass : _Account, Account
    {
        /// <summary>
        /// Like every member here, extern with MethodImpl InternalCall gives no managed body; the
        /// runtime routes the call to the COM object, and the DispId is the number late-bound
        /// callers dispatch by.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809386)]
        public virtual extern void Logout();

        /// <summary>
        /// The password goes as a BSTR marked In and Out by ref, so it is converted on the way in
        /// and copied back on return, and the caller's variable may hold a different string
        /// afterwards. The bool result comes straight from the COM side; the wrapper adds no
        /// checks.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809387)]
        public virtual extern bool Login([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Password);

        /// <summary>
        /// Password is exposed as separate get_/set_ methods marked SpecialName rather than as a C#
        /// property, so callers invoke them by name; the shared DispId ties both to one COM
        /// property.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027110)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_Password();

        /// <summary>
        /// Because the value travels by ref as an In/Out BSTR, the caller must pass a variable, and
        /// that variable holds whatever the COM side leaves in it once the call returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027110)]
        public virtual extern void set_Password([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        /// <summary>
        /// Unlike Login, both strings are passed by value and marked In only, so nothing is copied
        /// back to the caller; a null string reaches COM as a null BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809388)]
        public virtual extern bool ChangePassword([In, MarshalAs(UnmanagedType.BStr)] string OldPassword, [In, MarshalAs(UnmanagedType.BStr)] string NewPassword);

        /// <summary>
        /// UnmanagedType.Struct on an object means a VARIANT, so the value arrives as whatever
        /// boxed type the COM side stored, for example a DateTime, a number or a string, with
        /// VT_EMPTY becoming null and VT_NULL becoming DBNull. Callers should test or convert the
        /// type instead of casting blindly.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027109)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_Expires();

        /// <summary>
        /// The new value is passed as an In/Out VARIANT by ref: the boxed object is converted to a
        /// VARIANT, and the caller's variable may be replaced with the value COM returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027109)]
        public virtual extern void set_Expires([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);

        /// <summary>
        /// Enabled is typed as a VARIANT, not a bool, so the flag arrives as the boxed type COM
        /// chose and needs converting before it is tested.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027108)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_Enabled();

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027108)]
        public virtual extern void set_Enabled([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);

        /// <summary>
        /// AlertSound is one of the few properties typed as a BSTR, so it comes back as a string,
        /// or null for a null BSTR, with no VARIANT unwrapping.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027106)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_AlertSound();

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027106)]
        public virtual extern void set_AlertSound([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        /// <summary>
        /// From here through NetFlowInterfaceDetailsViewID each property follows one pattern: the
        /// getter returns a VARIANT as object, and the setter takes a VARIANT by ref. Each pair has
        /// its own DispId, one lower than the property before it, so a wrong DispId on either half
        /// sends the call to a different property.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027105)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_HomePageViewID();

        /// <summary>
        /// As with every VARIANT setter here, the object is converted according to its runtime
        /// type, so passing an int and a string with the same digits can reach COM as different
        /// VARIANT types.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027105)]
        public virtual extern void set_HomePageViewID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027104)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_SummaryViewID();

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027104)]
        public virtual extern void set_SummaryViewID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027103)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_BBSummaryViewID();

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027103)]
        public virtual extern void set_BBSummaryViewID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027102)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_NodeDetailsViewID();

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027102)]
        public virtual extern void set_NodeDetailsViewID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027101)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_InterfaceDetailsViewID();

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027101)]
        public virtual extern void set_InterfaceDetailsViewID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027100)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_VolumeDetailsViewID();

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027100)]
        public virtual extern void set_VolumeDetailsViewID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027099)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_ModemDetailsViewID();

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027099)]
        public virtual extern void set_ModemDetailsViewID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);

        /// <summary>
        /// The wireless and network-service view IDs use the same VARIANT get/put shape; only the
        /// DispId tells them apart at the COM boundary.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027098)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_WirelessClientViewID();

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027098)]
        public virtual extern void set_WirelessClientViewID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027097)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_WirelessSessionViewID();

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027097)]
        public virtual extern void set_WirelessSessionViewID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027096)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_NetworkServiceViewID();

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027096)]
        public virtual extern void set_NetworkServiceViewID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027095)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_ApplicationViewID();

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027095)]
        public virtual extern void set_ApplicationViewID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);

        /// <summary>
        /// The NetFlow view IDs that follow form a run with DispIds counting down by one, from
        /// 1745027094 for NetFlowSummaryViewID to 1745027084 for NetFlowInterfaceDetailsViewID.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027094)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_NetFlowSummaryViewID();

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027094)]
        public virtual extern void set_NetFlowSummaryViewID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027093)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_NetFlowEndpointViewID();

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027093)]
        public virtual extern void set_NetFlowEndpointViewID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027092)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_NetFlowApplicationViewID();

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027092)]
        public virtual extern void set_NetFlowApplicationViewID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027091)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_NetFlowProtocolViewID();

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027091)]
        public virtual extern void set_NetFlowProtocolViewID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027090)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_NetFlowConversationViewID();

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027090)]
        public virtual extern void set_NetFlowConversationViewID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027089)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_NetFlowCountryViewID();

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027089)]
        public virtual extern void set_NetFlowCountryViewID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027088)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_NetFlowCityViewID();

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027088)]
        public virtual extern void set_NetFlowCityViewID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027087)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_NetFlowDomainViewID();

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027087)]
        public virtual extern void set_NetFlowDomainViewID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027086)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_NetFlowIPAddressGroupViewID();

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027086)]
        public virtual extern void set_NetFlowIPAddressGroupViewID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027085)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_NetFlowNodeDetailsViewID();

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027085)]
        public virtual extern void set_NetFlowNodeDetailsViewID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027084)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_NetFlowInterfaceDetailsViewID();

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027084)]
        public virtual extern void set_NetFlowInterfaceDetailsViewID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);

        /// <summary>
        /// DefaultNetObject and DefaultNetObjectID are separate COM properties with distinct
        /// DispIds; setting one through this wrapper does not touch the other.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027083)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_DefaultNetObject();

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027083)]
        public virtual extern void set_DefaultNetObject([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027082)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_DefaultNetObjectID();

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027082)]
        public virtual extern void set_DefaultNetObjectID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);

        /// <summary>
        /// MenuName is a VARIANT rather than a BSTR like AlertSound, so it may come back as null,
        /// DBNull or a non-string and must be converted before string use.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027081)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_MenuName();

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027081)]
        public virtual extern void set_MenuName([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);

        /// <summary>
        /// AllowAdmin, AllowCustomize, AllowEventClear and ToolsetIntegration are all VARIANT-typed
        /// flags; convert each result rather than casting to bool, since the boxed type depends on
        /// the COM side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027079)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_AllowAdmin();

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027079)]
        public virtual extern void set_AllowAdmin([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027078)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_AllowCustomize();

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027078)]
        public virtual extern void set_AllowCustomize([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027077)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_AllowEventClear();

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027077)]
        public virtual extern void set_AllowEventClear([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027076)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_ToolsetIntegration();

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027076)]
        public virtual extern void set_ToolsetIntegration([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);

        /// <summary>
        /// An indexed property: the getter takes a 16-bit short index by ref and returns a 32-bit
        /// int. No MarshalAs is applied, so both use their default blittable sizes.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027074)]
        public virtual extern int get_LimitationID([In, Out] ref short index);

        /// <summary>
        /// The setter shares the getter's DispId and takes the index first and the new value
        /// second, both by ref, so both arguments must be variables and either may be changed by
        /// the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027074)]
        public virtual extern void set_LimitationID([In, Out] ref short index, [In, Out] ref int p1);

        /// <summary>
        /// Returns a short, the same type as the index arguments of get_LimitationID,
        /// set_LimitationID and SetLimitation, so the result can be passed to them without
        /// conversion.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809389)]
        public virtual extern short AvailableLimitationIndex();

        /// <summary>
        /// Index and TypeID go by value and Definition as an In BSTR. The returned interface
        /// pointer is wrapped as a Limitation object, and a null pointer from COM becomes null.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809390)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Limitation SetLimitation([In] short index, [In] int TypeID, [In, MarshalAs(UnmanagedType.BStr)] string Definition);

        /// <summary>
        /// The result is a BSTR converted to a managed string, which is null if COM returns a null
        /// BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809391)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string LimitationEditHTML();

        /// <summary>
        /// The Recordset is marshalled as a COM interface pointer by ref and In/Out, so the COM
        /// side can hand back a different recordset in the caller's variable. Optional lets
        /// late-bound callers leave the argument out.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809394)]
        public virtual extern void Refresh([In, Out, Optional, MarshalAs(UnmanagedType.Interface)] ref ADODB.Recordset TB);

        /// <summary>
        /// Takes no arguments and returns nothing, so any failure reported by the COM object
        /// reaches the caller only as an exception raised from the failed HRESULT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809395)]
        public virtual extern void Sync();

        /// <summary>
        /// Its DispId is higher than the descending run of view-ID properties above, and late-bound
        /// callers reach it by that number regardless of where it is declared in the class.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027124)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_NetFlowTypeOfServiceViewID();

        /// <summary>
        /// Follows the same by-ref VARIANT setter pattern as the other view IDs, sharing its DispId
        /// with get_NetFlowTypeOfServiceViewID.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027124)]
        public virtual extern void set_NetFlowTypeOfServiceViewID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
    }
}
