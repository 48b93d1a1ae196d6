/*
 * Wraps a COM collection of chart scales, and the runtime forwards each extern call to the object
 * created from the Guid. Remove takes a key as a VARIANT, Refresh reports a bool, and LookupScale
 * maps a double to a ChartScale interface. foreach works through the hidden enumerator member.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace OrionNPMWeb
{
    [TypeLibType(2), ComImport, Guid("44D7AA21-53E4-4BEF-9BE6-B819F1F85806"), ClassInterface(ClassInterfaceType.None)]
    public class ChartScalesClass : _ChartScales, ChartScales, IEnumerable
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1610809347)]
        public virtual extern void Remove([Out, In, MarshalAs(UnmanagedType.Struct)] ref object Key);

        /// <summary>
        /// DispId -4 is the standard new-enum member. The custom marshaler turns the returned
        /// IEnumVARIANT into an IEnumerator, which is what lets foreach walk the scales.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern IEnumerator GetEnumerator();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1610809348)]
        public virtual extern bool Refresh();

        /// <summary>
        /// Value is passed by ref, so the COM side may overwrite the caller's double.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1610809349)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ChartScale LookupScale([Out, In] ref double Value);
    }
}
