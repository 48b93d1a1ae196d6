namespace OrionNPMWeb {
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [Guid("A3F2DBF0-20EE-4BD9-B03E-BCC60899EA12")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    public class PieChartClass : _PieChart, PieChart, COMSVCSLib.ObjectControl {
        
        [DispId(1745027091)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_Title();
        
        /// <summary>
        /// Setters take the value by reference with In and Out marshaling, so a string variable is
        /// required, and the component may rewrite it.
        /// </summary>
        [DispId(1745027091)]
        public virtual extern void set_Title([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027090)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_SubTitle();
        
        [DispId(1745027090)]
        public virtual extern void set_SubTitle([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027089)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_SubTitle2();
        
        [DispId(1745027089)]
        public virtual extern void set_SubTitle2([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027088)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_Footer();
        
        [DispId(1745027088)]
        public virtual extern void set_Footer([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027087)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_Footer2();
        
        [DispId(1745027087)]
        public virtual extern void set_Footer2([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Legend and Flat carry plain booleans. Their setters also take a ref, so a literal true
        /// or false cannot be passed directly.
        /// </summary>
        [DispId(1745027085)]
        public virtual extern bool get_Legend();
        
        [DispId(1745027085)]
        public virtual extern void set_Legend([In, Out] ref bool p0);
        
        [DispId(1745027084)]
        public virtual extern bool get_Flat();
        
        [DispId(1745027084)]
        public virtual extern void set_Flat([In, Out] ref bool p0);
        
        [DispId(1745027083)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_Group();
        
        [DispId(1745027083)]
        public virtual extern void set_Group([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027081)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_ChartID();
        
        [DispId(1745027081)]
        public virtual extern void set_ChartID([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027075)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_Slices();
        
        [DispId(1745027075)]
        public virtual extern void set_Slices([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// StartColor is a 16-bit short, so wider integers need an explicit cast before being
        /// stored in the variable passed by reference.
        /// </summary>
        [DispId(1745027074)]
        public virtual extern short get_StartColor();
        
        [DispId(1745027074)]
        public virtual extern void set_StartColor([In, Out] ref short p0);
        
        /// <summary>
        /// The slice text goes by reference. The result is a VARIANT surfaced as object, so the
        /// caller must check or cast its runtime type.
        /// </summary>
        [DispId(1610809364)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object AddSlice([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Slice);
        
        /// <summary>
        /// SelectChart, CacheChart, SendChart and Build take no arguments and return nothing, so
        /// any data they use must already be held by this instance through its properties and
        /// slices.
        /// </summary>
        [DispId(1610809365)]
        public virtual extern void SelectChart();
        
        [DispId(1610809367)]
        public virtual extern void CacheChart();
        
        [DispId(1610809368)]
        public virtual extern void SendChart();
        
        [DispId(1610809369)]
        public virtual extern void Build();
        
        [DispId(1610809380)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetFontSizeHTML();
        
        /// <summary>
        /// Session is a method rather than a property and returns the classic ASP Session object as
        /// an interface pointer.
        /// </summary>
        [DispId(1610809389)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ASPTypeLibrary.Session Session();
        
        /// <summary>
        /// Activate, Deactivate and CanBePooled implement COM+ ObjectControl. The runtime calls the
        /// first two around each activation and asks CanBePooled whether the instance may be kept
        /// in a pool.
        /// </summary>
        public virtual extern void Activate();
        
        public virtual extern void Deactivate();
        
        public virtual extern bool CanBePooled();
    }
}
