/*
 * Decides how tab borders, close buttons, spin buttons and minimum tab widths look and behave for
 * a tab manager, based on the resolved tab style, orientation, text orientation and selection or
 * hot-track state. DrawTabBorders is the main drawing path: it switches on StyleResolved and
 * either draws inline or hands off to style-specific helpers such as CalculateBorderDrawInfo,
 * DrawVisualStudio2005Tab and the Office ribbon routines. The drawing code borrows the Graphics
 * from UIElementDrawParams and puts back any smoothing, pixel-offset or clip setting it changes
 * before returning. Hot-tracking, selection and scroll state come from shared fields such as
 * hotTrackTabItem, selectedTabItem and the provider's tab states. Virtual members such as
 * AutoSelectTab, CanCloseTab, CloseButtonClick and the Create methods let derived managers supply
 * their own behavior.
 */
namespace Infragistics.Win.UltraWinTabs
{
	using System;
	using System.Diagnostics;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Security.Permissions;
	using System.Windows.Forms;
	using Infragistics.Shared;
	using Infragistics.Win;
	using Infragistics.Win.UltraWinScrollBar;
	using Infragistics.Win.AppStyling;

	public partial class TabManager : Infragistics.Shared.SubObjectBase, IToolTipItem
	{
		#region Constants

		#region MinTabWidth

		/// <summary>
		/// The minimal width of a tab, in pixels.
		/// </summary>
		private const int MinTabWidth = 6;

		/// <summary>
		/// The minimal width of a tab, in pixels, for the tab providers.
		/// </summary>
		internal const int DefaultMinTabWidth = MinTabWidth;

		#endregion // MinTabWidth

		#endregion // Constants

		#region Properties

		#region IsVerticalText
		/// <summary>
		/// Indicates whether the text orientation is vertical.
		/// </summary>
		protected internal bool IsVerticalText
		{
			get
			{
				// Only the two quarter-turn orientations count as vertical; Plus180 is rotated but
				// not vertical, and Plus270 is both vertical and rotated.
				TextOrientation resolvedTextOrientation = this.TextOrientationResolved;
				if ( TextOrientation.HorizontalPlus90 == resolvedTextOrientation ||
					TextOrientation.HorizontalPlus270 == resolvedTextOrientation )
					return true;
					
				return false;
			}
		}
		#endregion IsVerticalText

		#region IsRotatedText
		/// <summary>
		/// Indicates whether the text orientation is rotated text(text orientation not horizontal).
		/// </summary>
		protected internal bool IsRotatedText
		{
			get
			{
				// True for Plus180 and Plus270, the two orientations that IsRotatedText treats as
				// turned, so Plus90 text is vertical but not rotated.
				TextOrientation resolvedTextOrientation = this.TextOrientationResolved;
				if ( TextOrientation.HorizontalPlus180 == resolvedTextOrientation ||
					TextOrientation.HorizontalPlus270 == resolvedTextOrientation )
					return true;

				return false;
			}
		}
		#endregion IsRotatedText

		#region MinTabWidthResolved

		/// <summary>
		/// Returns the resolved minimal width of a tab, taking negative tab spacing into account.
		/// </summary>
		internal int MinTabWidthResolved
		{
			get
			{
				// A provider value of zero or less means "not set" and falls back to the 6 pixel
				// class constant.
				int minTabWidth = this.tabProvider.MinTabWidth;
				if ( minTabWidth <= 0 )
					minTabWidth = MinTabWidth;

				// With negative spacing, tabs overlap, so each tab is widened until at least 2
				// pixels stay clear of the overlap; for example provider width 0 becomes 6,
				// spacing -5 gives 6 + (-5) = 1, which is below 2, so the result is 2 - (-5) = 7.
				int tabSpacing = this.InterTabSpacingResolved;
				if ( tabSpacing < 0 && minTabWidth + tabSpacing < 2 )
					minTabWidth = 2 - tabSpacing;

				return minTabWidth;
			}
		}

		#endregion // MinTabWidthResolved

		#endregion Properties

		#region Utility Methods

		#region RemoveTabPadding
		/// <summary>
		/// Inflates the specified rect by the tab padding.
		/// </summary>
		/// <param name="rect"></param>
		internal void RemoveTabPadding( ref Rectangle rect )
		{
			// inflate element by tabinterior margins
			Size tabPadding = this.TabProvider.TabPadding;
			// Negative values shrink the rect, so each side moves inward by the padding; a 100x30
			// rect with padding (4,3) ends up 92x24, offset by 4 and 3.
			rect.Inflate( -tabPadding.Width, -tabPadding.Height );
		}
		#endregion RemoveTabPadding

		#region SetHotTrackTabItem

		/// <summary>
		/// Sets the hot track tab item.
		/// </summary>
		/// <param name="tabItem"></param>
		internal void SetHotTrackTabItem( ITabItem tabItem )
		{
			// A null or disabled tab clears hot-tracking rather than being stored, so only enabled
			// tabs can ever be the hot tab.
			ITabItem newHot = null;

			if ( tabItem != null && tabItem.Enabled )
				newHot = tabItem;

			// Nothing is invalidated when the hot tab is unchanged, which keeps repeated
			// mouse-move calls cheap.
			if ( newHot != this.hotTrackTabItem )
			{
				this.hotTrackTabItem = newHot;

				// If the tab highlight element is used, then mark the tab group elements' child
				// elements dirty so that they get a chance to reposition.
				// 
				if ( null != this.tabGroupUIElement && this.UsesTabHighlightElement )
					this.tabGroupUIElement.DirtyChildElements( true );
			}
		}
		#endregion // SetHotTrackTabItem

