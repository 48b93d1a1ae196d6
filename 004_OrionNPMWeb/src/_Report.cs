/*
 * Declares a COM interface through which .NET code reads and writes the settings of a report
 * object that lives in unmanaged code, and asks that object to load or save itself by file name.
 * Every call crosses into COM: strings travel as BSTRs, and each setter takes its value by
 * reference, so the callee can write back into the caller's variable. Each property appears as a
 * get_ and set_ method pair that share one DispId. Load and Save follow the properties and pass a
 * file name the same way.
 */
namespace OrionNPMWeb
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport with this Guid binds the interface to the COM interface of that identity, so the
    /// Guid must stay unchanged. For a ComImport interface, the order of the declared methods fixes
    /// the slot each one calls in the object's vtable. Adding, removing or moving any member here
    /// sends calls to the wrong native method.
    /// </summary>
    [ComImport, Guid("DEA82331-901B-4085-B942-EBA271387DCA"), TypeLibType((short) 0x10d0)]
    public interface _Report
    {
        /// <summary>
        /// The getter and setter pair shares DispId 0x6802001f, so late-bound callers see one
        /// property rather than two methods. SpecialName marks both as accessors, and InternalCall
        /// leaves the body to the runtime's COM dispatch.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6802001f), SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ReportType();
        /// <summary>
        /// The value is passed by ref with In and Out, so the caller must supply a variable, not a
        /// literal. Any change the COM side makes to the string is copied back into that variable
        /// when the call returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x6802001f)]
        void set_ReportType([In, MarshalAs(UnmanagedType.BStr), Out] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x6802001e)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ReportTypeDescription();
        [DispId(0x6802001e), SpecialName, MethodImpl(MethodImplOptions.InternalCall)]
        void set_ReportTypeDescription([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall), DispId(0x6802001d)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Schema();
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall), DispId(0x6802001d)]
        void set_Schema([MarshalAs(UnmanagedType.BStr), Out, In] ref string p0);
        /// <summary>
        /// Boolean getters and setters use the default interop marshaling for bool, since no
        /// MarshalAs is given here.
        /// </summary>
        [DispId(0x6802001b), SpecialName, MethodImpl(MethodImplOptions.InternalCall)]
        bool get_CookedData();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6802001b), SpecialName]
        void set_CookedData([In, Out] ref bool p0);
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x6802001a)]
        bool get_AllowOnWeb();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x6802001a)]
        void set_AllowOnWeb([In, Out] ref bool p0);
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall), DispId(0x68020018)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Title();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68020018)]
        void set_Title([MarshalAs(UnmanagedType.BStr), Out, In] ref string p0);
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall), DispId(0x68020017)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Group();
        [DispId(0x68020017), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        void set_Group([MarshalAs(UnmanagedType.BStr), Out, In] ref string p0);
        [DispId(0x68020015), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Grouping();
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall), DispId(0x68020015)]
        void set_Grouping([MarshalAs(UnmanagedType.BStr), Out, In] ref string p0);
        [DispId(0x68020014), SpecialName, MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SubTitle();
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall), DispId(0x68020014)]
        void set_SubTitle([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x68020013), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Description();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68020013)]
        void set_Description([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68020012)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Footer();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68020012)]
        void set_Footer([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        /// <summary>
        /// For IsDirty, set_ is declared before get_, unlike the other pairs. Because member order
        /// fixes vtable slots, these two must not be swapped to match the others.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68020011), SpecialName]
        void set_IsDirty([In, Out] ref bool p0);
        [DispId(0x68020011), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        bool get_IsDirty();
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall), DispId(0x68020010)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SQL();
        [DispId(0x68020010), SpecialName, MethodImpl(MethodImplOptions.InternalCall)]
        void set_SQL([MarshalAs(UnmanagedType.BStr), Out, In] ref string p0);
        /// <summary>
        /// The orientation value uses an enum from the VSPrinter8Lib interop assembly, so this
        /// interface depends on that reference being present.
        /// </summary>
        [DispId(0x6802000e), SpecialName, MethodImpl(MethodImplOptions.InternalCall)]
        VSPrinter8Lib.OrientationSettings get_Orientation();
        [SpecialName, DispId(0x6802000e), MethodImpl(MethodImplOptions.InternalCall)]
        void set_Orientation([In, Out] ref VSPrinter8Lib.OrientationSettings p0);
        /// <summary>
        /// TopX, TopXCount and TopXPercent are separate properties with different integer widths.
        /// The count is int and the percent is short, so a caller has to pass a variable of exactly
        /// that type to the ref setter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x6802000d)]
        TopX get_TopX();
        [DispId(0x6802000d), SpecialName, MethodImpl(MethodImplOptions.InternalCall)]
        void set_TopX([In, Out] ref TopX p0);
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x6802000c)]
        int get_TopXCount();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x6802000c)]
        void set_TopXCount([In, Out] ref int p0);
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall), DispId(0x6802000b)]
        short get_TopXPercent();
        [DispId(0x6802000b), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        void set_TopXPercent([In, Out] ref short p0);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6802000a), SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_FieldsXML();
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall), DispId(0x6802000a)]
        void set_FieldsXML([MarshalAs(UnmanagedType.BStr), Out, In] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68020009)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_FilterXML();
        [DispId(0x68020009), SpecialName, MethodImpl(MethodImplOptions.InternalCall)]
        void set_FilterXML([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [SpecialName, DispId(0x68020008), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Icon();
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall), DispId(0x68020008)]
        void set_Icon([MarshalAs(UnmanagedType.BStr), Out, In] ref string p0);
        [DispId(0x68020007), SpecialName, MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_GroupPosition();
        [DispId(0x68020007), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        void set_GroupPosition([MarshalAs(UnmanagedType.BStr), Out, In] ref string p0);
        /// <summary>
        /// TimeFrame is passed as a type of its own, while NamedTimeFrame and RelativeTimeFrame are
        /// plain BSTR strings. Each is read and written through its own DispId.
        /// </summary>
        [DispId(0x68020006), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        TimeFrame get_TimeFrame();
        [DispId(0x68020006), SpecialName, MethodImpl(MethodImplOptions.InternalCall)]
        void set_TimeFrame([In, Out] ref TimeFrame p0);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68020005), SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_NamedTimeFrame();
        [DispId(0x68020005), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        void set_NamedTimeFrame([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [SpecialName, DispId(0x68020004), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_RelativeTimeFrame();
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall), DispId(0x68020004)]
        void set_RelativeTimeFrame([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        /// <summary>
        /// The starting and ending DateTime values cross the boundary through default DateTime
        /// interop marshaling. Each setter writes back into the caller's DateTime variable in the
        /// same way as the other ref setters.
        /// </summary>
        [SpecialName, DispId(0x68020003), MethodImpl(MethodImplOptions.InternalCall)]
        DateTime get_StartingDateTime();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68020003)]
        void set_StartingDateTime([In, Out] ref DateTime p0);
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall), DispId(0x68020002)]
        DateTime get_EndingDateTime();
        [DispId(0x68020002), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        void set_EndingDateTime([In, Out] ref DateTime p0);
        [DispId(0x68020001), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ShowFolders();
        [DispId(0x68020001), SpecialName, MethodImpl(MethodImplOptions.InternalCall)]
        void set_ShowFolders([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        /// <summary>
        /// Load is an ordinary method, not a property accessor, so it has no SpecialName. It takes
        /// the file name by reference and returns the bool produced by the COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030022)]
        bool Load([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Filename);
        /// <summary>
        /// Optional with DefaultParameterValue("") records an empty-string default for Filename in
        /// the metadata, for callers that honor optional COM parameters. The argument is still ref,
        /// so whatever the COM side writes to it flows back to the caller.
        /// </summary>
        [DispId(0x60030023), MethodImpl(MethodImplOptions.InternalCall)]
        bool Save([In, Out, Optional, MarshalAs(UnmanagedType.BStr), DefaultParameterValue("")] ref string Filename);
    }
}
