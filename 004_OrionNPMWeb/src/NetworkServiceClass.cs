/*
 * Exposes a COM object for a network service that also implements _OrionNPMObject, so it can be
 * used through the same interface as OrionNPMObjectClass and NodeClass. It can be refreshed with
 * no argument or from an optional ADODB Recordset, and it returns named values as strings. Several
 * members appear twice: once on the class's own interface and once in _OrionNPMObject form. That
 * second form is either a method prefixed OrionNPMObject_ or an explicit interface implementation.
 */
using ADODB;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace OrionNPMWeb
{
    [Guid("6D178C5C-8D0B-4829-B9BB-94C6C3698409")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport]
    public class NetworkServiceClass : _NetworkService, NetworkService, _OrionNPMObject
    {
        /// <summary>
        /// TB may be omitted. When it is supplied, the Recordset is passed as an interface pointer.
        /// </summary>
        [DispId(1610809363)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual bool Refresh([In, MarshalAs(UnmanagedType.Interface), Optional] Recordset TB);
        /// <summary>
        /// Cooked and HTML both default to true, so a call that passes only the name sends true for
        /// both flags.
        /// </summary>
        [DispId(1610809364)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual string GetProperty([In, MarshalAs(UnmanagedType.BStr)] string Property, [In] bool Cooked = true, [In] bool HTML = true);
        [DispId(1610809366)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual string OrionNPMObject_GetProperty([In, MarshalAs(UnmanagedType.BStr)] string Property, [In] bool Cooked = true, [In] bool HTML = true);
        [DispId(1610809368)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual bool OrionNPMObject_Refresh();
        [DispId(1610809369)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual string ParseMacro([In, MarshalAs(UnmanagedType.BStr)] string Macro);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual bool Refresh();
        /// <summary>
        /// This is an explicit implementation of _OrionNPMObject.GetProperty. It is reachable only
        /// through a reference typed as that interface, while the public GetProperty above serves
        /// calls made on the class.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern string _OrionNPMObject.GetProperty([In, MarshalAs(UnmanagedType.BStr)] string Property, [In] bool Cooked = true, [In] bool HTML = true);
        /// <summary>
        /// Gauge is passed by ref as an interface pointer, so the COM side may replace the caller's
        /// reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual bool SetupGauge([In, MarshalAs(UnmanagedType.Interface), Out] ref Gauge Gauge);
        /// <summary>
        /// This by-ref overload has the same shape as ParseMacro on OrionNPMObjectClass; the
        /// by-value overload above has its own DispId.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public extern virtual string ParseMacro([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Macro);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public extern virtual string DeviceType();
    }
}
