/*
 * Declares a COM collection class that supports Clear, Remove, a name lookup by prefix, and
 * foreach enumeration. Its enumeration is bridged from IEnumVARIANT to IEnumerator by a custom
 * marshaler.
 */
namespace OrionNPMWeb {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;
    using Microsoft.VisualBasic;
    
    
    /// <summary>
    /// No TypeLibType attribute is applied here, unlike most sibling classes.
    /// </summary>
    [Guid("3617CE9D-E92A-4BBC-929A-A405AA87E9D8")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport()]
    public class NetObjectTypesClass : _NetObjectTypes, NetObjectTypes, System.Collections.IEnumerable {
        
        [DispId(1610809346)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Clear();
        
        [DispId(1610809347)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Remove([In()] [Out()] [MarshalAs(UnmanagedType.Struct)] ref object Key);
        
        /// <summary>
        /// DispId -4 is DISPID_NEWENUM, and the hidden GetEnumerator is what lets foreach walk the
        /// collection's items.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-4)]
        [TypeLibFunc(((short)(64)))]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(EnumeratorToEnumVariantMarshaler))]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
        
        /// <summary>
        /// Prefix is in/out, so the server may modify the caller's string as well as return the
        /// matching name.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(1610809350)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern string LookupName([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string Prefix);
    }
}
