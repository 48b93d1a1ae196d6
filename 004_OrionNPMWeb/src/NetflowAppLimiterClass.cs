/*
 * Declares a creatable COM limiter class that implements both its own interface and
 * _NetflowLimiter, so it can be handled through either one.
 */
namespace OrionNPMWeb {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;
    using Microsoft.VisualBasic;
    
    
    [Guid("DF29E74D-D6FD-4D2E-BDCE-B0728F92E117")]
    [TypeLibType(((short)(2)))]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport()]
    public class NetflowAppLimiterClass : _NetflowAppLimiter, NetflowAppLimiter, _NetflowLimiter {
        
        /// <summary>
        /// LimiterID is a get_/set_ accessor pair marshalled as BSTR. The setter takes its value by
        /// ref, so the server can change the caller's string.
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
