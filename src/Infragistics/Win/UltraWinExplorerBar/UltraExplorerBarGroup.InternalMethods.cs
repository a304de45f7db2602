/*
 * Resolves the default look of a group's item area, header and navigation overflow button for the
 * Visual Studio 2005 and Office 2007 styles, filling only the properties the caller still
 * requests. It also keeps the group's container control shown or hidden, tracks which child
 * control inside that container has focus, and scrolls the group's item rows in the listbar-like
 * styles. The header click handler decides between toggling Expanded, selecting the group and
 * ignoring a double click, then raises GroupClick. Changes reported by the items, item settings
 * and settings sub-objects dirty cached layout state and are forwarded as property change
 * notifications.
 */
namespace Infragistics.Win.UltraWinExplorerBar {
    using System;
    using System.Drawing;
    using System.Runtime.Serialization;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Security.Permissions;
    using Infragistics.Shared;
    
    
    /// <summary>
    /// Represents a single group of an UltraExplorerBar control.
    /// </summary>
    /// <remarks>
    /// 	<para class="body">An instance of the UltraExplorerBarGroup class represents a group within an UltraExplorerBar element.</para>
    /// </remarks>
    public partial class UltraExplorerBarGroup : Infragistics.Shared.KeyedSubObjectBase, System.Runtime.Serialization.ISerializable, Infragistics.Shared.ISelectableItem, Infragistics.Win.Notifications.INotificationBadgeProvider {
        
        #region ISerializable Implementation

		/// <summary>
		/// Fills the item area with a gradient from ToolboxItemAreaGradientLight (BackColor) to
		/// ToolboxItemAreaGradientDark (BackColor2), running horizontally. The innerArea flag does
		/// not change the result here.
		/// </summary>
		internal void ResolveRemainingItemAreaAppearanceDefaults_VisualStudio2005( ref AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps, bool innerArea )
		{
			// Nothing is requested, so there is nothing to resolve; the method also returns before
			// touching ExplorerBar.
			if ( 0 == requestedProps )
				return;

			// A group that is not attached to an explorer bar gets no defaults from this method.
			UltraExplorerBar eb = this.ExplorerBar;
			if ( null == eb )
				return;

            VisualStudio2005ColorTable colorTable = VisualStudio2005ColorTable.Colors;

			UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps, AppearancePropFlags.BackColor, colorTable.ToolboxItemAreaGradientLight );
			UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps, AppearancePropFlags.BackColor2, colorTable.ToolboxItemAreaGradientDark );
			
