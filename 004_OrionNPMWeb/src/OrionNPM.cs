/*
 * Declares .NET wrappers for COM coclasses: a report field, report group and list collections, a
 * resource, resource options and a resource property collection. .NET code can create or hold
 * these objects and call them through COM interop. Every method is extern with no body, so the
 * runtime forwards each call to the COM object behind the class, marshalling strings as BSTR and
 * object arguments as VARIANT. Properties appear as get_/set_ method pairs that share a dispatch
 * ID, and each setter takes its value by ref. The collection classes implement IEnumerable through
 * the standard COM enumerator ID, so foreach can walk them. No state is kept on the managed side;
 * all data lives in the COM objects.
 */
namespace OrionNPMWeb
{
    /// <summary>
    /// ComImport with this GUID makes new ReportFieldClass() ask COM for the object registered
    /// under that class ID, so construction throws a COMException if that class is not registered.
    /// FCanCreate marks the class as creatable in the type library. ClassInterfaceType.None means
    /// no class interface is generated, so members are reached through _ReportField and
    /// ReportField.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("0A8A9138-E9BB-45D7-AC7C-607BD4716099")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    public class ReportFieldClass : _ReportField, ReportField
    {
        /// <summary>
        /// get_Name and set_Name share one dispatch ID, which is how COM pairs a property getter
        /// with its setter. Giving one of them a different number would split the property into two
        /// unrelated members. The BStr marshalling converts between a .NET string and a COM BSTR on
        /// every call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027085)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string get_Name();
        /// <summary>
        /// The value is passed by ref with In and Out, so the string goes to COM and is then copied
        /// back into the caller's variable. A literal cannot be passed; the caller needs a local,
        /// field or array element.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027085)]
        public virtual extern void set_Name([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref string p0);
        /// <summary>
        /// CurrentValue follows the same get/set pattern as Name. Every property pair in this class
        /// differs only in its dispatch ID and the marshalled type.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027084)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string get_CurrentValue();
        [System.Runtime.InteropServices.DispIdAttribute(1745027084)]
        public virtual extern void set_CurrentValue([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref string p0);
        [System.Runtime.InteropServices.DispIdAttribute(1745027083)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string get_BaseColumn();
        [System.Runtime.InteropServices.DispIdAttribute(1745027083)]
        public virtual extern void set_BaseColumn([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref string p0);
        [System.Runtime.InteropServices.DispIdAttribute(1745027082)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string get_Header();
        [System.Runtime.InteropServices.DispIdAttribute(1745027082)]
        public virtual extern void set_Header([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref string p0);
        /// <summary>
        /// Hidden is a bool without MarshalAs, so the default COM interop conversion for bool
        /// applies, which is VARIANT_BOOL.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027081)]
        public virtual extern bool get_Hidden();
        [System.Runtime.InteropServices.DispIdAttribute(1745027081)]
        public virtual extern void set_Hidden([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref bool p0);
        /// <summary>
        /// FieldParser is another interop type. The returned COM pointer is wrapped in a runtime
        /// callable wrapper, so the caller holds a reference to the live COM object rather than a
        /// snapshot.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027080)]
        public virtual extern FieldParser get_Parser();
        /// <summary>
        /// The caller must pass a FieldParser variable by ref, and after the call it may refer to
        /// whatever the COM side wrote back.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027080)]
        public virtual extern void set_Parser([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref FieldParser p0);
        [System.Runtime.InteropServices.DispIdAttribute(1745027079)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string get_FormatString();
        [System.Runtime.InteropServices.DispIdAttribute(1745027079)]
        public virtual extern void set_FormatString([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref string p0);
        /// <summary>
        /// Range is exchanged as ValidRange, another interop type, and goes through the same by-ref
        /// setter pattern.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027078)]
        public virtual extern ValidRange get_Range();
        [System.Runtime.InteropServices.DispIdAttribute(1745027078)]
        public virtual extern void set_Range([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref ValidRange p0);
        [System.Runtime.InteropServices.DispIdAttribute(1745027077)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string get_Units();
        [System.Runtime.InteropServices.DispIdAttribute(1745027077)]
        public virtual extern void set_Units([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref string p0);
        /// <summary>
        /// AlignmentSettings comes from the VSFlex8L interop assembly, so this class compiles only
        /// when that assembly is referenced.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027076)]
        public virtual extern VSFlex8L.AlignmentSettings get_Alignment();
        [System.Runtime.InteropServices.DispIdAttribute(1745027076)]
        public virtual extern void set_Alignment([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref VSFlex8L.AlignmentSettings p0);
        /// <summary>
        /// Width is a 32-bit int exchanged directly, with no MarshalAs conversion.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027075)]
        public virtual extern int get_Width();
        [System.Runtime.InteropServices.DispIdAttribute(1745027075)]
        public virtual extern void set_Width([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref int p0);
        [System.Runtime.InteropServices.DispIdAttribute(1745027074)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string get_WebURL();
        [System.Runtime.InteropServices.DispIdAttribute(1745027074)]
        public virtual extern void set_WebURL([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref string p0);
        /// <summary>
        /// get_Remove and set_Remove form a bool property on a field. They are separate from the
        /// Remove methods on the collection classes below, which take a key.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027073)]
        public virtual extern bool get_Remove();
        [System.Runtime.InteropServices.DispIdAttribute(1745027073)]
        public virtual extern void set_Remove([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref bool p0);
        /// <summary>
        /// Value is marshalled as UnmanagedType.Struct, which is a VARIANT, so any value the
        /// marshaller can wrap may be passed; a null becomes an empty VARIANT. It is In only, so
        /// nothing is written back, and the result returns as a BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809359)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string Parse([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct), System.Runtime.InteropServices.In] object Value);
        /// <summary>
        /// Both arguments are In-only BSTRs passed by value, so unlike the property setters,
        /// literals can be passed directly.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809360)]
        public virtual extern void SetDefaultParser([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.In] string BaseColumn, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.In] string BaseTable);
    }

    /// <summary>
    /// Unlike ReportFieldClass, this class has no FCanCreate flag. Implementing
    /// System.Collections.IEnumerable lets C# foreach iterate the COM collection.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.GuidAttribute("6FB80DFA-5A52-4A10-B227-2CA57BE240CA")]
    public class ReportGroupClass : _ReportGroup, ReportGroup, System.Collections.IEnumerable
    {
        /// <summary>
        /// Key is a VARIANT passed by ref with In and Out, so the caller must supply a variable of
        /// type object, and the COM side may write back into it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809347)]
        public virtual extern void Remove([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct), System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref object Key);
        /// <summary>
        /// Dispatch ID -4 is DISPID_NEWENUM, the COM convention for a collection's enumerator. The
        /// EnumeratorToEnumVariantMarshaler turns the returned IEnumVARIANT into an IEnumerator.
        /// FRestricted hides this member from scripting clients of the type library.
        /// </summary>
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FRestricted)]
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler))]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
    }

    /// <summary>
    /// This list is marked creatable and enumerable, so callers can construct it with new and walk
    /// it with foreach.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.GuidAttribute("F21538E2-031C-4A5C-A182-8E8B3E32AC83")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class ReportListClass : _ReportList, ReportList, System.Collections.IEnumerable
    {
        /// <summary>
        /// Clear takes no arguments and returns nothing; any effect happens inside the COM object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809348)]
        public virtual extern void Clear();
        /// <summary>
        /// Remove has the same by-ref VARIANT key shape as ReportGroupClass.Remove, so it needs an
        /// object variable rather than a literal.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809349)]
        public virtual extern void Remove([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct), System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref object Key);
        /// <summary>
        /// This is the same DISPID_NEWENUM enumerator pattern as in ReportGroupClass, converted to
        /// IEnumerator by the custom marshaler.
        /// </summary>
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FRestricted)]
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler))]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
        /// <summary>
        /// Refresh takes no arguments and returns nothing, so it reports nothing to the caller.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809352)]
        public virtual extern void Refresh();
        /// <summary>
        /// The result is marshalled as an interface pointer to a Scripting.Dictionary from the
        /// scripting runtime. Callers read it through that dictionary's own members.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809353)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern Scripting.Dictionary GetReportFolderList();
        /// <summary>
        /// Both parameters are Optional. Name also has DefaultParameterValue, so calling
        /// GetReportFolderSelectionHTML() with no arguments sends Name = "ReportFolder". Selection
        /// has no stated default. Both are In-only BSTRs and the result returns as a BSTR string.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809354)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string GetReportFolderSelectionHTML([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.In, System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.DefaultParameterValue("ReportFolder")] string Name, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.In, System.Runtime.InteropServices.Optional] string Selection);
        /// <summary>
        /// This has the same shape as GetReportFolderSelectionHTML, except that an omitted Name
        /// sends "ReportName" instead.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809355)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string GetReportSelectionHTML([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.In, System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.DefaultParameterValue("ReportName")] string Name, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.In, System.Runtime.InteropServices.Optional] string Selection);
        /// <summary>
        /// It takes no arguments, so whatever it builds comes entirely from the COM object's own
        /// state, returned as a BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809356)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string GenerateReportListHTML();
    }

    /// <summary>
    /// Like ReportGroupClass, this class lacks the FCanCreate flag that ReportFieldClass and
    /// ReportListClass carry.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.GuidAttribute("974E07B9-2CE9-4BC6-B383-DF9A05CD006F")]
    public class ResourceClass : _Resource, Resource
    {
        /// <summary>
        /// ViewID is a 32-bit int exchanged through the same by-ref setter pattern.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027080)]
        public virtual extern int get_ViewID();
        [System.Runtime.InteropServices.DispIdAttribute(1745027080)]
        public virtual extern void set_ViewID([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref int p0);
        /// <summary>
        /// Column and Position are 16-bit shorts, so values must lie between -32768 and 32767.
        /// Casting a larger int wraps in an unchecked context: (short)40000 becomes -25536.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027079)]
        public virtual extern short get_Column();
        [System.Runtime.InteropServices.DispIdAttribute(1745027079)]
        public virtual extern void set_Column([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref short p0);
        [System.Runtime.InteropServices.DispIdAttribute(1745027078)]
        public virtual extern short get_Position();
        [System.Runtime.InteropServices.DispIdAttribute(1745027078)]
        public virtual extern void set_Position([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref short p0);
        [System.Runtime.InteropServices.DispIdAttribute(1745027077)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string get_Name();
        [System.Runtime.InteropServices.DispIdAttribute(1745027077)]
        public virtual extern void set_Name([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref string p0);
        /// <summary>
        /// File, Title and SubTitle, like Name, are BSTR string properties with the same in/out
        /// setter.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027076)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string get_File();
        [System.Runtime.InteropServices.DispIdAttribute(1745027076)]
        public virtual extern void set_File([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref string p0);
        [System.Runtime.InteropServices.DispIdAttribute(1745027075)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string get_Title();
        [System.Runtime.InteropServices.DispIdAttribute(1745027075)]
        public virtual extern void set_Title([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref string p0);
        [System.Runtime.InteropServices.DispIdAttribute(1745027074)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string get_SubTitle();
        [System.Runtime.InteropServices.DispIdAttribute(1745027074)]
        public virtual extern void set_SubTitle([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref string p0);
        /// <summary>
        /// Clone returns the Resource interface rather than ResourceClass, so callers work with the
        /// result through that interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809356)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern Resource Clone();
        /// <summary>
        /// GetProperty takes Name as a by-ref VARIANT, while SetProperty below takes plain strings
        /// by value. A lookup therefore needs an object variable, for example object key =
        /// someName. The result comes back as a VARIANT converted to object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809357)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object GetProperty([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct), System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref object Name);
        /// <summary>
        /// Both arguments are In-only BSTRs, so literals are accepted. The return value is a
        /// VARIANT exposed as object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809358)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object SetProperty([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.In] string Name, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.In] string Value);
        /// <summary>
        /// SetProperties takes no arguments, so it can act only on state already held by the COM
        /// object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809359)]
        public virtual extern void SetProperties();
        /// <summary>
        /// Optional marks TB as omissible. When supplied, it is an ADO Recordset passed by ref as
        /// an interface pointer, so the callee may replace the caller's reference. The outcome is a
        /// bool.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809360)]
        public virtual extern bool Refresh([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out, System.Runtime.InteropServices.Optional] ref ADODB.Recordset TB);
        /// <summary>
        /// Sync takes no arguments and returns nothing.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809361)]
        public virtual extern void Sync();
    }

    /// <summary>
    /// Only Refresh is declared on the class itself, and ClassInterfaceType.None means no class
    /// interface is generated for it.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("58C1DE4C-0F0D-4FE6-AED3-7A8C84344D15")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class ResourceOptionClass : _ResourceOption, ResourceOption
    {
        [System.Runtime.InteropServices.DispIdAttribute(1610809351)]
        public virtual extern void Refresh();
    }

    /// <summary>
    /// Build and BuildV6 both take no arguments and return nothing, so their effects stay inside
    /// the COM object.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("8347C2C6-767C-464D-BC47-7609567CEF7E")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class ResourceOptionsClass : _ResourceOptions, ResourceOptions
    {
        [System.Runtime.InteropServices.DispIdAttribute(1610809345)]
        public virtual extern void Build();
        [System.Runtime.InteropServices.DispIdAttribute(1610809346)]
        public virtual extern void BuildV6();
    }

    /// <summary>
    /// This collection class combines a ResourceID property with Add, Clear, Remove and foreach
    /// enumeration.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.GuidAttribute("FD139220-9124-4CFA-949B-15A293DFF7A6")]
    public class ResourcePropertiesClass : _ResourceProperties, ResourceProperties, System.Collections.IEnumerable
    {
        /// <summary>
        /// ResourceID uses the shared get/set dispatch ID pattern, with the int setter passed by
        /// ref.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027073)]
        public virtual extern int get_ResourceID();
        [System.Runtime.InteropServices.DispIdAttribute(1745027073)]
        public virtual extern void set_ResourceID([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref int p0);
        /// <summary>
        /// Unlike ResourceClass.SetProperty, both Name and Value are passed by ref with In and Out,
        /// so callers need string variables and may see them changed after the call. The new entry
        /// is returned as a ResourceProperty interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809346)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern ResourceProperty Add([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string Name, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string Value);
        [System.Runtime.InteropServices.DispIdAttribute(1610809347)]
        public virtual extern void Clear();
        /// <summary>
        /// Key follows the same by-ref VARIANT rule as the other collection Remove methods.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809348)]
        public virtual extern void Remove([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct), System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref object Key);
        /// <summary>
        /// This enumerator uses DISPID_NEWENUM with the same IEnumVARIANT-to-IEnumerator marshaling
        /// as the other collections.
        /// </summary>
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FRestricted)]
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler))]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
    }
}
