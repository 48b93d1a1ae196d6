/*
 * Declares a COM interface for an object that returns _OrionNPMObject interfaces fetched by string
 * ID. Loading, by list or by optional WHERE clause, and clearing are separate calls on the same
 * object.
 */
using System.Runtime.InteropServices;

namespace OrionNPMWeb
{
    [ComImport]
    [Guid("14A79E6D-7CF8-4EC7-B316-E3822B8CA2A3")]
    [TypeLibType(4304)]
    public interface _NetObjectCache
    {
        [DispId(1610809344)]
        [return: MarshalAs(UnmanagedType.Interface)]
        _OrionNPMObject GetNetObject([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string id);
    
        [DispId(1610809345)]
        void LoadCache([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string List);
    
        /// <summary>
        /// An omitted WhereClause sends an empty string, and LoadInterfaces below has the same
        /// default. Both pass it by reference, so the object may alter the caller's variable.
        /// </summary>
        [DispId(1610809346)]
        void LoadNodes([In] [Out] [Optional] [DefaultParameterValue("")] [MarshalAs(UnmanagedType.BStr)] ref string WhereClause);
    
        [DispId(1610809347)]
        void LoadInterfaces([In] [Out] [Optional] [DefaultParameterValue("")] [MarshalAs(UnmanagedType.BStr)] ref string WhereClause);
    
        [DispId(1610809348)]
        void Clear();
    }
}
