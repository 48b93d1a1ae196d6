/*
 * Wraps a COM poller object that also implements the COM+ ObjectControl interface, so a COM+ host
 * can call Activate, Deactivate and CanBePooled around each use. The remaining members are
 * dispatch calls forwarded by the runtime. UnitAbbv and OptionHTML return BSTR text, Refresh takes
 * an ADO Recordset by ref and returns a bool, and IsAssigned takes a NetObjectID string.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace OrionNPMWeb
{
    [ComImport, Guid("23597CCF-F568-4C40-A5D3-E7C629AB6E9C"), ClassInterface(ClassInterfaceType.None)]
    public class CustomPollerClass : _CustomPoller, CustomPoller, COMSVCSLib.ObjectControl
    {
        /// <summary>
        /// ForceUseTimeUnit is optional with a default of false, so callers may leave it out.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1610809357)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string UnitAbbv([Out, In, Optional, DefaultParameterValue(false)] ref bool ForceUseTimeUnit);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1610809358)]
        public virtual extern bool Refresh([Out, In, MarshalAs(UnmanagedType.Interface)] ref ADODB.Recordset TB);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1610809359)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string OptionHTML([In] bool Selected);

        [DispId(1610809360)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern bool IsAssigned([In, MarshalAs(UnmanagedType.BStr)] string NetObjectID);

        /// <summary>
        /// These three have no DispId because they implement ObjectControl, which COM+ calls
        /// through its vtable rather than IDispatch. If CanBePooled returns false, the instance is
        /// kept out of the object pool.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void Activate();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void Deactivate();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern bool CanBePooled();
    }
}