		#region ShowCloseButton

		/// <summary>
		/// Retruns whether close button should be shown on the specifed tab.
		/// </summary>
		/// <param name="tab"></param>
		/// <returns></returns>
		internal bool ShowCloseButton( ITabItem tab )
		{
			// The tab-level visibility setting is consulted only after the manager-level check
			// allows close buttons; a null tab passing that check is treated as showing the
			// button.
			bool canShowCloseButton = this.CanShowCloseButton( tab );
			if ( !canShowCloseButton )
				return false;
			else if ( null == tab )
				return true;
			
			// WhenSelected requires the Selected state flag; WhenSelectedOrHotTracked also accepts
			// the Hot flag; any other resolved visibility shows the button regardless of state.
			TabCloseButtonVisibility closeButtonVisibility = this.GetCloseButtonVisibilityResolved( tab );				
			if ( TabCloseButtonVisibility.WhenSelected == closeButtonVisibility ||
				TabCloseButtonVisibility.WhenSelectedOrHotTracked == closeButtonVisibility )
			{
				TabState state = this.TabProvider.GetTabItemState( tab );

				if ( ( state & TabState.Selected ) == TabState.Selected )				
					return true;
				else if ( TabCloseButtonVisibility.WhenSelectedOrHotTracked == closeButtonVisibility &&
					( state & TabState.Hot ) == TabState.Hot )
					return true;

				return false;
			}
			
			return true;
		}
		#endregion // ShowCloseButton

		#region ShowTabListContextMenu
		/// <summary>
		/// Shows the tab list menu at the given point on the control, then disposes the menu items
		/// with true as soon as Show returns, so the items only exist for this one display.
		/// </summary>
		internal void ShowTabListContextMenu( Control control, Point pointToShowMenu )
		{
			// Set the menu's RightToLeft property explicitly to the control's since
			// the menu might not be able to get it otherwise.
			//
			this.TabListContextMenu.RightToLeft = control.RightToLeft;

			// RightToLeft is copied from the control before Show so the menu lays out in the same
			// direction as the control it drops from.
			this.TabListContextMenu.Show( control, pointToShowMenu );

			// We don't need to keep the menu items.
			// 
			this.DisposeTabListMenuItems( true );
		}
		#endregion // ShowTabListContextMenu

		#region GetSpinScrollButtonText

		/// <summary>
		/// Maps the button's direction and spin type to a ScrollType through GetScrollType, then
		/// returns the matching localized resource string; any unlisted scroll type gives an empty
		/// string.
		/// </summary>
		internal String GetSpinScrollButtonText( SpinScrollButtonUIElement scrollButton )
		{
			ScrollType scrollType = this.GetScrollType( scrollButton.Direction, scrollButton.SpinButtonType );

			switch ( scrollType )
			{
				case ScrollType.Next:
					return Shared.SR.GetString( "TabManagerScrollNext" );
				case ScrollType.Previous:
					return Shared.SR.GetString( "TabManagerScrollPrevious" );
				case ScrollType.NextPage:
					return Shared.SR.GetString( "TabManagerScrollNextPage" );
				case ScrollType.PreviousPage:
					return Shared.SR.GetString( "TabManagerScrollPreviousPage" );
				case ScrollType.First:
					return Shared.SR.GetString( "TabManagerScrollFirst" );
				case ScrollType.Last:
					return Shared.SR.GetString( "TabManagerScrollLast" );
				default:
					return string.Empty;
			}
		}
		#endregion // GetSpinScrollButtonText

		#region AutoSelectTab

		/// <summary>
		/// Selects the specified tab
		/// </summary>
		/// <remarks>
		/// Designed to be overridden in derived classes.
		/// </remarks>
		/// <param name="tab">Tab to select</param>
		protected internal virtual void AutoSelectTab( ITabItem tab ) 
		{
			// A null tab leaves the current selection unchanged.
			if ( tab != null )
				this.SelectedTabItem = tab;
		}

		#endregion // AutoSelectTab

		#region ButtonSize

		/// <summary>
		/// Returns the preferred size of a button.
		/// </summary>
		/// <remarks>
		/// Only two buttons are currently supported - the Close button and the New Tab button
		/// </remarks>
		protected internal virtual Size ButtonSize 
		{
			get 
			{ 
				// The scroll bar look is null when no ScrollBarInfo exists or its look has not
				// been allocated; the static resolvers are given that null together with the
				// component role and DPI control.
				ScrollBarLook scrollBarLook = this.scrollBarInfo == null ? null : this.scrollBarInfo.GetScrollBarLookIfAllocated();
				AppStyling.ComponentRole componentRole = this.ComponentRole;
				Control dpiScalingControl = this.GetDpiScalingControl();

				// Width comes from the horizontal scroll bar height and height from the vertical
				// scroll bar width, so buttons match the thickness of the scroll bars; touch mode
				// may enlarge the result afterwards.
				Size buttonSize = new Size(
					ScrollBarLook.GetHorizontalScrollBarHeightResolved(dpiScalingControl, scrollBarLook, componentRole),
					ScrollBarLook.GetVerticalScrollBarWidthResolved(dpiScalingControl, scrollBarLook, componentRole));
				
				buttonSize = this.AdjustForTouchMode(buttonSize);
				return buttonSize;
			}
		}

		#endregion // ButtonSize

		#region CanCloseTab

