/*
 * Exposes a creatable COM limiter object whose only state visible here is a LimiterID string, read
 * and written through extern accessors. Because the class also implements _NetflowLimiter, an
 * instance can be handed to NetflowLimitersClass.Add.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace OrionNPMWeb
{
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [Guid("F3C8948E-3265-49F4-BB42-A458C4660A1C")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport]
    public class NetflowNodeLimiterClass : _NetflowNodeLimiter, NetflowNodeLimiter, _NetflowLimiter
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        public extern virtual string get_LimiterID();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public extern virtual void set_LimiterID([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
    }
}
