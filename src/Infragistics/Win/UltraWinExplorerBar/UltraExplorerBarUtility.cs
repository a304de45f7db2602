#region Using directives

using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics;
using Infragistics.Win.UltraWinTabs;
using Infragistics.Shared;
using System.Security;
using System.Security.Permissions;
using Infragistics.Win.Design;


#endregion // Using directives



namespace Infragistics.Win.UltraWinExplorerBar
{
	#region UltraExplorerBarUtility Class

	/// <summary>
	/// Various utility static methods.
	/// </summary>
	internal class UltraExplorerBarUtility
	{
		#region Constants

		// Constants for properties that deal with images.
		//
		internal const AppearancePropFlags ImageProperties = 
            AppearancePropFlags.Image |
			AppearancePropFlags.ImageBackground | 
			AppearancePropFlags.ImageBackgroundDisabled;

		#endregion // Constants

		#region Constructor

		internal UltraExplorerBarUtility( )
		{
		}

		#endregion // Constructor

		#region ContextMenuItemType To MergeOrder

		
		/// <summary>
		/// Maps a built-in context menu command to its merge order, an offset from
		/// UltraExplorerBar.MENUITEM_ID_BASE. The offsets must stay in step with
		/// MergeOrderToContextMenuItemType, which subtracts the same base and casts the remainder
		/// back to the enum.
		/// </summary>
		internal static int ContextMenuItemTypeToMergeOrder( ContextMenuItemType contextMenuItemType )
		{
			switch ( contextMenuItemType )
			{
				case ContextMenuItemType.AddGroup:
					return 1 + UltraExplorerBar.MENUITEM_ID_BASE;
				case ContextMenuItemType.RemoveGroup:
					return 2 + UltraExplorerBar.MENUITEM_ID_BASE;
				case ContextMenuItemType.RenameGroup:
					return 3 + UltraExplorerBar.MENUITEM_ID_BASE;
				case ContextMenuItemType.AddItem:
					return 4 + UltraExplorerBar.MENUITEM_ID_BASE;
				case ContextMenuItemType.RemoveItem:
					return 5 + UltraExplorerBar.MENUITEM_ID_BASE;
				case ContextMenuItemType.RenameItem:
					return 6 + UltraExplorerBar.MENUITEM_ID_BASE;
				case ContextMenuItemType.SmallImages:
					return 7 + UltraExplorerBar.MENUITEM_ID_BASE;
				case ContextMenuItemType.SmallImagesWithText:
					return 8 + UltraExplorerBar.MENUITEM_ID_BASE;
				case ContextMenuItemType.LargeImages:
					return 9 + UltraExplorerBar.MENUITEM_ID_BASE;
				case ContextMenuItemType.LargeImagesWithText:
					return 10 + UltraExplorerBar.MENUITEM_ID_BASE;
				case ContextMenuItemType.LargeImagesWithTextBelow:
					return 11 + UltraExplorerBar.MENUITEM_ID_BASE;
                case ContextMenuItemType.NavigationPaneOptions:
                    return 14 + UltraExplorerBar.MENUITEM_ID_BASE;
                case ContextMenuItemType.OpenInNewWindow:
                    return 16 + UltraExplorerBar.MENUITEM_ID_BASE;
			}

			// Any type without an offset, including UnknownOrUserDefined, gets the bare base.
			// MergeOrderToContextMenuItemType then gives UnknownOrUserDefined for it unless some
			// enum member has the value zero.
			return UltraExplorerBar.MENUITEM_ID_BASE;
			
		}

		#endregion // ContextMenuItemType To MergeOrder

		#region DarkenColor

		/// <summary>
		/// Subtracts amount from each of R, G and B, clamping at 0, and keeps alpha. For example
		/// (A=255, 10, 100, 200) with amount 50 gives (255, 0, 50, 150). A negative amount would
		/// push channels above 255, which Color.FromArgb rejects.
		/// </summary>
		internal static Color DarkenColor( Color color, int amount )
		{
			return Color.FromArgb( 
				color.A,
                Math.Max( color.R - amount, 0 ), 
				Math.Max( color.G - amount, 0 ),
				Math.Max( color.B - amount, 0 ) );
		}

		#endregion // DarkenColor

		#region GetContainedActiveControl

		/// <summary>
		/// Returns the innermost focused control if it sits inside explorerBar, otherwise null. The
		/// UI permission is asserted first where allowed. If it is still denied, the
		/// SecurityException is treated as "no contained control" instead of being passed to the
		/// caller.
		/// </summary>
		internal static Control GetContainedActiveControl( UltraExplorerBar explorerBar )
		{
			try
			{
				UIPermission permission = new UIPermission( UIPermissionWindow.AllWindows );
				if ( Utilities.CanAssert )
					permission.Assert();

				return GetContainedActiveControlUnsafe( explorerBar );
			}
			catch ( SecurityException )
			{
				return null;
			}
		}

