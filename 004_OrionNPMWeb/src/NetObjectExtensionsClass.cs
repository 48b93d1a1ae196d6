/*
 * Declares a creatable COM collection class that supports Remove, a grouped GetProperty, and
 * enumeration. The enumeration works by turning the server's IEnumVARIANT into a .NET IEnumerator,
 * so foreach can be used on it.
 */
namespace OrionNPMWeb {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;
    using Microsoft.VisualBasic;
    
    
    [TypeLibType(((short)(2)))]
    [Guid("0792507A-5173-4AEC-B986-13E325C76DDF")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport()]
    public class NetObjectExtensionsClass : _NetObjectExtensions, NetObjectExtensions, System.Collections.IEnumerable {
        
        /// <summary>
        /// Key is an in/out VARIANT, so it can be a string or a number, and the server may write a
        /// new value back into it.
        /// </summary>
        [DispId(1610809346)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Remove([In()] [Out()] [MarshalAs(UnmanagedType.Struct)] ref object Key);
        
        /// <summary>
        /// DispId -4 is DISPID_NEWENUM, and TypeLibFunc 64 is FHidden. The custom marshaler wraps
        /// the returned IEnumVARIANT so that each item reaches foreach as an object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-4)]
        [TypeLibFunc(((short)(64)))]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(EnumeratorToEnumVariantMarshaler))]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
        
        /// <summary>
        /// Group and Property are in/out BSTRs, and Cooked and HTML default to true. The result is
        /// returned as a VARIANT, so callers receive a plain object that they must cast.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(1610809349)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern object GetProperty([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string Group, [In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string Property, [In()] [Out()] [Optional()] [DefaultParameterValue(true)] ref bool Cooked, [In()] [Out()] [Optional()] [DefaultParameterValue(true)] ref bool HTML);
    }
}
