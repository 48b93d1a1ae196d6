/*
 * Binds to a creatable COM coclass that holds display settings for one layout group: field and
 * header text, alignment, current value, a web URL, foreground and background colours, font name,
 * size and style flags, and a transparency flag. It declares no methods, only property accessors.
 * Each getter and setter pair shares one dispatch id, so late-bound callers see a single property.
 * Every setter takes its value by reference. All accessors are InternalCall externs, so the values
 * are stored in the COM object and not in this class.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace OrionNPMWeb
{
    [Guid("01BC06CF-A408-40BB-99E1-ECB00967FDFB")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport]
    [ClassInterface(ClassInterfaceType.None)]
    public class LayoutGroupClass : _LayoutGroup, LayoutGroup
    {
        /// <summary>
        /// Field and GroupHeader are BSTR strings that are marshalled to and from managed string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027086)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_Field();
        /// <summary>
        /// The setter takes ref string, so C# callers must pass a variable rather than a literal or
        /// an expression.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027086)]
        [SpecialName]
        public virtual extern void set_Field([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027085)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_GroupHeader();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027085)]
        [SpecialName]
        public virtual extern void set_GroupHeader([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// Alignment is a 16-bit short. No enum for its values is declared alongside it, so callers
        /// must use the encoding the COM server expects.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027083)]
        [SpecialName]
        public virtual extern short get_Alignment();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027083)]
        [SpecialName]
        public virtual extern void set_Alignment([In][Out] ref short p0);
        /// <summary>
        /// CurrentValue is exchanged as a BSTR string in both directions.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027082)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_CurrentValue();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027082)]
        [SpecialName]
        public virtual extern void set_CurrentValue([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// WebURL is also a plain string. Nothing checks its format on the managed side, because
        /// the accessor is an InternalCall extern.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027081)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_WebURL();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027081)]
        [SpecialName]
        public virtual extern void set_WebURL([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// ForeColor and BackColor are 32-bit ints. The colour encoding is left to the COM server.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027080)]
        [SpecialName]
        public virtual extern int get_ForeColor();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027080)]
        [SpecialName]
        public virtual extern void set_ForeColor([In][Out] ref int p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027079)]
        [SpecialName]
        public virtual extern int get_BackColor();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027079)]
        [SpecialName]
        public virtual extern void set_BackColor([In][Out] ref int p0);
        /// <summary>
        /// FontSize is a short, so only values from -32768 to 32767 can be passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027078)]
        [SpecialName]
        public virtual extern short get_FontSize();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027078)]
        [SpecialName]
        public virtual extern void set_FontSize([In][Out] ref short p0);
        /// <summary>
        /// FontName is marshalled as a BSTR, like the other string properties.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027077)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_FontName();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027077)]
        [SpecialName]
        public virtual extern void set_FontName([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// Transparent and the four font style flags below are bools. In COM interop they are
        /// marshalled as VARIANT_BOOL by default.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027076)]
        [SpecialName]
        public virtual extern bool get_Transparent();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027076)]
        [SpecialName]
        public virtual extern void set_Transparent([In][Out] ref bool p0);
        /// <summary>
        /// FontBold, FontItalic, FontUnderline and FontStrike each have their own dispatch id, so
        /// they are read and set one at a time.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027075)]
        [SpecialName]
        public virtual extern bool get_FontBold();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027075)]
        [SpecialName]
        public virtual extern void set_FontBold([In][Out] ref bool p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027074)]
        [SpecialName]
        public virtual extern bool get_FontItalic();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027074)]
        [SpecialName]
        public virtual extern void set_FontItalic([In][Out] ref bool p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027073)]
        [SpecialName]
        public virtual extern bool get_FontUnderline();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027073)]
        [SpecialName]
        public virtual extern void set_FontUnderline([In][Out] ref bool p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027072)]
        [SpecialName]
        public virtual extern bool get_FontStrike();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027072)]
        [SpecialName]
        public virtual extern void set_FontStrike([In][Out] ref bool p0);
    }
}
