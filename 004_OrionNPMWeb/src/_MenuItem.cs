/*
 * Declares the COM interface for a single menu item. Each property is exposed as a get_/set_
 * method pair that shares one DispId. Each setter takes its new value by reference, so callers
 * need a variable to pass it.
 */
using System.Runtime.InteropServices;

namespace OrionNPMWeb
{
    [ComImport]
    [Guid("29675F7B-1D5C-4714-ADF9-73F72CB59E7E")]
[TypeLibType(4304)]
    public interface _MenuItem
    {
        [DispId(1610809351)]
        void Delete();
    
        [DispId(1745027076)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Title();
    
        [DispId(1745027076)]
        void set_Title([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string p0);
    
        [DispId(1745027075)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_link();
    
        [DispId(1745027075)]
        void set_link([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string p0);
    
        /// <summary>
        /// NewWindow travels as a VARIANT rather than a bool, so a read returns object and has to
        /// be cast before use as a flag.
        /// </summary>
        [DispId(1745027074)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_NewWindow();
    
        [DispId(1745027074)]
        void set_NewWindow([In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object p0);
    
        [DispId(1745027073)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Description();
    
        [DispId(1745027073)]
        void set_Description([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string p0);
    
        [DispId(1610809353)]
        void Sync();
    }
}
