/*
 * Binds managed code to a creatable COM coclass for a gauge. Every member is an extern marked
 * InternalCall, so each call goes through the runtime to the COM object registered under the GUID,
 * and none of the gauge logic runs in managed code. Besides Build and the style and threshold
 * members, it implements the COM+ ObjectControl callbacks.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace OrionNPMWeb
{
    [Guid("C3473147-6840-4981-B631-7CA1866B3C0A")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class GaugeClass : _Gauge, Gauge, COMSVCSLib.ObjectControl
    {
        /// <summary>
        /// Send is optional and defaults to true when a caller leaves it out. What the flag changes
        /// is decided by the COM server.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809366)]
        public virtual extern void Build([In][Optional][DefaultParameterValue(true)] bool Send);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027079)]
        [SpecialName]
        public virtual extern bool get_ReverseThreshhold();
        /// <summary>
        /// This setter shares its dispatch id with the getter above, so late-bound callers see a
        /// single ReverseThreshhold property. The value is passed by reference, so a C# caller must
        /// pass a variable.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027079)]
        [SpecialName]
        public virtual extern void set_ReverseThreshhold([In][Out] ref bool p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027072)]
        [SpecialName]
        public virtual extern bool get_CustomScales();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027072)]
        [SpecialName]
        public virtual extern void set_CustomScales([In][Out] ref bool p0);
        /// <summary>
        /// Returns a Scripting.Dictionary from the COM side. GaugeType defaults to "Radial" when it
        /// is omitted.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809369)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Scripting.Dictionary GaugeStyles([In][Optional][DefaultParameterValue("Radial")][MarshalAs(UnmanagedType.BStr)] string GaugeType);
        /// <summary>
        /// Style is passed by reference, so the server can write back into the caller's variable.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809370)]
        public virtual extern bool LoadStyle([In][Out][MarshalAs(UnmanagedType.BStr)] ref string Style);
        /// <summary>
        /// Activate, Deactivate and CanBePooled are the COM+ ObjectControl callbacks. COM+ invokes
        /// them around each activation and asks CanBePooled whether the instance may be pooled.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Activate();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Deactivate();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool CanBePooled();
    }
}