		/// <summary>
		/// Indicates whether the tab can be closed.
		/// </summary>
		/// <param name="tab"></param>
		/// <returns></returns>
		/// <remarks>
		/// Designed to be overridden in derived classes. Always returns true.
		/// </remarks>
		protected internal virtual bool CanCloseTab( ITabItem tab ) 
		{
			// Base implementation lets every tab close, including null.
			return true;
		}

		#endregion // CanCloseTab

		#region CanSpin

		/// <summary>
		/// Retruns whether the spin button in the specified direction
		/// with the specified button type can scroll.
		/// </summary>
		/// <param name="direction"></param>
		/// <param name="spinButtonType"></param>
		/// <returns></returns>
		protected internal virtual bool CanSpin( System.Windows.Forms.ScrollButton direction, SpinButtonTypes spinButtonType )
		{
			// With no displayed tab there is nothing to scroll, so both directions are disabled.
			if ( null == this.FirstDisplayedTabItem )
				return false;

			bool isScrollBackButton = IsScrollBackButton( direction );

			if ( this.IsMultiRowTabStyle )
			{
				switch( this.MultiRowSelectionStyleResolved )
				{
					// In ScrollRow mode the back button is enabled unless the first displayed tab
					// sits on row 1, and the forward button unless it sits on the last row; for
					// example with 3 rows and the first displayed tab on row 3, only back can
					// spin.
					case MultiRowSelectionStyle.ScrollRow:
						return isScrollBackButton 
							? ( 1 != this.GetTabItemRowNumber( this.FirstDisplayedTabItem ) )
							: ( this.TabRowCount != this.GetTabItemRowNumber( this.FirstDisplayedTabItem ) );
					case MultiRowSelectionStyle.ScrollRowWrap:
					{
						switch ( spinButtonType )
						{
							case SpinButtonTypes.FirstOrLast:
							{
								if ( isScrollBackButton )
									return 1 != this.GetTabItemRowNumber( this.FirstDisplayedTabItem );
								else
									return this.TabRowCount != this.GetTabItemRowNumber( this.FirstDisplayedTabItem );
							}
							// Item and page buttons wrap around rows, so they stay enabled
							// whenever some rows are hidden, for example 4 rows with 2 visible.
							case SpinButtonTypes.NextOrPreviousItem:
							case SpinButtonTypes.NextOrPreviousPage:
							{
								return TabRowCount > VisibleTabRowCount;
							}							
							default:
								// An unknown spin type asserts in debug builds and then falls
								// through to the single-row test below instead of returning.
								Debug.Assert( false, "Invalid SpinButtonType" );
								break;

						}

						break;
					}
						
					// Multi-row styles other than the two scroll styles also fall through to the
					// single-row test.
					default:
					{
						// Multirow style
						break;
					}
				}						
			}

			// single row style
			return isScrollBackButton 
				? !IsTabItemInView( this.FirstVisibleTabItem ) 
				: !IsTabItemInView( this.LastVisibleTabItem );			
		}

		#endregion // CanSpin

		#region CloseButtonClick

		/// <summary>
		/// Invoked when the close tab button is clicked.
		/// </summary>
		/// <param name="tab"></param>
		/// <param name="reason"></param>
		/// <remarks>
		/// Designed to be overridden in derived classes.  No action is performed in this base class implementation.
		/// </remarks>
		protected internal virtual void CloseButtonClick(ITabItem tab, TabCloseReason reason) 
		{

		}

		#endregion // CloseButtonClick

		#region NewTabButtonClick

		/// <summary>
		/// Invoked when the add new tab button is clicked.
		/// </summary>
		/// <remarks>
		/// Designed to be overridden in derived classes.  No action is performed in this base class implementation.
		/// </remarks>
		protected internal virtual void NewTabButtonClick() 
		{

		}

		#endregion // NewTabButtonClick

		#region CreateNewTabAreaElement

		/// <summary>
		/// Factory for the element that holds the tabs; derived managers can override it to supply
		/// their own TabGroupUIElement subtype.
		/// </summary>
		protected virtual TabGroupUIElement CreateNewTabAreaElement( UIElement parentElement )
		{
			return new TabGroupUIElement( parentElement, this );
		}
		#endregion // CreateNewTabAreaElement

		#region CreateDragManager

		/// <summary>
		/// Creates a new TabDragManager for the current TabManager instance.
		/// </summary>
		/// <returns>A new TabDragManager instance.</returns>
		protected virtual TabDragManager CreateDragManager()
		{
			return new TabDragManager( this );
		}

		#endregion // CreateDragManager

		#region CreateScrollBarInfo
		/// <summary>
		/// Creates the ScrollBarInfo instance.
		/// </summary>
		/// <returns></returns>
		protected virtual ScrollBarInfo CreateScrollBarInfo()
		{
			// Builds a horizontal ScrollBarInfo with null for both of the other constructor
			// arguments.
			return new ScrollBarInfo( null, System.Windows.Forms.Orientation.Horizontal, null );
		}
		#endregion CreateScrollBarInfo

		#region DisplayTabClientEdge
		/// <summary>
		/// Indicates whether a border line should be displayed between the client area and the tab area.
		/// </summary>
		protected internal bool DisplayTabClientEdge 
		{ 
			get 
			{ 
				// Styles listed in neither group also return false through the final return.
				TabStyle tabStyle = this.StyleResolved;
				switch( tabStyle )
				{
					case TabStyle.Default:
					case TabStyle.StateButtons:
					case TabStyle.Wizard:
						return false;

					case TabStyle.Flat:
						return true;

					// Tab styles that display the edge
					case TabStyle.PropertyPageSelected:
					case TabStyle.PropertyPage:
					case TabStyle.VisualStudio:
					case TabStyle.Excel:
					case TabStyle.PropertyPageFlat:
					case TabStyle.PropertyPage2003:
					case TabStyle.VisualStudio2005:
					case TabStyle.Office2007Ribbon:
					case TabStyle.Office2010Ribbon:
					{
						return true;
					}
				}

				return false;
			} 
		}