			// The gradient style is only written when the caller asked for it and the appearance
			// has no explicit value. Clearing the bit afterwards marks it as resolved in the
			// caller's flags.
			if ( ( AppearancePropFlags.BackGradientStyle & requestedProps ) != 0 )
			{
				if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) )
				{
					appearance.BackGradientStyle = GradientStyle.Horizontal;
					requestedProps &= ~AppearancePropFlags.BackGradientStyle;
				}
			}
		}

		
		/// <summary>
		/// Static because the result depends only on the hot-tracking and selected flags and the
		/// shared color table, not on any group state.
		/// </summary>
		internal static void ResolveRemainingNavigationOverflowButtonAppearanceDefaults_VisualStudio2005( ref AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps, bool isHotTracking, bool isSelected )
		{
			if ( 0 == requestedProps )
				return;

            VisualStudio2005ColorTable colorTable = VisualStudio2005ColorTable.Colors;

			if ( isHotTracking )
			{
				// Control.MouseButtons reads the live mouse state, so a hovered button shows the
				// pressed color while the left button is held down anywhere. For example, hovering
				// with the left button down and isSelected false still picks
				// ToolboxItemHotTrackingAndCheckedBackColor.
				if ( isSelected || MouseButtons.Left == ( Control.MouseButtons & MouseButtons.Left ) )
                    UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColor, colorTable.ToolboxItemHotTrackingAndCheckedBackColor);
				else
                    UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColor, colorTable.ToolboxItemHotTrackingBackColor);
			} 

			// Selection is checked after hot tracking, so the calls run from the most specific
			// state down to the transparent fallback below.
			if ( isSelected )
				UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps, AppearancePropFlags.BackColor, colorTable.ToolboxItemCheckedBackColor );

			// Transparent is the last back color offered when no hot or selected color was chosen.
			UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps, AppearancePropFlags.BackColor, Color.Transparent );
		}

		internal void ResolveRemainingItemAreaAppearanceDefaults_Office2007( ref AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps, bool innerArea )
		{
			if ( 0 == requestedProps )
				return;

            // Office 2007 uses one flat item area back color from the shared color table;
            // innerArea is not consulted.
            UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColor, Office2007ColorTable.Colors.OutlookNavPaneItemAreaBackcolor );
		}


		/// <summary>
		/// Chooses among four header looks: pressed or hot tracked, selected, the navigation pane
		/// header, and the plain header. The navigation pane header takes its own branch and
		/// returns early, so it never gets the plain header defaults further down.
		/// </summary>
		internal void ResolveRemainingHeaderAppearanceDefaults_Office2007( ref AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps, bool isHotTracking, bool isSelected, bool isNavigationPaneHeader )
		{ 
			if ( 0 == requestedProps )
				return;

			// The explorer bar may be null here; it is only passed to the DPI scaling of the font
			// size.
			UltraExplorerBar eb = this.ExplorerBar;

			// Hot tracking and selection colors are skipped for the navigation pane header, which
			// always uses the current group colors.
			if ( isHotTracking && ! isNavigationPaneHeader )
			{
				if ( isSelected || MouseButtons.Left == ( Control.MouseButtons & MouseButtons.Left ) )
				{
					// Pressed and hot headers put the dark shade in BackColor and the light shade
					// in BackColor2, while the navigation pane header below uses the reverse
					// order.
					UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps, AppearancePropFlags.BackColor, Office2007ColorTable.Colors.OutlookNavPanePressedGroupHeaderGradientDark );
					UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps, AppearancePropFlags.BackColor2, Office2007ColorTable.Colors.OutlookNavPanePressedGroupHeaderGradientLight );
					UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps, AppearancePropFlags.ForeColor, Office2007ColorTable.Colors.OutlookNavPanePressedGroupHeaderForecolor );
				}
				else
				{
					UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps, AppearancePropFlags.BackColor, Office2007ColorTable.Colors.OutlookNavPaneHotGroupHeaderGradientDark );
					UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps, AppearancePropFlags.BackColor2, Office2007ColorTable.Colors.OutlookNavPaneHotGroupHeaderGradientLight );
					UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps, AppearancePropFlags.ForeColor, Office2007ColorTable.Colors.OutlookNavPaneHotGroupHeaderForecolor );
				}
			}
			
			if ( isSelected && ! isNavigationPaneHeader )
			{
				UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps, AppearancePropFlags.BackColor, Office2007ColorTable.Colors.OutlookNavPaneSelectedGroupHeaderGradientDark );
				UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps, AppearancePropFlags.BackColor2, Office2007ColorTable.Colors.OutlookNavPaneSelectedGroupHeaderGradientLight );
				UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps, AppearancePropFlags.ForeColor, Office2007ColorTable.Colors.OutlookNavPaneSelectedGroupHeaderForecolor );
			}

			// The navigation pane header uses Arial, a vertical gradient and a larger bold font;
			// disabled colors fall back to the system Control and GrayText colors.
			if ( isNavigationPaneHeader )
			{
				UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps, AppearancePropFlags.BackColor, Office2007ColorTable.Colors.OutlookNavPaneCurrentGroupHeaderGradientLight );
				UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps, AppearancePropFlags.BackColor2, Office2007ColorTable.Colors.OutlookNavPaneCurrentGroupHeaderGradientDark );
				UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps, AppearancePropFlags.BackColorDisabled, System.Drawing.SystemColors.Control );
				UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps, AppearancePropFlags.ForeColor, Office2007ColorTable.Colors.OutlookNavPaneCurrentGroupHeaderForecolor );
				UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps, AppearancePropFlags.ForeColorDisabled, System.Drawing.SystemColors.GrayText );
                // Each default below follows the same steps: only if requested and not explicitly
                // set on the appearance, assign the value and clear the bit.
                if ((AppearancePropFlags.BackGradientStyle & requestedProps) != 0)
				{
					if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) )
					{
						appearance.BackGradientStyle = GradientStyle.Vertical;
						requestedProps &= ~AppearancePropFlags.BackGradientStyle;
					}
				}
				if ( ( AppearancePropFlags.FontName & requestedProps ) != 0 )
				{
					if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.FontName ) )
					{
						appearance.FontData.Name = "Arial";
						requestedProps &= ~AppearancePropFlags.FontName;
					}
				}
				if ( ( AppearancePropFlags.FontSize & requestedProps ) != 0 )
				{
					if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.FontSize ) )
					{
						// The nominal 13 point size is passed through DPI scaling for the explorer
						// bar before it is stored.
						appearance.FontData.SizeInPoints = DpiUtilities.ConvertToScaledDpi( eb, 13 );
						requestedProps &= ~AppearancePropFlags.FontSize;
					}
				}
				if ( ( AppearancePropFlags.FontBold & requestedProps ) != 0 )
				{
					if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.FontBold ) )
					{
						appearance.FontData.Bold = DefaultableBoolean.True;
						requestedProps &= ~AppearancePropFlags.FontBold;
					}
				}

				// Returning here keeps the Tahoma font, GlassTop37Bright gradient and hand cursor
				// of the plain header away from the navigation pane header.
				return;
			}

            // Plain headers that are neither hot, pressed, selected nor the navigation pane header
            // reach this point, as do hot or selected headers for properties still unresolved.
            UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColor, Office2007ColorTable.Colors.OutlookNavPaneGroupHeaderGradientDark );
			UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps, AppearancePropFlags.BackColor2, Office2007ColorTable.Colors.OutlookNavPaneGroupHeaderGradientLight );
			UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps, AppearancePropFlags.BackColorDisabled, System.Drawing.SystemColors.Control );
			UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps, AppearancePropFlags.ForeColor, Office2007ColorTable.Colors.OutlookNavPaneGroupHeaderForecolor );
			UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps, AppearancePropFlags.ForeColorDisabled, System.Drawing.SystemColors.GrayText );

            if ((AppearancePropFlags.BackGradientStyle & requestedProps) != 0)
			{
				if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) )
				{
					appearance.BackGradientStyle = GradientStyle.GlassTop37Bright;
					requestedProps &= ~AppearancePropFlags.BackGradientStyle;
				}
			}
			if ( ( AppearancePropFlags.FontName & requestedProps ) != 0 )
			{
				if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.FontName ) )
				{
					appearance.FontData.Name = "Tahoma";
					requestedProps &= ~AppearancePropFlags.FontName;
				}
			}
			if ( ( AppearancePropFlags.FontSize & requestedProps ) != 0 )
			{
				if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.FontSize ) )
				{
					// The plain header font is nominally 8.25 points before DPI scaling.
					appearance.FontData.SizeInPoints = DpiUtilities.ConvertToScaledDpi( eb, 8.25f );
					requestedProps &= ~AppearancePropFlags.FontSize;
				}
			}
			if ( ( AppearancePropFlags.FontBold & requestedProps ) != 0 )
			{
				if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.FontBold ) )
				{
					appearance.FontData.Bold = DefaultableBoolean.True;
					requestedProps &= ~AppearancePropFlags.FontBold;
				}
			}
			// Only plain headers default to the hand cursor; the navigation pane header returned
			// before this.
			if ( ( AppearancePropFlags.Cursor & requestedProps ) != 0 )
			{
				if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.Cursor ) )
				{
					appearance.Cursor = Cursors.Hand;
					requestedProps &= ~AppearancePropFlags.Cursor;
				}
			}
		}

		/// <summary>
		/// Same state order as the header: pressed or hot first, then selected, then the plain
		/// overflow button color with a GlassTop37 gradient.
		/// </summary>
		internal static void ResolveRemainingNavigationOverflowButtonAppearanceDefaults_Office2007( ref AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps, bool isHotTracking, bool isSelected )
		{
			if ( 0 == requestedProps )
				return;

			if ( isHotTracking )
			{
				// As with headers, a held left mouse button or the selected state turns hot
				// tracking into the pressed gradient.
				if ( isSelected || MouseButtons.Left == ( Control.MouseButtons & MouseButtons.Left ) )
				{
					UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps, AppearancePropFlags.BackColor, Office2007ColorTable.Colors.OutlookNavPanePressedOverflowButtonGradientDark );
					UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps, AppearancePropFlags.BackColor2, Office2007ColorTable.Colors.OutlookNavPanePressedOverflowButtonGradientLight );
				}
				else
				{
					UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps, AppearancePropFlags.BackColor, Office2007ColorTable.Colors.OutlookNavPaneHotOverflowButtonGradientDark );
					UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps, AppearancePropFlags.BackColor2, Office2007ColorTable.Colors.OutlookNavPaneHotOverflowButtonGradientLight );
				}
			} 
			
			if ( isSelected )
			{
				UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps, AppearancePropFlags.BackColor, Office2007ColorTable.Colors.OutlookNavPaneSelectedOverflowButtonGradientDark );
				UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps, AppearancePropFlags.BackColor2, Office2007ColorTable.Colors.OutlookNavPaneSelectedOverflowButtonGradientLight );
			}

			// Plain back color and disabled back color are offered last, after the hot and
			// selected states had their turn.
			UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps, AppearancePropFlags.BackColor, Office2007ColorTable.Colors.OutlookNavPaneOverflowButtonBackcolor );
			UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps, AppearancePropFlags.BackColorDisabled, System.Drawing.SystemColors.Control );
			

			if ( ( AppearancePropFlags.BackGradientStyle & requestedProps ) != 0 )
			{
				if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) )
				{
					appearance.BackGradientStyle = GradientStyle.GlassTop37;
					requestedProps &= ~AppearancePropFlags.BackGradientStyle;
				}
			}
		}
				
		/// <summary>
		/// The inner and outer item area resolvers pass the same hot-tracking, active, selected and
		/// large-image state to the shared helper and differ only in the final innerArea argument:
		/// true here, false in the outer version.
		/// </summary>
		internal void ResolveInnerItemAreaAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			this.ResolveItemAreaAppearanceHelper( ref appearance, ref requestedProps, 
				this.IsItemAreaHotTracking, this.Active, this.Selected, 
				this.IsDisplayingLargeImages, true );
		}

		internal void ResolveOuterItemAreaAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			this.ResolveItemAreaAppearanceHelper( ref appearance, ref requestedProps, 
				this.IsItemAreaHotTracking, this.Active, this.Selected, 
				this.IsDisplayingLargeImages, false );
		}

		/// <summary>
		/// Shows or hides the group's container control. At run time the explorer bar decides how
		/// to apply the change, or Visible is set directly when the group has no explorer bar. In
		/// design mode Visible is read and written through the component model property descriptor
		/// instead.
		/// </summary>
		internal void SetContainerControlVisibleStatus( bool makeVisible )
		{
			// if this is a control container then tell the group
			// to show the container. We need to do this because a group
			// in a collapsed state will have the container hidden,
			// and any sort of expansion has to make the container visible.
			//
			if ( this.IsControlContainer && this.Container != null )
			{
				// Also true when the group has no explorer bar at all, so a detached group still
				// toggles its container directly.
				if ( this.ExplorerBar == null || !this.ExplorerBar.IsDesignMode )
				{
					if ( this.ExplorerBar != null )
						this.ExplorerBar.SetContainerVisibility( this.Container, makeVisible );
					else
						this.Container.Visible = makeVisible;
				}

				else // somehow not guarded by IsDesignMode is resulting in Visible true when IsDesignMode.
				{
					// The property descriptor is looked up by the name "Visible" on the container,
					// and its current value is compared before anything is written.
					PropertyDescriptor visiblePD = System.ComponentModel.TypeDescriptor.GetProperties( this.Container )["Visible"];
					UltraExplorerBarContainerControl container = this.Container;
					bool isVisible = (bool)visiblePD.GetValue( container );

					try
					{
						// Check whether the property is being set to the same value. In design mode this causes property
						// changed notification issues.
						//
						if ( isVisible != makeVisible )
						{
							// When hiding, the container is also moved to the explorer bar's
							// hidden container location.
							visiblePD.SetValue( container, makeVisible );

							if ( false == makeVisible )
								container.Location = UltraExplorerBar.HiddenContainerControlLocation;
						}
					}
					catch ( Exception e)
					{
						// Only InvalidOperationException is swallowed; every other exception is
						// rethrown unchanged.
						if ( e is System.InvalidOperationException )
						{
							// Ignore the exception. Probably because we are unnecessarily trying to
							// refresh certain areas where we shouldn't be.
							// 
						}
						else
							throw;
					}
				}
			}
		}

		/// <summary>
		/// Called to drop the container control once the group no longer qualifies as a control
		/// container.
		/// </summary>
		internal void VerifyContainerControl( )
		{
			// Is this group still a control container? If not, destroy the container 
			// control
			//
			if (!this.IsControlContainer)
				this.DestroyContainerControl();
		}

		/// <summary>
		/// Convenience overload that always dirties the child elements after a scroll that moved
		/// something.
		/// </summary>
		internal void DoVerticalScroll_Listbar( ScrollEventType scrollType )
		{
			this.DoVerticalScroll_Listbar( scrollType, true );
		}

		/// <summary>
		/// Moves ItemScrollPosition, the row index of the topmost visible item row, for
		/// listbar-style scrolling. Decrements and First move toward row 0; increments and Last
		/// move toward the last row. okToDirty stays true unless a step is found to change nothing,
		/// and then no redraw is requested.
		/// </summary>
		internal void DoVerticalScroll_Listbar( ScrollEventType scrollType, bool dirtyChildElements )
		{
			if ( null == this.ExplorerBar )
				return;

			bool IsScrollingUp;

			switch( scrollType )
			{
				case ScrollEventType.SmallDecrement:
				case ScrollEventType.LargeDecrement:
					IsScrollingUp = true;
					break;
				default:
					// Only First counts as upward among the remaining types; Last, increments and
					// thumb events count as downward.
					IsScrollingUp = scrollType == ScrollEventType.First;
					break;
			}
            
			int itemAreaHeight = this.ItemAreaHeight;
			// Index of the last row; it is -1 when the group has no rows.
			int lastItemPos = this.VisibleItemsManager.RowHeights.Count - 1;
			bool okToDirty = true;

			switch( scrollType )
			{
				case ScrollEventType.SmallIncrement:
				case ScrollEventType.SmallDecrement:
					// A small step does nothing at the top, or when scrolling down while the last
					// item is already fully visible.
					if ( IsScrollingUp && this.ItemScrollPosition <=0 )
						okToDirty = false;
					else if (false == IsScrollingUp && this.IsLastItemFullyVisible )
						okToDirty = false;
					else
					{
                        if (IsScrollingUp)
							this.ItemScrollPosition--;
						else
							this.ItemScrollPosition++;

						// After the one-row step, a horizontal separator in column 0 is skipped by
						// continuing in the same direction until a non-separator row is found, the
						// lookup returns null, or row 0 or the last row is reached.
						UltraExplorerBarItem item = this.VisibleItemsManager.GetItemAtRowColumn( this.ItemScrollPosition, 0 );
						if ( null != item && item.IsHorizontalSeparator )
						{

							if ( IsScrollingUp )
							{
                                while (item.IsHorizontalSeparator)
								{
									this.ItemScrollPosition--;
									item = this.VisibleItemsManager.GetItemAtRowColumn( this.ItemScrollPosition, 0 );
									if ( null == item || 0 == this.ItemScrollPosition )
										break;
								}
							}
							else
							{
                                while(item.IsHorizontalSeparator)
								{
									this.ItemScrollPosition++;
									item = this.VisibleItemsManager.GetItemAtRowColumn( this.ItemScrollPosition, 0 );
									if ( null == item || this.ItemScrollPosition == this.VisibleItemsManager.RowHeights.Count - 1)
										break;
								}
							}
                        }
                    }
					break;
				case ScrollEventType.LargeDecrement:
				case ScrollEventType.LargeIncrement:
					{
						int itemHeight = 0;
                        if (IsScrollingUp)
						{
							if ( 0 == this.ItemScrollPosition )
								okToDirty = false;
							else
							{
								// Large decrement: rows above the current top are summed from the
								// nearest one upward. The first row that pushes the total past the
								// item area height is excluded, and the row after it becomes the
								// new top. Example: area 100, rows of 40, top 5: row 4 gives 40,
								// row 3 gives 80, row 2 gives 120, so the new top is 3.
								int y = 0;
								for( int i = this.ItemScrollPosition - 1; i >= 0; i-- )
								{
									itemHeight = (int)(this.VisibleItemsManager.RowHeights[ i ]);

									y += itemHeight;

									if ( y > itemAreaHeight )
									{
										i++;

										if ( i < this.ItemScrollPosition )
											this.ItemScrollPosition = i;
									
										break;
									}
									else if ( 0 == i && this.ItemScrollPosition > 0 )
										this.ItemScrollPosition = 0;
								}
							}
						}
						else
						{
                            // Large increment: rows are summed from the current top, and the row
                            // that makes the total exceed the area height, which is the partly
                            // hidden one, becomes the new top. Example: top 0, rows of 40, area
                            // 100: row 2 reaches 120, so the top becomes 2.
                            if (!this.IsLastItemFullyVisible)
							{
								itemHeight = 0;

								for( int i = this.ItemScrollPosition; i <= lastItemPos; i++ )
								{
									itemHeight += (int)(this.VisibleItemsManager.RowHeights[ i ]);

									if ( itemHeight > itemAreaHeight )
									{
										// Treat the topmost item in the navigation area
										// as the first visible item.
										//
										if ( i > this.ItemScrollPosition )
											this.ItemScrollPosition = i;
									
										break;
									}
								}
							}
						}
					}
					break;
				// Thumb events change no position here, yet okToDirty stays true, so the child
				// elements are still dirtied.
				case ScrollEventType.ThumbPosition:
					break;
				case ScrollEventType.ThumbTrack:
					break;
				// First jumps to row 0 and Last to the last row; either one is a no-op when the
				// position is already there.
				case ScrollEventType.First:
				case ScrollEventType.Last:
                    if (IsScrollingUp)
					{
						if ( 0 == this.ItemScrollPosition )
							okToDirty = false;
						else
							this.ItemScrollPosition = 0;
					}
					else
					{
						if ( this.ItemScrollPosition == lastItemPos )
							okToDirty = false;
						else
							this.ItemScrollPosition = lastItemPos;
					}
					break;
			}

			if ( okToDirty && dirtyChildElements )
			{
				UltraExplorerBar eb = this.ExplorerBar;

				if ( null != eb )
				{
					// While the navigation pane is collapsed, the items are drawn in the flyout,
					// so that element is dirtied instead of the main control's.
					if ( eb.IsNavigationPaneCollapsed )
						eb.NavigationPaneExpansionManager.DirtyFlyoutUIElement( );
					else
						eb.UIElement.DirtyChildElements(true);
				}
			}
		}

		/// <summary>
		/// In styles with scrollable groups every visible item counts, so the last one is returned.
		/// Otherwise rows are summed from ItemScrollPosition, and the first row that overflows the
		/// item area is excluded unless it is the top row itself. The row index is used directly as
		/// the index into VisibleItems.
		/// </summary>
		internal UltraExplorerBarItem LastFullyVisibleItem
		{
			get
			{
				if ( null == this.ExplorerBar )
					return null;

                if (this.ExplorerBar.CurrentStyleSupportsScrollableGroups)
                {
					if ( this.VisibleItems.Count > 0 )
						return this.VisibleItems[ this.VisibleItems.Count - 1 ];

					return null;
				}

                int itemAreaHeight = this.ItemAreaHeight;
				int lastItemPos = this.VisibleItemsManager.RowHeights.Count - 1;
				int index = this.ItemScrollPosition;

                int y = 0;

				for ( ; index <= lastItemPos; index++ )
				{
					int itemHeight = (int)(this.VisibleItemsManager.RowHeights[ index ]);

					y += itemHeight;

					// Example: top 2, rows of 40, area 100: rows 2 and 3 total 80, row 4 reaches
					// 120, so index steps back to 3. The top row is never stepped back past, even
					// if it alone overflows.
					if ( y > itemAreaHeight && index > this.ItemScrollPosition )
					{
						index--;
						break;
					}
				}

				// When all rows fit, the loop ends one past the last row and the index is brought
				// back to the last row.
				if ( index > lastItemPos )
					index = lastItemPos;

				return this.VisibleItems[ index ];
			}
		}
		/// <summary>
		/// In styles with scrollable groups the first visible item is returned; otherwise it is the
		/// item at the current scroll row.
		/// </summary>
		internal UltraExplorerBarItem FirstVisibleItem
		{
			get
			{
				if ( null == this.ExplorerBar )
					return null;

				if ( this.ExplorerBar.CurrentStyleSupportsScrollableGroups )
				{
					if ( this.VisibleItems.Count > 0 )
						return this.VisibleItems[ 0 ];

					return null;
				}

                return this.VisibleItems[this.ItemScrollPosition];
	    }
		}
		/// <summary>
		/// Only for non-Explorer-bar styles with at least one visible item. The scroll position is
		/// reset to 0 before the checked item, or the first visible item when nothing is checked,
		/// is asked to bring itself into view, so that call starts from the top.
		/// </summary>
		internal void EnsureCheckedItemOrFirstItemVisible()
		{
			if ( this.ExplorerBar.IsExplorerBarStyle )
				return;

			if ( 0 == this.VisibleItemsManager.VisibleItems.Count )
				return;

			// Reset the scroll position
			//
			this.ItemScrollPosition = 0;

			if (null == this.CheckedItem)
			{
				// The first item is visible by default
				//
				UltraExplorerBarItem firstItem = this.VisibleItemsManager.VisibleItems[0] as UltraExplorerBarItem;
				firstItem.EnsureItemInView();
			}
			else
				this.CheckedItem.EnsureItemInView();
		}

		/// <summary>
		/// Handles a click on the group header. It does nothing while the group is in edit mode,
		/// when it is disabled, or unless the last mouse-down on the header was the left button.
		/// That stored button is cleared first, so a repeated call without a new mouse-down does
		/// nothing.
		/// </summary>
		internal void DoHeaderClick()
		{
			if ( this.IsInEditMode == true )
				return;

			if ( !this.EnabledResolved )
				return;

			if ( MouseButtons.Left == this.lastMouseButtonDownOnHeader )
			{
				this.lastMouseButtonDownOnHeader = MouseButtons.None;

				// In ExplorerBar mode a double-click on the header toggles
				// the state of the group. Since we are still handling
				// the click event, this would cause the second click to get toggled
				// as well. So we track the time of the last mousedown to make sure
				// that this check doesn't occur within the system double-click time window.
				//
				if ( this.ExplorerBar.CurrentStyleSupportsExpandableGroups && this.CanBeModified )
				{
					if ( this.ExplorerBar.IsDesignMode || this.EnabledResolved )
					{
						// The time of the previous toggle attempt is compared with the system
						// double-click time. Example: with a 500 ms window, a second click 300 ms
						// later counts as a double click.
						TimeSpan timeSinceLastClick = DateTime.Now - this.lastMouseDownOnHeaderTime;
						this.lastMouseDownOnHeaderTime = DateTime.Now;
						bool doubleClicked = timeSinceLastClick.TotalMilliseconds <= SystemInformation.DoubleClickTime;						

						// Don't force the click to be ignored when we're in the explorer 
						// bar style.
						//
						if (doubleClicked && !this.ExplorerBar.IsExplorerBarStyle)
						{
							// ignore
							this.lastMouseDownOnHeaderTime = DateTime.MinValue;
							// A double click outside the Explorer bar style is ignored, and the
							// stored time is set to DateTime.MinValue so the next click is
							// measured as a fresh one.
							return;
						}

						// Check if they clicked on the expansion area so
						// we don't toggle here since the expansion indicator would
						// already have been toggled.
						//
						bool toggleExpandedState = true;

						// The current mouse position is hit-tested; a click that landed inside a
						// group expansion indicator element leaves Expanded alone.
						UIElement element = this.UIElement.ElementFromPoint( this.ExplorerBar.PointToClient( Control.MousePosition ) );
						GroupExpansionIndicatorUIElement expansionIndicatorElement = null;

						if ( null != element )
							expansionIndicatorElement = (GroupExpansionIndicatorUIElement)element.GetAncestor(typeof(GroupExpansionIndicatorUIElement));

						toggleExpandedState = null == expansionIndicatorElement;

						if (toggleExpandedState)
							// expand/collapse the group
							this.Expanded = !this.Expanded;
					}
				}
				
				// In the listbar, toolbox and Outlook navigation pane styles a click also makes
				// this group the explorer bar's selected group.
				if (this.ExplorerBar.IsListbarStyle || this.ExplorerBar.IsToolboxStyle || this.ExplorerBar.IsOutlookNavigationPaneStyle)
				{
					if ( this.ExplorerBar.IsDesignMode || this.EnabledResolved )
					{
						// activate this group (which doesn't toggle Expanded)
						//
						this.ExplorerBar.SelectedGroup = this;
					}
				}

				// GroupClick is raised for every accepted left click, after any toggle or
				// selection, in all styles.
				this.ExplorerBar.FireEvent( UltraExplorerBarEventIds.GroupClick, new GroupEventArgs( this ) );
			}
		}

		/// <summary>
		/// Applies to all items in the Items collection, not only the visible ones.
		/// </summary>
		internal void ResetImagePaddingSmall( )
		{
			foreach( UltraExplorerBarItem item in this.Items )
			{
				item.ResetImagePaddingSmall( );
			}
		}


		/// <summary>
		/// Only changes that come from this group's settings object invalidate the cached header
		/// height.
		/// </summary>
		private bool ShouldDirtyCachedHeaderHeight( PropChangeInfo propChange )
		{ 
			bool dirty = false;

			if ( propChange.Source == this.settings )
				dirty = true;

			return dirty;
		}

		internal void DirtyCachedHeaderHeight(  )
		{ 
			// -1 marks the cached header height as invalid.
			this.cachedHeaderHeight = -1;
		}

		internal bool HasContainerControl( )
		{
			return null != this.containerControl;
		}

		/// <summary> 
		/// Processes sub-object property notifications.
		/// </summary> 
		/// <param name="propChange">The notification information.</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange ) 
		{
			// The header height cache is cleared first; the source of the change then decides
			// which notification is forwarded.
			if (ShouldDirtyCachedHeaderHeight(propChange))
				this.cachedHeaderHeight = -1;

			if ( propChange.Source == this.CheckedItem )
			{
				this.NotifyPropChange( PropertyIds.CheckedItem, propChange );
            }
            else if ( propChange.Source == this.items )
			{
				// dirty the visible items on our own
				//
				this.VisibleItemsManager.VisibleItemsDirty = true;
				this.VisibleItemsManager.ActivateableItemsDirty = true;

				if ( null != this.ExplorerBar && this.ExplorerBar.CurrentStyleSupportsScrollableGroups )
				{
					// if the groups are scrollable and we don't need a scroll bar,
					// then make sure we verify the visible groups
					//
					if ( this.ExplorerBar.NeedScrollBar == false )
					{
						this.ExplorerBar.VisibleGroupsManager.VisibleGroupsDirty = true;
						this.ExplorerBar.VisibleGroupsManager.VerifyVisibleGroups( );
					}
				}

				if ( null != this.ExplorerBar )
					this.ExplorerBar.ActivateableGroupsAndItemsDirty = true;

				this.NotifyPropChange( PropertyIds.Items, propChange );
			}
            else if ( propChange.Source == this.itemSettings )
			{
				this.NotifyPropChange( PropertyIds.ItemSettings, propChange );
			}
			else if ( propChange.Source == this.settings )
			{
				// A change to the item area border style sets ItemPositionsVersion to -1, which no
				// valid version matches.
				if (null != propChange.FindPropId(PropertyIds.BorderStyleItemArea))
					this.ItemPositionsVersion = -1;

				// A style change resets scrolling to the first row, resets small image padding on
				// every item and rebuilds the visible items.
				if ( null != propChange.FindPropId( PropertyIds.Style ) )
				{
					// Scroll position needs to get reset
					//
					this.ItemScrollPosition = 0;
					this.ResetImagePaddingSmall( );
					this.VisibleItemsManager.VisibleItemsDirty = true;
				}

				// Dirty the sorted list of items.
				//
				if ( null != propChange.FindPropId( PropertyIds.ItemSort ) || null != propChange.FindPropId( PropertyIds.ItemSortComparer ) )
				{
					// Bumping the sort version, together with dirtying the visible items, makes
					// the sorted order of items out of date after ItemSort or ItemSortComparer
					// changes.
					this.itemSortVersion++;
					this.VisibleItemsManager.VisibleItemsDirty = true;
				}

				// Anything that causes the group to be redrawn should show the
				// container control again.
				//
				this.ContainerControlNeedsRefresh = true;
			
				this.NotifyPropChange( PropertyIds.Settings, propChange );
			}
		}

		/// <summary>
		/// Called when this object needs to be serialized.
		/// </summary>
		/// <param name="info">An instance of SerializationInfo to be populated.</param>
		/// <param name="context">The StreamingContext that indicates where the object is being serialized or deserialized to/from.</param>
    	[System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Flags=System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context) {
        }

		/// <summary>
		/// Throws an exception if the group cannot be modified.
		/// </summary>
		protected internal void VerifyCanBeModified( )
		{
			// Key and Tag setters call this before assigning, so an object that cannot be modified
			// rejects the change before base state is touched.
			if ( !this.CanBeModified )
				throw new NotSupportedException( Infragistics.Shared.SR.GetString( "LE_CannotModifyInheritedObject" ) );
		}

		/// <summary>
		/// Copies the container's new height into Settings.ContainerHeight and dirties the explorer
		/// bar's element tree. This only happens in styles with expandable groups, outside
		/// initialization and while IgnoreContainerControlResize is false. A collapsed group whose
		/// container is resized to 0 leaves the stored height unchanged, because the write needs
		/// the group expanded or a positive height.
		/// </summary>
		private void OnContainerControlResized(object sender, EventArgs e)
		{
			UltraExplorerBar eb = this.ExplorerBar;
			bool validControlContainerStyle = null != eb && eb.CurrentStyleSupportsExpandableGroups;
			bool ignoreResize = this.IgnoreContainerControlResize;
			bool initializing = null != eb && eb.IsInitializing;
			bool expanded = this.ExpandedResolved;

			UltraExplorerBarContainerControl container = sender as UltraExplorerBarContainerControl;

			// We should only care about this in a control container style, and not if we are
			// in the middle of doing a special refresh of the layout (ie. expanding/collapsing
			// ourselves)
			//
			if ( null != eb && null != container && validControlContainerStyle && !ignoreResize && !initializing )
			{
				// We resized the container, so we need to update the
				// groups container height property (ContainerHeight of settings),
				// also when the height is reset to 0.
				//
				if ( expanded || container.Height > 0 )
				{
					this.Settings.ContainerHeight = container.Height;

					UIElement uie = eb.UIElement;
					if ( null != uie )
						uie.DirtyChildElements(true);
				}
			}
		}

		/// <summary>
		/// Unhooks first, so calling this more than once never leaves the Enter and Leave handlers
		/// attached twice.
		/// </summary>
		private void HookContainerControlEnterAndLeaveEvents( )
		{
			if ( null != this.containerControl )
			{
				this.UnhookContainerControlEnterAndLeaveEvents( );

				this.containerControl.Enter += new EventHandler( this.OnContainerControlEnter );
				this.containerControl.Leave += new EventHandler( this.OnContainerControlLeave );			
			}
		}

		private void UnhookContainerControlEnterAndLeaveEvents( )
		{
			if ( null != this.containerControl )
			{
				this.containerControl.Enter -= new EventHandler( this.OnContainerControlEnter );
				this.containerControl.Leave -= new EventHandler( this.OnContainerControlLeave );			
			}
		}

		/// <summary>
		/// Marks the container as holding the focused control, then posts the lookup of which child
		/// actually has focus.
		/// </summary>
		private void OnContainerControlEnter( object sender, EventArgs e )
		{			
			this.containsActiveControl = true;

			this.PostMessageToHookActiveControl( );
		}

		/// <summary>
		/// Leaving the container clears the flag and the explorer bar's active control record, but
		/// only while the group is attached to an explorer bar.
		/// </summary>
		private void OnContainerControlLeave( object sender, EventArgs e )
		{
			if ( null != this.ExplorerBar )
			{
				this.containsActiveControl = false;

				this.ExplorerBar.ActiveControlInfo.Reset( );
			}
		}

		/// <summary>
		/// BeginInvoke queues HookActiveControlAsync on the explorer bar's message loop instead of
		/// running it inside the Enter or Leave handler; without a created handle nothing is
		/// queued.
		/// </summary>
		private void PostMessageToHookActiveControl( )
		{
			if ( null != this.ExplorerBar && this.ExplorerBar.IsHandleCreated )
			{
				this.ExplorerBar.BeginInvoke( new MethodInvoker( this.HookActiveControlAsync ) );
            }
		}
		
		/// <summary>
		/// Runs later, so it checks containsActiveControl again because the container may have lost
		/// focus since the call was posted. The Leave handler is moved from the previously recorded
		/// control to the newly found one, which is recorded together with this group.
		/// </summary>
		private void HookActiveControlAsync( )
		{
			if ( null == this.ExplorerBar )
				return;

			if ( !this.containsActiveControl )
				return;

			ActiveControlInfo activeControlInfo = this.ExplorerBar.ActiveControlInfo;

			// if we have one already then unhook it
			//
			if ( null != activeControlInfo.ActiveControl )
				activeControlInfo.ActiveControl.Leave -= new EventHandler( this.OnActiveControlInContainerLeave );

			Control activeControl = UltraExplorerBarUtility.GetContainedActiveControl( this.ExplorerBar );

			if ( null != activeControl )
			{
				activeControl.Leave += new EventHandler( this.OnActiveControlInContainerLeave );

				activeControlInfo.SetData( activeControl, this );

				// When the auto-scroll style asks for it, the explorer bar is scrolled so the
				// focused control is in view.
				if ( this.ExplorerBar.AutoScrollStyleResolved == AutoScrollStyle.BringActiveControlIntoView )
				{
					// bring the explorer bar into view (in case it's in a scrollable container)
					//
					this.ExplorerBar.EnsureActiveControlInView( );
				}
			}
			else
			{
				activeControlInfo.Reset( );
			}
		}

		/// <summary>
		/// When the tracked child loses focus, its handler and record are dropped and the lookup is
		/// posted again, so focus moving to another control inside the same container is picked up.
		/// </summary>
		private void OnActiveControlInContainerLeave( object sender, EventArgs e )
		{
			if ( null == this.ExplorerBar )
				return;

			ActiveControlInfo activeControlInfo = this.ExplorerBar.ActiveControlInfo;

			if ( null != activeControlInfo.ActiveControl )
			{
				activeControlInfo.ActiveControl.Leave -= new EventHandler( this.OnActiveControlInContainerLeave );

				activeControlInfo.Reset( );
			}

			this.PostMessageToHookActiveControl( );
		}

		#endregion

		#region Base overrides

		/// <summary>
		/// The unique key used with the Groups collection to identify an individual groups. (<b>Unavailable at design time</b>).
		/// </summary>
		public override string Key
		{
			get
			{
				return base.Key;
			}
			set
			{
				// Throws NotSupportedException before the key is changed when the group cannot be
				// modified.
				this.VerifyCanBeModified( );

				base.Key = value;
			}
		}

		/// <summary>
		/// User assigned data.
		/// </summary>
		/// <remarks>
		/// <p class="body">Use the <b>Tag</b> property to store any custom data associated with the current group.</p>
		/// </remarks>
		public override object Tag
		{
			get
			{
				return base.Tag;
			}
			set
			{
				// Same guard as Key: the group's CanBeModified state decides whether the tag may
				// change.
				this.VerifyCanBeModified();

				base.Tag = value;
			}
		}
		#endregion

		#region Base class overrides

		/// <summary>
		/// Returns a string representation of the item (theText property).
		/// </summary>
		/// <returns>The text associated with the item.</returns>
		/// <remarks>
		/// <p class="body">The ToString method is used to provide a base representation of an item. When invoked, this method returns the string assigned to the Text property of the group.</p>
		/// </remarks>
		public override string ToString( )
		{
			// Returns the group's Text, so lists and debuggers show the header text.
			return this.Text;
		}
		#endregion ToString

		#region ISelectableItem Members

		bool ISelectableItem.IsSelectable
		{
			get
			{ 
				// Selection follows the same rule as activation.
				return this.IsActivateable; 
			}
		}


		bool ISelectableItem.IsSelected
		{
			get	
			{ 
				if ( this.ExplorerBar == null )
					return false;

				// In the Visual Studio 2005 toolbox style, an enabled group that last received a
				// mouse-down reports itself as selected even when it is not active; all other
				// cases use Active.
				if ( this.ExplorerBar.IsVisualStudio2005ToolboxStyle && 
					this.EnabledResolved &&
					this.ExplorerBar.LastGroupToReceiveMouseDown == this )
				{
					return true;
				}

				return this.Active; 
			} 
		}

		#endregion
	}
}
