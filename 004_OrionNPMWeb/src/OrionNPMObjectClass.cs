/*
 * Exposes the COM object behind the shared _OrionNPMObject contract that NodeClass and
 * NetworkServiceClass also implement. Callers refresh it, read named values, set up a Gauge,
 * expand macro text and read a device type string. Every member is an extern forwarded to the COM
 * object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace OrionNPMWeb
{
    [Guid("6B111ABE-45C4-484B-9697-06E4FB69CB82"), ClassInterface(ClassInterfaceType.None), ComImport]
    public class OrionNPMObjectClass : _OrionNPMObject, OrionNPMObject
    {
        [DispId(1610809348)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual bool Refresh();
        /// <summary>
        /// Cooked and HTML both default to true when omitted.
        /// </summary>
        [DispId(1610809349)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual string GetProperty([In, MarshalAs(UnmanagedType.BStr)] string Property, [In] bool Cooked = true, [In] bool HTML = true);
        /// <summary>
        /// Gauge is passed by ref as an interface pointer, so the COM side may swap the caller's
        /// reference.
        /// </summary>
        [DispId(1610809350)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual bool SetupGauge([MarshalAs(UnmanagedType.Interface), Out, In] ref Gauge Gauge);
        /// <summary>
        /// Macro is passed by ref, so the COM side may rewrite the caller's string as well as
        /// return a result.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809351)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public extern virtual string ParseMacro([Out, In, MarshalAs(UnmanagedType.BStr)] ref string Macro);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(1610809352)]
        public extern virtual string DeviceType();
    }
}