        /// <summary>
        /// Descends the ActiveControl chain from the containing container control to the deepest
        /// control that has focus. The loop stops at the first control that is not itself an
        /// IContainerControl.
        /// </summary>
        private static Control GetContainedActiveControlUnsafe( UltraExplorerBar explorerBar )
		{
			Control activeControl = null;

			// first get the containing form
			//
			IContainerControl code = explorerBar.GetContainerControl( );
            while (null != code && null != code.ActiveControl)
            {
                activeControl = code.ActiveControl;
                code = activeControl as IContainerControl;
            }

            // If the active control is inside the ultra explorer bar, then keep giving
            // preference to it. For example, while editing a text box tool inside the
            // explorer bar, show the appearance of that text box tool as opposed to the
            // explorer bar appearance.
            // Make sure the active control is inside the ultra explorer bar.
            //
            // --------------------------------------------------------------------------
            Control parent = null != activeControl ? activeControl.Parent : null;
            // Walks up the parent chain. The loop ends either at explorerBar or at a top-level
            // control whose Parent is null.
            while ( null != parent && parent != explorerBar )
                parent = parent.Parent;
            // If we are here because the parent is null, the parent would be null even
            // when it is not inside the ultra explorer bar. So do explicit check.
            //
            if ( null != parent )
                return activeControl;
            else
                return null;
            // --------------------------------------------------------------------------
		}

		#endregion // GetContainedActiveControl

		#region GetControlBounds

		/// <summary>
		/// Returns the bounds of targetControl in explorerBar client coordinates. On a
		/// SecurityException it gives Rectangle.Empty, so callers must treat an empty rectangle as
		/// "unknown".
		/// </summary>
		internal static Rectangle GetControlBounds( UltraExplorerBar explorerBar, Control targetControl )
		{
			try
			{
				UIPermission permission = new UIPermission( UIPermissionWindow.AllWindows );
				if ( Utilities.CanAssert )
					permission.Assert();

				return GetControlBoundsUnsafe( explorerBar, targetControl );
			}
			catch ( SecurityException )
			{
				return Rectangle.Empty;
			}
		}

        private static Rectangle GetControlBoundsUnsafe( UltraExplorerBar explorerBar, Control targetControl )
		{
			// Bounds is in the coordinate space of targetControl.Parent, so it is converted to
			// screen space first and then into explorerBar's client space. A control with no
			// parent causes a NullReferenceException here. Only SecurityException is caught by the
			// caller.
			Rectangle controlBounds = targetControl.Bounds;
			controlBounds = targetControl.Parent.RectangleToScreen( controlBounds );
			controlBounds = explorerBar.RectangleToClient( controlBounds );

			return controlBounds;
		}

		#endregion // GetControlBounds

		#region GetDefaultItemHotTrackStyle

		/// <summary>
		/// An item not yet attached to an explorer bar gets NoHighlight. The same result comes for
		/// any style not listed below.
		/// </summary>
		internal static ItemHotTrackStyle GetDefaultItemHotTrackStyle( UltraExplorerBarItem item )
		{
			if ( null == item.ExplorerBar )
				return ItemHotTrackStyle.NoHighlight;

			UltraExplorerBarStyle style = item.ExplorerBar.Style;

			switch ( style )
			{
				case UltraExplorerBarStyle.ExplorerBar:
					return ItemHotTrackStyle.HighlightText;
				case UltraExplorerBarStyle.Listbar:
					return ItemHotTrackStyle.HighlightImage;
				case UltraExplorerBarStyle.Toolbox:
				// Style that renders the Toolbox look of VS.NET 2005.
				// 
				case UltraExplorerBarStyle.VisualStudio2005Toolbox:
					return ItemHotTrackStyle.HighlightEntireItem;
				case UltraExplorerBarStyle.OutlookNavigationPane:
					return ItemHotTrackStyle.HighlightImage;
				default:
					return ItemHotTrackStyle.NoHighlight;
            }

		}

		#endregion // GetDefaultItemHotTrackStyle

		#region GetDefaultItemStyle

		/// <summary>
		/// An item not yet attached to an explorer bar gets Button. Both Toolbox styles make items
		/// state buttons by default. This mapping is repeated in the overload that takes the
		/// explorer bar and must be kept identical to it.
		/// </summary>
		internal static ItemStyle GetDefaultItemStyle( UltraExplorerBarItem item )
		{
			if ( null == item.ExplorerBar )
				return ItemStyle.Button;

			UltraExplorerBarStyle style = item.ExplorerBar.Style;

			switch ( style )
			{
				case UltraExplorerBarStyle.ExplorerBar:
				case UltraExplorerBarStyle.Listbar:
				case UltraExplorerBarStyle.OutlookNavigationPane:
					return ItemStyle.Button;
				case UltraExplorerBarStyle.Toolbox:
				// Style that renders the Toolbox look of VS.NET 2005.
				// 
				case UltraExplorerBarStyle.VisualStudio2005Toolbox:
					return ItemStyle.StateButton;
				default:
					return ItemStyle.Button;
			}
		}

