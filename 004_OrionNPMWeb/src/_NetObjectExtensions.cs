/*
 * Declares an enumerable COM collection whose entries can be removed by a VARIANT key and whose
 * properties are read by group name and property name.
 */
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.CustomMarshalers;

namespace OrionNPMWeb
{
    [ComImport]
    [Guid("D6AA949E-6B7D-4FBE-80EB-8458F1FD2C40")]
[TypeLibType(4304)]
    public interface _NetObjectExtensions : IEnumerable
    {
        [DispId(1610809346)]
        void Remove([In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object Key);
    
        /// <summary>
        /// This hides IEnumerable.GetEnumerator so that foreach goes through the marshaler-wrapped
        /// COM enumerator.
        /// </summary>
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof (EnumeratorToEnumVariantMarshaler))]
        [TypeLibFunc(64)]
        new IEnumerator GetEnumerator();
    
        /// <summary>
        /// The result is a VARIANT, so it arrives as an object whose runtime type depends on the
        /// value. Cooked and HTML default to true, and Group and Property are passed by reference.
        /// </summary>
        [DispId(1610809349)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetProperty([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string Group, [In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string Property, [In] [Out] [Optional] [DefaultParameterValue(true)] ref bool Cooked, [In] [Out] [Optional] [DefaultParameterValue(true)] ref bool HTML);
    }
}
