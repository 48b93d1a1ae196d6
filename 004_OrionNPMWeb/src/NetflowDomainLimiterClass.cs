/*
 * Declares a creatable COM limiter class that implements both its own interface and
 * _NetflowLimiter, letting code that works on _NetflowLimiter use it directly.
 */
namespace OrionNPMWeb {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;
    using Microsoft.VisualBasic;
    
    
    [Guid("D1045BBB-06B3-4EDA-8BE7-E6A70ACDFDF8")]
    [TypeLibType(((short)(2)))]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport()]
    public class NetflowDomainLimiterClass : _NetflowDomainLimiter, NetflowDomainLimiter, _NetflowLimiter {
        
        /// <summary>
        /// LimiterID travels as a BSTR. Because the setter passes its argument by ref, a value
        /// changed by the server ends up in the caller's variable.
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
