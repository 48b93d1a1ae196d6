/*
 * Wraps a creatable COM collection of LayoutGroup objects that supports Add, Remove, Clear and
 * enumeration. Each operation is an InternalCall extern handled by the COM object.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace OrionNPMWeb
{
    [Guid("150B2E81-B6D4-4BE7-8661-4A9CC58F75CC")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport]
    [ClassInterface(ClassInterfaceType.None)]
    public class LayoutGroupsClass : _LayoutGroups, LayoutGroups, IEnumerable
    {
        /// <summary>
        /// Add takes the group by reference and returns a LayoutGroup. Whether the returned object
        /// is the same one that was passed in is decided by the server.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809345)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern LayoutGroup Add([In][Out][MarshalAs(UnmanagedType.Interface)] ref LayoutGroup LayoutGroup);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809346)]
        public virtual extern void Clear();
        /// <summary>
        /// Key crosses as a VARIANT by reference, so numeric or string keys both marshal. Which
        /// kinds of key the collection accepts is decided by the server.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809347)]
        public virtual extern void Remove([In][Out][MarshalAs(UnmanagedType.Struct)] ref object Key);
        /// <summary>
        /// DISPID_NEWENUM (-4) together with the enumerator marshaler lets foreach iterate the COM
        /// collection. IEnumerator yields object, so each entry needs a cast to LayoutGroup.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern IEnumerator GetEnumerator();
    }
}
