/*
 * Same shape as the node limiter: a creatable COM object with a BSTR LimiterID read and written
 * through its own interface. Because it also implements _NetflowLimiter, it can be passed to
 * NetflowLimitersClass.Add.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace OrionNPMWeb
{
    [Guid("E127FB0E-ACD8-4C7B-8E70-61FD6650C6B2")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class NetflowProtocolLimiterClass : _NetflowProtocolLimiter, NetflowProtocolLimiter, _NetflowLimiter
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        public extern virtual string get_LimiterID();
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void set_LimiterID([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
    }
}
