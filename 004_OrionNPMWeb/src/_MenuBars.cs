/*
 * Declares a COM interface through which managed code drives an existing menu-bar collection
 * object. Calls are marshalled to that object, with strings sent as BSTRs and keys as VARIANTs.
 * Enumeration is bridged so that foreach works over the collection. Several members hand back
 * MenuItem interfaces, which ties this interface to the menu-item declarations.
 */
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.CustomMarshalers;

namespace OrionNPMWeb
{
    [ComImport]
    [Guid("0067469C-E331-41AB-A340-CE8462CFB63F")]
    [TypeLibType(4304)]
    public interface _MenuBars : IEnumerable
    {
        [DispId(1610809346)]
        void Clear();
    
        /// <summary>
        /// Key is a VARIANT passed by reference, so the object may accept more than one kind of key
        /// and may write back into the caller's variable.
        /// </summary>
        [DispId(1610809347)]
        void Remove([In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object Key);
    
        /// <summary>
        /// This is redeclared with new so that foreach binds to the COM-backed enumerator, which
        /// the custom marshaler wraps as a .NET IEnumerator.
        /// </summary>
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof (EnumeratorToEnumVariantMarshaler))]
        [TypeLibFunc(64)]
        new IEnumerator GetEnumerator();
    
        [DispId(1610809350)]
        void Refresh();
    
        [DispId(1610809351)]
        void BuildMenuItemOptions();
    
        [DispId(1610809352)]
        void EditCustomMenuItemAction();
    
        /// <summary>
        /// If SelectedMenuName is omitted, an empty string is sent. Because it is passed by
        /// reference, the object may overwrite the caller's variable.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(1610809353)]
        string GetMenuBarSelectionHTML([In] [Out] [Optional] [DefaultParameterValue("")] [MarshalAs(UnmanagedType.BStr)] ref string SelectedMenuName);
    
        /// <summary>
        /// System and NewWindow become false when omitted. Description is optional but has no
        /// default value declared.
        /// </summary>
        [DispId(1610809354)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MenuItem NewMenuItem([In] [MarshalAs(UnmanagedType.BStr)] string MenuTitle, [In] [MarshalAs(UnmanagedType.BStr)] string link, [In] [Optional] [DefaultParameterValue(false)] bool System, [In] [Optional] [DefaultParameterValue(false)] bool NewWindow, [In] [Optional] [MarshalAs(UnmanagedType.BStr)] string Description);
    
        [DispId(1610809355)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MenuItem GetMenuItemByID([In] int MenuItemID);
    
        [DispId(1610809356)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MenuItem GetMenuItemByTitle([In] [MarshalAs(UnmanagedType.BStr)] string MenuTitle);
    
        [DispId(1610809357)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MenuItem GetMenuItemByLink([In] [MarshalAs(UnmanagedType.BStr)] string link, [In] [Optional] [MarshalAs(UnmanagedType.BStr)] string MenuTitle);
    }
}
