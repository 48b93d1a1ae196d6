/*
 * Wraps a COM collection of interface objects that offers a SelectInterfaces call taking a SQL
 * string, plus Refresh, Remove and Clear. GetEnumerator lets C# foreach walk its entries. Every
 * member is an InternalCall extern, so the collection's contents are held by the COM object.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace OrionNPMWeb
{
    [Guid("92418241-FB31-4E70-B1E9-86B08658A09E")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport]
    public class InterfacesClass : _Interfaces, Interfaces, IEnumerable
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809346)]
        public virtual extern void Clear();
        /// <summary>
        /// Key is marshalled as a VARIANT and passed by reference, so the caller can pass any type.
        /// Which key types are accepted is decided by the COM collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809347)]
        public virtual extern void Remove([In][Out][MarshalAs(UnmanagedType.Struct)] ref object Key);
        /// <summary>
        /// Dispatch id -4 is DISPID_NEWENUM. The custom marshaler turns the returned IEnumVARIANT
        /// into an IEnumerator so foreach works, and FHidden keeps the method out of type library
        /// browsers.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern IEnumerator GetEnumerator();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809350)]
        public virtual extern void SelectInterfaces([In][MarshalAs(UnmanagedType.BStr)] string SQL);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809351)]
        public virtual extern void Refresh();
    }
}