		/// <summary>
		/// Same mapping as the item overload, but it accepts a null explorer bar directly.
		/// </summary>
		internal static ItemStyle GetDefaultItemStyle( UltraExplorerBar explorerBar )
		{
			if ( null == explorerBar )
				return ItemStyle.Button;

			UltraExplorerBarStyle style = explorerBar.Style;

			switch ( style )
			{
				case UltraExplorerBarStyle.ExplorerBar:
				case UltraExplorerBarStyle.Listbar:
				case UltraExplorerBarStyle.OutlookNavigationPane:
					return ItemStyle.Button;
				case UltraExplorerBarStyle.Toolbox:
				// Style that renders the Toolbox look of VS.NET 2005.
				// 
				case UltraExplorerBarStyle.VisualStudio2005Toolbox:
					return ItemStyle.StateButton;
				default:
					return ItemStyle.Button;
			}
		}

		#endregion // GetDefaultItemStyle

		#region GetDefaultGroupStyle

		/// <summary>
		/// A group without an explorer bar gets SmallImagesWithText, and so does every style except
		/// Listbar.
		/// </summary>
		internal static GroupStyle GetDefaultGroupStyle( UltraExplorerBarGroup group )
		{
			if ( null == group.ExplorerBar )
				return GroupStyle.SmallImagesWithText;

			UltraExplorerBarStyle style = group.ExplorerBar.Style;

			switch ( style )
			{
				case UltraExplorerBarStyle.ExplorerBar:
				case UltraExplorerBarStyle.Toolbox:
				// Style that renders the Toolbox look of VS.NET 2005.
				// 
				case UltraExplorerBarStyle.VisualStudio2005Toolbox:
					return GroupStyle.SmallImagesWithText;
				case UltraExplorerBarStyle.Listbar:
					return GroupStyle.LargeImagesWithTextBelow;
                case UltraExplorerBarStyle.OutlookNavigationPane:
                    return GroupStyle.SmallImagesWithText;
                default:
					return GroupStyle.SmallImagesWithText;
			}

		}

		#endregion // GetDefaultGroupStyle

		#region GetGroupUIElement

		/// <summary>
		/// Returns null when the group is null or detached.
		/// </summary>
		internal static GroupUIElement GetGroupUIElement( UltraExplorerBarGroup group )
		{
			if ( null == group || null == group.ExplorerBar )
				return null;

			// In outlook navigation pane if a collapsed group (navigation area group that is
			// replicated at the bottom of the explorer bar) is current, then we need to 
			// look at the group when it's in the expanded state because the user's use
			// case is in that state.
			// 
			if ( group.ExplorerBar.IsOutlookNavigationPaneStyle && group.Selected )
				return group.ExplorerBar.NavigationCurrentGroupAreaUIElement;

			// In other cases this is the group's own element, which can still be null if it has
			// not been created.
			return group.UIElement;
		}

		#endregion // GetGroupUIElement

		#region GetThemedActiveGroupHeaderColor

		/// <summary>
		/// Each GetThemed* helper returns the XP Explorer theme value when themes are active,
		/// otherwise a fixed system colour or style. The result follows the current theme state and
		/// is not cached here.
		/// </summary>
		internal static Color GetThemedActiveGroupHeaderColor( UltraExplorerBar explorerBar )
		{
			if ( explorerBar.ThemesActive )
				return XPThemes.Explorer.ActiveGroupHeaderColor;

			return SystemColors.ControlText;
		}

		#endregion // GetThemedActiveGroupHeaderColor

		#region GetThemedActiveGroupItemColor

		internal static Color GetThemedActiveGroupItemColor( UltraExplorerBar explorerBar )
		{
			if ( explorerBar.ThemesActive )
				return XPThemes.Explorer.ActiveGroupItemColor;

			return SystemColors.ControlText;
		}

		#endregion // GetThemedActiveGroupItemColor

		#region GetThemedActiveSpecialGroupHeaderColor

		internal static Color GetThemedActiveSpecialGroupHeaderColor( UltraExplorerBar explorerBar )
		{
			if ( explorerBar.ThemesActive )
				return XPThemes.Explorer.ActiveSpecialGroupHeaderColor;

			return SystemColors.ControlText;
		}

		#endregion // GetThemedActiveSpecialGroupHeaderColor

		#region GetThemedBackgroundGradient

		internal static Color GetThemedBackgroundGradient( UltraExplorerBar explorerBar )
		{
			if ( explorerBar.ThemesActive )
				return XPThemes.Explorer.BackgroundGradient;
			
			return SystemColors.Window;
		}

		#endregion // GetThemedBackgroundGradient

		#region GetThemedBackgroundGradient2

		internal static Color GetThemedBackgroundGradient2( UltraExplorerBar explorerBar )
		{
			if ( explorerBar.ThemesActive )
				return XPThemes.Explorer.BackgroundGradient2;

			return SystemColors.Window;
		}

		#endregion // GetThemedBackgroundGradient2

		#region GetThemedBackgroundGradientStyle

		internal static GradientStyle GetThemedBackgroundGradientStyle( UltraExplorerBar explorerBar )
		{
			if ( explorerBar.ThemesActive )
				return XPThemes.Explorer.BackgroundGradientStyle;

			return GradientStyle.Vertical;
		}

		#endregion // GetThemedBackgroundGradientStyle

		#region GetThemedGroupBorderColor

