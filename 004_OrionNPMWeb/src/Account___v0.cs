/*
 * Declares the managed view of an unmanaged COM account object. It covers login and logout,
 * password handling, per-account settings such as view IDs, permissions and the report folder, and
 * a set of indexed limitations. Every member is InternalCall, so each call goes through the
 * runtime's COM interop to the object behind the interface. Strings are marshalled as BSTRs and
 * object values as VARIANTs. Settings whose COM setter takes its value by reference appear as
 * get_/set_ method pairs sharing one DispId instead of C# properties. Limitation entries are
 * reached by index through the Limitation indexer and the LimitationID accessors, or built with
 * SetLimitation.
 */
namespace OrionNPMWeb
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;

    /// <summary>
    /// ComImport tells the runtime that a COM object implements this interface, not managed code,
    /// and the GUID must equal the interface ID that object answers to in QueryInterface.
    /// FDispatchable marks the interface as IDispatch-based. With no InterfaceType attribute the
    /// interface is treated as dual, so member order here is vtable order: inserting, removing or
    /// reordering a member shifts every later slot, and calls would land on the wrong native
    /// method.
    /// </summary>
    [ComImport, Guid("F6CB4395-CA0E-49E0-91E9-A24425410205"), TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface Account___v0
    {
        /// <summary>
        /// The property and both accessors carry the same DispId, which is the number IDispatch
        /// callers use to find the member. BStr converts between System.String and a COM BSTR in
        /// both directions.
        /// </summary>
        [DispId(0x68030029)]
        string AccountID { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030029)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030029)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// Only a getter is declared, and each read is a call into the COM object; nothing is
        /// cached on the managed side.
        /// </summary>
        [DispId(0x68030028)]
        bool IsLoggedIn { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030028)] get; }
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003002a)]
        void Logout();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003002b)]
        bool Login([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Password);
        [DispId(0x68030027)]
        string LastError { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030027)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// Password has a by-reference setter on the COM side, which a C# property cannot declare,
        /// so it is split into a get_/set_ pair with the shared DispId; most settings below follow
        /// the same shape.
        /// </summary>
        [DispId(0x68030026), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Password();
        /// <summary>
        /// p0 is ref, so the caller must pass a variable, e.g. string pw = "x"; set_Password(ref
        /// pw); after the call, pw holds whatever the object wrote back.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030026)]
        void set_Password([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// Both passwords are passed In by value, unlike Login and set_Password, so nothing is
        /// written back to the caller's strings.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003002c)]
        bool ChangePassword([In, MarshalAs(UnmanagedType.BStr)] string OldPassword, [In, MarshalAs(UnmanagedType.BStr)] string NewPassword);
        /// <summary>
        /// Struct on an object return marshals a COM VARIANT, and the boxed type depends on the
        /// variant's tag: a VT_DATE arrives as DateTime, VT_NULL as DBNull.Value and VT_EMPTY as
        /// null. Callers must check the runtime type before casting.
        /// </summary>
        [DispId(0x68030025), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_Expires();
        /// <summary>
        /// Passing a DateTime boxed in an object sends a VT_DATE variant, and the variable is
        /// updated with whatever the callee leaves in it.
        /// </summary>
        [DispId(0x68030025), MethodImpl(MethodImplOptions.InternalCall)]
        void set_Expires([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        /// <summary>
        /// Returned as a VARIANT rather than bool: a VT_BOOL arrives as a boxed bool, but a (bool)
        /// cast throws InvalidCastException if the variant carries another type, such as an
        /// integer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030024)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_Enabled();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030024)]
        void set_Enabled([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        /// <summary>
        /// Unlike Password, this setter takes its BSTR In by value, so it can be an ordinary C#
        /// property with both accessors.
        /// </summary>
        [DispId(0x68030023)]
        string ReportFolder { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030023)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030023)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// A string setting whose setter takes its value by reference, hence the method pair even
        /// though the value is a BSTR and not a VARIANT.
        /// </summary>
        [DispId(0x68030022), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AlertSound();
        [DispId(0x68030022), MethodImpl(MethodImplOptions.InternalCall)]
        void set_AlertSound([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// Each ViewID pair from here on is a VARIANT getter plus a by-reference VARIANT setter
        /// sharing one DispId, and each DispId here is one below the previous setting's.
        /// </summary>
        [DispId(0x68030021), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_HomePageViewID();
        [DispId(0x68030021), MethodImpl(MethodImplOptions.InternalCall)]
        void set_HomePageViewID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        [DispId(0x68030020), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_SummaryViewID();
        [DispId(0x68030020), MethodImpl(MethodImplOptions.InternalCall)]
        void set_SummaryViewID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        [DispId(0x6803001f), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_BBSummaryViewID();
        [DispId(0x6803001f), MethodImpl(MethodImplOptions.InternalCall)]
        void set_BBSummaryViewID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        [DispId(0x6803001e), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_NodeDetailsViewID();
        [DispId(0x6803001e), MethodImpl(MethodImplOptions.InternalCall)]
        void set_NodeDetailsViewID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        [DispId(0x6803001d), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_InterfaceDetailsViewID();
        [DispId(0x6803001d), MethodImpl(MethodImplOptions.InternalCall)]
        void set_InterfaceDetailsViewID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        [DispId(0x6803001c), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_VolumeDetailsViewID();
        [DispId(0x6803001c), MethodImpl(MethodImplOptions.InternalCall)]
        void set_VolumeDetailsViewID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803001b)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_ModemDetailsViewID();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803001b)]
        void set_ModemDetailsViewID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        /// <summary>
        /// Getter and setter attributes appear in different orders across members. Attribute order
        /// has no effect; only the DispId values and the member's position matter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803001a)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_WirelessClientViewID();
        [DispId(0x6803001a), MethodImpl(MethodImplOptions.InternalCall)]
        void set_WirelessClientViewID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        [DispId(0x68030019), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_WirelessSessionViewID();
        [DispId(0x68030019), MethodImpl(MethodImplOptions.InternalCall)]
        void set_WirelessSessionViewID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030018)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_NetworkServiceViewID();
        [DispId(0x68030018), MethodImpl(MethodImplOptions.InternalCall)]
        void set_NetworkServiceViewID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        [DispId(0x68030017), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_ApplicationViewID();
        [DispId(0x68030017), MethodImpl(MethodImplOptions.InternalCall)]
        void set_ApplicationViewID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        /// <summary>
        /// The NetFlow ViewID pairs from here to NetFlowInterfaceDetailsViewID repeat the same
        /// VARIANT shape. NetFlowTypeOfServiceViewID, whose DispId lies outside this run, is
        /// declared at the very end instead.
        /// </summary>
        [DispId(0x68030016), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_NetFlowSummaryViewID();
        [DispId(0x68030016), MethodImpl(MethodImplOptions.InternalCall)]
        void set_NetFlowSummaryViewID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        [DispId(0x68030015), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_NetFlowEndpointViewID();
        [DispId(0x68030015), MethodImpl(MethodImplOptions.InternalCall)]
        void set_NetFlowEndpointViewID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        [DispId(0x68030014), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_NetFlowApplicationViewID();
        [DispId(0x68030014), MethodImpl(MethodImplOptions.InternalCall)]
        void set_NetFlowApplicationViewID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        [DispId(0x68030013), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_NetFlowProtocolViewID();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030013)]
        void set_NetFlowProtocolViewID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        [DispId(0x68030012), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_NetFlowConversationViewID();
        [DispId(0x68030012), MethodImpl(MethodImplOptions.InternalCall)]
        void set_NetFlowConversationViewID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030011)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_NetFlowCountryViewID();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030011)]
        void set_NetFlowCountryViewID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030010)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_NetFlowCityViewID();
        [DispId(0x68030010), MethodImpl(MethodImplOptions.InternalCall)]
        void set_NetFlowCityViewID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803000f)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_NetFlowDomainViewID();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803000f)]
        void set_NetFlowDomainViewID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803000e)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_NetFlowIPAddressGroupViewID();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803000e)]
        void set_NetFlowIPAddressGroupViewID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        [DispId(0x6803000d), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_NetFlowNodeDetailsViewID();
        [DispId(0x6803000d), MethodImpl(MethodImplOptions.InternalCall)]
        void set_NetFlowNodeDetailsViewID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        [DispId(0x6803000c), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_NetFlowInterfaceDetailsViewID();
        [DispId(0x6803000c), MethodImpl(MethodImplOptions.InternalCall)]
        void set_NetFlowInterfaceDetailsViewID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        [DispId(0x6803000b), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_DefaultNetObject();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803000b)]
        void set_DefaultNetObject([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        [DispId(0x6803000a), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_DefaultNetObjectID();
        [DispId(0x6803000a), MethodImpl(MethodImplOptions.InternalCall)]
        void set_DefaultNetObjectID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        /// <summary>
        /// Typed as a VARIANT, not a BSTR: a string value arrives boxed as string, but VT_NULL
        /// arrives as DBNull.Value, so use "as string" or a type check rather than a direct cast.
        /// </summary>
        [DispId(0x68030009), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_MenuName();
        [DispId(0x68030009), MethodImpl(MethodImplOptions.InternalCall)]
        void set_MenuName([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        /// <summary>
        /// Read-only VARIANT; as with Expires, check for DBNull or null before converting it to
        /// DateTime.
        /// </summary>
        [DispId(0x68030008)]
        object LastLogin { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030008)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        /// <summary>
        /// Permission flags are VARIANTs in both directions. Writing object o = true;
        /// set_AllowAdmin(ref o); sends a VT_BOOL, and o may come back changed.
        /// </summary>
        [DispId(0x68030007), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_AllowAdmin();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030007)]
        void set_AllowAdmin([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030006)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_AllowCustomize();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030006)]
        void set_AllowCustomize([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        [DispId(0x68030005), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_AllowEventClear();
        [DispId(0x68030005), MethodImpl(MethodImplOptions.InternalCall)]
        void set_AllowEventClear([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        [DispId(0x68030004), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_ToolsetIntegration();
        [DispId(0x68030004), MethodImpl(MethodImplOptions.InternalCall)]
        void set_ToolsetIntegration([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        /// <summary>
        /// Read-only short, a 16-bit COM I2, the same integer type as every limitation index below.
        /// </summary>
        [DispId(0x68030003)]
        short MaxLimitations { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030003)] get; }
        /// <summary>
        /// An indexed property on the COM side: the index goes by reference because the COM
        /// signature declares it so, and the int result is the ID stored at that index. Callers
        /// need a short variable, e.g. short i = 0; int id = acct.get_LimitationID(ref i);
        /// </summary>
        [DispId(0x68030002), MethodImpl(MethodImplOptions.InternalCall)]
        int get_LimitationID([In, Out] ref short index);
        /// <summary>
        /// Setter of the same indexed property: the index comes first, then the new ID, both by
        /// reference, so literals cannot be passed directly.
        /// </summary>
        [DispId(0x68030002), MethodImpl(MethodImplOptions.InternalCall)]
        void set_LimitationID([In, Out] ref short index, [In, Out] ref int p1);
        /// <summary>
        /// Returns a short, the same type the Limitation indexer and SetLimitation take, so the
        /// result can be passed to them without conversion.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003002d)]
        short AvailableLimitationIndex();
        /// <summary>
        /// IndexerName renames the indexer's CLR property from Item to Limitation, while C# callers
        /// still write acct[i]. The index is In by value here, unlike in get_LimitationID, and the
        /// result is a COM interface pointer wrapped as Limitation.
        /// </summary>
        [IndexerName("Limitation"), DispId(0x68030001)]
        Limitation this[[In] short index] { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030001)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// Index, type ID and definition are all passed by value, and the resulting Limitation
        /// comes back as an interface pointer; it shares the short index type with the indexer
        /// above.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003002e)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Limitation SetLimitation([In] short index, [In] int TypeID, [In, MarshalAs(UnmanagedType.BStr)] string Definition);
        /// <summary>
        /// The HTML string is produced by the COM object and returned as a BSTR; no markup is built
        /// on the managed side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003002f)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string LimitationEditHTML();
        [DispId(0x68030000)]
        bool ValidAccount { [DispId(0x68030000), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// TB is an ADO Recordset interface passed In/Out by reference and marked Optional in the
        /// COM signature. Because it is ref, the object can replace the caller's reference, so the
        /// variable may point to a different Recordset after the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030032)]
        void Refresh([In, Out, Optional, MarshalAs(UnmanagedType.Interface)] ref ADODB.Recordset TB);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030033)]
        void Sync();
        /// <summary>
        /// Declared after Sync even though its DispId belongs with the property IDs. Its vtable
        /// slot is this last position, so it must stay at the end for the native layout to line up.
        /// </summary>
        [DispId(0x68030034), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_NetFlowTypeOfServiceViewID();
        [DispId(0x68030034), MethodImpl(MethodImplOptions.InternalCall)]
        void set_NetFlowTypeOfServiceViewID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
    }
}
