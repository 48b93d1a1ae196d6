#pragma warning disable 1591

namespace OrionNPMWeb
{
    using System;
    using System.Runtime.InteropServices;
    using ADODB;
    using VSFlex8L;
    
    
    /// <summary>
    /// Members defined by the _ReportField interface.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4304)))]
    [System.Runtime.InteropServices.GuidAttribute("B750BE49-5305-41AC-8414-C94187172673")]
    public interface _ReportField {
        
        /// <summary>
        /// Reads the field's Name. get_Name and set_Name carry the same DispId, and that shared id
        /// is what lets a late-bound caller see them as one property. This interface has no
        /// InterfaceType attribute, so it is treated as dual and C# calls bind by vtable slot in
        /// declaration order. Reordering, inserting or removing members in any interface here would
        /// therefore send calls to the wrong COM method.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027085)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string get_Name();
        
        /// <summary>
        /// Writes Name. The value is passed as an [In, Out] ref BSTR, so the caller must supply a
        /// string variable rather than a literal. Whatever the COM setter leaves in that BSTR is
        /// converted back into the variable after the call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027085)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_Name(
                        [System.Runtime.InteropServices.In()]
                        [System.Runtime.InteropServices.Out()]
                        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
                        ref string p0);
        
        /// <summary>
        /// Returns CurrentValue converted from a BSTR. A null BSTR from the COM side arrives as
        /// null, so callers should not assume a non-null string.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027084)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string get_CurrentValue();
        
