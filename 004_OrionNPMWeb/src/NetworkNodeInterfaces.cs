#pragma warning disable CS1591

namespace OrionNPMWeb
{
    /// <summary>
    /// _NetObjectTypes is a collection interface. Because it extends IEnumerable, a C# foreach over
    /// it calls the GetEnumerator declared below. Members of a ComImport interface must stay in the
    /// declared order, since the runtime lays out call slots from that order; inserting or
    /// reordering members would route calls to the wrong COM method.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute((short)4304)]
    [System.Runtime.InteropServices.GuidAttribute("C86177E2-5FF0-452C-950A-D3761B49FF44")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface _NetObjectTypes : System.Collections.IEnumerable
    {
        /// <summary>
        /// Takes and returns nothing. The DispId fixes the dispatch number late-bound callers use,
        /// so it has to match the type library entry.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809346)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Clear();

        /// <summary>
        /// Key is marshaled as a VARIANT (UnmanagedType.Struct on object) and passed by reference
        /// with In and Out, so the COM side may write a value back into the caller's variable.
        /// Callers must pass an assignable variable, not an expression.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809347)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Remove([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref object Key);

        /// <summary>
        /// The custom marshaler named in the return attribute converts the COM-side enumerator into
        /// a managed IEnumerator, which is what lets foreach iterate the collection. The
        /// marshaler's assembly-qualified name is split across two string literals joined at
        /// compile time, so editing either half breaks the type lookup.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute((short)64)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, Cust" +
            "omMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        System.Collections.IEnumerator GetEnumerator();

        /// <summary>
        /// Prefix travels as a by-reference BSTR, so after the call the caller's string may hold a
        /// value written back by the COM object. The returned BSTR arrives as a managed string.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809350)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string LookupName([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref string Prefix);
    }

    /// <summary>
    /// _NetflowLimiter exposes one string property through an explicit get_/set_ pair instead of C#
    /// property syntax. SpecialName marks both as accessor methods, and they share one DispId
    /// because dispatch treats them as the get and put halves of the same member.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute((short)4304)]
    [System.Runtime.InteropServices.GuidAttribute("7B32EF68-590A-448D-BB4F-B8E6D7E50562")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface _NetflowLimiter
    {
        /// <summary>
        /// Returns the value as a BSTR converted to a managed string.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027076)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        string get_LimiterID();

        /// <summary>
        /// Takes the new value by reference with In and Out, so the setter may rewrite the caller's
        /// string. A C# caller therefore needs a local variable rather than a literal.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027076)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        void set_LimiterID([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref string p0);
    }

    /// <summary>
    /// _NetflowLimiters carries its own LimiterID accessor pair with the same DispId as
    /// _NetflowLimiter, plus PeriodName and ExcludePeriod pairs, a LimiterSQL method, and Add and
    /// Remove. Every setter, and both Add and Remove, take their argument by reference.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute((short)4304)]
    [System.Runtime.InteropServices.GuidAttribute("51C8A508-CB1B-422D-B8F7-F776A75E8688")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface _NetflowLimiters
    {
        /// <summary>
        /// Getter half of the PeriodName dispatch member; its setter below shares the DispId.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027081)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        string get_PeriodName();

        /// <summary>
        /// Same by-reference setter pattern as LimiterID: p0 is marshaled as an in/out BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027081)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        void set_PeriodName([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref string p0);

        /// <summary>
        /// No MarshalAs is given for this bool return, so the runtime's default bool conversion for
        /// COM calls applies.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027078)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        bool get_ExcludePeriod();

        /// <summary>
        /// p0 is a bool passed by reference in and out, so the COM side may write it back.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027078)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        void set_ExcludePeriod([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref bool p0);

        /// <summary>
        /// Same getter shape and DispId as in _NetflowLimiter. The two interfaces remain distinct
        /// types, so casting a _NetflowLimiters reference to _NetflowLimiter succeeds only if the
        /// COM object also answers for that interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027076)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        string get_LimiterID();

        /// <summary>
        /// Setter paired with the LimiterID getter above through the shared DispId.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027076)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        void set_LimiterID([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref string p0);

        /// <summary>
        /// ExcludeNode is an optional by-reference bool whose declared default is false. The result
        /// comes back as a BSTR string.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809355)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string LimiterSQL([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(false)] ref bool ExcludeNode);

        /// <summary>
        /// limiter is passed as a COM interface pointer by reference with In and Out, so after the
        /// call the caller's variable may refer to a different object set by the callee.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809356)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Add([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref OrionNPMWeb._NetflowLimiter limiter);

        /// <summary>
        /// Unlike Add, this takes a string rather than a _NetflowLimiter, and it is also passed by
        /// reference.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809357)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Remove([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref string limiter);
    }

    /// <summary>
    /// _NetworkMap groups map calls: a list method returning a Scripting.Dictionary, LoadMap taking
    /// a map name, several parameterless void operations, and methods returning HTML strings. The
    /// interface itself imposes no call order; any required sequence is enforced by the COM object.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute((short)4304)]
    [System.Runtime.InteropServices.GuidAttribute("00720383-6E36-4B09-AB9C-6C3B55EFD92C")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface _NetworkMap
    {
        /// <summary>
        /// Returns a Scripting.Dictionary marshaled as an interface pointer. Callers get a COM
        /// object wrapper, not a managed dictionary.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809350)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        Scripting.Dictionary NetworkMapList();

        /// <summary>
        /// MapName is passed by value as an input-only BSTR, unlike the by-reference strings
        /// elsewhere in this file, so a literal can be passed directly. The result is a bool.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809351)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool LoadMap([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.InAttribute()] string MapName);

        /// <summary>
        /// Takes no arguments and returns a BSTR as a managed string.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809352)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string LastError();

        /// <summary>
        /// BuildMap, SendMap, ExportNodeList and RefreshLabels take and return nothing, so any
        /// effect they have stays inside the COM object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809354)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void BuildMap();

        /// <summary>
        /// Parameterless void call with its own DispId.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809357)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SendMap();

        /// <summary>
        /// HTML, HTMLImageMap and HTMLNodeList each take no parameters and return a BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809358)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string HTML();

        [System.Runtime.InteropServices.DispIdAttribute(1610809359)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string HTMLImageMap();

        [System.Runtime.InteropServices.DispIdAttribute(1610809360)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string HTMLNodeList();

        /// <summary>
        /// Parameterless void call, like BuildMap.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809361)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ExportNodeList();

        /// <summary>
        /// Parameterless void call; its DispId sits apart from its neighbours but is still matched
        /// by number, not by position.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809368)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void RefreshLabels();

        /// <summary>
        /// SelectedMap is passed by value as a BSTR and marked Optional without a
        /// DefaultParameterValue, unlike the flag on LimiterSQL.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809371)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string GetNetworkMapsSelectionHTML([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] string SelectedMap);
    }

    /// <summary>
    /// _NetworkService offers Refresh with an optional ADODB.Recordset, GetProperty, and
    /// ParseMacro. It also has two OrionNPMObject_-prefixed members whose signatures match Refresh
    /// and GetProperty on _OrionNPMObject.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute((short)4304)]
    [System.Runtime.InteropServices.GuidAttribute("675F3BBE-AB61-45F9-9E1D-027890240D6A")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface _NetworkService
    {
        /// <summary>
        /// TB is an optional ADODB.Recordset passed by value as an interface pointer. The bool
        /// result is returned directly.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809363)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool Refresh([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] ADODB.Recordset TB);

        /// <summary>
        /// Cooked and HTML are C# optional parameters that default to true. A call with only
        /// Property, such as GetProperty("x"), passes true for both; pass false explicitly to
        /// change either.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809364)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string GetProperty([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.InAttribute()] string Property, [System.Runtime.InteropServices.InAttribute()] bool Cooked = true, [System.Runtime.InteropServices.InAttribute()] bool HTML = true);

        /// <summary>
        /// Same parameter list and defaults as GetProperty here and on _OrionNPMObject, but with a
        /// separate DispId, so it is a distinct COM member.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809366)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string OrionNPMObject_GetProperty([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.InAttribute()] string Property, [System.Runtime.InteropServices.InAttribute()] bool Cooked = true, [System.Runtime.InteropServices.InAttribute()] bool HTML = true);

        /// <summary>
        /// Parameterless, unlike Refresh above, which takes an optional Recordset.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809368)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool OrionNPMObject_Refresh();

        /// <summary>
        /// Macro is passed by value here, whereas _OrionNPMObject.ParseMacro takes it by reference.
        /// Code moving between the two interfaces has to change the call form.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809369)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string ParseMacro([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.InAttribute()] string Macro);
    }

    /// <summary>
    /// _Node repeats the _NetworkService member set under different DispIds and adds SetProperty.
    /// It ends with two C# properties, NodeID and Name, declared after all methods and carrying no
    /// DispId attribute.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute((short)4304)]
    [System.Runtime.InteropServices.GuidAttribute("254E81B8-B3DB-4526-A8C3-2C8DEF8DA3AD")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface _Node
    {
        /// <summary>
        /// Both Property and Value are input-only BSTRs passed by value, and nothing is returned.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809365)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetProperty([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.InAttribute()] string Property, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.InAttribute()] string Value);

        /// <summary>
        /// Same shape as _NetworkService.Refresh: an optional Recordset in, a bool out.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809366)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool Refresh([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] ADODB.Recordset TB);

        /// <summary>
        /// Cooked and HTML default to true when omitted.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809369)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string GetProperty([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.InAttribute()] string Property, [System.Runtime.InteropServices.InAttribute()] bool Cooked = true, [System.Runtime.InteropServices.InAttribute()] bool HTML = true);

        /// <summary>
        /// Macro is passed by value, and the result returns as a BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809371)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string ParseMacro([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.InAttribute()] string Macro);

        /// <summary>
        /// Mirrors the parameters and defaults of _OrionNPMObject.GetProperty under this
        /// interface's own DispId.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809373)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string OrionNPMObject_GetProperty([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.InAttribute()] string Property, [System.Runtime.InteropServices.InAttribute()] bool Cooked = true, [System.Runtime.InteropServices.InAttribute()] bool HTML = true);

        /// <summary>
        /// This is the last method before the properties. Because slot order follows declaration
        /// order, members inserted above the properties would shift their slots.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809375)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool OrionNPMObject_Refresh();
        /// <summary>
        /// Read-only int property. Its getter is InternalCall like the methods, and there is no
        /// setter.
        /// </summary>
        int NodeID { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// Read-only string property whose getter returns a BSTR converted to a managed string.
        /// </summary>
        string Name { [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get; }
    }

    /// <summary>
    /// _NodeAvailability has an ApplyLimitation bool accessor pair, a Calculate call, a GetProperty
    /// that takes only the Cooked flag, MoveNext, and a Fields method returning ADODB.Fields.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute((short)4304)]
    [System.Runtime.InteropServices.GuidAttribute("46E554BF-45A9-464F-B20A-16A467567E76")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface _NodeAvailability
    {
        /// <summary>
        /// Getter of the ApplyLimitation dispatch member; it shares its DispId with the setter
        /// below.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027073)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        bool get_ApplyLimitation();

        /// <summary>
        /// p0 passes by reference in and out, so the callee may rewrite the caller's bool.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027073)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        void set_ApplyLimitation([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref bool p0);

        /// <summary>
        /// Takes no arguments and returns bool.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809349)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool Calculate();

        /// <summary>
        /// Only Cooked is offered here, defaulting to true. There is no HTML flag, so
        /// three-argument calls copied from the other GetProperty variants will not compile.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809350)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string GetProperty([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.InAttribute()] string Property, [System.Runtime.InteropServices.InAttribute()] bool Cooked = true);

        /// <summary>
        /// Takes and returns nothing.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809351)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void MoveNext();

        /// <summary>
        /// Returns ADODB.Fields as an interface pointer. It is a method, not a property, so callers
        /// write Fields() with parentheses.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809352)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        ADODB.Fields Fields();
    }

    /// <summary>
    /// _Nodes shares its first three members' DispIds and shapes with _NetObjectTypes and adds
    /// SelectNodes and Refresh. foreach works over it through IEnumerable.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute((short)4304)]
    [System.Runtime.InteropServices.GuidAttribute("1F4768B6-856D-4AF7-BDB4-5C4FEC109E2B")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface _Nodes : System.Collections.IEnumerable
    {
        /// <summary>
        /// Same DispId and shape as _NetObjectTypes.Clear.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809346)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Clear();

        /// <summary>
        /// Key goes as a by-reference VARIANT that the callee may overwrite.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809347)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Remove([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref object Key);

        /// <summary>
        /// Converted to a managed IEnumerator by the named custom marshaler, whose name is again
        /// split across two concatenated literals.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute((short)64)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, Cust" +
            "omMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        System.Collections.IEnumerator GetEnumerator();

        /// <summary>
        /// SQL is an input-only BSTR passed by value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809350)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SelectNodes([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.InAttribute()] string SQL);

        /// <summary>
        /// A parameterless void Refresh, unlike the bool-returning Refresh methods on the other
        /// interfaces.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809351)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Refresh();
    }

    /// <summary>
    /// _OrionNPMObject declares Refresh, GetProperty, SetupGauge, ParseMacro and DeviceType.
    /// _NetworkService and _Node mirror its Refresh and GetProperty signatures under
    /// OrionNPMObject_-prefixed names.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute((short)4304)]
    [System.Runtime.InteropServices.GuidAttribute("682A1296-F1B3-4189-BC5F-74ED54195B97")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface _OrionNPMObject
    {
        /// <summary>
        /// Parameterless and returns bool.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809348)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool Refresh();

        /// <summary>
        /// Cooked and HTML default to true when omitted.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809349)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string GetProperty([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.InAttribute()] string Property, [System.Runtime.InteropServices.InAttribute()] bool Cooked = true, [System.Runtime.InteropServices.InAttribute()] bool HTML = true);

        /// <summary>
        /// The Gauge parameter shares its name with its type. It is passed by reference as an
        /// interface pointer with In and Out, so the caller's variable may be replaced by the
        /// callee.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809350)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool SetupGauge([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref Gauge Gauge);

        /// <summary>
        /// Macro here is by reference in and out, so the caller's string may be rewritten. This
        /// differs from the by-value ParseMacro on _Node and _NetworkService.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809351)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string ParseMacro([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref string Macro);

        /// <summary>
        /// Takes no parameters and returns a BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809352)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string DeviceType();
    }

    /// <summary>
    /// _OverView exposes NodeStyle and InterfaceStyle string accessor pairs, along with ProcessURL,
    /// DoReport, ResetScales and two HTML-returning methods.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute((short)4304)]
    [System.Runtime.InteropServices.GuidAttribute("7AA2B13F-9C3D-44C2-9C9F-C10F10A165AE")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface _OverView
    {
        /// <summary>
        /// Takes and returns nothing.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809346)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ProcessURL();

        /// <summary>
        /// Getter for NodeStyle. Its DispId is shared with set_NodeStyle and differs from
        /// InterfaceStyle's.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027073)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        string get_NodeStyle();

        /// <summary>
        /// By-reference BSTR setter; the callee may rewrite the caller's string.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027073)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        void set_NodeStyle([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref string p0);

        /// <summary>
        /// InterfaceStyle's getter is declared after NodeStyle even though its DispId is lower.
        /// Slot order follows declaration, not DispId.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027072)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        string get_InterfaceStyle();

        /// <summary>
        /// By-reference BSTR setter paired with the getter above.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027072)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        void set_InterfaceStyle([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref string p0);

        /// <summary>
        /// DoReport and ResetScales take and return nothing.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809349)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void DoReport();

        [System.Runtime.InteropServices.DispIdAttribute(1610809350)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ResetScales();

        /// <summary>
        /// Takes no parameters and returns a BSTR string.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809354)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string GetNodeStyleHTML();

        /// <summary>
        /// Takes no parameters and returns a BSTR string.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809356)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string GetInterfaceStyleHTML();
    }

    /// <summary>
    /// _Period declares a single member.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute((short)4304)]
    [System.Runtime.InteropServices.GuidAttribute("93B459DC-381A-45A7-BBEB-22F4608CECA8")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface _Period
    {
        /// <summary>
        /// Name is an input-only BSTR passed by value, and the method returns bool.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809347)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool IsAlias([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.InAttribute()] string Name);
    }
}
#pragma warning restore CS1591