		#endregion // DisplayTabClientEdge

		#region CalculateBorderDrawInfo

		/// <summary>
		/// Shrinks the rect and removes the border sides that are not drawn for a non selected tab.
		/// </summary>
		/// <param name="sides"></param>
		/// <param name="rect"></param>
		private void CalculateBorderDrawInfo( ref Border3DSide sides, ref Rectangle rect )
		{
			// For vertical tabs the rect loses 2 pixels on the left and right and the left and
			// right sides are removed; for horizontal tabs the same happens to top and bottom, so
			// only the separator sides between neighboring tabs remain.
			if ( this.IsVerticalTab )
				rect.Inflate( -2, 0 );
			else
				rect.Inflate( 0, -2 );

			if ( this.IsVerticalTab )
				sides &= ~( Border3DSide.Left | Border3DSide.Right );
			else
				sides &= ~( Border3DSide.Top | Border3DSide.Bottom );

			// One more separator side is removed by orientation so that each tab draws a single
			// separator; for example a TopLeft horizontal tab with all four sides keeps only
			// Right, while TopRight keeps only Left.
			switch ( this.TabOrientationResolved )
			{
				case TabOrientation.TopRight:
				case TabOrientation.BottomRight:
					sides &= ~Border3DSide.Right;
					break;

				case TabOrientation.LeftTop:
				case TabOrientation.RightTop:
					sides &= ~Border3DSide.Top;
					break;

				case TabOrientation.LeftBottom:
				case TabOrientation.RightBottom:
					sides &= ~Border3DSide.Bottom;
					break;

				default:
					sides &= ~Border3DSide.Left;
					break;
			}
		}

		#endregion // CalculateBorderDrawInfo

		#region DrawTabBorders

