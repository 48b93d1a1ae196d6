/*
 * Wraps a COM circuit-analysis object created from the Guid. Its one declared member, Execute,
 * takes and returns nothing and is forwarded to the COM object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace OrionNPMWeb
{
    [ComImport, Guid("5A768948-5147-4EDC-A168-752358884FD3"), ClassInterface(ClassInterfaceType.None), TypeLibType(2)]
    public class CircuitAnalysisClass : _CircuitAnalysis, CircuitAnalysis
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1610809349)]
        public virtual extern void Execute();
    }
}
