/*
 * Creates a COM time-unit object by CLSID and forwards three extern calls to it: two return BSTR
 * strings, and Refresh takes an ADODB Recordset by reference and returns bool.
 */
namespace OrionNPMWeb
{
    using ADODB;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("A07E5A47-7817-476C-B77C-7AE7C0A006B1"), ComImport, ClassInterface(ClassInterfaceType.None)]
    public class TimeUnitClass : _TimeUnit, TimeUnit
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030003)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetAbbv();
        /// <summary>
        /// Selected is an optional ref bool that defaults to false, so callers may omit it.
        /// </summary>
        [DispId(0x60030004), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string OptionHTML([In, Out, Optional, DefaultParameterValue(false)] ref bool Selected);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030005)]
        public virtual extern bool Refresh([In, Out, MarshalAs(UnmanagedType.Interface)] ref Recordset TB);
    }
}
