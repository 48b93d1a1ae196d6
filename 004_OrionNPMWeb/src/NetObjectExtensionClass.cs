/*
 * Declares a COM class bound to the CLSID in its Guid, with a single extern GetProperty that the
 * runtime forwards to the server.
 */
namespace OrionNPMWeb {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;
    using Microsoft.VisualBasic;
    
    
    [Guid("46849C46-4852-4543-BE23-4BE01F649BAD")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport()]
    public class NetObjectExtensionClass : _NetObjectExtension, NetObjectExtension {
        
        /// <summary>
        /// All three parameters are in/out. Cooked and HTML are optional with a default of true,
        /// and the server may change any of them as well as return the BSTR result.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(1610809346)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern string GetProperty([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string Property, [In()] [Out()] [Optional()] [DefaultParameterValue(true)] ref bool Cooked, [In()] [Out()] [Optional()] [DefaultParameterValue(true)] ref bool HTML);
    }
}
