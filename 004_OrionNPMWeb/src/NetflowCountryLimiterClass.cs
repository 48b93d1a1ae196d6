/*
 * Declares a creatable COM limiter class that implements its own interface together with
 * _NetflowLimiter, so callers can treat it as either type.
 */
namespace OrionNPMWeb {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;
    using Microsoft.VisualBasic;
    
    
    [Guid("44BB5370-8F4F-4629-BD19-37BE763D35B6")]
    [TypeLibType(((short)(2)))]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport()]
    public class NetflowCountryLimiterClass : _NetflowCountryLimiter, NetflowCountryLimiter, _NetflowLimiter {
        
        /// <summary>
        /// LimiterID is exposed through SpecialName get_/set_ methods. The setter's ref BSTR is
        /// copied back after the call, so the server can alter the caller's value.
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