		internal static Color GetThemedGroupBorderColor( UltraExplorerBar explorerBar )
		{
			if ( explorerBar.ThemesActive )
				return XPThemes.Explorer.GroupBorderColor;
			
			return SystemColors.Control;
		}

		#endregion // GetThemedGroupBorderColor

		#region GetThemedGroupFillColor

		internal static Color GetThemedGroupFillColor( UltraExplorerBar explorerBar )
		{
			if ( explorerBar.ThemesActive )
				return XPThemes.Explorer.GroupFillColor;
			
			return SystemColors.Window;
		}

		#endregion // GetThemedGroupFillColor

		#region GetThemedGroupHeaderColor

		internal static Color GetThemedGroupHeaderColor( UltraExplorerBar explorerBar )
		{
			if ( explorerBar.ThemesActive )
				return XPThemes.Explorer.GroupHeaderColor;
			
			return SystemColors.ControlText;
		}

		#endregion // GetThemedGroupHeaderColor

		#region GetThemedGroupItemColor

		internal static Color GetThemedGroupItemColor( UltraExplorerBar explorerBar )
		{
			if ( explorerBar.ThemesActive )
				return XPThemes.Explorer.GroupItemColor;

			return SystemColors.ControlText;
		}

		#endregion // GetThemedGroupItemColor

		#region GetThemedSpecialGroupHeaderColor

		internal static Color GetThemedSpecialGroupHeaderColor( UltraExplorerBar explorerBar )
		{
			if ( explorerBar.ThemesActive )
				return XPThemes.Explorer.SpecialGroupHeaderColor;
			
			return SystemColors.ControlText;
		}

		#endregion // GetThemedSpecialGroupHeaderColor

		#region LightenColor

		/// <summary>
		/// Mirror of DarkenColor: it adds amount per channel, clamps at 255 and keeps alpha. For
		/// example (255, 10, 100, 240) with amount 30 gives (255, 40, 130, 255).
		/// </summary>
		internal static Color LightenColor( Color color, int amount )
		{
			return Color.FromArgb( 
				color.A,
				Math.Min( color.R + amount, 255 ), 
				Math.Min( color.G + amount, 255 ),
				Math.Min( color.B + amount, 255 ) );
		}

		#endregion // LightenColor

		#region MergeOrder To ContextMenuItemType

		/// <summary>
		/// Inverse of ContextMenuItemTypeToMergeOrder. The switch only accepts known members, so
		/// any value that is not one of them becomes UnknownOrUserDefined. That includes offsets
		/// that were never assigned, such as 12 or 13.
		/// </summary>
		internal static ContextMenuItemType MergeOrderToContextMenuItemType( int mergeOrder )
		{
			ContextMenuItemType contextMenuItemType = (ContextMenuItemType)( mergeOrder - UltraExplorerBar.MENUITEM_ID_BASE );

			switch ( contextMenuItemType )
			{
				case ContextMenuItemType.AddGroup:
					return ContextMenuItemType.AddGroup;
				case ContextMenuItemType.RemoveGroup:
					return ContextMenuItemType.RemoveGroup;
				case ContextMenuItemType.RenameGroup:
					return ContextMenuItemType.RenameGroup;
				case ContextMenuItemType.AddItem:
					return ContextMenuItemType.AddItem;
				case ContextMenuItemType.RemoveItem:
					return ContextMenuItemType.RemoveItem;
				case ContextMenuItemType.RenameItem:
					return ContextMenuItemType.RenameItem;
				case ContextMenuItemType.SmallImages:
					return ContextMenuItemType.SmallImages;
				case ContextMenuItemType.SmallImagesWithText:
					return ContextMenuItemType.SmallImagesWithText;
				case ContextMenuItemType.LargeImages:
					return ContextMenuItemType.LargeImages;
				case ContextMenuItemType.LargeImagesWithText:
					return ContextMenuItemType.LargeImagesWithText;
				case ContextMenuItemType.LargeImagesWithTextBelow:
					return ContextMenuItemType.LargeImagesWithTextBelow;
                case ContextMenuItemType.NavigationPaneOptions:
                    return ContextMenuItemType.NavigationPaneOptions;
                case ContextMenuItemType.OpenInNewWindow:
                    return ContextMenuItemType.OpenInNewWindow;
			}

			return ContextMenuItemType.UnknownOrUserDefined;
		}

		#endregion // MergeOrder To ContextMenuItemType

		#region MergeAppearance

		// The passed in appearance flags are not stripped. The propertiesToStrip parameter
		// specifies the properties to leave out of the merge.
		//
		internal static void MergeAppearance( AppearanceBase appearance,
			ref AppearanceData appearanceData,
			ref AppearancePropFlags requestedProps,
			AppearancePropFlags propertiesToStrip )
		{
			// A null appearance leaves both appearanceData and requestedProps unchanged.
			if ( null != appearance )
			{
				// Save away the ones we are going to remove and add them back after calling
				// MergeData.
				//
				AppearancePropFlags removedFlags = requestedProps & propertiesToStrip;
				// The stripped flags are hidden from MergeData so it cannot fill them or clear
				// them. Afterwards they are put back, so the caller still sees them as unresolved
				// and can fill them from another source.
				requestedProps &= ~propertiesToStrip;

				appearance.MergeData( ref appearanceData, ref requestedProps );

				// Add the removed ones back because the app could still need them.
				//
				requestedProps |= removedFlags;
			}
		}