		/// <summary>
		/// Draws the borders for each tab item.
		/// </summary>
		/// <param name="tab"></param>
		/// <param name="drawParams"></param>
		/// <returns></returns>
		protected internal virtual bool DrawTabBorders( ITabItem tab, ref UIElementDrawParams drawParams )
		{
			// Returns true once a style's case has run, including cases that deliberately draw
			// nothing, and false for styles with no case here and for the last Excel tab in a row.
			TabStyle tabStyle = this.StyleResolved;
			Rectangle invalidRect = drawParams.InvalidRect;
			
			// Get the element drawing rect. That way if the element rect is modified in
			// the tab item UIElement to compensate for adjacent tabs, we don't
			// end up having a wrong clipping rect.
			//
			Rectangle rect = drawParams.ElementDrawingRect;

			// elementRect is the element's own rect; the StateButtons and Excel cases draw with
			// it, while the other styles use the drawing rect.
			Rectangle elementRect = drawParams.Element.Rect;

			bool isRightToLeft = drawParams.RightToLeft;
			
			switch ( tabStyle )
			{
				case TabStyle.PropertyPage:
				case TabStyle.PropertyPageSelected:
				{
					// only need to do the logic ourselves because there are two styles, and 
					// this one passes through to 'PropertyPage'
					if( tabStyle == TabStyle.PropertyPageSelected &&
						this.selectedTabItem != tab )
					{
						// For PropertyPageSelected, an unselected tab draws no border unless it
						// allows hot-tracking and is currently the hot-tracked tab.
						if( false == tab.HotTrack ||
							tab != this.hotTrackTabItem )
						{
							return true;
						}
					}

					// When no 3D base border color is set, the back color is used as the border
					// base.
					Color borderColor = drawParams.AppearanceData.BorderColor3DBase;
					if( borderColor == Color.Empty )
						borderColor = drawParams.AppearanceData.BackColor;

					this.DrawPropertyTab
						( this.TabOrientationResolved, rect, ref drawParams, borderColor, tab ); 
					return true;
				}
				case TabStyle.StateButtons:
				{
					UIElement element = drawParams.Element;
					Border3DSide borderSides = element.BorderSides;

					// Draw a border between tabs
					if( tab != this.SelectedTabItem )
					{
						// The tab immediately before the selected tab on the same row draws
						// nothing when tabs touch (spacing 0); with any spacing it still gets its
						// separator.
						ITabItem previousTab = this.GetPreviousVisibleTabItem(this.SelectedTabItem);
						bool showSharedEdge =
							null != previousTab &&
							tab == previousTab &&
							GetTabItemRowNumber(tab) == GetTabItemRowNumber(this.SelectedTabItem);

						int interTabSpacing = this.InterTabSpacingResolved;
						bool tabsTouch = 0 == interTabSpacing;

						if( showSharedEdge && tabsTouch )
							return true;

						// elementRect and borderSides are local copies, so the trimming here
						// affects only this drawing pass.
						this.CalculateBorderDrawInfo( ref borderSides, ref elementRect );

						drawParams.DrawBorders( UIElementBorderStyle.Solid, borderSides, drawParams.AppearanceData.BorderColor, elementRect, invalidRect );
						return true;
					}

					Color baseColor = drawParams.AppearanceData.BorderColor3DBase;
					if( baseColor == Color.Empty )
						baseColor = drawParams.AppearanceData.BackColor;

					// With the standard control color the system 3D colors are used; for custom
					// colors the darkest and lightest shades are derived from the base.
					bool isControlColor = baseColor == SystemColors.Control;
					Color darkColor = isControlColor ? SystemColors.ControlDarkDark : DrawUtility.DarkDark( baseColor );
					Color lightColor = isControlColor ? SystemColors.ControlLightLight : DrawUtility.LightLight( baseColor );

					// Top and left edges get the dark color and bottom and right edges the light
					// color, which makes the selected state button look pressed in.
					Border3DSide darkSides = borderSides & ~( Border3DSide.Right | Border3DSide.Bottom );
					Border3DSide lightSides = borderSides & ~( Border3DSide.Left | Border3DSide.Top );

					// Swapping the colors in right-to-left layouts keeps the shading consistent
					// with the mirrored layout.
					if ( isRightToLeft )
					{
						Color swapColor = darkColor;
						darkColor = lightColor;
						lightColor = swapColor;
					}

					// Dark sides are the element's sides minus Right and Bottom, light sides are
					// minus Left and Top, so each side gets exactly one of the two colors.
					drawParams.DrawBorders( UIElementBorderStyle.Solid, darkSides, darkColor, elementRect, invalidRect );
					drawParams.DrawBorders( UIElementBorderStyle.Solid, lightSides, lightColor, elementRect, invalidRect );
					return true;
				}
				case TabStyle.Excel:
				{
					// A tab is last in its row when there is no next visible tab, the next one is
					// not in view, or the next one starts a new row; such a tab returns false and
					// draws nothing here.
					ITabItem nextTab = this.GetNextVisibleTabItem(tab);
					bool lastTabInRow = nextTab == null ||
						!this.IsTabItemInView(nextTab, false) ||
						this.GetTabItemRowNumber(tab) != this.GetTabItemRowNumber(nextTab);

					if ( lastTabInRow )
					{
						return false;
					}
					else
					{
						UIElement element = drawParams.Element;
						Border3DSide borderSides = element.BorderSides;

						drawParams.DrawBorders( element.BorderStyle, borderSides, 
							drawParams.AppearanceData.BorderColor, 
							elementRect, invalidRect );
						return true;
					}
				}

				case TabStyle.VisualStudio:
				{
					// The border color falls back to the fore color when unset.
					Color borderColor = drawParams.AppearanceData.BorderColor;
					if ( borderColor.IsEmpty )
						borderColor = drawParams.AppearanceData.ForeColor;

					Pen pen = drawParams.GetPen( DrawCache.PenType.Solid, borderColor );

					Graphics graphics = drawParams.Graphics;

					// Right and bottom are the last pixel inside the rect, since Rectangle.Right
					// and Bottom lie one past it.
					int bottom = rect.Bottom - 1;
					int top = rect.Top;
					int left = rect.Left;
					int right = rect.Right - 1;

					// Draw beyond the rects so that when clipping is applied everything is properly drawn.
					invalidRect.Inflate( 1, 1 );
				
					// Anti-aliasing smooths the slanted edges of the trapezoid; both modes are put
					// back after drawing.
					SmoothingMode oldSmoothingMode = graphics.SmoothingMode;
					PixelOffsetMode oldPixelOffsetMode = graphics.PixelOffsetMode;
					graphics.SmoothingMode = SmoothingMode.AntiAlias;
					graphics.PixelOffsetMode = PixelOffsetMode.None;

					TabOrientation resolvedOrientation = this.TabOrientationResolved;

					// In right-to-left layouts the orientation is mirrored first so the slants end
					// up on the correct sides.
					if ( isRightToLeft )
						resolvedOrientation = TabUtilities.GetTabOrientationForRTL( resolvedOrientation );

					switch ( resolvedOrientation )
					{
                        // Each orientation draws two slanted edges 7 to 8 pixels long and a
                        // straight edge between them; the straight edge is skipped when the tab is
                        // 16 pixels or smaller in that direction, because the slants already span
                        // it.
                        case TabOrientation.BottomLeft:
                        case TabOrientation.BottomRight:
                            DrawLine( graphics, invalidRect, pen, left, top, left + 7, bottom );
                            if ( elementRect.Width > 16 )
                                DrawLine( graphics, invalidRect, pen, left + 8, bottom, right - 9, bottom );
                            DrawLine( graphics, invalidRect, pen, right - 8, bottom, right, top );
                            break;

                        case TabOrientation.LeftTop:
                        case TabOrientation.LeftBottom:
                            DrawLine( graphics, invalidRect, pen, right, top, left, top + 8 );
                            if ( elementRect.Height > 16 )
                                DrawLine( graphics, invalidRect, pen, left, top + 9, left, bottom - 9 );
                            DrawLine( graphics, invalidRect, pen, left, bottom - 8, right, bottom );
                            break;

                        case TabOrientation.RightTop:
                        case TabOrientation.RightBottom:
                            DrawLine( graphics, invalidRect, pen, left, top, right, top + 8 );
                            if ( elementRect.Height > 16 )
                                DrawLine( graphics, invalidRect, pen, right, top + 9, right, bottom - 9 );
                            DrawLine( graphics, invalidRect, pen, right, bottom - 8, left, bottom );
                            break;

                        // Top tabs: for a rect at left 0 with width 40 (right 39), the lines run
                        // from (0,bottom) to (7,top), from (8,top) to (30,top), and from (31,top)
                        // to (39,bottom).
                        default:
                            DrawLine( graphics, invalidRect, pen, left, bottom, left + 7, top );
                            if ( elementRect.Width > 16 )
                                DrawLine( graphics, invalidRect, pen, left + 8, top, right - 9, top );
                            DrawLine( graphics, invalidRect, pen, right - 8, top, right, bottom );

                            break;

                    } // end swich

                    graphics.SmoothingMode = oldSmoothingMode;
                    graphics.PixelOffsetMode = oldPixelOffsetMode;
					return true;

				} // end case 'VisualStudio'
				
				case TabStyle.PropertyPageFlat:
				{
					// The border color falls back to the fore color when unset.
					Color borderColor = drawParams.AppearanceData.BorderColor;
					if ( borderColor.IsEmpty )
						borderColor = drawParams.AppearanceData.ForeColor;

					Pen borderPen = drawParams.GetPen( DrawCache.PenType.Solid, borderColor );

					Graphics graphics = drawParams.Graphics;
					SmoothingMode oldSmoothingMode = graphics.SmoothingMode;
					PixelOffsetMode oldPixelOffsetMode = graphics.PixelOffsetMode;
					graphics.SmoothingMode = SmoothingMode.AntiAlias;
					graphics.PixelOffsetMode = PixelOffsetMode.None;
					// The unadjusted rect is kept so MirrorRectIfNeeded can mirror the adjusted
					// rect within its original bounds.
					Rectangle origRect = rect;
					Corners roundedCorners;

					// Adjust rects for slightly smaller drawing size.
					switch ( this.TabOrientationResolved )
					{
						case TabOrientation.BottomLeft:
						case TabOrientation.BottomRight:

							rect.Y --;
							rect.Width --;
							roundedCorners = Corners.Bottom;
							break;

						case TabOrientation.LeftTop:
						case TabOrientation.LeftBottom:

							rect.Width ++;
							rect.Height --;
							roundedCorners = isRightToLeft ? Corners.Right : Corners.Left;
							break;

						case TabOrientation.RightTop:
						case TabOrientation.RightBottom:

							rect.X --;
							rect.Height --;
							roundedCorners = isRightToLeft ? Corners.Left : Corners.Right;
							break;

						default:
					
							rect.Height ++;
							rect.Width --;
							roundedCorners = Corners.Top;
							break;
					}

					drawParams.MirrorRectIfNeeded(origRect, ref rect, false);

					// The path uses a corner radius of 5 and is disposed right after drawing.
					GraphicsPath path = DrawUtility.GetRoundedRectPath(
						rect, 5, roundedCorners );

					graphics.DrawPath(borderPen, path);
					path.Dispose();

					graphics.SmoothingMode = oldSmoothingMode;
					graphics.PixelOffsetMode = oldPixelOffsetMode;
					return true;
				}

				case TabStyle.PropertyPage2003:
				{
					Graphics graphics = drawParams.Graphics;
					SmoothingMode oldSmoothingMode = graphics.SmoothingMode;
					PixelOffsetMode oldPixelOffsetMode = graphics.PixelOffsetMode;
					graphics.PixelOffsetMode = PixelOffsetMode.None;

					Region oldRegion = null;
					Region clipRegion = null;

					try
					{
						// Anti-aliasing is switched on only while a drag is being initiated;
						// otherwise the current smoothing mode stays in effect.
						if ( this.IsInitiatingDrag )
							graphics.SmoothingMode = SmoothingMode.AntiAlias;

						// Also set the clip region to the element rect
						oldRegion = graphics.Clip;
						clipRegion = new Region( drawParams.ElementDrawingClipRect );

						// Intersect the clip self rect if the element is a TabItemUIElement.
						TabItemUIElement tabItemElement = drawParams.Element as TabItemUIElement;
						// A TabItemUIElement's ClipSelfRect, when it has a value, narrows the clip
						// further so the slope doesn't paint over adjacent tabs.
						if ( null != tabItemElement && tabItemElement.ClipSelfRect.HasValue )
							clipRegion.Intersect( tabItemElement.ClipSelfRect.Value );

						graphics.Clip = clipRegion;

						// The slope width is derived from the cached tab row height, so taller
						// rows get wider slopes.
						int slopeExtent = (int)TabUtilities.CalculatePropertyPage2003SlopeExtent( this.cachedTabRowHeight );

						TabUtilities.DrawPropertyPage2003TabBorder( ref drawParams,
							this.TabOrientationResolved, rect, slopeExtent );
					}
					finally
					{
						// The old clip is put back only if the new region was created; a failure
						// before that leaves the clip untouched.
						if ( null != clipRegion )
						{
							graphics.Clip = oldRegion;
							clipRegion.Dispose();
						}

						if ( null != oldRegion )
							oldRegion.Dispose();
					}

					graphics.PixelOffsetMode = oldPixelOffsetMode;
					graphics.SmoothingMode = oldSmoothingMode;
					return true;
				}

				case TabStyle.VisualStudio2005:
				{
					// The border color falls back to the back color when unset.
					Color borderColor = drawParams.AppearanceData.BorderColor;
					if ( borderColor == Color.Empty )
						borderColor = drawParams.AppearanceData.BackColor;

					if ( this.selectedTabItem == tab )
					{
						DrawVisualStudio2005Tab( 
							this.TabOrientationResolved, rect, ref drawParams, borderColor, tab);
					}
					else
					{
						// As with StateButtons, the tab immediately before the selected tab on the
						// same row draws nothing when tabs touch.
						ITabItem selectedTab = this.SelectedTabItem;
						ITabItem previousTab = this.GetPreviousVisibleTabItem(selectedTab);
						bool showSharedEdge =
							null != previousTab &&
							tab == previousTab &&
							null != selectedTab &&
							GetTabItemRowNumber(tab) == GetTabItemRowNumber(selectedTab);
			
						int interTabSpacing = this.InterTabSpacingResolved;
						bool tabsTouch = 0 == interTabSpacing;
			
						if ( showSharedEdge && tabsTouch )
							return true;
			
						UIElement element = drawParams.Element;
						Border3DSide borderSides = element.BorderSides;

						// This method is called to modidfy the border sides and the rect.
						this.CalculateBorderDrawInfo( ref borderSides, ref rect );

						// After CalculateBorderDrawInfo leaves one separator side, that side is
						// also removed for the last visible tab, so the final tab has no trailing
						// separator; for example a TopLeft tab keeps Right, which is dropped when
						// GetNextVisibleTabItem returns null.
						switch (this.TabOrientationResolved)
						{
							case TabOrientation.TopRight:
							case TabOrientation.BottomRight:
							{
								if( null == this.GetNextVisibleTabItem( tab ) )
									borderSides &= ( ~Border3DSide.Left );
								break;
							}
							case TabOrientation.LeftTop:
							case TabOrientation.RightTop:
							{
								if( null == this.GetNextVisibleTabItem( tab ) )
									borderSides &= ( ~Border3DSide.Bottom );
								break;
							}
							case TabOrientation.LeftBottom:
							case TabOrientation.RightBottom:
							{
								if( null == this.GetNextVisibleTabItem( tab ) )
									borderSides &= ( ~Border3DSide.Top );
								break;
							}
							default:
							{
								if( null == this.GetNextVisibleTabItem( tab ) )
									borderSides &= ( ~Border3DSide.Right );
								break;
							}
						}

						TabManager.DrawBorderForVS2005Tab( ref rect, ref drawParams, ref borderSides );
					}

					return true;
				}

				case TabStyle.Office2007Ribbon:
				case TabStyle.Office2010Ribbon:
				{
					// A tab counts as hot-tracked only if its HotTrack is enabled and the provider
					// reports the Hot state; a tab that is neither selected nor hot-tracked draws
					// nothing and still returns true.
					TabState tabState = this.TabProvider.GetTabItemState( tab );
					bool isHotTracked = tab.HotTrack && ( 0 != ( tabState & TabState.Hot ) );
					bool isSelected = 0 != ( tabState & TabState.Selected );

					Color borderColorResolved = drawParams.AppearanceData.BorderColor;
					// For a hot, unselected tab an explicit appearance border color wins;
					// otherwise the color table default for the style is used, and in every other
					// state only an empty color is replaced.
					if ( isHotTracked && !isSelected )
					{
						if ( !drawParams.AppearanceData.BorderColor.IsEmpty )
							borderColorResolved = drawParams.AppearanceData.BorderColor;
						else if ( TabStyle.Office2010Ribbon == tabStyle )
							borderColorResolved = Office2010ColorTable.Colors.TabHotTrackedBorderColor1;
						else
							borderColorResolved = Office2007ColorTable.Colors.TabBorderColor;
					}
					else if ( borderColorResolved.IsEmpty )
					{
						if ( TabStyle.Office2010Ribbon == tabStyle )
							borderColorResolved = Office2010ColorTable.Colors.TabBorderColor;
						else 
							borderColorResolved = Office2007ColorTable.Colors.TabBorderColor;
					}

					TabOrientation tabOrientation = this.TabOrientationResolved;
					// Selected tabs: Office 2007 draws a special hot-tracked selected tab, or a
					// VisualStudio2005-style tab plus an inner border; Office 2010 draws the two
					// rounded outlines.
					if ( isSelected )
					{
						if ( isHotTracked && TabStyle.Office2010Ribbon != tabStyle )
						{
							DrawOffice2007RibbonSelectedHotTrackedTab( tabOrientation, rect, 
								ref drawParams,tab );
						}
						else if ( TabStyle.Office2010Ribbon != tabStyle )
						{
							DrawVisualStudio2005Tab( tabOrientation, rect, ref drawParams, 
								borderColorResolved, tab, true );
							DrawOffice2007RibbonSelectedInnerBorder( tabOrientation, rect, ref drawParams );
						}
						else
						{
							DrawOffice2010RibbonTabBorders( rect, rect, ref drawParams, borderColorResolved );
						}
					}
					else if ( isHotTracked )
					{
						if ( TabStyle.Office2010Ribbon != tabStyle )
						{

							// For Office 2007 the inner glow is drawn before the outline so the
							// outline paints over it.
							DrawOffice2007RibbonNonSelectedInnerGlow( tabOrientation, rect, ref drawParams );
							DrawVisualStudio2005Tab( tabOrientation, rect, ref drawParams, 
								borderColorResolved, tab, true );
						}
						else
						{
							// The outer outline is 2 pixels taller than the tab, and the Office
							// 2010 hot color is used directly rather than the resolved border
							// color.
							Rectangle outerRect = new Rectangle( rect.X, rect.Y, rect.Width, rect.Height + 2 );
							DrawOffice2010RibbonTabBorders( 
								rect, outerRect, ref drawParams, Office2010ColorTable.Colors.TabHotTrackedBorderColor1 );
						}
					}

					return true;
				}
			}

			return false;

		} // end DrawTabBorders
		#endregion // DrawTabBorders

