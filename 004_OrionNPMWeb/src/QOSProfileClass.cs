namespace OrionNPMWeb {
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [Guid("A8B592C3-204E-4270-B7DE-4289F149198E")]
    [ClassInterface(ClassInterfaceType.None)]
    public class QOSProfileClass : _QOSProfile, QOSProfile {
        
        [DispId(1610809347)]
        public virtual extern bool Refresh([In, Optional, MarshalAs(UnmanagedType.Interface)] ADODB.Recordset TB);
        
        /// <summary>
        /// Cooked and HTML default to true in C#, so calling GetProperty(name) passes both as true.
        /// </summary>
        [DispId(1610809348)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetProperty([In, MarshalAs(UnmanagedType.BStr)] string Property, [In] bool Cooked=true, [In] bool HTML=true);
    }
}