		#endregion // MergeAppearance
		
		#region RectMinusMargins

		/// <summary>
		/// Shrinks rect by margins on each side. Width and height are clamped at 0, but the origin
		/// still moves. For example, (0, 0, 10, 10) with margins of 8 on every side gives (8, 8, 0,
		/// 0).
		/// </summary>
		internal static System.Drawing.Rectangle RectMinusMargins( System.Drawing.Rectangle rect, Margins margins )
		{
			return new System.Drawing.Rectangle( rect.Left + margins.Left,
				rect.Top + margins.Top, 
				// make sure we don't go below zero
				//
				Math.Max(0, rect.Width - (margins.Left + margins.Right)), 
				Math.Max(0, rect.Height - (margins.Top + margins.Bottom)) );
		}

		#endregion // RectMinusMargins

		#region RectMinusPadding

		internal static System.Drawing.Rectangle RectMinusPadding( System.Drawing.Rectangle rect, Padding padding )
		{
			return new System.Drawing.Rectangle( rect.Left + padding.Left,
				rect.Top + padding.Top, 
				// make sure we don't go below zero
				//
				Math.Max(0, rect.Width - (padding.Left + padding.Right)), 
				Math.Max(0, rect.Height - (padding.Top + padding.Bottom)) );
		}

		#endregion // RectMinusPadding

		#region ResolveDefaultableBoolean

		/// <summary>
		/// Priority order: a non-Default primaryBool wins, then a non-Default secondaryBool, then
		/// defaultBool. Any value other than Default or True counts as false.
		/// </summary>
		internal static bool ResolveDefaultableBoolean( DefaultableBoolean primaryBool, DefaultableBoolean secondaryBool,
			bool defaultBool )
		{
			switch ( primaryBool )
			{
				case DefaultableBoolean.Default:
					switch ( secondaryBool )
					{
						case DefaultableBoolean.Default:
							return defaultBool;
						case DefaultableBoolean.True:
							return true;
						default:
							return false;
					}
				case DefaultableBoolean.True:
					return true;
				default:
					return false;
			}
		}

		#endregion  // ResolveDefaultableBoolean

		#region SetAppearanceHAlign

		/// <summary>
		/// Sets the alignment only when it was requested and no earlier appearance has set it. The
		/// flag is then cleared so later merges leave it alone. This gives precedence to whatever
		/// was merged first.
		/// </summary>
		internal static void SetAppearanceHAlign( 
			ref AppearanceData appData,
			ref AppearancePropFlags requestedProps,
			AppearancePropFlags propertyToSet,
			HAlign hAlign )
		{
			// propertyToSet is expected to be a single flag. If it matches no case, the flag is
			// still cleared from requestedProps without any value being written.
			if ( ( requestedProps & propertyToSet ) != 0 &&
				! appData.HasPropertyBeenSet( propertyToSet ) )
			{
				// apply the alignment to the appropriate property
				//
				switch ( propertyToSet )
				{
					case AppearancePropFlags.TextHAlign:
						appData.TextHAlign = hAlign;
						break;

					case AppearancePropFlags.ImageHAlign:
						appData.ImageHAlign = hAlign;
						break;
				}

				// remove the property from the requested bitmask
				//
				requestedProps &= ~propertyToSet;
			}
		}

		#endregion // SetAppearanceHAlign

		#region SetAppearanceVAlign

		internal static void SetAppearanceVAlign( 
			ref AppearanceData appData,
			ref AppearancePropFlags requestedProps,
			AppearancePropFlags propertyToSet,
			VAlign vAlign )
		{
			// Same rule as SetAppearanceHAlign: it fills the value only if it was requested and is
			// still unset, then clears the flag.
			if ( ( requestedProps & propertyToSet ) != 0 &&
				! appData.HasPropertyBeenSet( propertyToSet ) )
			{
				// apply the alignment to the appropriate property
				//
				switch ( propertyToSet )
				{
					case AppearancePropFlags.TextVAlign:
						appData.TextVAlign = vAlign;
						break;

					case AppearancePropFlags.ImageVAlign:
						appData.ImageVAlign = vAlign;
						break;
				}

				// remove the property from the requested bitmask
				//
				requestedProps &= ~propertyToSet;
			}
		}

		#endregion // SetAppearanceVAlign

		#region SetAppearanceAlpha

