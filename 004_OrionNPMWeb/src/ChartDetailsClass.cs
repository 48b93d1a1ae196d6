/*
 * Exposes a COM chart-settings object to managed code. Constructing the class makes the CLR create
 * the COM class named by its Guid, and the runtime forwards every extern member to that object,
 * since none has a managed body. Each setting is a get_/set_ pair that shares one DispId, which
 * IDispatch treats as one property told apart by invoke flags. Strings cross as BSTRs and numbers
 * and enums by value. Every setter takes its argument by ref with In and Out, so whatever the COM
 * side leaves in it is copied back into the caller's variable.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace OrionNPMWeb
{
    /// <summary>
    /// TypeLibType(2) is the FCanCreate flag, so the class can be created with new.
    /// ClassInterfaceType.None means no class interface is generated, so COM sees only the two
    /// implemented interfaces.
    /// </summary>
    [ComImport, Guid("17DBDAB0-7A18-4784-846F-E2577129BE1B"), TypeLibType(2), ClassInterface(ClassInterfaceType.None)]
    public class ChartDetailsClass : _ChartDetails, ChartDetails
    {
        /// <summary>
        /// The marshaler turns the returned BSTR into a managed string and frees the native buffer.
        /// A null BSTR arrives as null.
        /// </summary>
        [DispId(1745027130)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_Name();

        /// <summary>
        /// The shared DispId with get_Name makes the pair one property. Because p0 is ref, a caller
        /// writing set_Name(ref s) may find s changed after the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1745027130)]
        public virtual extern void set_Name([Out, In, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [DispId(1745027129)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_ShortName();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1745027129)]
        public virtual extern void set_ShortName([Out, In, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1745027128)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_Poller();

        /// <summary>
        /// Attribute order differs between neighbouring members but has no effect. Only the
        /// matching DispId ties this setter to get_Poller.
        /// </summary>
        [DispId(1745027128)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void set_Poller([Out, In, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1745027127)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_Title();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1745027127)]
        public virtual extern void set_Title([Out, In, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [DispId(1745027126)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_SubTitle();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1745027126)]
        public virtual extern void set_SubTitle([Out, In, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [DispId(1745027125)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_SubTitle2();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1745027125)]
        public virtual extern void set_SubTitle2([Out, In, MarshalAs(UnmanagedType.BStr)] ref string p0);

        /// <summary>
        /// The value is returned as BSTR text, not as a table object, so any parsing happens in the
        /// caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1745027124)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_DataTable();

        [DispId(1745027124)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void set_DataTable([Out, In, MarshalAs(UnmanagedType.BStr)] ref string p0);

        /// <summary>
        /// COM interop marshals bool as VARIANT_BOOL by default, where true is -1 rather than 1.
        /// The marshaler converts it, so managed code sees plain true or false.
        /// </summary>
        [DispId(1745027122)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern bool get_FloatingBars();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1745027122)]
        public virtual extern void set_FloatingBars([Out, In] ref bool p0);

        /// <summary>
        /// The enum comes from another interop assembly and crosses as its underlying integer. A
        /// number with no named member still arrives, just as an unnamed enum value.
        /// </summary>
        [DispId(1745027121)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern PEGO32CLib.ePlottingMethod get_PlotStyle();

        [DispId(1745027121)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void set_PlotStyle([Out, In] ref PEGO32CLib.ePlottingMethod p0);

        /// <summary>
        /// Takes and returns nothing. Any change it makes can be seen only through later property
        /// reads on this object.
        /// </summary>
        [DispId(1610809406)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void ResetSubsets();

        /// <summary>
        /// A short is 16-bit, so sort modes are limited to -32768..32767.
        /// </summary>
        [DispId(1745027115)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern short get_SubSetSortMode();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1745027115)]
        public virtual extern void set_SubSetSortMode([Out, In] ref short p0);

        /// <summary>
        /// ManualScale, ScaleMaxY and ScaleMinY are separate COM properties. Nothing here links
        /// them, so limits set while ManualScale is false are passed through unchanged.
        /// </summary>
        [DispId(1745027114)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern bool get_ManualScale();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1745027114)]
        public virtual extern void set_ManualScale([Out, In] ref bool p0);

        /// <summary>
        /// Y limits travel as text, so callers format the numbers themselves. A culture-formatted
        /// "1,5" reaches the COM side exactly as written, not as 1.5.
        /// </summary>
        [DispId(1745027113)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_ScaleMaxY();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1745027113)]
        public virtual extern void set_ScaleMaxY([Out, In, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [DispId(1745027112)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_ScaleMinY();

        [DispId(1745027112)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void set_ScaleMinY([Out, In, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [DispId(1745027111)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_Units();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1745027111)]
        public virtual extern void set_Units([Out, In, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1745027109)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_YAxisLabel();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1745027109)]
        public virtual extern void set_YAxisLabel([Out, In, MarshalAs(UnmanagedType.BStr)] ref string p0);

        /// <summary>
        /// RYAxisLabel has its own DispId, separate from YAxisLabel, and nothing here keeps the two
        /// in step.
        /// </summary>
        [DispId(1745027108)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_RYAxisLabel();

        [DispId(1745027108)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void set_RYAxisLabel([Out, In, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1745027107)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_XAxisLabel();

        [DispId(1745027107)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void set_XAxisLabel([Out, In, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1745027106)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_Where();

        [DispId(1745027106)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void set_Where([Out, In, MarshalAs(UnmanagedType.BStr)] ref string p0);

        /// <summary>
        /// In an unchecked context, (short)40000 wraps to -25536, so callers converting from int
        /// should check the range before calling set_top.
        /// </summary>
        [DispId(1745027104)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern short get_top();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1745027104)]
        public virtual extern void set_top([Out, In] ref short p0);

        /// <summary>
        /// The same 16-bit limit applies here and to RAxisSubsets.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1745027103)]
        public virtual extern short get_Comparisonsubsets();

        [DispId(1745027103)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void set_Comparisonsubsets([Out, In] ref short p0);

        [DispId(1745027102)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern short get_RAxisSubsets();

        [DispId(1745027102)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void set_RAxisSubsets([Out, In] ref short p0);

        [DispId(1745027099)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_Icon();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1745027099)]
        public virtual extern void set_Icon([Out, In, MarshalAs(UnmanagedType.BStr)] ref string p0);

        /// <summary>
        /// The Recordset crosses as a COM interface pointer. Because it is ref with In and Out, the
        /// caller's variable may refer to a different object, or null, after the call, so read it
        /// again instead of keeping the old reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1610809408)]
        public virtual extern void LoadRecordIntoAllSubets([Out, In, MarshalAs(UnmanagedType.Interface)] ref ADODB.Recordset TB);

        /// <summary>
        /// A float is 32-bit, so a double such as 0.1 is rounded when it is cast for set_BarWidth.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1745027097)]
        public virtual extern float get_BarWidth();

        [DispId(1745027097)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void set_BarWidth([Out, In] ref float p0);
    }
}
