/*
 * Declares a creatable COM limiter class that implements its own interface alongside
 * _NetflowLimiter, so it can be passed wherever _NetflowLimiter is expected.
 */
namespace OrionNPMWeb {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;
    using Microsoft.VisualBasic;
    
    
    [Guid("EC0BBC06-F19B-4501-B52E-54471C22984E")]
    [TypeLibType(((short)(2)))]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport()]
    public class NetflowEndpointLimiterClass : _NetflowEndpointLimiter, NetflowEndpointLimiter, _NetflowLimiter {
        
        /// <summary>
        /// LimiterID is an accessor pair marshalled as BSTR. The setter is in/out by ref, so any
        /// rewrite the server makes is copied back to the caller.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName()]
        public virtual extern string get_LimiterID();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName()]
        public virtual extern void set_LimiterID([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
    }
}
