namespace OrionNPMWeb {
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [Guid("84A1FB24-D483-4165-841F-50625808F64A")]
    [ClassInterface(ClassInterfaceType.None)]
    public class PollingEngineClass : _PollingEngine, PollingEngine {
        
        [DispId(1745027080)]
        public virtual extern int get_EngineID();
        
        [DispId(1745027080)]
        public virtual extern void set_EngineID([In, Out] ref int p0);
        
        /// <summary>
        /// Cooked is a by-ref VARIANT that defaults to true. The result comes back as a VARIANT
        /// surfaced as object, so callers must check its type.
        /// </summary>
        [DispId(1610809355)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetProperty([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Property, [In, Out, Optional, DefaultParameterValue(true)] [MarshalAs(UnmanagedType.Struct)] ref object Cooked);
        
        [DispId(1610809356)]
        public virtual extern bool Refresh([In, Optional, MarshalAs(UnmanagedType.Interface)] ADODB.Recordset TB);
    }
}
