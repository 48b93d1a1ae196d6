/*
 * Declares the base creatable COM limiter class, which implements only _NetflowLimiter and
 * NetflowLimiter. It exposes a single LimiterID property that is forwarded to the server.
 */
namespace OrionNPMWeb {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;
    using Microsoft.VisualBasic;
    
    
    [Guid("40DDF1F1-CBBD-4667-8FA6-825C70D164BE")]
    [TypeLibType(((short)(2)))]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport()]
    public class NetflowLimiterClass : _NetflowLimiter, NetflowLimiter {
        
        /// <summary>
        /// The getter and setter share one DispId, which pairs them as a single LimiterID property
        /// when the object is reached by late binding.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(1745027076)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName()]
        public virtual extern string get_LimiterID();
        
        /// <summary>
        /// The setter passes its BSTR by ref, so any value the server writes back replaces the
        /// caller's string.
        /// </summary>
        [DispId(1745027076)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName()]
        public virtual extern void set_LimiterID([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
    }
}
