namespace OrionNPMWeb {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Lacks FCanCreate, so instances come from other COM calls, such as a lookup on a periods
    /// collection, not from new.
    /// </summary>
    [ComImport()]
    [Guid("0E0E5A05-4B42-46DC-9983-F48648E189D6")]
    [ClassInterface(ClassInterfaceType.None)]
    public class PeriodClass : _Period, Period {
        
        [DispId(1610809347)]
        public virtual extern bool IsAlias([In, MarshalAs(UnmanagedType.BStr)] string Name);
    }
}
