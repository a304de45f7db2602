using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars.Design
{
	/// <summary>
	/// Helpers the customize dialogs and the designer share: filling lists with a manager's tools and categories,
	/// drawing those lists, showing a dialog over the manager's form and telling tool types apart.
	/// </summary>
	internal static class DesignerUtilities
	{
		/// <summary>
		/// The space between an item's image and its text in the owner drawn lists.
		/// </summary>
		private const int ImageTextSpacing = 4;

		#region Categories

		/// <summary>
		/// Fills the list or combo with the manager's categories: all commands first (when asked for), then each
		/// category of the tools, then the tools without a category (when asked for).
		/// </summary>
		internal static void LoadCategoriesIntoControl( UltraToolbarsManager manager, Control control, bool includeAllCommands, bool includeUnassigned )
		{
			IList items = GetItems( control );
			if ( items == null )
				return;

			items.Clear();

			if ( includeAllCommands )
				items.Add( new CategoryWrapper( SR.GetString( "CustomizeCategoryAllCommands" ), CategoryType.AllCommands ) );

			string[] categories = manager.GetCategories();
			Array.Sort( categories, StringComparer.CurrentCulture );

			foreach ( string category in categories )
				items.Add( new CategoryWrapper( category, CategoryType.UserDefined ) );

			if ( includeUnassigned )
				items.Add( new CategoryWrapper( SR.GetString( "CustomizeCategoryUnassigned" ), CategoryType.UnassignedCommands ) );
		}

		/// <summary>
		/// The index of the category in the list or combo, or -1; a user defined category is found by its text.
		/// </summary>
		internal static int FindCategoryInListControl( CategoryType categoryType, string categoryText, Control control )
		{
			IList items = GetItems( control );
			if ( items == null )
				return -1;

			for ( int i = 0; i < items.Count; i++ )
			{
				CategoryWrapper wrapper = GetItemValue( items[ i ] ) as CategoryWrapper;

				if ( wrapper == null || wrapper.Type != categoryType )
					continue;

				if ( categoryType != CategoryType.UserDefined || wrapper.Text == categoryText )
					return i;
			}

			return -1;
		}

		#endregion Categories

		#region Tools

		/// <summary>
		/// Fills the list with the manager's tools of the category (sorted by their captions; in design mode with
		/// their keys).
		/// </summary>
		internal static void LoadToolsList( UltraToolbarsManager manager, ListBox list, CategoryWrapper category, bool designMode )
		{
			list.BeginUpdate();

			try
			{
				list.Items.Clear();
				list.Sorted = false;

				AddCollectionToolsToList( manager.Tools, list.Items, category, false, designMode );

				list.Sorted = list.Items.Count > 0;
			}
			finally
			{
				list.EndUpdate();
			}
		}

		/// <summary>
		/// Adds a wrapper for each tool of the collection that is in the category (all of them without one) to the
		/// items; a tool that starts a group is preceded by a separator when separators are asked for.
		/// </summary>
		internal static void AddCollectionToolsToList( ToolsCollectionBase tools, IList items, CategoryWrapper category, bool includeSeparators, bool includeKeyInText )
		{
			AddCollectionToolsToList( tools, items, category, includeSeparators, includeKeyInText, false, null, false, false, false, false, false, false, false, TaskPaneFilterMode.OnlyIncludeNonTaskPaneTools );
		}

		/// <summary>
		/// Adds the tools of the type (any type without one) that can be placed where asked (on menus, toolbars,
		/// vertical toolbars, ribbon groups, the quick access toolbar); with <paramref name="uniqueKeysOnly"/> a key
		/// is listed once.
		/// </summary>
		internal static void AddCollectionToolsToList( ToolsCollectionBase tools, IList items, CategoryWrapper category,
			bool includeSeparators, bool includeKeyInText, bool uniqueKeysOnly, Type toolType,
			bool ensureVisibleOnMenus, bool ensureVisibleOnToolbars, bool ensureVisibleOnVerticalToolbars,
			bool ensureVisibleOnRibbonGroup, bool ensureVisibleOnQat, TaskPaneFilterMode taskPaneFilterMode )
		{
			AddCollectionToolsToList( tools, items, category, includeSeparators, includeKeyInText, uniqueKeysOnly, toolType,
				ensureVisibleOnMenus, ensureVisibleOnToolbars, ensureVisibleOnVerticalToolbars, ensureVisibleOnRibbonGroup, ensureVisibleOnQat,
				false, false, taskPaneFilterMode );
		}

		/// <summary>
		/// As the overload before, and with <paramref name="exactTypeOnly"/> only tools of the type itself (not of a
		/// derived type), with <paramref name="excludeInheritedTools"/> no tool inherited from a base form.
		/// </summary>
		internal static void AddCollectionToolsToList( ToolsCollectionBase tools, IList items, CategoryWrapper category,
			bool includeSeparators, bool includeKeyInText, bool uniqueKeysOnly, Type toolType,
			bool ensureVisibleOnMenus, bool ensureVisibleOnToolbars, bool ensureVisibleOnVerticalToolbars,
			bool ensureVisibleOnRibbonGroup, bool ensureVisibleOnQat, bool excludeInheritedTools, bool exactTypeOnly,
			TaskPaneFilterMode taskPaneFilterMode )
		{
			if ( tools == null || items == null )
				return;

			Hashtable listedKeys = uniqueKeysOnly ? new Hashtable() : null;
			bool first = true;

			foreach ( ToolBase tool in tools )
			{
				if ( tool.IsHiddenByMdiMerge )
					continue;

				if ( !IsInCategory( tool, category ) )
					continue;

				if ( toolType != null && ( exactTypeOnly ? tool.GetType() != toolType : !toolType.IsInstanceOfType( tool ) ) )
					continue;

				if ( taskPaneFilterMode == TaskPaneFilterMode.OnlyIncludeNonTaskPaneTools && tool is TaskPaneTool )
					continue;

				if ( excludeInheritedTools && tool.Inherited )
					continue;

				if ( !CanBePlaced( tool, ensureVisibleOnMenus, ensureVisibleOnToolbars, ensureVisibleOnVerticalToolbars, ensureVisibleOnRibbonGroup, ensureVisibleOnQat ) )
					continue;

				if ( listedKeys != null )
				{
					if ( listedKeys.ContainsKey( tool.Key ) )
						continue;

					listedKeys[ tool.Key ] = tool;
				}

				if ( includeSeparators && !first && tool.InstanceProps != null && tool.IsFirstInGroupResolved )
					items.Add( new ToolWrapper( tool, true ) );

				ToolWrapper wrapper = new ToolWrapper( tool );
				wrapper.IncludeKeyInToString = includeKeyInText;
				items.Add( wrapper );

				first = false;
			}
		}

		private static bool IsInCategory( ToolBase tool, CategoryWrapper category )
		{
			if ( category == null )
				return true;

			switch ( category.Type )
			{
				case CategoryType.AllCommands:
					return true;
				case CategoryType.UnassignedCommands:
					return string.IsNullOrEmpty( tool.CategoryResolved );
				default:
					return tool.CategoryResolved == category.Text;
			}
		}

		private static bool CanBePlaced( ToolBase tool, bool onMenus, bool onToolbars, bool onVerticalToolbars, bool onRibbonGroup, bool onQat )
		{
			if ( !( onMenus || onToolbars || onVerticalToolbars || onRibbonGroup || onQat ) )
				return true;

			ToolDefinition definition = FindToolDefinition( tool );
			if ( definition == null )
				return true;

			ToolPlacementInfo placement = GetPlacementInfo( definition );

			return ( !onMenus || placement.IsVisibleOnMenus ) &&
				( !onToolbars || placement.IsVisibleOnToolbars ) &&
				( !onVerticalToolbars || placement.IsVisibleOnVerticalToolbars ) &&
				( !onRibbonGroup || placement.IsVisibleOnRibbonGroup ) &&
				( !onQat || placement.IsVisibleOnQat );
		}

		private static ToolDefinition FindToolDefinition( ToolBase tool )
		{
			foreach ( DictionaryEntry entry in UltraToolbarsManager.ToolTypes )
			{
				ToolDefinition definition = entry.Value as ToolDefinition;
				if ( definition != null && IsSameToolType( tool, definition ) )
					return definition;
			}

			return null;
		}

		/// <summary>
		/// Where tools of the definition's type can be placed.
		/// </summary>
		internal static ToolPlacementInfo GetPlacementInfo( ToolDefinition toolDefinition )
		{
			return ToolPlacementInfo.CreatePlacementInfo( toolDefinition );
		}

		/// <summary>
		/// Whether the tool is of the definition's tool type.
		/// </summary>
		internal static bool IsSameToolType( ToolBase tool, ToolDefinition toolDefinition )
		{
			if ( tool == null || toolDefinition == null )
				return false;

			return GetPlacementInfo( toolDefinition ).ToolType == tool.GetType();
		}

		#endregion Tools

		#region Owner Drawn Lists

		/// <summary>
		/// Draws an item of an owner drawn list of tools or categories in the owner's font.
		/// </summary>
		internal static void ProcessDrawItem( UltraToolbarsManager manager, Control owner, object sender, DrawItemEventArgs e )
		{
			ProcessDrawItem( manager, owner != null ? owner.Font : Control.DefaultFont, sender, e );
		}

		/// <summary>
		/// Draws an item of an owner drawn list: a separator as a line, a tool as its small image and its caption,
		/// anything else as its text.
		/// </summary>
		internal static void ProcessDrawItem( UltraToolbarsManager manager, Font font, object sender, DrawItemEventArgs e )
		{
			ListBox list = sender as ListBox;
			if ( list == null || e.Index < 0 || e.Index >= list.Items.Count )
				return;

			e.DrawBackground();

			object item = list.Items[ e.Index ];
			ToolWrapper toolWrapper = item as ToolWrapper;
			Rectangle bounds = e.Bounds;

			if ( toolWrapper != null && toolWrapper.IsSeparator )
			{
				int y = bounds.Top + bounds.Height / 2;
				e.Graphics.DrawLine( SystemPens.ControlDark, bounds.Left + 2, y, bounds.Right - 2, y );
				return;
			}

			int textLeft = bounds.Left + ImageTextSpacing;
			Image image = toolWrapper != null ? GetToolImage( manager, toolWrapper.Tool ) : null;
			Size imageSize = manager != null ? manager.ImageSizeSmallResolved : new Size( 16, 16 );

			if ( image != null )
				e.Graphics.DrawImage( image, new Rectangle( bounds.Left + 2, bounds.Top + ( bounds.Height - imageSize.Height ) / 2, imageSize.Width, imageSize.Height ) );

			if ( toolWrapper != null )
				textLeft = bounds.Left + imageSize.Width + ImageTextSpacing + 2;

			Rectangle textRect = new Rectangle( textLeft, bounds.Top, Math.Max( 0, bounds.Right - textLeft ), bounds.Height );
			TextRenderer.DrawText( e.Graphics, item.ToString(), font, textRect, e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis );

			e.DrawFocusRectangle();
		}

		internal static void ProcessMeasureItem( UltraToolbarsManager manager, Control owner, object sender, MeasureItemEventArgs e )
		{
			ProcessMeasureItem( manager, owner != null ? owner.Font : Control.DefaultFont, sender, e );
		}

		/// <summary>
		/// Measures an item of an owner drawn list: a separator is a few pixels high, any other item as high as the
		/// font or a small tool image.
		/// </summary>
		internal static void ProcessMeasureItem( UltraToolbarsManager manager, Font font, object sender, MeasureItemEventArgs e )
		{
			ListBox list = sender as ListBox;
			object item = list != null && e.Index >= 0 && e.Index < list.Items.Count ? list.Items[ e.Index ] : null;
			ToolWrapper toolWrapper = item as ToolWrapper;

			if ( toolWrapper != null && toolWrapper.IsSeparator )
			{
				e.ItemHeight = 5;
				return;
			}

			int imageHeight = manager != null ? manager.ImageSizeSmallResolved.Height : 16;
			e.ItemHeight = Math.Max( font.Height, imageHeight ) + 4;
		}

		private static Image GetToolImage( UltraToolbarsManager manager, ToolBase tool )
		{
			if ( manager == null || tool == null )
				return null;

			object image = tool.SharedProps.AppearancesSmall.Appearance.Image;

			if ( image is Image )
				return (Image)image;

			ImageList imageList = manager.ImageListSmallResolved;
			if ( image is int && imageList != null && (int)image >= 0 && (int)image < imageList.Images.Count )
				return imageList.Images[ (int)image ];

			return null;
		}

		#endregion Owner Drawn Lists

		#region Dialogs and Hit Testing

		/// <summary>
		/// Shows the dialog modally over the manager's form (through the designer's UI service at design time).
		/// </summary>
		internal static DialogResult ShowDialog( UltraToolbarsManager manager, Form form, bool centerOnOwner )
		{
			ISite site = manager != null ? manager.Site : null;
			IUIService uiService = site != null ? site.GetService( typeof( IUIService ) ) as IUIService : null;

			if ( uiService != null )
				return uiService.ShowDialog( form );

			Form owner = manager != null ? manager.FindForm() : null;

			if ( centerOnOwner && owner != null )
				form.StartPosition = FormStartPosition.CenterParent;

			return owner != null ? form.ShowDialog( owner ) : form.ShowDialog();
		}

		/// <summary>
		/// Whether the screen point is over the visible control.
		/// </summary>
		internal static bool IsPointOverControl( Control control, Point screenPoint )
		{
			if ( control == null || control.IsDisposed || !control.Visible || !control.IsHandleCreated )
				return false;

			return control.RectangleToScreen( control.ClientRectangle ).Contains( screenPoint );
		}

		#endregion Dialogs and Hit Testing

		#region Design-Time Tool Menus

		private const string NewToolMenuKey = "new_tool_menu";
		private const string EditToolMenuKey = "context_menu";
		private const string NewToolKeyPrefix = "new_tool:";
		private const string DeleteToolKey = "edit_delete";
		private const string BeginGroupKey = "edit_begin_group";
		private const string RibbonSizeLargeKey = "edit_ribbon_large";
		private const string RibbonSizeNormalKey = "edit_ribbon_normal";
		private const string RemoveImageKey = "edit_image_none";
		private const string ControlKeyPrefix = "edit_control:";

		/// <summary>
		/// Builds (again) the designer's new tool menu in its internal manager: an item for each tool type the
		/// designed manager can make.
		/// </summary>
		internal static void InitializeNewToolPopupMenu( UltraToolbarsManager internalManager, UltraToolbarsManager managerBeingDesigned, bool createMenu )
		{
			PopupMenuTool menu = GetMenu( internalManager, NewToolMenuKey );

			if ( !createMenu && menu.Tools.Count > 0 )
				return;

			menu.Tools.Clear();

			foreach ( DictionaryEntry entry in UltraToolbarsManager.ToolTypes )
			{
				ToolDefinition definition = entry.Value as ToolDefinition;
				if ( definition == null || definition.ToolID == UltraToolbarsManager.TASKPANE_TOOLID )
					continue;

				AddMenuItem( internalManager, menu, NewToolKeyPrefix + definition.ToolID.ToString(), definition.ToString(), false );
			}
		}

		/// <summary>
		/// Makes a tool of the type picked in the new tool menu in the designed manager; the customizer places it
		/// where the new tool's placeholder is.
		/// </summary>
		internal static void ProcessNewToolPopupMenuClick( UltraToolbarsManager managerBeingDesigned, IToolbarCustomizer customizer, ToolBase toolBeingCustomized, ToolClickEventArgs e )
		{
			string key = e.Tool.Key;
			if ( key == null || !key.StartsWith( NewToolKeyPrefix ) )
				return;

			Guid toolID = new Guid( key.Substring( NewToolKeyPrefix.Length ) );

			foreach ( DictionaryEntry entry in UltraToolbarsManager.ToolTypes )
			{
				ToolDefinition definition = entry.Value as ToolDefinition;
				if ( definition == null || definition.ToolID != toolID )
					continue;

				string newKey = ImportMainMenuDialog.GetUniqueKey( managerBeingDesigned.Tools, definition.InstanceNameBase );
				ToolBase tool = definition.ToolProvider.CreateToolInstance( toolID, newKey );
				if ( tool == null )
					return;

				managerBeingDesigned.Tools.Add( tool );
				customizer.OnNewToolAdded( tool );
				return;
			}
		}

		/// <summary>
		/// Builds the designer's menu for a tool: delete it, start a group with it, its size on a ribbon, remove its
		/// image, and (for a control container tool) the control it holds.
		/// </summary>
		internal static void InitializeEditToolPopupMenu( UltraToolbarsManager internalManager, ToolBase toolBeingEdited, bool createMenu, bool designMode )
		{
			PopupMenuTool menu = GetMenu( internalManager, EditToolMenuKey );
			menu.Tools.Clear();

			AddMenuItem( internalManager, menu, DeleteToolKey, GetText( "DesignerMenu_Delete", "Delete" ), false );

			StateButtonTool beginGroup = (StateButtonTool)AddMenuItem( internalManager, menu, BeginGroupKey, GetText( "DesignerMenu_BeginGroup", "Begin a Group" ), true );
			beginGroup.Checked = toolBeingEdited.InstanceProps.IsFirstInGroup;

			if ( toolBeingEdited.OwnerIsRibbonGroup )
			{
				StateButtonTool large = (StateButtonTool)AddMenuItem( internalManager, menu, RibbonSizeLargeKey, GetText( "DesignerMenu_RibbonSizeLarge", "Large" ), true );
				large.Checked = toolBeingEdited.InstanceProps.PreferredSizeOnRibbon == RibbonToolSize.Large;

				StateButtonTool normal = (StateButtonTool)AddMenuItem( internalManager, menu, RibbonSizeNormalKey, GetText( "DesignerMenu_RibbonSizeNormal", "Normal" ), true );
				normal.Checked = toolBeingEdited.InstanceProps.PreferredSizeOnRibbon == RibbonToolSize.Normal;
				menu.Tools[ RibbonSizeLargeKey ].InstanceProps.IsFirstInGroup = true;
			}

			AddMenuItem( internalManager, menu, RemoveImageKey, GetText( "DesignerMenu_RemoveImage", "Remove Image" ), false ).InstanceProps.IsFirstInGroup = true;

			ControlContainerTool controlTool = toolBeingEdited as ControlContainerTool;
			Form form = toolBeingEdited.ToolbarsManager != null ? toolBeingEdited.ToolbarsManager.FindForm() : null;

			if ( controlTool != null && form != null )
			{
				bool first = true;

				foreach ( Control control in form.Controls )
				{
					if ( control is UltraToolbarsDockArea || string.IsNullOrEmpty( control.Name ) )
						continue;

					StateButtonTool item = (StateButtonTool)AddMenuItem( internalManager, menu, ControlKeyPrefix + control.Name, control.Name, true );
					item.Checked = controlTool.Control == control;

					if ( first )
						menu.Tools[ ControlKeyPrefix + control.Name ].InstanceProps.IsFirstInGroup = true;

					first = false;
				}
			}
		}

		/// <summary>
		/// Handles the delete and begin group items of a tool's designer menu.
		/// </summary>
		internal static bool ProcessEditToolPopupMenuClick( ToolBase toolBeingEdited, bool designMode, ToolClickEventArgs e )
		{
			if ( toolBeingEdited == null )
				return false;

			switch ( e.Tool.Key )
			{
				case DeleteToolKey:
					if ( toolBeingEdited.ParentCollection != null )
						toolBeingEdited.ParentCollection.Remove( toolBeingEdited );
					return true;

				case BeginGroupKey:
					toolBeingEdited.InstanceProps.IsFirstInGroup = !toolBeingEdited.InstanceProps.IsFirstInGroup;
					return true;
			}

			return false;
		}

		/// <summary>
		/// Handles the ribbon size items of a tool's designer menu.
		/// </summary>
		internal static bool ProcessRibbonSizeMenuClick( ToolBase toolBeingEdited, bool designMode, ToolClickEventArgs e )
		{
			if ( toolBeingEdited == null )
				return false;

			switch ( e.Tool.Key )
			{
				case RibbonSizeLargeKey:
					toolBeingEdited.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
					return true;

				case RibbonSizeNormalKey:
					toolBeingEdited.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Normal;
					return true;
			}

			return false;
		}

		/// <summary>
		/// Handles the remove image item of a tool's designer menu.
		/// </summary>
		internal static bool ProcessToolImagesMenuClick( ToolBase toolBeingEdited, bool designMode, ToolClickEventArgs e )
		{
			if ( toolBeingEdited == null || e.Tool.Key != RemoveImageKey )
				return false;

			toolBeingEdited.SharedProps.AppearancesSmall.Appearance.Image = null;
			toolBeingEdited.SharedProps.AppearancesLarge.Appearance.Image = null;
			return true;
		}

		/// <summary>
		/// Handles the control items of a control container tool's designer menu: the control picked goes into the
		/// tool.
		/// </summary>
		internal static bool ProcessControlListPopupMenuClick( ToolBase toolBeingEdited, bool designMode, ToolClickEventArgs e )
		{
			ControlContainerTool controlTool = toolBeingEdited as ControlContainerTool;
			string key = e.Tool.Key;

			if ( controlTool == null || key == null || !key.StartsWith( ControlKeyPrefix ) )
				return false;

			Form form = controlTool.ToolbarsManager != null ? controlTool.ToolbarsManager.FindForm() : null;
			Control[] controls = form != null ? form.Controls.Find( key.Substring( ControlKeyPrefix.Length ), false ) : new Control[ 0 ];

			if ( controls.Length > 0 )
				controlTool.Control = controls[ 0 ];

			return true;
		}

		/// <summary>
		/// A tool's designer menu closed: the tool is drawn again without the menu's highlight.
		/// </summary>
		internal static void ProcessEditToolPopupMenuCloseUp( ToolBase toolBeingEdited, bool designMode, ToolDropdownEventArgs e )
		{
			if ( toolBeingEdited == null || e.Tool.Key != EditToolMenuKey )
				return;

			UIElement element = toolBeingEdited.UIElement;
			if ( element != null )
				element.Invalidate();
		}

		private static PopupMenuTool GetMenu( UltraToolbarsManager manager, string key )
		{
			if ( manager.Tools.Exists( key ) )
				return (PopupMenuTool)manager.Tools[ key ];

			PopupMenuTool menu = new PopupMenuTool( key );
			manager.Tools.Add( menu );
			return menu;
		}

		/// <summary>
		/// Adds a button (or a state button) with the caption to the menu, making its root tool when needed.
		/// </summary>
		private static ToolBase AddMenuItem( UltraToolbarsManager manager, PopupMenuTool menu, string key, string caption, bool isStateButton )
		{
			if ( !manager.Tools.Exists( key ) )
			{
				ToolBase rootTool = isStateButton ? (ToolBase)new StateButtonTool( key ) : new ButtonTool( key );
				manager.Tools.Add( rootTool );
			}

			manager.Tools[ key ].SharedProps.Caption = caption;
			return menu.Tools.AddTool( key );
		}

		/// <summary>
		/// The resource string <paramref name="resourceName"/>, or <paramref name="defaultText"/> when there is none.
		/// </summary>
		internal static string GetText( string resourceName, string defaultText )
		{
			string text = SR.GetString( resourceName );
			return string.IsNullOrEmpty( text ) ? defaultText : text;
		}

		#endregion Design-Time Tool Menus

		#region Item Access

		/// <summary>
		/// The items of a list box, a combo box or an editor that has an Items collection.
		/// </summary>
		private static IList GetItems( Control control )
		{
			if ( control is ListBox )
				return ( (ListBox)control ).Items;

			if ( control is ComboBox )
				return ( (ComboBox)control ).Items;

			PropertyInfo itemsProperty = control != null ? control.GetType().GetProperty( "Items" ) : null;
			return itemsProperty != null ? itemsProperty.GetValue( control, null ) as IList : null;
		}

		/// <summary>
		/// The object an item stands for: the item itself, or its data value when it is a value list item.
		/// </summary>
		private static object GetItemValue( object item )
		{
			PropertyInfo dataValue = item != null && !( item is CategoryWrapper ) ? item.GetType().GetProperty( "DataValue" ) : null;
			return dataValue != null ? dataValue.GetValue( item, null ) : item;
		}

		#endregion Item Access
	}
}
