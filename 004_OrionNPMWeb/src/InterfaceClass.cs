/*
 * Wraps a COM coclass for one interface record. It lacks FCanCreate, so the type library does not
 * mark it creatable. It implements its own interface and _OrionNPMObject. The
 * OrionNPMObject_-prefixed members and the explicit _OrionNPMObject.GetProperty expose that base
 * interface beside the class's own members, so GetProperty and Refresh each appear more than once
 * with different dispatch ids. Every member is an InternalCall extern, so all state and parsing
 * live in the COM object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace OrionNPMWeb
{
    [Guid("9151AAB8-63A8-4C3D-9EF1-2F217176DAE5")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport]
    public class InterfaceClass : _Interface, Interface, _OrionNPMObject
    {
        /// <summary>
        /// Cooked and HTML both default to true when they are omitted. Property is required and is
        /// marshalled as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(1610809367)]
        public virtual extern string GetProperty([In][MarshalAs(UnmanagedType.BStr)] string Property, [In][Optional][DefaultParameterValue(true)] bool Cooked, [In][Optional][DefaultParameterValue(true)] bool HTML);
        /// <summary>
        /// This Refresh takes an optional ADODB recordset. A parameterless Refresh with no dispatch
        /// id is declared further down.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809365)]
        public virtual extern bool Refresh([In][Optional][MarshalAs(UnmanagedType.Interface)] ADODB.Recordset TB);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809366)]
        public virtual extern void SetProperty([In][MarshalAs(UnmanagedType.BStr)] string Property, [In][MarshalAs(UnmanagedType.BStr)] string Value);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(1610809369)]
        public virtual extern string ParseMacro([In][MarshalAs(UnmanagedType.BStr)] string Macro);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(1610809371)]
        public virtual extern string OrionNPMObject_GetProperty([In][MarshalAs(UnmanagedType.BStr)] string Property, [In][Optional][DefaultParameterValue(true)] bool Cooked, [In][Optional][DefaultParameterValue(true)] bool HTML);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809373)]
        public virtual extern bool OrionNPMObject_Refresh();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Refresh();
        /// <summary>
        /// This is an explicit interface implementation, so it can be reached only through a
        /// _OrionNPMObject reference and not through the class itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        extern string _OrionNPMObject.GetProperty([In][MarshalAs(UnmanagedType.BStr)] string Property, [In][Optional][DefaultParameterValue(true)] bool Cooked, [In][Optional][DefaultParameterValue(true)] bool HTML);
        /// <summary>
        /// Gauge is passed by reference, so the COM side may replace the caller's variable as well
        /// as act on the object it points to.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool SetupGauge([In][Out][MarshalAs(UnmanagedType.Interface)] ref Gauge Gauge);
        /// <summary>
        /// This ParseMacro overload takes the macro by reference and has no dispatch id, unlike the
        /// by-value version above.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string ParseMacro([In][Out][MarshalAs(UnmanagedType.BStr)] ref string Macro);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string DeviceType();
        /// <summary>
        /// InterfaceID, Name and Node are read-only here. Only getters are declared, and each is an
        /// InternalCall into the COM object.
        /// </summary>
        public virtual extern int InterfaceID { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern string Name { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern Node Node { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }
}
