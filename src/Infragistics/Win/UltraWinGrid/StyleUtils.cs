/*
 * Resolves the grid's application-style settings through the ComponentRole of the control that
 * shows a layout, and caches border, button and header styles and custom style properties there.
 * Role and property definitions come from the enums and the CustomPropertiesInfo table. Lookups go
 * from a layout, band or header to its grid's component role, then to a UIRole by its integer
 * index or to a cached value by its property index. CachedProperty and CustomProperty share one
 * index space on the component role. When any link in that chain is null, each lookup falls back
 * to a default value or to the control's own setting.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Definitions;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The grid's application styling: its roles, the style properties it caches on its component
	/// role, and the resolution of appearances and styles through the component role of the grid
	/// that shows a layout.
	/// </summary>
	internal sealed class StyleUtils
	{
		#region Enums

		/// <summary>
		/// The grid's roles; a role's index in its component role is its value.
		/// </summary>
		internal enum Role
		{
			/// <summary>
			/// Values are implicit and contiguous from 0, so GetSortedRoleNamesForCaching can use
			/// each value directly as an array index and GetRole can pass it as the component
			/// role's role index.
			/// </summary>
			ControlArea,
			DropDownControlArea,
			AddNewBox,
			AddNewBoxButton,
			AddNewBoxPrompt,
			CardArea,
			CardCaption,
			CardLabelArea,
			Cell,
			CellButton,
			CellEditButton,
			ChildBandExpansionIndicator,
			ChildBandExpansionIndicatorHeader,
			ColScrollRegionSplitBox,
			ColScrollRegionSplitterBar,
			ColumnChooserButton,
			ColumnHeader,
			DropDownDropDownResizeHandle,
			EmptyRowsArea,
			ExpansionIndicator,
			FilterClearButton,
			FilterOperator,
			GridCaption,
			GroupByBox,
			GroupByBoxBandLabel,
			GroupByBoxColumnHeader,
			GroupByExpansionIndicator,
			GroupByRow,
			GroupByRowConnector,
			GroupExpansionIndicator,
			GroupHeader,
			Header,
			NoRowsMessage,
			NoVisibleRowsMessage,
			PageFooter,
			PageHeader,
			Row,
			RowPreview,
			RowScrollRegionSplitterBar,
			RowSelector,
			SpecialRowSeparator,
			SummaryFooter,
			SummaryFooterCaption,
			SummaryValue,
		}

		/// <summary>
		/// The roles of the row edit template.
		/// </summary>
		internal enum TemplateRole
		{
			RowEditTemplatePanel,
		}

		/// <summary>
		/// The components whose roles and properties the grid's assembly defines.
		/// </summary>
		[Flags]
		internal enum ComponentType
		{
			/// <summary>
			/// Power-of-two values so that a component set can be tested with a bitwise AND;
			/// GetCustomProperties and GetRoleNames skip an entry when the AND is zero.
			/// </summary>
			Grid = 1,
			DropDown = 2,
			Combo = 4,
			ColumnChooser = 8,
			RowEditTemplate = 16,
			CellProxy = 32,
			All = Grid | DropDown | Combo | ColumnChooser | RowEditTemplate | CellProxy,
		}

		/// <summary>
		/// The border, button and header styles cached on the component role, resolved from a role's
		/// style and the grid's setting.
		/// </summary>
		internal enum CachedProperty
		{
			/// <summary>
			/// Values 0 through 26, so LastValue is 26 and these indexes come first in the
			/// component role's property cache.
			/// </summary>
			BorderStyleCardArea,
			BorderStyleCell,
			BorderStyleChildBandExpansionIndicator,
			BorderStyleEmptyMessageRow,
			BorderStyleExpansionIndicator,
			BorderStyleFilterCell,
			BorderStyleFilterOperator,
			BorderStyleFilterRow,
			BorderStyleGridCaption,
			BorderStyleGroupByExpansionIndicator,
			BorderStyleGroupExpansionIndicator,
			BorderStyleHeader,
			BorderStyleLayout,
			BorderStyleRow,
			BorderStyleRowSelector,
			BorderStyleSpecialRowSeparator,
			BorderStyleSummaryFooter,
			BorderStyleSummaryFooterCaption,
			BorderStyleSummaryValue,
			BorderStyleTemplateAddRow,
			ButtonStyleAddNewBoxButton,
			ButtonStyleCellButton,
			ButtonStyleCellEditButton,
			ButtonStyleColumnChooserButton,
			ButtonStyleFilterClearButton,
			ButtonStyleLayout,
			HeaderStyleLayout,

			/// <summary>
			/// This marks the highest defined value.
			/// </summary>
			LastValue = HeaderStyleLayout
		}

		/// <summary>
		/// The grid's custom style properties, cached on the component role after the cached styles;
		/// each is described in CustomPropertiesInfo, in the same order.
		/// </summary>
		internal enum CustomProperty
		{
			/// <summary>
			/// Starts one past CachedProperty.LastValue, at 27, so custom properties and cached
			/// styles never share a cache index; WrapHeaderText ends up at 66.
			/// </summary>
			ActiveCellBorderThickness = CachedProperty.LastValue + 1,
			AsyncExportCompleteImage,
			ButtonConnectorColor,
			ButtonConnectorStyle,
			CellPadding,
			CustomRowFiltersDialogIcon,
			CustomRowFiltersDialogImageAddButton,
			CustomRowFiltersDialogImageDeleteButton,
			DefaultSelectedBackColor,
			DefaultSelectedForeColor,
			DragDropIndicatorColor,
			DragDropIndicatorImageBottom,
			DragDropIndicatorImageLeft,
			DragDropIndicatorImageRight,
			DragDropIndicatorImageTop,
			FixedCellSeparatorColor,
			GroupByBoxButtonConnectorColor,
			GroupByBoxButtonConnectorStyle,
			HeaderCheckBoxAlignment,
			RowConnectorColor,
			RowConnectorStyle,
			RowEditTemplateRowSelectorImage,
			RowSelectorActiveAndAddNewRowImage,
			RowSelectorActiveAndDataChangedImage,
			RowSelectorActiveRowImage,
			RowSelectorAddNewRowImage,
			RowSelectorDataChangedImage,
			RowSelectorHeaderStyle,
			RowSelectorStyle,
			SelectionOverlayBorderColor,
			SelectionOverlayBorderThickness,
			SelectionOverlayColor,
			SummaryDialogIcon,
			SummaryDialogImageAverage,
			SummaryDialogImageCount,
			SummaryDialogImageMaximum,
			SummaryDialogImageMinimum,
			SummaryDialogImageNone,
			SummaryDialogImageSum,
			WrapHeaderText,

			/// <summary>
			/// This marks the highest defined value.
			/// </summary>
			LastValue = WrapHeaderText
		}

		#endregion // Enums

		#region Private ctor
		// hide ctor since we just have static methods
		private StyleUtils()
		{
		}
		#endregion //Private ctor

		#region Custom properties info

		/// <summary>
		/// The three grid-like controls, used for most custom properties and as part of most roles'
		/// component sets.
		/// </summary>
		private const ComponentType GridControls = ComponentType.Grid | ComponentType.DropDown | ComponentType.Combo;

		/// <summary>
		/// Each custom property takes 3 slots: value type, default value and the components that
		/// expose it; entry n is the property CachedProperty.LastValue + 1 + n.
		/// </summary>
		private static readonly object[] CustomPropertiesInfo = new object[]
		{
			typeof(int), -1, GridControls,
			typeof(Image), null, GridControls,
			typeof(Color), Color.Empty, GridControls,
			typeof(UIElementBorderStyle), UIElementBorderStyle.Default, GridControls,
			typeof(int), -1, GridControls,
			typeof(Icon), null, ComponentType.Grid,
			typeof(Image), null, ComponentType.Grid,
			typeof(Image), null, ComponentType.Grid,
			typeof(Color), Color.Empty, GridControls,
			typeof(Color), Color.Empty, GridControls,
			typeof(Color), Color.Empty, ComponentType.Grid,
			typeof(Image), null, ComponentType.Grid,
			typeof(Image), null, ComponentType.Grid,
			typeof(Image), null, ComponentType.Grid,
			typeof(Image), null, ComponentType.Grid,
			typeof(Color), Color.Empty, GridControls,
			typeof(Color), Color.Empty, ComponentType.Grid,
			typeof(UIElementBorderStyle), UIElementBorderStyle.Default, ComponentType.Grid,
			typeof(HeaderCheckBoxAlignment), HeaderCheckBoxAlignment.Default, GridControls,
			typeof(Color), Color.Empty, GridControls,
			typeof(RowConnectorStyle), RowConnectorStyle.Default, GridControls,
			typeof(Image), null, ComponentType.Grid,
			typeof(Image), null, GridControls,
			typeof(Image), null, GridControls,
			typeof(Image), null, GridControls,
			typeof(Image), null, GridControls,
			typeof(Image), null, GridControls,
			typeof(RowSelectorHeaderStyle), RowSelectorHeaderStyle.Default, GridControls,
			typeof(HeaderStyle), HeaderStyle.Default, GridControls,
			typeof(Color), Color.Empty, GridControls,
			typeof(int), -1, GridControls,
			typeof(Color), Color.Empty, GridControls,
			typeof(Icon), null, ComponentType.Grid,
			typeof(Image), null, ComponentType.Grid,
			typeof(Image), null, ComponentType.Grid,
			typeof(Image), null, ComponentType.Grid,
			typeof(Image), null, ComponentType.Grid,
			typeof(Image), null, ComponentType.Grid,
			typeof(Image), null, ComponentType.Grid,
			typeof(DefaultableBoolean), DefaultableBoolean.Default, GridControls,
		};

		/// <summary>
		/// The number of values a grid's component role caches: the cached styles and the custom properties.
		/// </summary>
		internal const int PropertiesCacheCount = (int)CustomProperty.LastValue + 1;

		/// <summary>
		/// The enum member's name is also the style property's name, so renaming a member renames
		/// the property that style libraries look up.
		/// </summary>
		internal static string GetCustomPropertyName( CustomProperty prop )
		{
			return prop.ToString( );
		}

		/// <summary>
		/// Builds the style property definitions a component exposes, each with the value type and
		/// default taken from its CustomPropertiesInfo row.
		/// </summary>
		internal static AppStyleProperty[] GetCustomProperties( ComponentType component )
		{
			List<AppStyleProperty> props = new List<AppStyleProperty>( );
			// Walks every CustomProperty from the first, 27, to LastValue, 66, in order; any gap
			// in the enum would misalign the table rows.
			for ( CustomProperty prop = (CustomProperty)( CachedProperty.LastValue + 1 ); prop <= CustomProperty.LastValue; prop++ )
			{
				// Converts the property to the start of its three-slot row, e.g. CellPadding, 31,
				// gives 3 * (31 - 26 - 1) = 12, which is row 4: typeof(int), -1, GridControls.
				int i = 3 * ( (int)prop - (int)CachedProperty.LastValue - 1 );
				// Skips the property when the requested components share no flag with its row,
				// e.g. a DropDown request drops every row marked ComponentType.Grid only.
				if ( 0 == ( component & (ComponentType)CustomPropertiesInfo[ i + 2 ] ) )
					continue;

				// Name from the enum member and type from the row's first slot; the default comes
				// from the second slot on the next line.
				AppStyleProperty styleProperty = new AppStyleProperty( GetCustomPropertyName( prop ), (Type)CustomPropertiesInfo[ i ], null );
				styleProperty.DefaultValue = CustomPropertiesInfo[ i + 1 ];
				props.Add( styleProperty );
			}

			return props.ToArray( );
		}

		#endregion // Custom properties info

		#region Roles

		/// <summary>
		/// The components each role is defined for.
		/// </summary>
		private static ComponentType GetRoleComponents( Role role )
		{
			// Controls what GetRoleNames exposes; no case returns RowEditTemplate or CellProxy, so
			// those components get no role from this enum.
			switch ( role )
			{
				case Role.ControlArea:
				case Role.AddNewBox:
				case Role.AddNewBoxButton:
				case Role.AddNewBoxPrompt:
				case Role.GroupByBox:
				case Role.GroupByBoxBandLabel:
				case Role.GroupByBoxColumnHeader:
				case Role.PageFooter:
				case Role.PageHeader:
				case Role.ColumnChooserButton:
					// Roles for parts of the grid itself: its area, add-new box, group-by box,
					// print page header and footer, and the column chooser button.
					return ComponentType.Grid | ComponentType.ColumnChooser;
				// Only drop-down-style controls get their own control area and resize handle
				// roles.
				case Role.DropDownControlArea:
				case Role.DropDownDropDownResizeHandle:
					return ComponentType.DropDown | ComponentType.Combo;
				default:
					// Every other role applies to the grid, drop down, combo and column chooser.
					return GridControls | ComponentType.ColumnChooser;
			}
		}

		/// <summary>
		/// The role's name in a style library: the grid's roles are named with the "Grid" prefix.
		/// </summary>
		internal static string GetRoleName( Role role )
		{
			// Adds the prefix only when it is missing, e.g. Cell becomes GridCell while
			// GridCaption stays GridCaption.
			string name = role.ToString( );
			return name.StartsWith( "Grid", StringComparison.Ordinal ) ? name : "Grid" + name;
		}

		/// <summary>
		/// Template roles keep their bare member names, with no prefix.
		/// </summary>
		internal static string GetRoleName( TemplateRole role )
		{
			return role.ToString( );
		}

		/// <summary>
		/// The names of all roles, indexed by their Role value, as the component role caches them.
		/// </summary>
		internal static string[] GetSortedRoleNamesForCaching( )
		{
			// Role values run 0 to 43 with no gaps, so the array has one slot per role and every
			// slot is filled.
			Role[] roles = (Role[])Enum.GetValues( typeof(Role) );
			string[] names = new string[ roles.Length ];
			foreach ( Role role in roles )
				names[ (int)role ] = GetRoleName( role );

			return names;
		}

		/// <summary>
		/// Collects the style names of the roles whose component set overlaps the requested one, in
		/// Role order, then the template roles.
		/// </summary>
		internal static string[] GetRoleNames( ComponentType matchComponent )
		{
			List<string> names = new List<string>( );
			foreach ( Role role in Enum.GetValues( typeof(Role) ) )
			{
				if ( 0 != ( matchComponent & GetRoleComponents( role ) ) )
					names.Add( GetRoleName( role ) );
			}

			// Template roles are listed only when RowEditTemplate is requested; GetRoleComponents
			// never matches it, so this is the only source of names for that component.
			if ( 0 != ( matchComponent & ComponentType.RowEditTemplate ) )
			{
				foreach ( TemplateRole role in Enum.GetValues( typeof(TemplateRole) ) )
					names.Add( GetRoleName( role ) );
			}

			return names.ToArray( );
		}

		/// <summary>
		/// Every definition gets the same five states and supports both border and button style,
		/// whatever the role.
		/// </summary>
		internal static UIRoleDefinition[] GetRoleDefinitions( ComponentType matchComponent )
		{
			const RoleState states = RoleState.Normal | RoleState.Selected | RoleState.HotTracked | RoleState.Pressed | RoleState.Active;
			List<UIRoleDefinition> defs = new List<UIRoleDefinition>( );
			foreach ( string name in GetRoleNames( matchComponent ) )
				defs.Add( new UIRoleDefinition( name, null, states, SupportedRoleProperties.BorderStyle | SupportedRoleProperties.ButtonStyle ) );

			return defs.ToArray( );
		}

		#endregion // Roles

		#region GetComponentRole

		/// <summary>
		/// Null when the layout or its grid is missing; every lookup below checks for that null
		/// instead of throwing.
		/// </summary>
		internal static ComponentRole GetComponentRole( UltraGridLayout layout )
		{
			UltraGridBase grid = null != layout ? layout.Grid : null;
			return null != grid ? grid.ComponentRole : null;
		}

		private static ComponentRole GetComponentRole( UltraGridBand band )
		{
			return null != band ? GetComponentRole( band.Layout ) : null;
		}

		/// <summary>
		/// The component role may be null here; the null case is handled inside
		/// ComponentRole.GetResolutionOrderInfo.
		/// </summary>
		internal static ResolutionOrderInfo GetResolutionOrder( UltraGridLayout layout )
		{
			return ComponentRole.GetResolutionOrderInfo( GetComponentRole( layout ) );
		}

		/// <summary>
		/// Falls back to ResolutionOrder.Default when the layout is not shown by a grid with a
		/// component role.
		/// </summary>
		internal static ResolutionOrder GetResolutionOrderEnum( UltraGridLayout layout )
		{
			ComponentRole componentRole = GetComponentRole( layout );
			return null != componentRole ? componentRole.ResolutionOrder : ResolutionOrder.Default;
		}

		/// <summary>
		/// HeaderStyle.Default when there is no component role, letting the caller use its own
		/// header style setting.
		/// </summary>
		internal static HeaderStyle GetComponentRoleHeaderStyle( UltraGridLayout layout )
		{
			ComponentRole componentRole = GetComponentRole( layout );
			return null != componentRole ? componentRole.HeaderStyle : HeaderStyle.Default;
		}

		#endregion // GetComponentRole

		#region GetRole

		/// <summary>
		/// The resolution order is always assigned before the null check, so callers get it even
		/// when there is no role; the role itself is looked up by the enum's integer value.
		/// </summary>
		internal static UIRole GetRole( ComponentRole componentRole, Role role, out ResolutionOrderInfo resOrder )
		{
			resOrder = ComponentRole.GetResolutionOrderInfo( componentRole );
			return null != componentRole ? componentRole.GetRole( (int)role ) : null;
		}

		/// <summary>
		/// Overload for callers that do not need the resolution order.
		/// </summary>
		internal static UIRole GetRole( UltraGridLayout layout, Role role )
		{
			ResolutionOrderInfo resOrder;
			return GetRole( GetComponentRole( layout ), role, out resOrder );
		}

		internal static UIRole GetRole( UltraGridLayout layout, Role role, out ResolutionOrderInfo resOrder )
		{
			return GetRole( GetComponentRole( layout ), role, out resOrder );
		}

		internal static UIRole GetRole( UltraGridBand band, Role role )
		{
			ResolutionOrderInfo resOrder;
			return GetRole( GetComponentRole( band ), role, out resOrder );
		}

		internal static UIRole GetRole( UltraGridBand band, Role role, out ResolutionOrderInfo resOrder )
		{
			return GetRole( GetComponentRole( band ), role, out resOrder );
		}

		/// <summary>
		/// Uses the header's band to find the grid, so the header must not be null.
		/// </summary>
		internal static UIRole GetRole( HeaderBase header, Role role, out ResolutionOrderInfo resOrder )
		{
			return GetRole( GetComponentRole( header.Band ), role, out resOrder );
		}

		/// <summary>
		/// Template roles are outside the Role index space, so this lookup goes by name rather than
		/// by index.
		/// </summary>
		internal static UIRole GetRole( UltraGridRowEditTemplate template, TemplateRole role )
		{
			UltraGridBase grid = template.Grid;
			ComponentRole componentRole = null != grid ? grid.ComponentRole : null;
			return null != componentRole ? componentRole.GetRole( GetRoleName( role ) ) : null;
		}

		/// <summary>
		/// The role of the control's area: the grid's, or the drop down's for a drop down or combo.
		/// </summary>
		internal static Role GetControlAreaRole( UltraGridLayout layout )
		{
			// A layout shown by UltraDropDownBase, so a drop down or combo, gets
			// DropDownControlArea; a null layout or any other grid gets ControlArea.
			return null != layout && layout.Grid is UltraDropDownBase ? Role.DropDownControlArea : Role.ControlArea;
		}

		/// <summary>
		/// The role of a header: the group-by box's column header for its buttons, else the
		/// column's, group's or band's header.
		/// </summary>
		internal static Role GetHeaderRole( HeaderBase header, bool isGroupByBoxButton )
		{
			// The group-by flag wins over the header's type, so a column header shown as a
			// group-by box button takes the group-by role.
			if ( isGroupByBoxButton )
				return Role.GroupByBoxColumnHeader;

			if ( header is ColumnHeader )
				return Role.ColumnHeader;

			if ( header is GroupHeader )
				return Role.GroupHeader;

			return Role.Header;
		}

		/// <summary>
		/// The role's border style as the style library sets it, or Default when the layout has no
		/// role, before any caching or merging with the grid's settings.
		/// </summary>
		internal static UIElementBorderStyle GetRoleBorderStyle( UltraGridLayout layout, Role role )
		{
			UIRole uiRole = GetRole( layout, role );
			return null != uiRole ? uiRole.BorderStyle : UIElementBorderStyle.Default;
		}

		/// <summary>
		/// The button style needs the component role as well as the role, so this takes the
		/// component role rather than a layout.
		/// </summary>
		private static UIElementButtonStyle GetRoleButtonStyle( ComponentRole componentRole, Role role )
		{
			ResolutionOrderInfo resOrder;
			UIRole uiRole = GetRole( componentRole, role, out resOrder );
			return null != uiRole ? uiRole.GetButtonStyle( componentRole ) : UIElementButtonStyle.Default;
		}

		#endregion // GetRole

		#region Cached property values

		/// <summary>
		/// Returns false and a null value when there is no component role, so callers treat that
		/// case as a cache miss.
		/// </summary>
		private static bool GetCachedPropertyVal( ComponentRole componentRole, int prop, out object val )
		{
			if ( null != componentRole )
				return componentRole.GetCachedProperty( prop, out val );

			val = null;
			return false;
		}

		/// <summary>
		/// The overloads differ only in how the component role is found and which enum is cast to
		/// the shared int index.
		/// </summary>
		internal static bool GetCachedPropertyVal( UltraGridLayout layout, CachedProperty prop, out object val )
		{
			return GetCachedPropertyVal( GetComponentRole( layout ), (int)prop, out val );
		}

		internal static bool GetCachedPropertyVal( UltraGridBand band, CachedProperty prop, out object val )
		{
			return GetCachedPropertyVal( GetComponentRole( band ), (int)prop, out val );
		}

		internal static bool GetCachedPropertyVal( UltraGridLayout layout, CustomProperty prop, out object val )
		{
			return GetCachedPropertyVal( GetComponentRole( layout ), (int)prop, out val );
		}

		internal static bool GetCachedPropertyVal( UltraGridBand band, CustomProperty prop, out object val )
		{
			return GetCachedPropertyVal( GetComponentRole( band ), (int)prop, out val );
		}

		/// <summary>
		/// The cached value of the custom property, resolved and cached from the style's and the
		/// control's values when it is not cached yet.
		/// </summary>
		internal static object GetCachedPropertyVal( UltraGridLayout layout, CustomProperty prop, object controlVal, object defVal, object resolveVal )
		{
			// A hit returns the cached value even when it is null, since the bool, not the value,
			// signals the hit.
			object val;
			if ( GetCachedPropertyVal( layout, prop, out val ) )
				return val;

			// On a miss the value is computed from the style and control values and cached for
			// later calls.
			return CachePropertyValue( layout, prop, controlVal, defVal, resolveVal );
		}

		/// <summary>
		/// When the control value equals its default, the resolved fallback is substituted.
		/// </summary>
		private static object ResolveValueHelper( object val, object defVal, object resolveVal )
		{
			// Example: controlVal UIElementBorderStyle.Default with defVal Default and resolveVal
			// Solid gives Solid; any other control value is returned unchanged.
			if ( defVal != resolveVal && object.Equals( val, defVal ) )
				return resolveVal;

			return val;
		}

		/// <summary>
		/// Shared core of every caching overload: the component role combines the style value with
		/// the control value and stores the result at the given index.
		/// </summary>
		private static object CachePropertyValue( ComponentRole componentRole, int prop, object styleValue, object controlVal, object defVal, object resolveVal )
		{
			if ( null != componentRole )
				return componentRole.CachePropertyValue( styleValue, controlVal, defVal, resolveVal, prop );

			// With no component role nothing is cached and the style value is ignored; only the
			// control value with its fallback is used.
			return ResolveValueHelper( controlVal, defVal, resolveVal );
		}

		/// <summary>
		/// Null when there is no component role or when its style does not define the property, so
		/// a missing property is not fetched.
		/// </summary>
		private static object GetStylePropertyValue( ComponentRole componentRole, CustomProperty prop )
		{
			string name = GetCustomPropertyName( prop );
			return null != componentRole && componentRole.HasProperty( name ) ? componentRole.GetProperty( name ) : null;
		}

		internal static object GetStylePropertyValue( UltraGridLayout layout, CustomProperty prop )
		{
			return GetStylePropertyValue( GetComponentRole( layout ), prop );
		}

		/// <summary>
		/// Reads the style's value for the property first, then caches the combination.
		/// </summary>
		internal static object CachePropertyValue( UltraGridLayout layout, CustomProperty prop, object controlVal, object defVal, object resolveVal )
		{
			ComponentRole componentRole = GetComponentRole( layout );
			return CachePropertyValue( componentRole, (int)prop, GetStylePropertyValue( componentRole, prop ), controlVal, defVal, resolveVal );
		}

		internal static object CachePropertyValue( UltraGridBand band, CustomProperty prop, object controlVal, object defVal, object resolveVal )
		{
			return CachePropertyValue( band.Layout, prop, controlVal, defVal, resolveVal );
		}

		internal static object CachePropertyValue( UltraGridBand band, CachedProperty prop, object styleValue, object controlVal, object defVal, object resolveVal )
		{
			return CachePropertyValue( GetComponentRole( band ), (int)prop, styleValue, controlVal, defVal, resolveVal );
		}

		internal static object CachePropertyValue( UltraGridBand band, CustomProperty prop, object styleValue, object controlVal, object defVal, object resolveVal )
		{
			return CachePropertyValue( GetComponentRole( band ), (int)prop, styleValue, controlVal, defVal, resolveVal );
		}

		/// <summary>
		/// Border styles use the role's border style as the style value and
		/// UIElementBorderStyle.Default as the control's default.
		/// </summary>
		internal static object CacheBorderStylePropertyValue( UltraGridLayout layout, CachedProperty prop, Role role,
			UIElementBorderStyle controlVal, UIElementBorderStyle resolveVal )
		{
			return CachePropertyValue( GetComponentRole( layout ), (int)prop, GetRoleBorderStyle( layout, role ), controlVal, UIElementBorderStyle.Default, resolveVal );
		}

		internal static object CacheBorderStylePropertyValue( UltraGridBand band, CachedProperty prop, Role role,
			UIElementBorderStyle controlVal, UIElementBorderStyle resolveVal )
		{
			// Band overloads resolve through the band's layout, so the band must not be null.
			return CacheBorderStylePropertyValue( band.Layout, prop, role, controlVal, resolveVal );
		}

		/// <summary>
		/// Same pattern as the border style caching, with the role's button style and
		/// UIElementButtonStyle.Default.
		/// </summary>
		internal static object CacheButtonStylePropertyValue( UltraGridLayout layout, CachedProperty prop, Role role,
			UIElementButtonStyle controlVal, UIElementButtonStyle resolveVal )
		{
			ComponentRole componentRole = GetComponentRole( layout );
			return CachePropertyValue( componentRole, (int)prop, GetRoleButtonStyle( componentRole, role ), controlVal, UIElementButtonStyle.Default, resolveVal );
		}

		internal static object CacheButtonStylePropertyValue( UltraGridBand band, CachedProperty prop, Role role,
			UIElementButtonStyle controlVal, UIElementButtonStyle resolveVal )
		{
			return CacheButtonStylePropertyValue( band.Layout, prop, role, controlVal, resolveVal );
		}

		/// <summary>
		/// Clears the cached values, so the next lookup resolves them against the current style
		/// and settings.
		/// </summary>
		internal static void DirtyCachedPropertyVals( UltraGridLayout layout )
		{
			// Without a component role there is no cache to clear, and the call does nothing.
			ComponentRole componentRole = GetComponentRole( layout );
			if ( null != componentRole )
				componentRole.ClearCachedPropertyValues( );
		}

		internal static void DirtyCachedPropertyVals( UltraGridBand band )
		{
			// A null band is ignored rather than dereferenced.
			if ( null != band )
				DirtyCachedPropertyVals( band.Layout );
		}

		#endregion // Cached property values

		#region ResolveAppearance

		/// <summary>
		/// A null role leaves the appearance data and flags untouched; the flags are passed by
		/// reference, so the role can update which properties are still unresolved.
		/// </summary>
		internal static void ResolveAppearance( UIRole role, RoleState state, ref AppearanceData appData, ref AppearancePropFlags flags )
		{
			if ( null != role )
				role.ResolveAppearance( ref appData, ref flags, state );
		}

		internal static void ResolveAppearance( UIRole role, RoleState state, ref AppearanceData appData, ref ResolveAppearanceContext context )
		{
			// Passes the context's unresolved-property flags by reference, so the context sees
			// what this role resolved.
			ResolveAppearance( role, state, ref appData, ref context.UnresolvedProps );
		}

		/// <summary>
		/// Merges the state's appearance of the context's role into the properties the context has
		/// not resolved yet.
		/// </summary>
		internal static void ResolveAppearance( RoleState state, ref AppearanceData appData, ref ResolveAppearanceContext context )
		{
			ResolveAppearance( context.Role, state, ref appData, ref context.UnresolvedProps );
		}

		#endregion //ResolveAppearance
	}
}