		internal static void SetAppearanceAlpha( 
			ref AppearanceData appData,
			ref AppearancePropFlags requestedProps,
			AppearancePropFlags propertyToSet,
			Alpha alpha )
		{
			// Same fill-if-unset rule. The flag is cleared even when propertyToSet is not one of
			// the alpha properties listed.
			if ( ( requestedProps & propertyToSet ) != 0 &&
				! appData.HasPropertyBeenSet( propertyToSet ) )
			{
				// apply the alpha to the appropriate property
				//
				switch ( propertyToSet )
				{
					case AppearancePropFlags.BackColorAlpha:
						appData.BackColorAlpha = alpha;
						break;
					case AppearancePropFlags.ForegroundAlpha:
						appData.ForegroundAlpha = alpha;
						break;
					case AppearancePropFlags.BorderAlpha:
						appData.BorderAlpha = alpha;
						break;
					case AppearancePropFlags.ImageAlpha:
						appData.ImageAlpha = alpha;
						break;
					case AppearancePropFlags.ImageBackgroundAlpha:
						appData.ImageBackgroundAlpha = alpha;
						break;
					case AppearancePropFlags.ThemedElementAlpha:
						appData.ThemedElementAlpha = alpha;
						break;
				}

				// remove the property from the requested bitmask
				//
				requestedProps &= ~propertyToSet;
			}
		}

		#endregion // SetAppearanceAlpha

		#region SetAppearanceColor

		internal static void SetAppearanceColor( 
			ref AppearanceData appData,
			ref AppearancePropFlags requestedProps,
			AppearancePropFlags propertyToSet,
			Color color )
		{
			// Same fill-if-unset rule as the other setters, applied to colour properties. Earlier
			// merges take precedence.
			if ( ( requestedProps & propertyToSet ) != 0 &&
				! appData.HasPropertyBeenSet( propertyToSet ) )
			{
				// apply the color to the appropriate property
				//
				switch ( propertyToSet )
				{
					case AppearancePropFlags.BackColor:
						appData.BackColor = color;
						break;
					case AppearancePropFlags.BackColor2:
						appData.BackColor2 = color;
						break;
					case AppearancePropFlags.BackColorDisabled:
						appData.BackColorDisabled = color;
						break;
					case AppearancePropFlags.BackColorDisabled2:
						appData.BackColorDisabled2 = color;
						break;
					case AppearancePropFlags.BorderColor:
						appData.BorderColor = color;
						break;
					case AppearancePropFlags.BorderColor3DBase:
						appData.BorderColor3DBase = color;
						break;
					case AppearancePropFlags.ForeColor:
						appData.ForeColor = color;
						break;
					case AppearancePropFlags.ForeColorDisabled:
						appData.ForeColorDisabled = color;
						break;
				}

				// remove the property from the requested bitmask
				//
				requestedProps &= ~propertyToSet;
			}
		}

		#endregion // SetAppearanceColor

		#region GetItemTextHeight

		/// <summary>
		/// Calculates the height necessary to hold an entire item text, given the specified width of item area.
		/// </summary>
		/// <param name="item">Item which we will use to figure out text and text appearance.</param>
		/// <param name="itemAreaWidth">The width of item text area.</param>
		/// <param name="appData">Item text appearance data.</param>
		/// <returns>The height necessary to hold the entire text within the passed in area width. If maximum lines is 1, then
		/// it's either the height necessary to display 1 line of text or wrap the text if it doesn't fit one line.</returns>
		internal static int GetItemTextHeight( UltraExplorerBarItem item, int itemAreaWidth, ref AppearanceData appData )
		{
			// itemAreaWidth is not used; the width comes from GetWidthAvailableForItemText.
			if ( null == item || null == item.ExplorerBar )
				return 0;
			
			int width = GetWidthAvailableForItemText( item, ref appData );
			
			Font font = item.ExplorerBar.Font;
			Font tmpFont = null;
			if ( appData.HasFontData )
			{
				// This font is owned here and disposed at the end. The explorer bar's own Font is
				// never disposed.
				tmpFont = appData.CreateFont( font );
				if ( null != tmpFont )
					font = tmpFont;
			}

			Graphics g = DrawUtility.GetCachedGraphics( item.ExplorerBar );

			Size textSizeSingleLine = GetSingleLineItemTextSize( item, ref appData );

			// calculate the height necessary for the text
			//
			int itemTextHeight = 0;
			// Wrapping is measured only when more than one line is allowed and the single-line
			// text does not fit. The height is capped at MaxLines lines. For example, with a
			// 15-pixel line, MaxLines 2 and wrapped text measuring 45, the result is 30.
			if ( item.SettingsResolved.MaxLines > 1 && textSizeSingleLine.Width >= width && null != item.Text && item.Text.Length > 0 )
			{
				// man it's costly, but what's worse, this is also called when
				// we actually draw the explorer bar to determine if we need the
				// arrows to scroll when in scrolling mode
				//
				SizeF textBoundSize = DrawUtility.MeasureString( g, item.Text, font, width, 
					DrawUtility.GetGdiDrawStringFlags( item.ExplorerBar ) );
				Size size = textBoundSize.ToSize( );
				itemTextHeight = Math.Min( textSizeSingleLine.Height * item.SettingsResolved.MaxLines, size.Height );
			}
			else
				itemTextHeight = textSizeSingleLine.Height;

			// The cached graphics and the temporary font are released on the normal path only. If
			// the measurement throws, they are not released.
			DrawUtility.ReleaseCachedGraphics( g );

			if ( null != tmpFont )
				tmpFont.Dispose( );

			return itemTextHeight;
		}

