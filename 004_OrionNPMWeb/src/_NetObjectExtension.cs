/*
 * Declares a one-method COM interface that returns a property as a BSTR. Every argument is passed
 * by reference, and Cooked and HTML default to true when omitted.
 */
using System.Runtime.InteropServices;

namespace OrionNPMWeb
{
    [ComImport]
    [Guid("F12626BD-5C96-4FC2-8935-8C238F83EF23")]
    [TypeLibType(4304)]
    public interface _NetObjectExtension
    {
        [DispId(1610809346)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetProperty([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string Property, [In] [Out] [Optional] [DefaultParameterValue(true)] ref bool Cooked, [In] [Out] [Optional] [DefaultParameterValue(true)] ref bool HTML);
    }
}
