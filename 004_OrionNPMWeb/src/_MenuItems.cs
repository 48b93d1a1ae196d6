/*
 * Declares the COM interface for a named list of menu items. The list's name is a get_/set_ pair.
 * Items can be added by ID or by title, and each add returns a MenuItem interface. A custom
 * marshaler makes the list enumerable with foreach. Order changes go through the two shift
 * methods, which identify the item by its integer ID.
 */
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.CustomMarshalers;

namespace OrionNPMWeb
{
    [ComImport]
    [Guid("1BCD8EE6-C9B7-41FD-93A0-27BE050EB5D0")]
[TypeLibType(4304)]
    public interface _MenuItems : IEnumerable
    {
        [DispId(1745027073)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_MenuName();
    
        [DispId(1745027073)]
        void set_MenuName([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string p0);
    
        [DispId(1610809347)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MenuItem AddMenuItemByID([In] int MenuItemID);
    
        [DispId(1610809348)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MenuItem AddMenuItemByTitle([In] [MarshalAs(UnmanagedType.BStr)] string MenuItemTitle);
    
        [DispId(1610809349)]
        void Clear();
    
        [DispId(1610809350)]
        void Remove([In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object Key);
    
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof (EnumeratorToEnumVariantMarshaler))]
        [TypeLibFunc(64)]
        new IEnumerator GetEnumerator();
    
        [DispId(1610809353)]
        void Refresh();
    
        [DispId(1610809354)]
        void Sync();
    
        /// <summary>
        /// The ID is passed by reference, so the object can change the caller's variable. Pass a
        /// copy if the original value must be kept. ShiftMenuItemDown takes its ID the same way.
        /// </summary>
        [DispId(1610809355)]
        void ShiftMenuItemUp([In] [Out] ref int MenuItemID);
    
        [DispId(1610809356)]
        void ShiftMenuItemDown([In] [Out] ref int MenuItemID);
    }
}
