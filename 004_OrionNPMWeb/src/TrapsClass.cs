/*
 * Exposes a COM component to managed code through extern InternalCall members, so every call runs
 * inside the COM object the Guid names. Settings travel as VARIANT properties through get_/set_
 * pairs, except DataFormat, which is a BSTR string. SelectMessages takes no arguments, the report
 * methods and HasAdminPrivileges return bool, and the list methods return strings. Activate,
 * Deactivate and CanBePooled implement COM+ ObjectControl and are called by COM+ itself.
 */
namespace OrionNPMWeb
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport with this Guid and FCanCreate lets new TrapsClass() create the COM class by CLSID.
    /// ClassInterfaceType.None means COM sees it only through _Traps, Traps and ObjectControl.
    /// </summary>
    [ComImport, ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("C0548CE3-48A7-40D7-A750-F0666395F037")]
    public class TrapsClass : _Traps, Traps, COMSVCSLib.ObjectControl
    {
        /// <summary>
        /// A getter and its setter must keep the same DispId, because late-bound IDispatch callers
        /// use that shared ID to treat them as one property. UnmanagedType.Struct marshals object
        /// as a VARIANT.
        /// </summary>
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030018)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_NetObject();
        /// <summary>
        /// The ref parameter is In and Out, so the caller's value is sent as a VARIANT and any
        /// value the COM side writes back replaces the caller's variable.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68030018)]
        public virtual extern void set_NetObject([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        /// <summary>
        /// This property is typed as a BSTR string rather than a VARIANT, so its setter takes ref
        /// string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68030017)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_DataFormat();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68030017)]
        public virtual extern void set_DataFormat([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68030016)]
        public virtual extern object get_MaxMessages();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68030016)]
        public virtual extern void set_MaxMessages([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        [DispId(0x68030014), SpecialName, MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_TrapType();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030014), SpecialName]
        public virtual extern void set_TrapType([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030013)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_Message();
        [DispId(0x68030013), SpecialName, MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_Message([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        [DispId(0x6803000c), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_AllowClear();
        [SpecialName, DispId(0x6803000c), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_AllowClear([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        [DispId(0x6803000b), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_MachineType();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x6803000b)]
        public virtual extern void set_MachineType([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        [DispId(0x6803000a), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_Vendor();
        [DispId(0x6803000a), SpecialName, MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_Vendor([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        /// <summary>
        /// It has no parameters and no return value, so its only effect lies inside the COM object.
        /// No call order with the setters is enforced on the managed side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030019)]
        public virtual extern void SelectMessages();
        [DispId(0x6003001b), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool DoDetailReport();
        /// <summary>
        /// This and the other report methods return a COM boolean marshaled to bool, and the COM
        /// implementation decides its meaning.
        /// </summary>
        [DispId(0x6003001c), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool DoWebDetailReport();
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030002)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_GroupBy();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030002), SpecialName]
        public virtual extern void set_GroupBy([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030023)]
        public virtual extern bool DoSummaryReport();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030025)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetPeriodsHTML();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030026)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetTrapTypesHTML();
        /// <summary>
        /// Returns a BSTR converted to a managed string, as every other Get...HTML method here
        /// does.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030027)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetIPAddressHTML();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030028)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetNetObjectsHTML();
        [DispId(0x60030029), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetMachineTypesHTML();
        /// <summary>
        /// The check runs entirely in the COM object, and the managed side receives only the
        /// marshaled bool.
        /// </summary>
        [DispId(0x6003002c), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool HasAdminPrivileges();
        /// <summary>
        /// These members have no DispId because they implement COMSVCSLib.ObjectControl. COM+ calls
        /// Activate when the object enters an activation context and Deactivate when it leaves.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Activate();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Deactivate();
        /// <summary>
        /// The result tells COM+ whether the instance may be pooled for reuse after Deactivate.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool CanBePooled();
    }
}
