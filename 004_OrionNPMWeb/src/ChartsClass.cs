/*
 * Wraps a COM collection of charts, and the runtime forwards each call to the object created from
 * the Guid. Clear and Refresh take and return nothing, Load takes a file name and returns a bool,
 * and foreach works through the hidden new-enum member, which the custom marshaler converts into
 * an IEnumerator.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.Security;

namespace OrionNPMWeb
{
    [ComImport, Guid("C6723F4D-061D-48EC-93E1-FF6DB5AFE40B"), TypeLibType(2), ClassInterface(ClassInterfaceType.None)]
    public class ChartsClass : _Charts, Charts, System.Collections.IEnumerable
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1610809347)]
        public virtual extern void Clear();

        [DispId(-4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern System.Collections.IEnumerator GetEnumerator();

        /// <summary>
        /// Unlike ChartScalesClass.Refresh, this returns nothing, so a failing HRESULT can surface
        /// only as a COMException.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1610809351)]
        public virtual extern void Refresh();

        /// <summary>
        /// Check the bool result. A failing HRESULT from the call itself still arrives as a
        /// COMException. Because Filename is ref, the caller's string may also be rewritten.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1610809352)]
        public virtual extern bool Load([Out, In, MarshalAs(UnmanagedType.BStr)] ref string Filename);
    }
}
