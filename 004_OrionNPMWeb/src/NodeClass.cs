/*
 * Exposes a COM object for a single node that implements both its own _Node interface and
 * _OrionNPMObject, as NetworkServiceClass does. It adds write access through SetProperty and
 * read-only NodeID and Name properties. Refresh comes in a parameterless form and a form taking an
 * optional ADODB Recordset. GetProperty takes a name with Cooked and HTML flags that both default
 * to true. ParseMacro has a by-value overload and a by-ref one that matches OrionNPMObjectClass.
 */
using ADODB;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace OrionNPMWeb
{
    /// <summary>
    /// As on NodesClass and OrionNPMObjectClass, no TypeLibType FCanCreate flag is set on this
    /// class.
    /// </summary>
    [Guid("46AA66FD-1CC1-4A28-A838-EDA8B45FC790"), ClassInterface(ClassInterfaceType.None), ComImport]
    public class NodeClass : _Node, Node, _OrionNPMObject
    {
        /// <summary>
        /// The property name and the new value both cross as BSTRs passed by value. Nothing is
        /// returned to the caller.
        /// </summary>
        [DispId(1610809365)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void SetProperty([In, MarshalAs(UnmanagedType.BStr)] string Property, [MarshalAs(UnmanagedType.BStr), In] string Value);
        /// <summary>
        /// TB may be omitted; when it is supplied, the Recordset is passed as an interface pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809366)]
        public extern virtual bool Refresh([In, Optional, MarshalAs(UnmanagedType.Interface)] Recordset TB);
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809369)]
        public extern virtual string GetProperty([In, MarshalAs(UnmanagedType.BStr)] string Property, [In] bool Cooked = true, [In] bool HTML = true);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(1610809371)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual string ParseMacro([In, MarshalAs(UnmanagedType.BStr)] string Macro);
        /// <summary>
        /// This is the _OrionNPMObject form of GetProperty, exposed as a public method with its own
        /// DispId.
        /// </summary>
        [DispId(1610809373)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public extern virtual string OrionNPMObject_GetProperty([In, MarshalAs(UnmanagedType.BStr)] string Property, [In] bool Cooked = true, [In] bool HTML = true);
        [DispId(1610809375)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual bool OrionNPMObject_Refresh();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual bool Refresh();
        /// <summary>
        /// This explicit implementation is reached only through a _OrionNPMObject reference, not
        /// through the class.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern string _OrionNPMObject.GetProperty([In, MarshalAs(UnmanagedType.BStr)] string Property, [In] bool Cooked = true, [In] bool HTML = true);
        /// <summary>
        /// Gauge is passed by ref, so the COM side may replace the caller's interface reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual bool SetupGauge([MarshalAs(UnmanagedType.Interface), Out, In] ref Gauge Gauge);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public extern virtual string ParseMacro([Out, In, MarshalAs(UnmanagedType.BStr)] ref string Macro);
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual string DeviceType();
        /// <summary>
        /// Only getters are declared, so NodeID and Name cannot be assigned through this class.
        /// Name is marshaled from a BSTR.
        /// </summary>
        public virtual extern int NodeID { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern string Name { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }
}
