/*
 * Exposes a COM object that runs a calculation with Calculate and then hands back its values.
 * GetProperty reads a named value, MoveNext advances, and Fields returns an ADODB Fields
 * collection. ApplyLimitation is a bool property whose setter takes its value by reference.
 */
using ADODB;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace OrionNPMWeb
{
    [Guid("71666667-9FC4-4ED6-BE50-B8E2578FDBB8")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class NodeAvailabilityClass : _NodeAvailability, NodeAvailability
    {
        /// <summary>
        /// This getter and the setter below share a DispId, so late-bound callers see one
        /// ApplyLimitation property.
        /// </summary>
        [DispId(1745027073)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public extern virtual bool get_ApplyLimitation();
        [DispId(1745027073)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void set_ApplyLimitation([In, Out] ref bool p0);
        [DispId(1610809349)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual bool Calculate();
        /// <summary>
        /// Unlike the node classes, this GetProperty has only the Cooked flag, which defaults to
        /// true, and no HTML flag.
        /// </summary>
        [DispId(1610809350)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public extern virtual string GetProperty([In, MarshalAs(UnmanagedType.BStr)] string Property, [In] bool Cooked = true);
        [DispId(1610809351)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void MoveNext();
        /// <summary>
        /// The returned ADODB Fields collection is a COM interface pointer.
        /// </summary>
        [DispId(1610809352)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual Fields Fields();
    }
}
