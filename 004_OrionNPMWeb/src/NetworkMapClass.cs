/*
 * Exposes a COM object that lists, loads and renders network maps, and that also takes part in
 * COM+ object activation through ObjectControl. Callers get map names back as a Scripting
 * Dictionary, choose one by name, and read the rendered output back as BSTR strings. The shown
 * code enforces no call order among these members; each one is an extern forwarded to the COM
 * object.
 */
using COMSVCSLib;
using Scripting;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace OrionNPMWeb
{
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("7698C5A6-3F5B-458B-BE1B-54DB79728086")]
    [ComImport]
    public class NetworkMapClass : _NetworkMap, NetworkMap, ObjectControl
    {
        /// <summary>
        /// The result is a Scripting.Dictionary COM object returned as an interface pointer, not a
        /// managed collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809350)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public extern virtual Dictionary NetworkMapList();
        /// <summary>
        /// MapName is passed by value as a BSTR, and the outcome comes back only as a bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809351)]
        public extern virtual bool LoadMap([In, MarshalAs(UnmanagedType.BStr)] string MapName);
        [DispId(1610809352)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public extern virtual string LastError();
        [DispId(1610809354)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void BuildMap();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809357)]
        public extern virtual void SendMap();
        [DispId(1610809358)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public extern virtual string HTML();
        [DispId(1610809359)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public extern virtual string HTMLImageMap();
        [DispId(1610809360)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public extern virtual string HTMLNodeList();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809361)]
        public extern virtual void ExportNodeList();
        [DispId(1610809368)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void RefreshLabels();
        /// <summary>
        /// SelectedMap may be omitted; when it is given, it is passed by value as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(1610809371)]
        public extern virtual string GetNetworkMapsSelectionHTML([In, Optional, MarshalAs(UnmanagedType.BStr)] string SelectedMap);
        /// <summary>
        /// Activate, Deactivate and CanBePooled implement the COM+ ObjectControl contract. COM+
        /// calls Activate when the object enters a context and Deactivate when it leaves. It calls
        /// CanBePooled to ask whether the instance may go back to the object pool. These three
        /// carry no DispId.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void Activate();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void Deactivate();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual bool CanBePooled();
    }
}
