/*
 * Declares .NET classes that stand for COM classes, so managed code can create and call
 * limitation, limitation-type, menu bar and menu item objects whose logic runs in the COM server.
 * Every method is extern with InternalCall, so the runtime forwards each call to the COM object,
 * and the classes declare no fields of their own. The three collection classes return
 * LimitationType or MenuItem interface objects from their factory and lookup methods, and expose
 * GetEnumerator so they can be walked with foreach. Properties appear as get_/set_ method pairs
 * that share one dispatch id.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Collections;

namespace OrionNPMWeb
{
	/// <summary>
	/// ClassInterfaceType.None means members are reached only through the listed interfaces
	/// _Limitation and Limitation, and the Guid is the class id used when an instance is created.
	/// </summary>
	[ComImport]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("3CCA9B9B-2A1D-48B2-AE4A-A703280D6788")]
	public class LimitationClass : _Limitation, Limitation
	{
		/// <summary>
		/// Returns a bool; the optional recordset is passed by ref in both directions, so the
		/// callee can replace the caller's recordset variable.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809355)]
		public virtual extern bool Refresh([In][Out][Optional][MarshalAs(UnmanagedType.Interface)] ref ADODB.Recordset TB);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809356)]
		public virtual extern void Sync();

		/// <summary>
		/// The BSTR result is converted to a managed string on return.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809357)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string CompleteList();
	}
	/// <summary>
	/// Holds the LimitationName and Limitation string properties next to methods that return HTML
	/// and SQL text, all reached through _LimitationQuery and LimitationQuery.
	/// </summary>
	[ComImport]
	[Guid("3D6763CA-3BA6-41AE-B642-966C3CEDA543")]
	[ClassInterface(ClassInterfaceType.None)]
	public class LimitationQueryClass : _LimitationQuery, LimitationQuery
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809350)]
		public virtual extern void Clear();

		/// <summary>
		/// Getter half of LimitationName; it shares dispatch id 1745027076 with set_LimitationName,
		/// which is how COM pairs them as one property, and SpecialName marks both as accessors.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(1745027076)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string get_LimitationName();
		/// <summary>
		/// The new value goes in by ref as an in/out BSTR, so it must sit in a variable and the COM
		/// side may write back to it.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(1745027076)]
		public virtual extern void set_LimitationName([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);

		/// <summary>
		/// Getter for Limitation, paired with set_Limitation through the shared dispatch id
		/// 1745027075.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(1745027075)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string get_Limitation();
		/// <summary>
		/// Uses the same ref in/out BSTR pattern as set_LimitationName.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(1745027075)]
		public virtual extern void set_Limitation([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809354)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string GetCompleteListHTML();

		/// <summary>
		/// SQL is input-only and a separate string comes back, so the caller's own SQL variable
		/// stays unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809355)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string LimitSQL([In][MarshalAs(UnmanagedType.BStr)] string SQL);
	}
	/// <summary>
	/// LimitationTypesClass returns single types through the LimitationType interface that this
	/// class implements.
	/// </summary>
	[ComImport]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("20D98CDF-7261-4C12-A87C-D148471E4AEE")]
	public class LimitationTypeClass : _LimitationType, LimitationType
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809354)]
		public virtual extern void Delete();
		/// <summary>
		/// Same shape as LimitationClass.Refresh: an optional in/out ADODB recordset and a bool
		/// result.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809356)]
		public virtual extern bool Refresh([In][Out][Optional][MarshalAs(UnmanagedType.Interface)] ref ADODB.Recordset TB);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809357)]
		public virtual extern void Sync();

		/// <summary>
		/// AccountID and Definition are input-only BSTRs; ExcludeIndex is an optional 16-bit short,
		/// so an int argument needs an explicit cast.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809358)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string GetLimitationSelectionHTML([In][MarshalAs(UnmanagedType.BStr)] string AccountID, [In][MarshalAs(UnmanagedType.BStr)] string Definition, [In][Optional] short ExcludeIndex);
	}
	/// <summary>
	/// Besides its two COM interfaces it implements IEnumerable, so foreach over it goes through
	/// GetEnumerator below.
	/// </summary>
	[ComImport]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("B10D5B9B-0459-4C49-9AAB-F6EB41FF4549")]
	public class LimitationTypesClass : _LimitationTypes, LimitationTypes, IEnumerable
	{
		/// <summary>
		/// Name, Table, Field and Method are required input strings and Description may be omitted;
		/// the result is wrapped as a LimitationType object.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809346)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern LimitationType NewLimitationType([In][MarshalAs(UnmanagedType.BStr)] string Name, [In][MarshalAs(UnmanagedType.BStr)] string Table, [In][MarshalAs(UnmanagedType.BStr)] string Field, [In][MarshalAs(UnmanagedType.BStr)] string Method, [In][MarshalAs(UnmanagedType.BStr)][Optional] string Description);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809347)]
		public virtual extern void Clear();

		/// <summary>
		/// Key is an object marshaled as a VARIANT and passed by ref, so the key value must be held
		/// in an object variable.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809348)]
		public virtual extern void Remove([In][Out][MarshalAs(UnmanagedType.Struct)] ref object Key);

		/// <summary>
		/// Dispatch id -4 is the standard COM enumerator member; the custom marshaler turns the
		/// returned IEnumVARIANT into an IEnumerator, and TypeLibFunc(64) is the hidden flag that
		/// keeps it out of normal member lists.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(-4)]
		[TypeLibFunc(64)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		public virtual extern IEnumerator GetEnumerator();

		/// <summary>
		/// IncludeAdvanced is an optional bool passed by ref in both directions.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809351)]
		public virtual extern void Refresh([In][Out][Optional] ref bool IncludeAdvanced);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809352)]
		public virtual extern void Sync();

		/// <summary>
		/// Takes a 32-bit type id and returns HTML as a BSTR.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809353)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string GetLimitationsHTML([In] int SelectedLimitationTypeID);

		/// <summary>
		/// The three Select...Action methods take no arguments and return nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809354)]
		public virtual extern void SelectLimitationAction();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809355)]
		public virtual extern void SelectViewLimitationAction();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809356)]
		public virtual extern void SelectAccountLimitationAction();

		/// <summary>
		/// Lookup by 32-bit id, returning a LimitationType interface object.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809357)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern LimitationType SelectLimitationTypeByID([In] int LimitationTypeID);
	}
	/// <summary>
	/// Menu bar object reached through _MenuBar and MenuBar.
	/// </summary>
	[ComImport]
	[Guid("DFC385A1-0AC6-426D-94C4-A289F8AB0457")]
	[ClassInterface(ClassInterfaceType.None)]
	public class MenuBarClass : _MenuBar, MenuBar
	{
		/// <summary>
		/// Omitting IncludeTabs passes true.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809348)]
		public virtual extern void Build([In] bool IncludeTabs = true);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809351)]
		public virtual extern void BuildLogo();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809352)]
		public virtual extern void BuildTabs();

		/// <summary>
		/// Omitting WithLogo passes false, the opposite default from Build's flag.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809353)]
		public virtual extern void BuildMenuBar([In] bool WithLogo = false);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809354)]
		public virtual extern void BuildMenuItemList();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809355)]
		public virtual extern void Refresh();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809356)]
		public virtual extern void Sync();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809359)]
		public virtual extern void EditMenuBarAction();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809360)]
		public virtual extern void SelectMenuItemsAction();
	}
	/// <summary>
	/// Menu bar collection, enumerable the same way as LimitationTypesClass.
	/// </summary>
	[ComImport]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("997FC904-6D58-4CF8-AD53-129D5E90A196")]
	public class MenuBarsClass : _MenuBars, MenuBars, IEnumerable
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809346)]
		public virtual extern void Clear();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809347)]
		public virtual extern void Remove([In][Out][MarshalAs(UnmanagedType.Struct)] ref object Key);

		/// <summary>
		/// Same enumerator setup as LimitationTypesClass.GetEnumerator; only the attribute order
		/// differs.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(-4)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		[TypeLibFunc(64)]
		public virtual extern IEnumerator GetEnumerator();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809350)]
		public virtual extern void Refresh();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809351)]
		public virtual extern void BuildMenuItemOptions();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809352)]
		public virtual extern void EditCustomMenuItemAction();

		/// <summary>
		/// SelectedMenuName is optional and passed by ref in both directions, so the callee can
		/// write a value back into it.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809353)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string GetMenuBarSelectionHTML([In][Optional][DefaultParameterValue("")][Out][MarshalAs(UnmanagedType.BStr)] ref string SelectedMenuName);

		/// <summary>
		/// MenuTitle and link are required; System and NewWindow default to false and Description
		/// may be omitted; a MenuItem interface object comes back.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809354)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern MenuItem NewMenuItem([In][MarshalAs(UnmanagedType.BStr)] string MenuTitle, [In][MarshalAs(UnmanagedType.BStr)] string link, [In][Optional][DefaultParameterValue(false)] bool System, [In][Optional][DefaultParameterValue(false)] bool NewWindow, [In][MarshalAs(UnmanagedType.BStr)][Optional] string Description);

		/// <summary>
		/// Lookup by 32-bit id, returning a MenuItem.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809355)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern MenuItem GetMenuItemByID([In] int MenuItemID);

		/// <summary>
		/// Lookup by title, passed as an input-only BSTR.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809356)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern MenuItem GetMenuItemByTitle([In][MarshalAs(UnmanagedType.BStr)] string MenuTitle);

		/// <summary>
		/// Lookup by link, with MenuTitle as an optional second input.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809357)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern MenuItem GetMenuItemByLink([In][MarshalAs(UnmanagedType.BStr)] string link, [In][MarshalAs(UnmanagedType.BStr)][Optional] string MenuTitle);
	}
	/// <summary>
	/// Single menu item whose Title, link, NewWindow and Description properties are get_/set_
	/// pairs.
	/// </summary>
	[Guid("0BEF8B35-D641-4393-AD55-7BCBD147E974")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComImport]
	public class MenuItemClass : _MenuItem, MenuItem
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809351)]
		public virtual extern void Delete();
		/// <summary>
		/// Getter for Title, paired with set_Title through dispatch id 1745027076.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(1745027076)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string get_Title();
		/// <summary>
		/// The setter takes its value by ref as an in/out BSTR, like the other setters in this
		/// class.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(1745027076)]
		public virtual extern void set_Title([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(1745027075)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string get_link();
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(1745027075)]
		public virtual extern void set_link([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);

		/// <summary>
		/// NewWindow is a VARIANT property (object marshaled as Struct), unlike the BSTR properties
		/// around it, so the getter returns a boxed value the caller must cast.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(1745027074)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object get_NewWindow();
		/// <summary>
		/// The setter takes a ref object, so even a bool must first be boxed into an object
		/// variable.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(1745027074)]
		public virtual extern void set_NewWindow([In][Out][MarshalAs(UnmanagedType.Struct)] ref object p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(1745027073)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string get_Description();
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(1745027073)]
		public virtual extern void set_Description([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809353)]
		public virtual extern void Sync();
	}
	/// <summary>
	/// Menu item collection named by MenuName, enumerable like the other collections here.
	/// </summary>
	[Guid("5B8FB1DB-BB4C-49FE-913E-8BED1EEEB15D")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComImport]
	public class MenuItemsClass : _MenuItems, MenuItems, IEnumerable
	{
		/// <summary>
		/// Getter for MenuName, paired with set_MenuName through dispatch id 1745027073.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(1745027073)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string get_MenuName();
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(1745027073)]
		public virtual extern void set_MenuName([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);

		/// <summary>
		/// Adds by 32-bit id and returns the resulting MenuItem.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809347)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern MenuItem AddMenuItemByID([In] int MenuItemID);

		/// <summary>
		/// Adds by title string and returns the resulting MenuItem.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809348)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern MenuItem AddMenuItemByTitle([In][MarshalAs(UnmanagedType.BStr)] string MenuItemTitle);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809349)]
		public virtual extern void Clear();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809350)]
		public virtual extern void Remove([In][Out][MarshalAs(UnmanagedType.Struct)] ref object Key);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(-4)]
		[TypeLibFunc(64)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		public virtual extern IEnumerator GetEnumerator();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809353)]
		public virtual extern void Refresh();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809354)]
		public virtual extern void Sync();

		/// <summary>
		/// MenuItemID is a ref in/out int, so it must be a variable and may hold a different value
		/// on return.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809355)]
		public virtual extern void ShiftMenuItemUp([In][Out] ref int MenuItemID);

		/// <summary>
		/// Same ref in/out id as ShiftMenuItemUp.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809356)]
		public virtual extern void ShiftMenuItemDown([In][Out] ref int MenuItemID);
	}
}
