/*
 * Declares a creatable COM class that the runtime binds to the CLSID in its Guid attribute; every
 * method is an extern InternalCall with no managed body. Each call is marshalled into the COM
 * server, which produces the result. Strings cross as BSTRs, optional arguments as VARIANTs or
 * shorts, and the class is reached through the _NetFlowNetObject, NetFlowNetObject and
 * _OrionNPMObject interfaces it implements. Refresh and GetProperty are declared twice, once
 * public and once explicitly for _OrionNPMObject, so calls through that interface bind to the
 * explicit slots. ParseMacro appears twice and differs only in passing its argument by value or by
 * ref.
 */
namespace OrionNPMWeb {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;
    using Microsoft.VisualBasic;
    
    
    /// <summary>
    /// TypeLibType value 2 is TypeLibTypeFlags.FCanCreate, so the coclass can be created with new.
    /// ClassInterfaceType.None means no class interface is generated, and callers work through the
    /// implemented interfaces.
    /// </summary>
    [TypeLibType(((short)(2)))]
    [Guid("A9F19463-CF0D-4922-8EEF-1BDE9CB8C120")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport()]
    public class NetFlowNetObjectClass : _NetFlowNetObject, NetFlowNetObject, _OrionNPMObject {
        
        /// <summary>
        /// The getter and setter share one DispId, which is how COM pairs them as a single
        /// NetObjectID property under late binding.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(1745027109)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName()]
        public virtual extern string get_NetObjectID();
        
        /// <summary>
        /// The setter takes its value by ref as an in/out BSTR, so any change the server makes to
        /// the string is copied back into the caller's variable.
        /// </summary>
        [DispId(1745027109)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName()]
        public virtual extern void set_NetObjectID([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Both Port and Name are in/out, so either one can be rewritten by the server as well as
        /// the returned name.
        /// </summary>
        [DispId(1610809384)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string CreatePortName([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string Port, [In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string Name);
        
        /// <summary>
        /// ExcludePeriod follows the same accessor pattern as NetObjectID: a shared DispId and a
        /// by-ref setter.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(1745027085)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName()]
        public virtual extern string get_ExcludePeriod();
        
        [DispId(1745027085)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName()]
        public virtual extern void set_ExcludePeriod([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// This public Refresh and the explicit _OrionNPMObject.Refresh are separate declarations,
        /// so the one that runs depends on the static type of the reference used.
        /// </summary>
        [DispId(1610809386)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Refresh();
        
        /// <summary>
        /// SQL is an in-only BSTR, so the server's changes are not copied back. The server runs the
        /// text exactly as it is given.
        /// </summary>
        [DispId(1610809390)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ExecuteSQL([In()] [MarshalAs(UnmanagedType.BStr)] string SQL);
        
        /// <summary>
        /// MoveFirst, MoveNext and EOF take no arguments and return no data rows, so any position
        /// they track is held inside the COM object between calls.
        /// </summary>
        [DispId(1610809391)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void MoveFirst();
        
        [DispId(1610809392)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void MoveNext();
        
        [DispId(1610809393)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool EOF();
        
        /// <summary>
        /// Returns a string built by the server, and nothing is passed to it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(1610809394)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern string GetPeriodsHTML();
        
        /// <summary>
        /// When Cooked and HTML are omitted, C# fills in true for both, so GetProperty("X") is sent
        /// as GetProperty("X", true, true).
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(1610809395)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern string GetProperty([In()] [MarshalAs(UnmanagedType.BStr)] string Property, [In()] bool Cooked=true, [In()] bool HTML=true);
        
        /// <summary>
        /// Macro is passed by value here, while the overload declared further down passes it by
        /// ref. Calling with the ref keyword selects that other overload.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(1610809405)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern string ParseMacro([In()] [MarshalAs(UnmanagedType.BStr)] string Macro);
        
        /// <summary>
        /// index is in/out, so the server can change the short the caller passed in as well as
        /// return a colour string.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(1610809406)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern string LookupColor([In()] [Out()] ref short index);
        
        [DispId(1610809407)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void LoadColors();
        
        /// <summary>
        /// Both IP and Hostname are in-only BSTRs, and the call returns nothing.
        /// </summary>
        [DispId(1610809413)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetHostname([In()] [MarshalAs(UnmanagedType.BStr)] string IP, [In()] [MarshalAs(UnmanagedType.BStr)] string Hostname);
        
        /// <summary>
        /// Days is marshalled as a VARIANT. If it is omitted, the compiler supplies the boxed short
        /// 14, so the server receives a VT_I2 holding 14.
        /// </summary>
        [DispId(1610809414)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void TrafficHistoryTable([In()] [Optional()] [DefaultParameterValue((short)14)] [MarshalAs(UnmanagedType.Struct)] object Days);
        
        /// <summary>
        /// Count is a VARIANT with a default of (short)25. An explicit int argument is boxed as an
        /// int, so it reaches the server as VT_I4 rather than VT_I2.
        /// </summary>
        [DispId(1610809416)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void TopConversations([In()] [Optional()] [DefaultParameterValue((short)25)] [MarshalAs(UnmanagedType.Struct)] object Count);
        
        [DispId(1610809417)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ConversationTrafficDetails();
        
        /// <summary>
        /// Unlike the VARIANT defaults above, each ExecuteTop…SQL method takes a plain short Count
        /// that defaults to 25. The argument must therefore fit the short range and is marshalled
        /// as a 16-bit integer.
        /// </summary>
        [DispId(1610809421)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ExecuteTopApplicationsSQL([In()] short Count=25);
        
        [DispId(1610809422)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ExecuteTopEndpointsSQL([In()] short Count=25);
        
        [DispId(1610809423)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ExecuteTopReceiversSQL([In()] short Count=25);
        
        [DispId(1610809424)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ExecuteTopTransmittersSQL([In()] short Count=25);
        
        [DispId(1610809425)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ExecuteTopProtocolsSQL([In()] short Count=25);
        
        [DispId(1610809426)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ExecuteTopSourceCountriesSQL([In()] short Count=25);
        
        [DispId(1610809427)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ExecuteTopDestCountriesSQL([In()] short Count=25);
        
        [DispId(1610809428)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ExecuteTopDomainsSQL([In()] short Count=25);
        
        [DispId(1610809429)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ExecuteTopGroupsSQL([In()] short Count=25);
        
        /// <summary>
        /// Explicit implementation of _OrionNPMObject.Refresh. It can only be called through a
        /// reference typed as that interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool _OrionNPMObject.Refresh();
        
        /// <summary>
        /// This is the explicit interface form of GetProperty, with the same true/true defaults as
        /// the public overload.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern string _OrionNPMObject.GetProperty([In()] [MarshalAs(UnmanagedType.BStr)] string Property, [In()] bool Cooked=true, [In()] bool HTML=true);
        
        /// <summary>
        /// Gauge is an in/out interface pointer, so the server can hand back a different Gauge
        /// object in the caller's variable.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool SetupGauge([In()] [Out()] [MarshalAs(UnmanagedType.Interface)] ref Gauge Gauge);
        
        /// <summary>
        /// This is the by-ref ParseMacro overload, and the macro string can be rewritten by the
        /// server.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern string ParseMacro([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string Macro);
        
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern string DeviceType();
    }
}
