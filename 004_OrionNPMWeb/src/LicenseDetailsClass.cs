/*
 * Wraps a COM coclass that the type library does not mark creatable. It reports licence state and
 * key as VARIANT properties, returns strings of HTML that list file versions and services, and
 * stops, starts, pauses, resumes or looks up services by name. Every member is an InternalCall
 * extern, so the COM object does the work, and a failing HRESULT surfaces in managed code as an
 * exception.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace OrionNPMWeb
{
    [Guid("1C233E70-3060-4F6C-954A-3D1531A47D5F")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport]
    public class LicenseDetailsClass : _LicenseDetails, LicenseDetails
    {
        /// <summary>
        /// Licensed and LicenseKey are object values marshalled as VARIANT, so a caller must check
        /// the runtime type of the value that comes back before using it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027103)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_Licensed();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027103)]
        [SpecialName]
        public virtual extern void set_Licensed([In][Out][MarshalAs(UnmanagedType.Struct)] ref object p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027078)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_LicenseKey();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027078)]
        [SpecialName]
        public virtual extern void set_LicenseKey([In][Out][MarshalAs(UnmanagedType.Struct)] ref object p0);
        /// <summary>
        /// FileVersionsHTML and ServicesHTML return their markup as a BSTR string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809376)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string FileVersionsHTML();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809377)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string ServicesHTML();
        /// <summary>
        /// Stop, Start, Pause and Resume each take the service name by reference and return
        /// nothing. A caller gets no status value back, and only a failing HRESULT would show up,
        /// as an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809378)]
        public virtual extern void StopService([In][Out][MarshalAs(UnmanagedType.BStr)] ref string ServiceName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809379)]
        public virtual extern void StartService([In][Out][MarshalAs(UnmanagedType.BStr)] ref string ServiceName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809380)]
        public virtual extern void PauseService([In][Out][MarshalAs(UnmanagedType.BStr)] ref string ServiceName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809381)]
        public virtual extern void ResumeService([In][Out][MarshalAs(UnmanagedType.BStr)] ref string ServiceName);
        /// <summary>
        /// FindService returns a SWServices.WinService interface for the named service. The name is
        /// passed by reference, as in the control methods above.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809382)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern SWServices.WinService FindService([In][Out][MarshalAs(UnmanagedType.BStr)] ref string ServiceName);
    }
}
