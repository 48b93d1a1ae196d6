namespace OrionNPMWeb {
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [Guid("1B02D59E-6192-4979-BF72-71C7DC008F0A")]
    [ClassInterface(ClassInterfaceType.None)]
    public class PeriodsClass : _Periods, Periods, System.Collections.IEnumerable {
        
        [DispId(1610809346)]
        public virtual extern void Clear();
        
        /// <summary>
        /// Key is a by-ref VARIANT, so any boxed value may be passed, but it must be held in a
        /// variable.
        /// </summary>
        [DispId(1610809347)]
        public virtual extern void Remove([In, Out, MarshalAs(UnmanagedType.Struct)] ref object Key);
        
        /// <summary>
        /// DispId -4 is the COM new-enum member; the custom marshaler wraps the IEnumVARIANT it
        /// returns as an IEnumerator.
        /// </summary>
        [DispId(-4)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMa" +
            "rshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
        
        [DispId(1610809350)]
        public virtual extern void Refresh();
        
        [DispId(1610809351)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Period GetPeriod([In, MarshalAs(UnmanagedType.BStr)] string PeriodName);
        
        [DispId(1610809352)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetPeriodsHTML([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, MarshalAs(UnmanagedType.BStr)] string Selected);
        
        [DispId(1610809353)]
        public virtual extern System.DateTime Period2DateTime([In, MarshalAs(UnmanagedType.BStr)] string PeriodName);
        
        /// <summary>
        /// All arguments are in-out, so results come back through the caller's variables. Because
        /// they are ref, variables are needed even for the ones marked optional.
        /// </summary>
        [DispId(1610809354)]
        public virtual extern void Parse([In, Out, MarshalAs(UnmanagedType.BStr)] ref string PeriodName, [In, Out] ref System.DateTime PeriodBegin, [In, Out] ref System.DateTime PeriodEnd, [In, Out, Optional] ref short SampleSize, [In, Out, MarshalAs(UnmanagedType.BStr), Optional] ref string SampleName, [In, Out, Optional] ref bool IsCustom);
        
        [DispId(1610809355)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GenerateSelectionList([In, Optional, MarshalAs(UnmanagedType.BStr)] string Selection);
    }
}
