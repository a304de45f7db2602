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