		#region DrawOffice2010RibbonTabBorders

		/// <summary>
		/// Draws two top-rounded outlines on the left, top and right only: the outer one on
		/// outerRect in the given color, and an inner one inset by one pixel on each side in the
		/// tab area's light gradient color.
		/// </summary>
		private static void DrawOffice2010RibbonTabBorders( Rectangle rect, Rectangle outerRect, ref UIElementDrawParams drawParams, Color outer )
		{
			Graphics graphics = drawParams.Graphics;

			Pen borderPen = drawParams.GetPen( DrawCache.PenType.Solid, outer );
			Rectangle borderRect = outerRect;
			DrawUtility.DrawRounded1Border( graphics,
				Border3DSide.Left | Border3DSide.Top | Border3DSide.Right,
				borderPen, borderRect, drawParams.InvalidRect, Corners.Top, true );

			// Draw a line inside the tab so that it appears to touch the tabstrip.
			Pen innerPen = drawParams.GetPen( DrawCache.PenType.Solid, 
				Office2010ColorTable.Colors.RibbonTabAreaBackColorGradientLight );
			// The inner rect is 2 pixels narrower and one pixel lower but keeps the full height,
			// so it extends one pixel past the outer outline's bottom.
			Rectangle innerRect = new Rectangle( rect.X + 1, rect.Y + 1, rect.Width - 2, rect.Height );
			DrawUtility.DrawRounded1Border( graphics,
				Border3DSide.Left | Border3DSide.Top | Border3DSide.Right,
				innerPen, innerRect, drawParams.InvalidRect, Corners.Top, true );
		}

