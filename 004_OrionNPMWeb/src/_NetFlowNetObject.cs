/*
 * Declares a COM interface that pairs settable NetObjectID and ExcludePeriod properties with
 * methods that run SQL, step with MoveFirst, MoveNext and EOF, and return property, period, macro
 * and color text as BSTRs. The Execute…SQL family each take a short count that defaults to 25.
 * TrafficHistoryTable and TopConversations take their counts as VARIANTs instead.
 */
using System.Runtime.InteropServices;

namespace OrionNPMWeb
{
    [ComImport]
    [Guid("C41B3DDC-2689-4C70-BF0F-811B8E07E2F5")]
[TypeLibType(4304)]
    public interface _NetFlowNetObject
    {
        [DispId(1745027109)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_NetObjectID();
    
        [DispId(1745027109)]
        void set_NetObjectID([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string p0);
    
        /// <summary>
        /// Port and Name are both passed by reference, so the object may rewrite either of the
        /// caller's variables.
        /// </summary>
        [DispId(1610809384)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string CreatePortName([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string Port, [In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string Name);
    
        [DispId(1745027085)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ExcludePeriod();
    
        [DispId(1745027085)]
        void set_ExcludePeriod([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string p0);
    
        /// <summary>
        /// Unlike Refresh on the menu interfaces, this one returns a bool to the caller.
        /// </summary>
        [DispId(1610809386)]
        bool Refresh();
    
        [DispId(1610809390)]
        void ExecuteSQL([In] [MarshalAs(UnmanagedType.BStr)] string SQL);
    
        [DispId(1610809391)]
        void MoveFirst();
    
        [DispId(1610809392)]
        void MoveNext();
    
        /// <summary>
        /// EOF is declared as a method, not a property, so it is called with parentheses.
        /// </summary>
        [DispId(1610809393)]
        bool EOF();
    
        [DispId(1610809394)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPeriodsHTML();
    
        /// <summary>
        /// Cooked and HTML are ordinary C# optional parameters, so true is compiled into every call
        /// that leaves them out.
        /// </summary>
        [DispId(1610809395)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetProperty([In] [MarshalAs(UnmanagedType.BStr)] string Property, [In] bool Cooked = true, [In] bool HTML = true);
    
        [DispId(1610809405)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string ParseMacro([In] [MarshalAs(UnmanagedType.BStr)] string Macro);
    
        /// <summary>
        /// index is a short passed by reference, and the object may change it. Use a throwaway
        /// variable if the original value matters.
        /// </summary>
        [DispId(1610809406)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string LookupColor([In] [Out] ref short index);
    
        [DispId(1610809407)]
        void LoadColors();
    
        [DispId(1610809413)]
        void SetHostname([In] [MarshalAs(UnmanagedType.BStr)] string IP, [In] [MarshalAs(UnmanagedType.BStr)] string Hostname);
    
        /// <summary>
        /// Days is a VARIANT, and an omitted Days sends a boxed short 14. A caller passing the int
        /// 14 therefore sends a different VARIANT type than the default does.
        /// </summary>
        [DispId(1610809414)]
        void TrafficHistoryTable([In] [Optional] [DefaultParameterValue((short)14)] [MarshalAs(UnmanagedType.Struct)] object Days);
    
        /// <summary>
        /// This follows the same pattern as Days: an omitted Count sends the short 25 wrapped in a
        /// VARIANT.
        /// </summary>
        [DispId(1610809416)]
        void TopConversations([In] [Optional] [DefaultParameterValue((short)25)] [MarshalAs(UnmanagedType.Struct)] object Count);
    
        [DispId(1610809417)]
        void ConversationTrafficDetails();
    
        /// <summary>
        /// Count is a short rather than a VARIANT, so an int variable needs an explicit cast, and
        /// omitting Count passes 25. This method and the eight below share this shape.
        /// </summary>
        [DispId(1610809421)]
        void ExecuteTopApplicationsSQL([In] short Count = 25);
    
        [DispId(1610809422)]
        void ExecuteTopEndpointsSQL([In] short Count = 25);
    
        [DispId(1610809423)]
        void ExecuteTopReceiversSQL([In] short Count = 25);
    
        [DispId(1610809424)]
        void ExecuteTopTransmittersSQL([In] short Count = 25);
    
        [DispId(1610809425)]
        void ExecuteTopProtocolsSQL([In] short Count = 25);
    
        [DispId(1610809426)]
        void ExecuteTopSourceCountriesSQL([In] short Count = 25);
    
        [DispId(1610809427)]
        void ExecuteTopDestCountriesSQL([In] short Count = 25);
    
        [DispId(1610809428)]
        void ExecuteTopDomainsSQL([In] short Count = 25);
    
        [DispId(1610809429)]
        void ExecuteTopGroupsSQL([In] short Count = 25);
    }
}
