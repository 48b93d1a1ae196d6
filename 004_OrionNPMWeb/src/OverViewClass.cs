/*
 * Wraps a COM component that managed code can create directly. Constructing OverViewClass
 * activates the COM class named by the Guid, and because every member is extern, each call runs
 * inside that object with strings marshaled as BSTRs. NodeStyle and InterfaceStyle are getter and
 * setter pairs, and the ObjectControl members let COM+ activate, deactivate and pool the instance.
 */
namespace OrionNPMWeb {
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [Guid("78E13982-5EC1-422C-8C0E-D14F58A82CF6")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    public class OverViewClass : _OverView, OverView, COMSVCSLib.ObjectControl {
        
        [DispId(1610809346)]
        public virtual extern void ProcessURL();
        
        [DispId(1745027073)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_NodeStyle();
        
        /// <summary>
        /// Each setter shares its getter's DispId and takes the value by reference, so the caller
        /// must pass a string variable, and the component may write back to it.
        /// </summary>
        [DispId(1745027073)]
        public virtual extern void set_NodeStyle([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027072)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_InterfaceStyle();
        
        [DispId(1745027072)]
        public virtual extern void set_InterfaceStyle([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1610809349)]
        public virtual extern void DoReport();
        
        [DispId(1610809350)]
        public virtual extern void ResetScales();
        
        [DispId(1610809354)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetNodeStyleHTML();
        
        [DispId(1610809356)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetInterfaceStyleHTML();
        
        public virtual extern void Activate();
        
        public virtual extern void Deactivate();
        
        public virtual extern bool CanBePooled();
    }
}
