/*
 * Exposes a COM collection of nodes that managed code can iterate with foreach, because it
 * implements IEnumerable through GetEnumerator. SelectNodes takes a string argument and Refresh
 * takes none, while Clear and Remove change the contents.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace OrionNPMWeb
{
    [Guid("738018EB-97E1-4735-8AFB-D8E64AA8FA43")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport]
    public class NodesClass : _Nodes, Nodes, System.Collections.IEnumerable
    {
        [DispId(1610809346)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void Clear();
        /// <summary>
        /// Key is a VARIANT passed by ref, so the COM side may change the caller's object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809347)]
        public extern virtual void Remove([MarshalAs(UnmanagedType.Struct), Out, In] ref object Key);
        /// <summary>
        /// DispId -4 is the standard DISPID_NEWENUM. EnumeratorToEnumVariantMarshaler turns the
        /// IEnumVARIANT returned by COM into an IEnumerator. FHidden marks the member hidden in the
        /// type library.
        /// </summary>
        [DispId(-4)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual System.Collections.IEnumerator GetEnumerator();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809350)]
        public extern virtual void SelectNodes([In, MarshalAs(UnmanagedType.BStr)] string SQL);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809351)]
        public extern virtual void Refresh();
    }
}
