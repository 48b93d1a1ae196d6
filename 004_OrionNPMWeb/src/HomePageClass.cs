/*
 * Binds to a creatable COM coclass whose only member of its own is a parameterless Build. All
 * calls are InternalCall externs that go to the COM object under the GUID, and the class also
 * carries the COM+ ObjectControl callbacks.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace OrionNPMWeb
{
    [Guid("EA450144-5587-4F46-B3A5-90DDA08A9F9F")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport]
    public class HomePageClass : _HomePage, HomePage, COMSVCSLib.ObjectControl
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809345)]
        public virtual extern void Build();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Activate();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Deactivate();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool CanBePooled();
    }
}