		#endregion // DrawOffice2010RibbonTabBorders

		#region DrawOffice2007RibbonNonSelectedInnerGlow

		/// <summary>
		/// Draws three lines one pixel inside the tab, leaving open the side that faces the tab
		/// strip; orientations not listed draw nothing.
		/// </summary>
		private static void DrawOffice2007RibbonNonSelectedInnerGlow( TabOrientation tabOrientation, Rectangle rect, ref UIElementDrawParams drawParams )
		{
			Graphics graphics = drawParams.Graphics;

			Color glowColor = Office2007ColorTable.Colors.TabNonSelectedInnerGlowBorderColor;

			// Lines are clipped against the invalid rect rather than the tab rect.
			Rectangle drawingRect = drawParams.InvalidRect; 
			Pen borderPen = drawParams.GetPen( DrawCache.PenType.Solid, glowColor );

			switch ( tabOrientation )
			{
				// Top tabs leave the bottom open; for rect (0,0,40,20) the lines are x=1 from y=1
				// to 19, y=1 from x=2 to 37, and x=38 from y=19 to 1.
				case TabOrientation.TopLeft:
				case TabOrientation.TopRight:
					DrawLine( graphics, drawingRect, borderPen,
						new Point( rect.Left + 1, rect.Top + 1 ),
						new Point( rect.Left + 1, rect.Bottom - 1) );
					DrawLine( graphics, drawingRect, borderPen,
						new Point( rect.Left + 2, rect.Top + 1 ),
						new Point( rect.Right - 3, rect.Top + 1 ) );
					DrawLine( graphics, drawingRect, borderPen,
						new Point( rect.Right - 2, rect.Bottom - 1 ),
						new Point( rect.Right - 2, rect.Top + 1 ) );
					break;
				// Bottom tabs leave the top open: the vertical lines run to the top edge and the
				// horizontal line sits 2 pixels above the bottom.
				case TabOrientation.BottomLeft:
				case TabOrientation.BottomRight:
					DrawLine( graphics, drawingRect, borderPen,
						new Point( rect.Left + 1, rect.Top ),
						new Point( rect.Left + 1, rect.Bottom - 1 ) );
					DrawLine( graphics, drawingRect, borderPen,
						new Point( rect.Right - 2, rect.Bottom - 1 ),
						new Point( rect.Right - 2, rect.Top ) );
					DrawLine( graphics, drawingRect, borderPen,
						new Point( rect.Left + 2, rect.Bottom - 2 ),
						new Point( rect.Right - 3, rect.Bottom - 2 ) );
					break;
				// Left tabs leave the right side open, so both horizontal lines reach the right
				// edge minus one.
				case TabOrientation.LeftTop:
				case TabOrientation.LeftBottom:
					DrawLine( graphics, drawingRect, borderPen,
						new Point( rect.Left + 2, rect.Top + 1 ),
						new Point( rect.Right - 1, rect.Top + 1 ) );
					DrawLine( graphics, drawingRect, borderPen,
						new Point( rect.Left + 1, rect.Top + 2 ),
						new Point( rect.Left + 1, rect.Bottom - 3 ) );
					DrawLine( graphics, drawingRect, borderPen,
						new Point( rect.Left + 2, rect.Bottom - 2 ),
						new Point( rect.Right - 1, rect.Bottom - 2 ) );
					break;
				// Right tabs leave the left side open, so both horizontal lines start at the left
				// edge.
				case TabOrientation.RightTop:
				case TabOrientation.RightBottom:
					DrawLine( graphics, drawingRect, borderPen,
						new Point( rect.Left, rect.Top + 1 ),
						new Point( rect.Right - 3, rect.Top + 1 ) );
					DrawLine( graphics, drawingRect, borderPen,
						new Point( rect.Right - 2, rect.Top + 2 ),
						new Point( rect.Right - 2, rect.Bottom - 3 ) );
					DrawLine( graphics, drawingRect, borderPen,
						new Point( rect.Left, rect.Bottom - 2 ),
						new Point( rect.Right - 3, rect.Bottom - 2 ) );
					break;
			}
		}

		#endregion // DrawOffice2007RibbonNonSelectedInnerGlow

		#endregion // Utility Methods
	}
}
