/*
 * Declares a creatable COM cache class whose extern methods are all marshalled into the server
 * identified by its Guid. GetNetObject hands back an _OrionNPMObject interface pointer. LoadCache,
 * LoadNodes and LoadInterfaces take their string arguments as in/out BSTRs, and Clear takes none.
 */
namespace OrionNPMWeb {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;
    using Microsoft.VisualBasic;
    
    
    [Guid("119A6D8B-D0D7-406D-969E-317B6EA0880E")]
    [TypeLibType(((short)(2)))]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport()]
    public class NetObjectCacheClass : _NetObjectCache, NetObjectCache {
        
        /// <summary>
        /// id is passed by ref, so the server may rewrite it. The result comes back as a COM
        /// interface pointer wrapped in a runtime callable wrapper.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1610809344)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern _OrionNPMObject GetNetObject([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string id);
        
        [DispId(1610809345)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void LoadCache([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string List);
        
        /// <summary>
        /// WhereClause is optional and in/out, with its default coming from DefaultParameterValue.
        /// LoadInterfaces below has the same shape.
        /// </summary>
        [DispId(1610809346)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void LoadNodes([In()] [Out()] [Optional()] [DefaultParameterValue("")] [MarshalAs(UnmanagedType.BStr)] ref string WhereClause);
        
        [DispId(1610809347)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void LoadInterfaces([In()] [Out()] [Optional()] [DefaultParameterValue("")] [MarshalAs(UnmanagedType.BStr)] ref string WhereClause);
        
        [DispId(1610809348)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Clear();
    }
}
