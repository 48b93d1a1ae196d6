/*
 * Wraps a COM time-unit collection so managed code can enumerate it with foreach and call its
 * parameterless Refresh.
 */
namespace OrionNPMWeb
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ClassInterface(ClassInterfaceType.None), ComImport, Guid("4226C9CE-5E6F-48B7-98CD-CC0328354A83")]
    public class TimeUnitsClass : _TimeUnits, TimeUnits, IEnumerable
    {
        /// <summary>
        /// DispId -4 is the standard new-enumerator ID, and 0x40 hides this member in the type
        /// library. The custom marshaler turns the COM IEnumVARIANT into an IEnumerator.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(-4), TypeLibFunc(0x40)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern IEnumerator GetEnumerator();
        [DispId(0x60030002), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Refresh();
    }
}