		#endregion // GetItemTextHeight

		#region GetSingleLineItemTextSize

		internal static Size GetSingleLineItemTextSize( UltraExplorerBarItem item, ref AppearanceData appData )
		{
			if ( null == item || null == item.ExplorerBar )
				return Size.Empty;

			Font font = item.ExplorerBar.Font;

			Font tmpFont = null;
			if ( appData.HasFontData )
			{
				tmpFont = appData.CreateFont( font );
				if ( null != tmpFont )
					font = tmpFont;
			}

			Graphics g = DrawUtility.GetCachedGraphics( item.ExplorerBar );
			
			// Get the text height
			//
			string text = null != item.Text && item.Text.Length > 0 ? item.Text : "Wj";
			SizeF textBoundSize = DrawUtility.MeasureString( g, text, font, DrawUtility.GetGdiDrawStringFlags( item.ExplorerBar ) );
			Size textSize = textBoundSize.ToSize( );
						
			DrawUtility.ReleaseCachedGraphics( g );

			if ( null != tmpFont )
				tmpFont.Dispose( );

			// Four pixels are added to the measured width as slack. The same widened width is
			// compared against the available width in GetItemTextHeight.
			return new Size( textSize.Width + 4, textSize.Height );
		}

		#endregion // GetSingleLineItemTextSize

		#region GetWidthAvailableForItemText

		/// <summary>
		/// Gets the max possible width for item item.
		/// </summary>
		/// <param name="item">Default item to use for calculating available width for item text.</param>
		/// <param name="appData">Appearance data to use for figuring out where image is positioned.</param>
		/// <returns>Returns the max possible width for item item.</returns>
		internal static int GetWidthAvailableForItemText( UltraExplorerBarItem item, ref AppearanceData appData )
		{
			// item.Group is dereferenced without a null check, so the item must belong to a group.
			if ( null == item || null == item.ExplorerBar )
				return 0;

			int width = item.Group.ItemAreaWidth;
			bool imageIsSide = true;
			
			// The image only takes horizontal space when it sits beside the text. That is not the
			// case with text below the image, with no image at all, or with a centred image.
			if ( GroupStyle.LargeImagesWithTextBelow == item.Group.SettingsResolved.Style 
				|| ( ! item.SettingsResolved.UseDefaultImage 
				&& null == appData.Image )
				|| HAlign.Center == appData.ImageHAlign )
				imageIsSide = false;
			
			// Account for the padding around the item text
			//
		    width -= item.ExplorerBar.Metrics.Item.TextPaddingHorzTotal;

            // Account for indent
            //
            width -= item.SettingsResolved.Indent;

			// If item has an image, then we need to account for the size of the image as
			// well since the image may be placed either before or after the text
			//
			if ( imageIsSide )
			{
				// Subtracts the image width, its own padding, and the gap on whichever side the
				// image sits. The result can be negative when the group is narrow.
				width -= item.ImageSize.Width + 
					item.ImagePadding.Left + item.ImagePadding.Right +
					( HAlign.Left == appData.ImageHAlign ?
							item.ExplorerBar.Metrics.Item.PaddingBetweenTextAndImage.Left :
							item.ExplorerBar.Metrics.Item.PaddingBetweenTextAndImage.Right );
			}

			return width;
		}
		

		#endregion // GetWidthAvailableForItemText

		#region GetWidthAvailableForHeaderText

		/// <summary>
		/// Starts from startWidth and subtracts the side image, the expansion indicator, the text
		/// padding, and the navigation-pane expansion button. The result is not clamped and may be
		/// negative.
		/// </summary>
		internal static int GetWidthAvailableForHeaderText( 
			UltraExplorerBarGroup group, int startWidth, ref AppearanceData appData, 
            bool isNavigationPaneHeader )
		{
			if ( null == group || null == group.ExplorerBar )
				return 0;

			UltraExplorerBar explorerBar = group.ExplorerBar;

			int width = startWidth;
			
			if ( null != appData.Image && ( HAlign.Left == appData.ImageHAlign ||
				HAlign.Right == appData.ImageHAlign ) )
				width -= explorerBar.GroupHeaderImageSize.Width 
					+ explorerBar.Metrics.Header.ImagePaddingHorzTotal;

			if ( explorerBar.IsExplorerBarStyle && group.SettingsResolved.ShowExpansionIndicator )
				width -= explorerBar.Metrics.Header.ExpandButtonSize.Width + 
					explorerBar.Metrics.Header.ExpandButtonPaddingHorzTotal;

			int textPadding = isNavigationPaneHeader ? 
                explorerBar.Metrics.Header.TextPaddingHorzTotalNavigationPaneHeader : 
				explorerBar.Metrics.Header.TextPaddingHorzTotal;

			// with an image at the side, use the padding between image and text instead
			//
			if ( null != appData.Image && ( HAlign.Left == appData.ImageHAlign ) )
				textPadding = explorerBar.Metrics.Header.PaddingBetweenTextAndImage.Left;
			else if ( null != appData.Image && ( HAlign.Right == appData.ImageHAlign ) )
				textPadding = explorerBar.Metrics.Header.PaddingBetweenTextAndImage.Right;

			width -= textPadding;

            // If navigation pane, we need to account for the extra expansion button close to
            // the header if visible
            //
            if (isNavigationPaneHeader && explorerBar.NavigationPaneExpansionButtonVisibleResolved)
                width -= explorerBar.NavigationPaneExpansionButtonUIElementSize.Width;

			return width;
		}