        /// <summary>
        /// Follows the same by-reference pattern as set_Name under CurrentValue's DispId. Passing a
        /// null string sends a null BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027084)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_CurrentValue(
                        [System.Runtime.InteropServices.In()]
                        [System.Runtime.InteropServices.Out()]
                        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
                        ref string p0);
        
        /// <summary>
        /// Reads BaseColumn, marshalled as a BSTR like the other text properties of this interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027083)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string get_BaseColumn();
        
        /// <summary>
        /// Writes BaseColumn through a ref BSTR, so the caller's variable can be changed by the
        /// call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027083)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_BaseColumn(
                        [System.Runtime.InteropServices.In()]
                        [System.Runtime.InteropServices.Out()]
                        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
                        ref string p0);
        
        /// <summary>
        /// Reads Header as a string. The getter has no parameters, so it cannot alter caller state.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027082)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string get_Header();
        
        /// <summary>
        /// Writes Header by reference. A null string goes out as a null BSTR, not as an empty one.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027082)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_Header(
                        [System.Runtime.InteropServices.In()]
                        [System.Runtime.InteropServices.Out()]
                        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
                        ref string p0);
        
        /// <summary>
        /// VariantBool marshalling maps COM's 16-bit VARIANT_BOOL, where true is -1 and false is 0,
        /// onto bool. Any nonzero value read back becomes true.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027081)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool get_Hidden();
        
        /// <summary>
        /// Sends true as -1 and false as 0. Because the parameter is ref bool, a variable is
        /// required, and the value the COM side leaves in it is read back.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027081)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_Hidden(
                        [System.Runtime.InteropServices.In()]
                        [System.Runtime.InteropServices.Out()]
                        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
                        ref bool p0);
        
        /// <summary>
        /// Returns the field's FieldParser as a COM interface pointer wrapped in a runtime-callable
        /// wrapper. A null pointer comes back as null.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027080)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        FieldParser get_Parser();
        
        /// <summary>
        /// Passes the parser interface pointer by reference, so the COM side receives a pointer to
        /// the caller's reference and can replace the object that variable points to.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027080)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_Parser(
                        [System.Runtime.InteropServices.In()]
                        [System.Runtime.InteropServices.Out()]
                        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
                        ref FieldParser p0);
        
        /// <summary>
        /// Reads FormatString as a string converted from a BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027079)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string get_FormatString();
        
        /// <summary>
        /// Writes FormatString by reference, following the same BSTR round trip as the other string
        /// setters.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027079)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_FormatString(
                        [System.Runtime.InteropServices.In()]
                        [System.Runtime.InteropServices.Out()]
                        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
                        ref string p0);
        
        /// <summary>
        /// Has no MarshalAs attribute, so ValidRange crosses with its type's default interop
        /// marshalling.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027078)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        ValidRange get_Range();
        
        /// <summary>
        /// Passes ValidRange by reference with default marshalling. Changes the COM side makes to
        /// it are copied back to the caller.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027078)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_Range(
                        [System.Runtime.InteropServices.In()]
                        [System.Runtime.InteropServices.Out()]
                        ref ValidRange p0);
        
        /// <summary>
        /// Reads Units as a string. A null BSTR arrives as null.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027077)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string get_Units();
        
        /// <summary>
        /// Writes Units by reference as a BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027077)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_Units(
                        [System.Runtime.InteropServices.In()]
                        [System.Runtime.InteropServices.Out()]
                        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
                        ref string p0);
        
        /// <summary>
        /// Like Range, AlignmentSettings has no explicit MarshalAs and relies on its type's default
        /// marshalling.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027076)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        AlignmentSettings get_Alignment();
        
        /// <summary>
        /// Writes Alignment by reference, so the caller's AlignmentSettings variable can be updated
        /// by the call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027076)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_Alignment(
                        [System.Runtime.InteropServices.In()]
                        [System.Runtime.InteropServices.Out()]
                        ref AlignmentSettings p0);
        
        /// <summary>
        /// Width is a 32-bit int on both sides, so it is returned without any conversion.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027075)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int get_Width();
        
        /// <summary>
        /// Writes Width by reference. A C# long or larger value must be narrowed to int before the
        /// call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027075)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_Width(
                        [System.Runtime.InteropServices.In()]
                        [System.Runtime.InteropServices.Out()]
                        ref int p0);
        
        /// <summary>
        /// Reads WebURL as a string converted from a BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027074)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string get_WebURL();
        
        /// <summary>
        /// Writes WebURL by reference. The string is passed as is, with no checking or encoding on
        /// the managed side.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027074)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_WebURL(
                        [System.Runtime.InteropServices.In()]
                        [System.Runtime.InteropServices.Out()]
                        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
                        ref string p0);
        
        /// <summary>
        /// Remove is a boolean property of the field here, not a method. Like Hidden, it crosses as
        /// a VARIANT_BOOL.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027073)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool get_Remove();
        
        /// <summary>
        /// Writes the Remove flag by reference as a VARIANT_BOOL: -1 for true and 0 for false.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027073)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_Remove(
                        [System.Runtime.InteropServices.In()]
                        [System.Runtime.InteropServices.Out()]
                        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
                        ref bool p0);
        
        /// <summary>
        /// Value is typed object and marshalled as a VARIANT, so C# primitives, strings and null
        /// (sent as an empty VARIANT) all pass the marshaller. The result comes back as a string.
        /// Unlike the setters, Value is In-only, so changes the COM side makes to it are not seen
        /// by the caller.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809359)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string Parse(
                        [System.Runtime.InteropServices.In()]
                        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
                        object Value);
        
        /// <summary>
        /// Both strings are In-only, so literals can be passed directly. The method returns
        /// nothing, so a failure on the COM side reaches the caller only as a COMException raised
        /// from the failing HRESULT.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809360)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetDefaultParser(
                        [System.Runtime.InteropServices.In()]
                        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
                        string BaseColumn, 
                        [System.Runtime.InteropServices.In()]
                        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
                        string BaseTable);
    }

    /// <summary>
    /// Members defined by the _ReportGroup interface.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4304)))]
    [System.Runtime.InteropServices.GuidAttribute("DCEC007F-189C-4860-9112-BB0A30288410")]
    public interface _ReportGroup : System.Collections.IEnumerable {
        
        
        /// <summary>
        /// Removes the entry identified by Key. Key is passed as a by-reference VARIANT, so any
        /// object the marshaller can place in a VARIANT is accepted, and whatever the COM side
        /// leaves in it is copied back to the caller's variable.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809347)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Remove(
                        [System.Runtime.InteropServices.In()]
                        [System.Runtime.InteropServices.Out()]
                        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
                        ref object Key);
        
        /// <summary>
        /// Declared with new to hide IEnumerable.GetEnumerator, so foreach over a _ReportGroup
        /// reaches this member. It carries the reserved COM enumeration DispId, and
        /// EnumeratorToEnumVariantMarshaler wraps the IEnumVARIANT returned by COM as an
        /// IEnumerator. Each item comes back as an object converted from a VARIANT.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType=@"System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        new System.Collections.IEnumerator GetEnumerator();
    }

    /// <summary>
    /// Members defined by the _ReportList interface.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4304)))]
    [System.Runtime.InteropServices.GuidAttribute("21999A81-73AE-478B-AA6E-0D243B14577D")]
    public interface _ReportList : System.Collections.IEnumerable {
        
        /// <summary>
        /// Empties the list on the COM side. There is no return value, so success shows only as the
        /// absence of an exception.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809348)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Clear();
        
        /// <summary>
        /// Follows the same by-reference VARIANT key pattern as _ReportGroup.Remove.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809349)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Remove(
                        [System.Runtime.InteropServices.In()]
                        [System.Runtime.InteropServices.Out()]
                        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
                        ref object Key);
        
        /// <summary>
        /// Works like _ReportGroup.GetEnumerator: foreach on a _ReportList walks the COM
        /// enumerator, with each item converted from a VARIANT.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType=@"System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        new System.Collections.IEnumerator GetEnumerator();
        
        /// <summary>
        /// Takes and returns nothing. Any effect is visible only through later calls on this list,
        /// such as enumeration or the string-returning methods below.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809352)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Refresh();
        
        /// <summary>
        /// Returns a Scripting.Dictionary from the Windows Script Runtime as an interface pointer.
        /// Its keys and items are whatever the COM side stored, read through that library's COM
        /// wrapper.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809353)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        Scripting.Dictionary GetReportFolderList();
        
        /// <summary>
        /// Both parameters are optional. A C# caller that omits Name gets "ReportFolder" filled in
        /// at the call site from DefaultParameterValue, while Selection has no declared default.
        /// The output comes back as one string.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809354)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string GetReportFolderSelectionHTML(
                        [System.Runtime.InteropServices.In()]
                        [System.Runtime.InteropServices.Optional()]
                        [System.Runtime.InteropServices.DefaultParameterValue("ReportFolder")]
                        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
                        string Name, 
                        [System.Runtime.InteropServices.In()]
                        [System.Runtime.InteropServices.Optional()]
                        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
                        string Selection);
        
        /// <summary>
        /// Has the same shape as GetReportFolderSelectionHTML, except that an omitted Name defaults
        /// to "ReportName".
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809355)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string GetReportSelectionHTML(
                        [System.Runtime.InteropServices.In()]
                        [System.Runtime.InteropServices.Optional()]
                        [System.Runtime.InteropServices.DefaultParameterValue("ReportName")]
                        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
                        string Name, 
                        [System.Runtime.InteropServices.In()]
                        [System.Runtime.InteropServices.Optional()]
                        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
                        string Selection);
        
        /// <summary>
        /// Takes no arguments, so its returned string depends only on the state the COM object
        /// already holds.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809356)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string GenerateReportListHTML();
    }

    /// <summary>
    /// Members defined by the _Resource interface.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("A6A8116C-DFD6-439D-BF74-D61D575BF45B")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4304)))]
    public interface _Resource {
        
        /// <summary>
        /// ViewID is a 32-bit int. Its getter and setter share a DispId, like every property pair
        /// here.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027080)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int get_ViewID();
        
        /// <summary>
        /// Writes ViewID by reference, so the caller's int variable can be updated by the call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027080)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_ViewID(
                        [System.Runtime.InteropServices.In()]
                        [System.Runtime.InteropServices.Out()]
                        ref int p0);
        
        /// <summary>
        /// Column is a 16-bit short, matching a COM short. C# code holding an int must cast, and a
        /// value such as 40000 cannot be represented because the range ends at 32767.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027079)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        short get_Column();
        
        /// <summary>
        /// Writes Column by reference as a short, with the same 16-bit range limit as the getter.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027079)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_Column(
                        [System.Runtime.InteropServices.In()]
                        [System.Runtime.InteropServices.Out()]
                        ref short p0);
        
        /// <summary>
        /// Position is also a 16-bit short, so it has the same -32768 to 32767 range as Column.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027078)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        short get_Position();
        
        /// <summary>
        /// Writes Position by reference as a short.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027078)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_Position(
                        [System.Runtime.InteropServices.In()]
                        [System.Runtime.InteropServices.Out()]
                        ref short p0);
        
        /// <summary>
        /// Reads the resource's Name. This is a separate property from _ReportField's Name despite
        /// sharing the member name.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027077)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string get_Name();
        
        /// <summary>
        /// Writes Name by reference as a BSTR. The caller's string can be replaced by the COM side.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027077)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_Name(
                        [System.Runtime.InteropServices.In()]
                        [System.Runtime.InteropServices.Out()]
                        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
                        ref string p0);
        
        /// <summary>
        /// Reads File as a string converted from a BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027076)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string get_File();
        
        /// <summary>
        /// Writes File by reference. No path handling happens on the managed side.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027076)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_File(
                        [System.Runtime.InteropServices.In()]
                        [System.Runtime.InteropServices.Out()]
                        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
                        ref string p0);
        
        /// <summary>
        /// Reads Title. A null BSTR arrives as null.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027075)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string get_Title();
        
        /// <summary>
        /// Writes Title by reference as a BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027075)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_Title(
                        [System.Runtime.InteropServices.In()]
                        [System.Runtime.InteropServices.Out()]
                        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
                        ref string p0);
        
        /// <summary>
        /// Reads SubTitle as a string.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027074)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string get_SubTitle();
        
        /// <summary>
        /// Writes SubTitle by reference, following the same round trip as Title.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027074)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_SubTitle(
                        [System.Runtime.InteropServices.In()]
                        [System.Runtime.InteropServices.Out()]
                        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
                        ref string p0);
        
        /// <summary>
        /// Returns another Resource as an interface pointer. What state it shares with this one is
        /// decided by the COM side.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809356)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        Resource Clone();
        
        /// <summary>
        /// Looks a property up by Name, passed by reference as a VARIANT, so a string or any other
        /// VARIANT-compatible key is accepted by the marshaller. The result is also a VARIANT: it
        /// arrives as object, and as null when the COM side returns an empty VARIANT.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809357)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object GetProperty(
                        [System.Runtime.InteropServices.In()]
                        [System.Runtime.InteropServices.Out()]
                        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
                        ref object Name);
        
        /// <summary>
        /// Unlike GetProperty, both arguments are plain In BSTRs, so string literals can be passed.
        /// The method still returns a VARIANT converted to object, which callers may ignore.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809358)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object SetProperty(
                        [System.Runtime.InteropServices.In()]
                        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
                        string Name, 
                        [System.Runtime.InteropServices.In()]
                        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
                        string Value);
        
        /// <summary>
        /// Takes no arguments and returns nothing, so whatever it applies comes from state already
        /// held by the COM object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809359)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetProperties();
        
        /// <summary>
        /// Takes an optional ADODB Recordset by reference as an interface pointer and returns a
        /// VARIANT_BOOL converted to bool. Because TB is ref, the COM side can hand back a
        /// different Recordset in the caller's variable. A null reference is sent as a null
        /// pointer.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809360)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool Refresh(
                        [System.Runtime.InteropServices.In()]
                        [System.Runtime.InteropServices.Out()]
                        [System.Runtime.InteropServices.Optional()]
                        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
                        ref Recordset TB);
        
        /// <summary>
        /// Takes and returns nothing. Any failure surfaces as a COMException from the failing
        /// HRESULT.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809361)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Sync();
    }

    /// <summary>
    /// Members defined by the _ResourceOption interface.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("DC25643A-1A44-4F16-A279-AB0908420477")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4304)))]
    public interface _ResourceOption {
        
        /// <summary>
        /// This is the only member of _ResourceOption. Despite the shared name, it is a different
        /// method from _Resource.Refresh and takes no Recordset argument.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809351)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Refresh();
    }

    /// <summary>
    /// Members defined by the _ResourceOptions interface.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("422AE0CA-C245-423F-815A-81327860834C")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4304)))]
    public interface _ResourceOptions {
        
        /// <summary>
        /// Takes and returns nothing. Its effect can be seen only through the COM object's later
        /// behaviour, and errors arrive as COMException.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809345)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Build();
        
        /// <summary>
        /// Declared after Build, so it occupies the next vtable slot. Swapping the two declarations
        /// would make a C# call to one method invoke the other.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809346)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void BuildV6();
    }

    /// <summary>
    /// Members defined by the _ResourceProperties interface.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4304)))]
    [System.Runtime.InteropServices.GuidAttribute("4EF6079F-E35A-409E-A2C4-6FE1337ECC85")]
    public interface _ResourceProperties : System.Collections.IEnumerable {
        
        /// <summary>
        /// ResourceID is a plain 32-bit int property of the collection, read through the usual
        /// getter.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027073)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int get_ResourceID();
        
        /// <summary>
        /// Writes ResourceID by reference, so the caller's int variable can be updated by the call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027073)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_ResourceID(
                        [System.Runtime.InteropServices.In()]
                        [System.Runtime.InteropServices.Out()]
                        ref int p0);
        
        /// <summary>
        /// Adds an entry from Name and Value, both passed as by-reference BSTRs. The caller must
        /// therefore supply string variables, and it sees any change the COM side makes to them.
        /// The resulting ResourceProperty is returned as an interface pointer.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809346)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        ResourceProperty Add(
                        [System.Runtime.InteropServices.In()]
                        [System.Runtime.InteropServices.Out()]
                        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
                        ref string Name, 
                        [System.Runtime.InteropServices.In()]
                        [System.Runtime.InteropServices.Out()]
                        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
                        ref string Value);
        
        /// <summary>
        /// Empties the collection on the COM side, with no return value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809347)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Clear();
        
        /// <summary>
        /// Removes an entry by Key, passed as a by-reference VARIANT like the other Remove methods
        /// here.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809348)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Remove(
                        [System.Runtime.InteropServices.In()]
                        [System.Runtime.InteropServices.Out()]
                        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
                        ref object Key);
        
        /// <summary>
        /// Hides IEnumerable.GetEnumerator so foreach over the properties uses the COM enumerator,
        /// with each item converted from a VARIANT to object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType=@"System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        new System.Collections.IEnumerator GetEnumerator();
    }
}
