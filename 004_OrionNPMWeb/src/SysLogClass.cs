/*
 * Exposes a COM component to managed code. Every member is declared extern with
 * MethodImplOptions.InternalCall, so no body runs in .NET: the runtime forwards each call to the
 * COM object named by the Guid. Callers read and write its settings as VARIANTs through paired
 * get_/set_ accessors. They call SelectMessages and the report methods, which return bool, and the
 * list methods, which return BSTR strings. Activate, Deactivate and CanBePooled form the COM+
 * ObjectControl contract that COM+ itself calls around each activation.
 */
namespace OrionNPMWeb
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport with this Guid makes new SysLogClass() create the COM class with that CLSID.
    /// ClassInterfaceType.None generates no class interface, so COM reaches the object only through
    /// _SysLog, SysLog and ObjectControl. FCanCreate marks the class as creatable.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), Guid("64C766F7-83FD-4483-BF31-50710D2A8238"), ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class SysLogClass : _SysLog, SysLog, COMSVCSLib.ObjectControl
    {
        /// <summary>
        /// Each getter and its setter share one DispId, and that shared ID is how late-bound
        /// IDispatch callers see them as one property. Changing the ID on only one side splits the
        /// pair. UnmanagedType.Struct on object marshals the value as a VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68030015)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_NetObject();
        /// <summary>
        /// The ref parameter is marked In and Out, so the caller's value goes in as a VARIANT and
        /// whatever the COM side leaves in it is copied back into the caller's variable.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68030015)]
        public virtual extern void set_NetObject([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68030012)]
        public virtual extern object get_Facility();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68030012)]
        public virtual extern void set_Facility([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        [DispId(0x6803000c)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        public virtual extern object get_Message();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x6803000c)]
        public virtual extern void set_Message([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803000b), SpecialName]
        public virtual extern object get_AllowClear();
        [DispId(0x6803000b), SpecialName, MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_AllowClear([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        [DispId(0x6803000a), SpecialName, MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_MachineType();
        [SpecialName, DispId(0x6803000a), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_MachineType([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        [DispId(0x68030009), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_Vendor();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68030009)]
        public virtual extern void set_Vendor([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        [DispId(0x68030002)]
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_GroupBy();
        [SpecialName, DispId(0x68030002), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_GroupBy([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        /// <summary>
        /// It takes no arguments and returns nothing, so its only effect is inside the COM object.
        /// Nothing on the managed side enforces any order between this call and the property
        /// setters.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030016)]
        public virtual extern void SelectMessages();
        /// <summary>
        /// The COM boolean result is marshaled to bool, and only the COM implementation decides
        /// what true or false means.
        /// </summary>
        [DispId(0x60030019), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool DoDetailReport();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003001f)]
        public virtual extern bool DoSummaryReport();
        /// <summary>
        /// Like the other Get...HTML methods, this takes no arguments and returns a BSTR converted
        /// to a managed string.
        /// </summary>
        [DispId(0x60030021), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetPeriodsHTML();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030022)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetMessageTypesHTML();
        [DispId(0x60030023), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetSeveritiesHTML();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030024)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetFacilitiesHTML();
        [DispId(0x60030025), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetNetObjectsHTML();
        [DispId(0x60030026), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetMachineTypesHTML();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68030003)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_ShowCleared();
        [DispId(0x68030003), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        public virtual extern void set_ShowCleared([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        [DispId(0x6803000e), SpecialName, MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_Severity();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x6803000e)]
        public virtual extern void set_Severity([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        [DispId(0x6803000d), SpecialName, MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_MessageType();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x6803000d)]
        public virtual extern void set_MessageType([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68030013)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_MaxMessages();
        [DispId(0x68030013), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        public virtual extern void set_MaxMessages([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);
        /// <summary>
        /// DataFormat is the only property here marshaled as a BSTR string rather than a VARIANT,
        /// so its setter takes ref string instead of ref object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68030014)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_DataFormat();
        [DispId(0x68030014), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        public virtual extern void set_DataFormat([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        /// <summary>
        /// These three members implement COMSVCSLib.ObjectControl and carry no DispId. COM+ calls
        /// Activate when the object enters an activation context and Deactivate when it leaves one.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Activate();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Deactivate();
        /// <summary>
        /// The result tells COM+ whether this instance may go back to an object pool after
        /// Deactivate instead of being released.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool CanBePooled();
    }
}
