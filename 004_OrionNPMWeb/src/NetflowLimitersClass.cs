/*
 * Exposes a COM collection object that holds Netflow limiter objects and carries a period setting.
 * Every member is an extern call that the runtime forwards to the COM object, which is created
 * from the Guid when this class is constructed. Limiters go in through Add as _NetflowLimiter
 * references and come out through Remove by a string. LimiterSQL returns a string produced on the
 * COM side.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace OrionNPMWeb
{
    /// <summary>
    /// ComImport with ClassInterfaceType.None means no managed class interface is generated, so
    /// every call goes through the COM interfaces listed on the class.
    /// </summary>
    [Guid("2787213E-AB25-4074-A7B7-7549D365D8AF")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport]
    public class NetflowLimitersClass : _NetflowLimiters, NetflowLimiters
    {
        /// <summary>
        /// This getter and the setter below share one DispId, so late-bound callers see a single
        /// PeriodName property; the value crosses as a BSTR.
        /// </summary>
        [DispId(1745027081)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public extern virtual string get_PeriodName();
        /// <summary>
        /// The new value is passed by reference with In and Out, so the COM side may write back
        /// into the caller's variable.
        /// </summary>
        [DispId(1745027081)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public extern virtual void set_PeriodName([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// This getter and the setter below form one bool property, again sharing a DispId.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027078)]
        public extern virtual bool get_ExcludePeriod();
        [SpecialName]
        [DispId(1745027078)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void set_ExcludePeriod([In, Out] ref bool p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027076)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public extern virtual string get_LimiterID();
        [SpecialName]
        [DispId(1745027076)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void set_LimiterID([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// ExcludeNode is an optional in/out flag that defaults to false when omitted.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809355)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public extern virtual string LimiterSQL([Out, Optional, In, DefaultParameterValue(false)] ref bool ExcludeNode);
        /// <summary>
        /// Any _NetflowLimiter is accepted here, and both NetflowNodeLimiterClass and
        /// NetflowProtocolLimiterClass implement it; the interface pointer is passed by ref.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809356)]
        public extern virtual void Add([MarshalAs(UnmanagedType.Interface), Out, In] ref _NetflowLimiter limiter);
        [DispId(1610809357)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void Remove([MarshalAs(UnmanagedType.BStr), Out, In] ref string limiter);
    }
}
