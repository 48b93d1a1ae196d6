namespace OrionNPMWeb {
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [Guid("B0B7DFD0-34C9-4083-9821-2A72BECB039D")]
    [ClassInterface(ClassInterfaceType.None)]
    public class PollingEnginesClass : _PollingEngines, PollingEngines, System.Collections.IEnumerable {
        
        /// <summary>
        /// DispId -4 marks the COM enumerator; the custom marshaler turns the IEnumVARIANT it
        /// returns into a managed IEnumerator.
        /// </summary>
        [DispId(-4)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMa" +
            "rshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
        
        [DispId(1610809349)]
        public virtual extern void Refresh();
    }
}