        #endregion // GetWidthAvailableForHeaderText

        #region ApplyTransparentColor

        internal static void ApplyTransparentColor(ImageUIElement imageElement, Color transparentColor)
        {
            // Color.Transparent is the "none" value here, and the existing ColorMaps are left
            // untouched. Any other colour replaces the whole ColorMaps array, discarding earlier
            // maps.
            if (transparentColor != Color.Transparent)
            {
                ColorMap[] maps = new ColorMap[] { new ColorMap() };
                maps[0].NewColor = Color.Transparent;
                maps[0].OldColor = transparentColor;

                imageElement.ColorMaps = maps;                
            }
        }

        #endregion //ApplyTransparentColor

        #region MapColor
        /// <summary>
        /// Replaces all existing colour maps on the element with this single mapping.
        /// </summary>
        internal static void MapColor(ImageUIElement imageElement, Color oldColor, Color newColor)
        {
            ColorMap[] maps = new ColorMap[] { new ColorMap() };
            maps[0].NewColor = newColor;
            maps[0].OldColor = oldColor;

            imageElement.ColorMaps = maps;        
        }
        #endregion //MapColor

        #region GetParentForm
        /// <summary>
        /// A control without a parent gives null straight away, even if the control is itself a
        /// form. Any failure also gives null.
        /// </summary>
        internal static Form GetParentForm(Control control)
        {
            if (control == null || control.Parent == null)
                return null;

            UIPermission permission = null;

            try
            {
                permission = new UIPermission(UIPermissionWindow.SafeTopLevelWindows);

                if (Utilities.CanAssert)
                    permission.Assert();
                return control.FindForm();
            }
            catch
            {
                //failed.. 
                return null;
            }
            finally
            {
                // Removes the assert on every path, so the elevated permission never outlives this
                // call.
                CodeAccessPermission.RevertAssert();
            }
        }
        #endregion //GetParentForm

        #region FocusControl

        /// <summary>
        /// Tries the managed Focus first. If that is denied, it uses the native focus call, but
        /// only when the control can take focus.
        /// </summary>
        internal static bool FocusControl(Control control)
        {
            try
            {
                return control.Focus();
            }
            catch (SecurityException)
            {
                // Focus the control through the native api if the permissions are insufficient 
                // to call control.Focus.
                try
                {
                    if (control.CanFocus)
                        NativeWindowMethods.SetFocusApi(control.Handle);
                }
                catch (SecurityException)
                {
                    // It just means we couldn't focus it this way either.
                }
            }

            // Report whether the control ended up focused.
            return control.Focused;
        }

        #endregion //FocusControl

        #region GetWeakReferenceTarget
        /// <summary>
        /// Returns the target of the weak reference or null if the reference is no longer valid.
        /// </summary>
        /// <param name="weakRef">Weak reference whose instance is to be returned.</param>
        internal static object GetWeakReferenceTarget(WeakReference weakRef)
        {
            try
            {
                // The target is read after the IsAlive check. It can still be collected in
                // between, so callers must still handle null.
                if (weakRef == null || weakRef.IsAlive == false)
                    return null;

                return weakRef.Target;
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }
        #endregion //GetWeakReferenceTarget

        #region GetDpi
        
        //Get the actual DpiX and DpiY property values.
        public static SizeF GetDpi( Control control )
        {
            SizeF Dpi = SizeF.Empty;
            
            if ( null != control )
            {
                Graphics formGraphics = control.CreateGraphics();
                try
                {
                    if (null != formGraphics)
                        Dpi = new SizeF( formGraphics.DpiX, formGraphics.DpiY );
                }
                finally
                {
                    if (formGraphics != null)
                        formGraphics.Dispose();
                }
            }
            
            return Dpi;
        }
        #endregion // GetDpi		

		#region XPHighlightLightColor

		internal static Color XPHighlightLightColor
		{
			get
			{
				// Derives a pale tint from the system highlight colour. Hue is scaled by 0.87,
				// brightness divided by 0.67 and saturation multiplied by 0.167, so the result
				// follows the user's highlight setting.
				return XPItemColor.ColorFromHLS( SystemColors.Highlight.GetHue( ) * 0.87f,
					SystemColors.Highlight.GetBrightness( ) / 0.67f,
					SystemColors.Highlight.GetSaturation( ) * 0.167f );
			}
		}

		#endregion // XPHighlightLightColor

        #region IsControlKeyDown

        internal static bool IsControlKeyDown
        {
            get 
            {
                // Reads the live keyboard state, not the state captured in any event.
                return ( Control.ModifierKeys & Keys.Control ) == Keys.Control;
            }
        }

        #endregion // IsControlKeyDown


    }

	#endregion // UltraExplorerBarUtility Class

}
