using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Layout;
using Infragistics.Win.FormattedLinkLabel;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Represents the UI element of the quick customize tool of an <see cref="UltraToolbarBase"/>.
	/// </summary>
	public class QuickCustomizeToolUIElement : UIElement
	{
		#region Private Variables

		private bool				popupAlreadyOpen = false;
		private ChevronUIElement	chevronElement = null;
		private ArrowUIElement		arrowElement = null;
		private	QuickCustomize2003UIElement			quickCustomize2003Element = null;
		private	QuickCustomizeBumped2003UIElement	quickCustomizeBumped2003Element = null;
		private bool isMouseOver = false;

		#endregion Private Variables

		#region Constructor

		internal QuickCustomizeToolUIElement( UIElement parent, UltraToolbarBase toolbar ) : base( parent )
		{
			this.PrimaryContext = toolbar.QuickCustomizeTool;
		}

		#endregion Constructor

		#region Base Class Overrides

		#region BorderSides

		/// <summary>
		/// Indicates which borders to draw. Derived classes should override this if they don't want
		/// all borders drawn.
		/// </summary>
		public override System.Windows.Forms.Border3DSide BorderSides 
		{
			get
			{
				QuickCustomizeToolBase quick = this.Toolbar.QuickCustomizeTool;

				// Border trimming only applies while the menu is open under a non-Office2000
				// style; in every other case the base class decides which sides to draw.
				if ( quick != null && quick.IsOpen && quick.ToolbarsManager.IsNonOffice2000Style )
				{
					Control control = this.Control;
					// With no live control or popup there is nothing to measure against, so no
					// sides are drawn rather than calling RectangleToScreen on a disposed handle.
					if ( control == null || control.IsDisposed || control.Disposing )
						return 0;

					Control popupControl = quick.MenuAgent.PopupControl;
					if ( popupControl == null || popupControl.IsDisposed || popupControl.Disposing )
						return 0;

					Rectangle controlRect = control.RectangleToScreen( this.Rect );
					// Both rectangles are compared in screen coordinates because the button and
					// the popup belong to different controls.
					Rectangle popupRect   = popupControl.Bounds;

					switch ( quick.DropDownLocation )
					{
						case DropDownLocation.Above:

							// Nudging the button rect one pixel up makes it overlap a popup that
							// sits flush against its top edge, so the shared edge is detected and
							// the top border is left off where the menu joins the button.
							controlRect.Y--;

							if ( controlRect.IntersectsWith( popupRect ) )
								return Border3DSide.Left | Border3DSide.Right | Border3DSide.Bottom;
							else
								return Border3DSide.Left | Border3DSide.Top | Border3DSide.Right | Border3DSide.Bottom;
				
						case DropDownLocation.Below:
				
							// One extra pixel of height reaches a popup that starts right at the
							// bottom edge; when they touch, the bottom border is dropped so button
							// and menu read as one outline.
							controlRect.Height++;

							if ( controlRect.IntersectsWith( popupRect ) )
								return Border3DSide.Left | Border3DSide.Top | Border3DSide.Right; 
							else
								return Border3DSide.Left | Border3DSide.Top | Border3DSide.Right | Border3DSide.Bottom;
					
						case DropDownLocation.Left:

							// Same one-pixel probe to the left: a popup flush with the left edge
							// suppresses the left border.
							controlRect.X--;

							if ( controlRect.IntersectsWith( popupRect ) )
								return Border3DSide.Top | Border3DSide.Right | Border3DSide.Bottom;
							else
								return Border3DSide.Left | Border3DSide.Top | Border3DSide.Right | Border3DSide.Bottom;
					
						case DropDownLocation.Right:

							// Widening by one pixel detects a popup flush with the right edge, in
							// which case the right border is omitted.
							controlRect.Width++;

							if ( controlRect.IntersectsWith( popupRect ) )
								return Border3DSide.Left | Border3DSide.Top | Border3DSide.Bottom;
							else
								return Border3DSide.Left | Border3DSide.Top | Border3DSide.Right | Border3DSide.Bottom;

						default:

							return base.BorderSides;
					}
				}
				else
					return base.BorderSides;
			}
		}

		#endregion BorderSides

		#region BorderStyle

		/// <summary>
		/// Indicates the border style that is being used. Derived classes should override this 
		/// if they need more control over the drawing of their element.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				// When MS colors are in use, a border shows only on a floating caption while the
				// tool is active or open; docked buttons rely on the clipped region and corner
				// shading instead.
				if (this.ToolbarsManager.MSColors != null)
				{
					if (this.Parent is FloatingToolbarCaptionAreaUIElement &&
						( this.Toolbar.QuickCustomizeTool.IsActiveTool || this.Toolbar.QuickCustomizeTool.IsOpen ) )
						return UIElementBorderStyle.Solid;

					return UIElementBorderStyle.None;
				}

				if (this.Toolbar.QuickCustomizeTool.IsOpen)
				{
					if (this.ToolbarsManager.StyleResolved == ToolbarStyle.Office2000)
					{
						if (this.Parent is FloatingToolbarCaptionAreaUIElement)
							return UIElementBorderStyle.None;

						return UIElementBorderStyle.InsetSoft;
					}

					return UIElementBorderStyle.Solid;
				}
				else
				{
					if (this.ActiveBorders && this.Toolbar.QuickCustomizeTool.IsActiveTool)
					{
						if (this.ToolbarsManager.StyleResolved == ToolbarStyle.Office2000)
						{
							if (this.Parent is FloatingToolbarCaptionAreaUIElement)
								return UIElementBorderStyle.None;

							return UIElementBorderStyle.RaisedSoft;
						}
						else
						{
							return UIElementBorderStyle.Solid;							
						}
					}
				}

				return UIElementBorderStyle.None;
			}
		}

		#endregion BorderStyle

		#region ClipSelf

		/// <summary>
		/// Returns true if the element should clip all of its child elements when it is being
		/// drawn.
		/// </summary>
		protected override bool ClipSelf
		{
			get
			{
				// Clipping is forced for docked toolbars with MS colors so children stay within
				// the trimmed Region.
				if (this.ToolbarsManager.MSColors != null && !this.Toolbar.IsFloating)
					return true;
				else
					return base.ClipSelf;
			}
		}

		#endregion ClipSelf

		#region DrawBackColor

		/// <summary>
		/// Draws the background of the element.
		/// </summary>
		/// <param name="drawParams"></param>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
            base.DrawBackColor( ref drawParams );

            // Check for Windows Vista Toolbar button style
            if (this.QuickCustomizeTool.ButtonStyle == UIElementButtonStyle.WindowsVistaToolbarButton)
            {
                bool isOpen = this.QuickCustomizeTool.IsOpen;
                bool isPressed = (UIElementButtonState.MouseDown & this.ButtonState) == UIElementButtonState.MouseDown;

                // For the Vista style the overlay is drawn only when the menu is closed; an open
                // menu relies on the base background alone, and the corner-shadow drawing below
                // never runs.
                if (!isOpen)
                    DrawUtility.DrawWindowsVistaToolbarButtonOverlay
                        (ref drawParams, this.Enabled, isPressed, false, false, this.IsMouseOver);

                return;
            }

			if (this.ToolbarsManager.MSColors != null && !this.Toolbar.IsFloating)
			{
				// The clip is narrowed to this element while the corner shading is drawn, and the
				// previous clip is restored afterwards so later painting is unaffected.
				Region newClip = new Region(this.Rect);

				Region oldClip = drawParams.Graphics.Clip;

				drawParams.Graphics.Clip = newClip;

				Rectangle rect = this.Rect;
			
				Pen medium = Utilities.CreatePen(this.ToolbarsManager.MSColors.ToolbarCornerShadowMedium);
				Pen dark   = Utilities.CreatePen(this.ToolbarsManager.MSColors.ToolbarCornerShadowDark);
			
				// Each pair of short lines shades one corner; vertical and horizontal toolbars
				// place the medium and dark shades on different corners.
				if (this.IsVertical)
				{
					drawParams.Graphics.DrawLine(medium, new Point(rect.Left,    rect.Top),           new Point(rect.Left + 1,  rect.Top + 1));
					drawParams.Graphics.DrawLine(medium, new Point(rect.Left,    rect.Bottom - 2),    new Point(rect.Left + 1,  rect.Bottom - 1));
					drawParams.Graphics.DrawLine(dark,   new Point(rect.Right-2, rect.Top + 1),       new Point(rect.Right - 1, rect.Top));
					drawParams.Graphics.DrawLine(dark,   new Point(rect.Right-2, rect.Bottom - 1),    new Point(rect.Right - 1, rect.Bottom - 2));
				}
				else
				{
					drawParams.Graphics.DrawLine(medium, new Point(rect.Left,   rect.Top),            new Point(rect.Left + 1, rect.Top + 1));
					drawParams.Graphics.DrawLine(dark,   new Point(rect.Left,   rect.Bottom - 1),     new Point(rect.Left + 1, rect.Bottom - 2));
					drawParams.Graphics.DrawLine(medium, new Point(rect.Right - 2,  rect.Top),        new Point(rect.Right - 1,   rect.Top + 1));
					drawParams.Graphics.DrawLine(dark,   new Point(rect.Right - 2,  rect.Bottom - 1), new Point(rect.Right - 1,  rect.Bottom - 2));
				}

				dark.Dispose();
				medium.Dispose();

				drawParams.Graphics.Clip = oldClip;
			}
		}

		#endregion DrawBackColor

		#region DrawBorders

		/// <summary>
		/// Draws the borders for an element.
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			// Use special code to draw the windows vista borders
            if (this.QuickCustomizeTool.ButtonStyle == UIElementButtonStyle.WindowsVistaToolbarButton)
            {
				// Vista borders appear only while the tool is active, open or opening; otherwise
				// no border is drawn at all, and the base border drawing is skipped.
				if ( this.ShouldDrawRoundedBorders )
					DrawUtility.DrawWindowsVistaToolbarButtonBorders( ref drawParams, Corners.All);

                return;
            }


			base.DrawBorders( ref drawParams );
		}

		#endregion DrawBorders

		#region InitAppearance

		/// <summary>
		/// Initializes the appearance of this element.
		/// </summary>
		/// <param name="appearance">The <see cref="AppearanceData"/> structure whose members should be set.</param>
		/// <param name="requestedProps">Flags specifying the properties that should be set.</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			bool isOpen = this.Toolbar.QuickCustomizeTool.IsOpen;
			// While the menu is open the active appearance is normally suppressed, except for the
			// Vista toolbar button style, which keeps it.
			bool shouldUseActiveAppearance = isOpen ? false : this.Toolbar.QuickCustomizeTool.DrawAsActive;

			if (isOpen && this.QuickCustomizeTool.ButtonStyle == UIElementButtonStyle.WindowsVistaToolbarButton)
				shouldUseActiveAppearance = true;

			bool isOnFloatingToolbar = this.Parent is FloatingToolbarCaptionAreaUIElement;

			if (isOnFloatingToolbar)
				requestedProps &= ~(AppearancePropFlags)0x114008000L;

			Infragistics.Win.AppStyling.UIRole uiRole = this.UIRole;

            Infragistics.Win.AppStyling.ResolutionOrderInfo roleInfo =
                StyleUtils.GetResolutionOrder(this.ToolbarsManager);

			// resolve the appearance for the checked state
			if ( shouldUseActiveAppearance )
			{
                if (roleInfo.UseStyleBefore && uiRole != null)
				{
					uiRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Active);
				}

			    this.Toolbar.QuickCustomizeTool.ResolveAppearance(ref appearance, ref requestedProps, shouldUseActiveAppearance, false);

                if (roleInfo.UseStyleAfter && uiRole != null)
				{
					uiRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Active);
				}
			}

			// resolve the appearance for the normal state
            if (roleInfo.UseStyleBefore && uiRole != null)
			{
				uiRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);
			}

			AppearancePropFlags textColorOverrideFlag = 0;

			if ( isOnFloatingToolbar )
			{
                // On a floating caption the tool's own fore color is skipped, unless a
                // non-Office2000 style is showing the active or open state; the flag is restored
                // after the tool resolves so the role resolved afterwards can still supply it.
                if ( !this.ToolbarsManager.IsNonOffice2000Style || !( shouldUseActiveAppearance || isOpen ) )
					textColorOverrideFlag = requestedProps & AppearancePropFlags.ForeColor;

				requestedProps &= ~textColorOverrideFlag;
			}

			this.Toolbar.QuickCustomizeTool.ResolveAppearance( ref appearance, ref requestedProps, false, false );
			// Put the withheld ForeColor bit back so a later resolution step may fill it.
			requestedProps |= textColorOverrideFlag;

			// resolve the appearance for the normal state
            if (roleInfo.UseStyleAfter && uiRole != null)
			{
				uiRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);
			}

			if ( isOnFloatingToolbar )
			{
                // Same condition as above: in those cases the button blends into the caption by
                // drawing with a transparent background.
                if ( !this.ToolbarsManager.IsNonOffice2000Style || !( shouldUseActiveAppearance || isOpen ) )
					appearance.BackColor = Color.Transparent;
			}
		}

		#endregion InitAppearance

		#region OnDoubleClick

		/// <summary>
		/// Called when the user double clicks the element.
		/// </summary>
		/// <param name="adjustableArea">true if the double click occurred over the resizing area of the element.</param>
		protected internal override void OnDoubleClick( bool adjustableArea )
		{
			// there is no reason to bubble up to the toolbar to bring it to
			// the front since clicking on the child seems to do it first 
			// and in the process it seems to move the toolbar down and df
			// the bring to front logic in the mousedown from moving it back
			//
		}

		#endregion OnDoubleClick

		#region OnMouseEnter

		/// <summary>
		/// Called when the mouse enters the area where the element is displayed.
		/// </summary>
		protected internal override void OnMouseEnter()
		{
			// The hover flag is set before the early returns so ButtonState and the Vista overlay
			// still reflect the mouse while customizing or editing.
			this.isMouseOver = true;

			// don't do anything if the item is customizing
			//
			if ( this.ToolbarsManager.Customizing )
				return;

			if ( this.ToolbarsManager.ToolBeingEdited != null && ! this.ToolbarsManager.CanHotTrackWhileInEditMode )
				return;

			if (!this.Toolbar.QuickCustomizeTool.IsOpen)
				this.Toolbar.QuickCustomizeTool.DisplayToolTip();

			base.OnMouseEnter();

			if (this.ToolbarsManager.IsInEditMode)
				this.ToolbarsManager.InternalSetActiveTool(this.Toolbar.QuickCustomizeTool, true , false);
			else if ( this.ActiveBorders )
				this.ToolbarsManager.InternalSetActiveTool(this.Toolbar.QuickCustomizeTool, true , true);

			// If the toolbar has the cpature, then drop down the menu under the cursor
			//
			if (this.Toolbar.Equals(this.ToolbarsManager.ToolbarWithCapture))
			{
				// Set the release member so OnToolReleased isn't called when mouse
				// passes over a toolbar with capture.
				//
				this.ToolbarsManager.AllowToolbarCaptureRelease = false;

				// The try/finally guarantees capture release is re-enabled even if closing
				// submenus throws.
				try
				{
					// Cancel any subitem dropdown's that are pending
					//                    
					this.Toolbar.CancelPendingSubmenuDropDowns();
					this.Toolbar.CloseOpenSubmenuTools(this.Toolbar.QuickCustomizeTool);

				}
				finally
				{
					// Reset the flag
					//
					this.ToolbarsManager.AllowToolbarCaptureRelease = true;
				}

				// Drop down the popup menu
				//
				if ( this.Toolbar.AutoDropDownMode )
				{
					// Make sure that we won't cancel the closeup on the newly created
					// QuickCustomizeTool's menu agent when we call CreateMenuWindow in DropDownPopupMenu.
					//
					if ( null != this.Toolbar.QuickCustomizeTool && this.Toolbar.QuickCustomizeTool.IsMenuAgentCreated )
						this.ToolbarsManager.DropdownCloseupManager.CancelPendingCloseup( this.Toolbar.QuickCustomizeTool.MenuAgent );
		
					this.DropDownPopupMenu( true, false );
				}
			}

			if ( this.ActiveBorders )
				this.Invalidate(true);
		}

		#endregion OnMouseEnter

		#region OnMouseHover

		/// <summary>
		/// Called when the mouse hovers over a button (for tooltipping).
		/// </summary>
		protected internal override void OnMouseHover()
		{
			// if the mouse locked to this toolbar then exit
			//
			if ( this.Toolbar == this.ToolbarsManager.ToolbarWithCapture )
				return;

			// Invoke the ToolTipDisplayMode setter on it.
			//
			this.ToolbarsManager.ImmediateToolTipDisplayMode = true;

			this.Toolbar.QuickCustomizeTool.DisplayToolTip();
		}

		#endregion OnMouseHover

		#region OnMouseLeave

		/// <summary>
		/// Called when the mouse leaves the area where the element is displayed.
		/// </summary>
		protected internal override void OnMouseLeave() 
		{
			// The forced-active flag and the hover flag are cleared before the Customizing check
			// so leaving always ends the hot-tracked look.
			this.Toolbar.QuickCustomizeTool.ForceDrawAsActive = false;

			this.isMouseOver = false;

			if ( this.ToolbarsManager == null || this.ToolbarsManager.Customizing )
				return;

			// hide any visible tooltip
			//
			this.Toolbar.QuickCustomizeTool.HideToolTip();

			// Invoke the ToolTipDisplayMode setter on it.
			//
			this.ToolbarsManager.ImmediateToolTipDisplayMode = false;
		
			base.OnMouseLeave();

			if ( this.ActiveBorders )
			{
				// quit hilighting the tool
				//
				if ( this.ToolbarsManager.ActiveTool == this.Toolbar.QuickCustomizeTool )
					this.ToolbarsManager.InternalSetActiveTool(this.Toolbar.QuickCustomizeTool, false , false);
			
				this.Invalidate(true);
			}
		}

		#endregion OnMouseLeave

		#region OnMouseDown

		/// <summary>
		/// Called when the user presses the mouse button within the bounds of the element.
		/// </summary>
		/// <param name="e">MouseEventArgs that contains the event data.</param>
		/// <param name="adjustableArea">Returns true if the element is being adjusted.</param>
		/// <param name="captureMouseForElement">If after returning from this method this is still a valid object that implements <see cref="IUIElementCaptureMouse"/>, the element will be given the mouse capture and the mouse will not be processed by anything (tooltips will still work) until the mouse is released.</param>
		/// <returns>True if the element should get an OnMouseDown notification next time the user presses a mouse button. Otherwise, false.</returns>
		protected internal override bool OnMouseDown( System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			// Ignore events if Customizing
			//
			if ( this.ToolbarsManager.Customizing )
				return true;

			// check for left button
			//
			if ( ( e.Button & MouseButtons.Left ) == MouseButtons.Left )
			{
				// A click on an already open menu is remembered so the matching mouse-up can close
				// it; a click on a closed menu opens it immediately.
				if ( this.Toolbar.QuickCustomizeTool.IsOpen )
					this.popupAlreadyOpen = true;
				else
				{
					this.DropDownPopupMenu( false, false);
										
					UltraToolbarsDockArea uda = this.Control as UltraToolbarsDockArea;
					// The dock area is told to ignore the click that follows, so the same press
					// does not also act on the dock area.
					if ( uda != null )
						uda.IgnoreNextMouseClick = true;
				}

				// Tell the system that we want to receive the MouseUp event...
				//
				captureMouseForElement = this;

				// We've handled the event, so return true...
				//
				return true;
			}

			// Any non-left press clears the pending close so a later mouse-up does not close the
			// menu.
			this.popupAlreadyOpen = false;
			
			return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement);
		}

		#endregion OnMouseDown

		#region OnMouseUp

		/// <summary>
		/// Called when a the mouse is released within the bounds of the element.
		/// </summary>
		/// <param name="e"></param>
		protected internal override bool OnMouseUp( MouseEventArgs e)
		{
			// Ignore events if Customizing
			//
			if ( this.ToolbarsManager.Customizing )
				return true;

			if (this.popupAlreadyOpen == true)
			{
				// The flag is consumed here so one press can close the menu at most once.
				this.popupAlreadyOpen = false;

				// see if the mouse went up inside our bounds
				//
				Point currentCoordinate = new Point( e.X, e.Y );
				Rectangle itemRect = this.Rect;

				// if the mouse went up inside us, close the dropdown
				//
				if ( itemRect.Contains( currentCoordinate ) )
				{
					((QuickCustomizeTool)this.Toolbar.QuickCustomizeTool).CloseToolbarPickerMenu();

					// Use the MenuAgent.CloseDropDown instead of hiding the form. This will
					// cause the EndDropDown to get called on the QuickCustomizeTool.
					//
					this.Toolbar.QuickCustomizeTool.MenuAgent.CloseDropDown( false );
				}
			}

			return base.OnMouseUp(e);
		}

		#endregion OnMouseUp

		#region Region

		/// <summary>
		/// Gets a <see cref="System.Drawing.Region"/> representing the area that an element occupies. This property is used for clipping from the border area as well.
		/// </summary>
		public override System.Drawing.Region Region
		{
			get
			{
				// Check for Windows Vista Toolbar button style
				if (this.ToolbarsManager.StyleResolved == ToolbarStyle.WindowsVista)
					return DrawUtility.CreateBorderRegion( this.Rect, UIElementBorderStyle.Rounded1 );

				if (this.ToolbarsManager.MSColors != null && !this.Toolbar.IsFloating)
				{
					// get the rect for clipping
					//
					Rectangle hilightRect = this.Rect;

					// clip from the area to not draw the non-rounded corners
					// on the edge of the toolbar
					//
					Region region = base.Region;
					// A two-pixel strip along the edge facing the toolbar is cut away (leaving one
					// pixel at each end) so square corners do not show against the toolbar's edge.
					if (this.IsVertical)
						region.Exclude(new Region(new Rectangle(hilightRect.Left+1, hilightRect.Top, hilightRect.Width-2, 2)));
					else
						region.Exclude(new Region(new Rectangle(hilightRect.Left, hilightRect.Top+1, 2, hilightRect.Height-2)));

					return region;
				}

				return base.Region;
			}
		}

		#endregion Region

		#region WantsMouseHoverNotification

		/// <summary>
		/// Determines whether the element is interested in MouseHover notifications
		/// </summary>
		protected override bool WantsMouseHoverNotification
		{
			get { return (this.ToolbarsManager != null && !this.ToolbarsManager.Customizing);	}
		}

		#endregion WantsMouseHoverNotification

		#region UIRole
		/// <summary>
		/// Returns the UIRole used to get appearance and border information
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get 
			{ 
			    UltraToolbarBase owningToolbar = this.Toolbar;

                if (owningToolbar != null)
                {
                    ToolBase tool = owningToolbar.QuickCustomizeTool;

                    if (tool != null)
                    {
                        if (tool.OwnerIsRibbonGroup)
                            return tool.UIRoleOnRibbonGroups;

                        return tool.UIRoleOnToolbars;
                    }
                }

                return null;
			}
		}
		#endregion //UIRole

		#region PositionChildElements

		/// <summary>
		/// Position child elements
		/// </summary>
		protected override void PositionChildElements()
		{
			Rectangle rect = this.Rect ;

            Rectangle arrowRect = new Rectangle(0,0,0,0);
			Rectangle chevronRect = new Rectangle(0,0,0,0);

			// clear the old child elements
			//
			this.ChildElements.Clear();

			//
			// arrow element
			//

			// calculate the rect for the bitmap element
			//
			bool use3DArrows = this.ToolbarsManager.MSColors != null && !this.Toolbar.IsFloating && ToolbarsManager.StyleResolved != ToolbarStyle.WindowsVista;
			// The 3D image pair is used for docked toolbars with MS colors and not the Vista
			// style; otherwise the plain arrow and chevron are used.
			ImageUIElementBase arrow = use3DArrows ? this.QuickCustomize2003Element : this.ArrowElement;
			arrowRect.Size = arrow.Image.Size;			

			if ( this.IsVertical )
			{
				if (use3DArrows)
				{
					if ( this.QuickCustomizeTool.UseLargeImagesOnToolbarResolved )
						arrowRect.Offset(rect.Right -arrowRect.Width - 3, rect.Top + (rect.Height - arrowRect.Height) / 2 + 1 );
					else
						arrowRect.Offset( rect.Right -arrowRect.Width - 3, rect.Top  +  (rect.Height - arrowRect.Height) / 2 + 2 );
				}
				else
					arrowRect.Offset( rect.Left + 5, rect.Top  +  (rect.Height - arrowRect.Height) / 2 );
			}
			else 
			{
				if (use3DArrows)
				{
					if ( this.QuickCustomizeTool.UseLargeImagesOnToolbarResolved )
						arrowRect.Offset( rect.Left + (rect.Width - arrowRect.Width) / 2 + 1, rect.Bottom - (5 + arrowRect.Height) );
					else
						arrowRect.Offset(rect.Left + (rect.Width - arrowRect.Width) / 2 + 2, rect.Bottom - (3 + arrowRect.Height));
				}
				else
				{
					// Position the horizontal bitmap.
					//
					arrowRect.Offset( rect.Left + (rect.Width - arrowRect.Width) / 2, rect.Bottom - (5 + arrowRect.Height) );

					// Modify offset if on floating toolbar
					if ( this.ToolbarsManager.IsNonOffice2000Style  &&  this.Toolbar.IsFloating && 
						this.ToolbarsManager.StyleResolved != ToolbarStyle.WindowsVista )
						arrowRect.Offset(0, -1);
				}
			}

			// set the rect
			//
			arrow.Rect = arrowRect;

			// add the element
			//
			this.ChildElements.Add( arrow );

			//
			// chevron element
			//
			if ( this.Toolbar.ToolsHaveBeenBumped )
			{
				ImageUIElementBase chevron = use3DArrows ? this.QuickCustomizeBumped2003Element : this.ChevronElement;

				// calculate the rect for the bitmap element
				//
				chevronRect.Size = chevron.Image.Size;			

				if ( this.IsVertical )
				{
					if (use3DArrows)
					{
						// branched into small and large images case
						if ( this.QuickCustomizeTool.UseLargeImagesOnToolbarResolved )
							chevronRect.Offset(rect.Left + 5, rect.Top + (rect.Height - chevronRect.Height) / 2 + 1);
						else
							chevronRect.Offset(rect.Left + 3, rect.Top + (rect.Height - chevronRect.Height) / 2 + 1);
					}
					else
						chevronRect.Offset(rect.Right - (chevronRect.Width + 5), rect.Top + (rect.Height + 1 - chevronRect.Height) / 2);
				}
				else
				{
					if (use3DArrows)
					{
						// branched into small and large images case
						if (this.QuickCustomizeTool.UseLargeImagesOnToolbarResolved)
							chevronRect.Offset(rect.Left + (rect.Width - chevronRect.Width) / 2 + 1, rect.Top + 5);
						else
							chevronRect.Offset(rect.Left + (rect.Width - chevronRect.Width) / 2 + 1, rect.Top + 3);
					}
					else
					{
						chevronRect.Offset(rect.Left + (rect.Width + 1 - chevronRect.Width) / 2, rect.Top + 5);

						// Add some additional offsetting if any Ms colors are active
						//
						if (this.ToolbarsManager.MSColors != null)
						{
							if ( this.QuickCustomizeTool.UseLargeImagesOnToolbarResolved )
								chevronRect.Offset(1, 0);
							else
								chevronRect.Offset(1, -2);
						}
					}
				}

				// set the rect
				//
				chevron.Rect = chevronRect;

				// add the element
				//
				this.ChildElements.Add( chevron );
			}

			if ( this.QuickCustomizeTool.IsOpen )
			{
				// get the location of the QuickCustomizeTool on the screen
				//
				Control control = this.Control;
				// When the menu is open, its exclusion rect and shadows follow the button's new
				// screen position, and the popup is redrawn so it matches.
				if ( control == null || control.IsDisposed || control.Disposing )
					return;

				this.QuickCustomizeTool.MenuAgent.ExclusionRect = control.RectangleToScreen( this.Rect );
				this.QuickCustomizeTool.MenuAgent.PositionSupplementalShadows();

				// Dirty child elements first and then refresh the popupcontrol.
				// 
				this.QuickCustomizeTool.MenuAgent.PopupControl.ControlElement.DirtyChildElements( );
				this.QuickCustomizeTool.MenuAgent.PopupControl.Refresh();
			}
		}

		#endregion PositionChildElements

		#endregion Base Class Overrides

		#region Properties

		#region Public Properties

		/// <summary>
		/// Returns the <see cref="UltraToolbarBase"/> that the element is associated with.
		/// </summary>
		public UltraToolbarBase Toolbar	{ get { return this.QuickCustomizeTool.Toolbar; } }
		
		/// <summary>
		/// Returns the <see cref="UltraToolbarsManager"/> by way of the <see cref="UltraToolbarBase"/> that the element is associated with.
		/// </summary>
		public UltraToolbarsManager ToolbarsManager { get { return this.Toolbar.ToolbarsManager; } }

		#endregion Public Properties

		#region Protected Properties

		/// <summary>
		/// Determines whether the tools display borders when they are active
		/// </summary>
		protected internal virtual bool ActiveBorders { 												
			get 
			{ 
				// No active borders while a tool is being edited, and only when no toolbar or this
				// toolbar holds capture.
				if ( this.ToolbarsManager.ToolBeingEdited != null )
					return false;

				return ( this.ToolbarsManager.ToolbarWithCapture == this.Toolbar ||
					this.ToolbarsManager.ToolbarWithCapture == null );
			}
		}
		
		#endregion Protected Properties

		#region Internal Properties

		internal ArrowUIElement ArrowElement
		{
			get
			{
				ArrowUIElement.ArrowOrientation orientation;
				if ( this.IsVertical )
					orientation = ArrowUIElement.ArrowOrientation.Left;
				else
					orientation = ArrowUIElement.ArrowOrientation.Down;

				ArrowUIElement.ArrowSize theSize = this.QuickCustomizeTool.ArrowSize;

				// The arrow element is reused across layouts and re-initialized each time, so
				// orientation and size track the current toolbar.
				if ( this.arrowElement == null )
					this.arrowElement = new ArrowUIElement(this, this.Toolbar.ToolbarsManager, orientation, theSize);
				else
					this.arrowElement.Initialize(orientation, theSize);

				return this.arrowElement;
			}
		}

		internal ChevronUIElement ChevronElement
		{
			get
			{
				// The chevron is built once with the bitmap for the orientation and size of that
				// moment; InitializeElement clears it so it can be rebuilt.
				if ( this.chevronElement == null )
				{
					this.chevronElement = new ChevronUIElement(this, this.ToolbarsManager.GetChevronBitmap(
						true,
						this.IsVertical,
						this.QuickCustomizeTool.UseLargeImagesOnToolbarResolved) );
				}

				return this.chevronElement;
			}
		}

		internal bool IsVertical { get { return this.Toolbar.IsVertical; } }

		internal ImageUIElementBase QuickCustomize2003Element
		{
			get
			{
				if ( this.quickCustomize2003Element == null )
					this.quickCustomize2003Element = new QuickCustomize2003UIElement(this, this.Toolbar);
				else
					this.quickCustomize2003Element.Initialize( this.Toolbar );

				return this.quickCustomize2003Element;
			}
		}

		internal ImageUIElementBase QuickCustomizeBumped2003Element
		{
			get
			{
				if ( this.quickCustomizeBumped2003Element == null )
					this.quickCustomizeBumped2003Element = new QuickCustomizeBumped2003UIElement(this, this.Toolbar);
				else
					this.quickCustomizeBumped2003Element.Initialize( this.Toolbar );

				return this.quickCustomizeBumped2003Element;
			}
		}

		internal QuickCustomizeTool QuickCustomizeTool { get { return this.PrimaryContext as QuickCustomizeTool; } }		
		
		internal bool IsMouseOver { get { return this.isMouseOver; } }

		public UIElementButtonState ButtonState
		{
			get 
			{
				UIElementButtonState state = 0;

				QuickCustomizeTool tool = this.QuickCustomizeTool;

				if ( tool.EnabledResolved  )
				{
					if ( this.IsMouseOver == true )
						state |= UIElementButtonState.MouseOver;

					// MouseDown is reported only while the pointer is over the button and the tool
					// is pressed, and neither state is set while the tool is disabled.
					if ( this.IsMouseOver == true && tool.IsPressed == true )
						state |= UIElementButtonState.MouseDown;
				}

				return state; 
			}
		}

	    private bool ShouldDrawRoundedBorders
	    {
		    get
		    {
                QuickCustomizeTool tool = this.QuickCustomizeTool;

                if (tool == null)
                    return false;

                if (tool.ButtonStyle != UIElementButtonStyle.WindowsVistaToolbarButton)
                    return false;

			    if ( tool.DrawAsActive == true || tool.IsOpen == true || tool.IsOpening == true )
				    return true;

			    return false;
		    }
	    }


		#endregion Internal Properties

		#endregion Properties
		
		#region Methods
		#region Internal Methods

		internal void InitAppearanceInternal( ref AppearanceData appearance,
			ref AppearancePropFlags requestedProps )
		{
			this.InitAppearance( 
				ref appearance, 
				ref requestedProps );
		}

		// Added internal method to allow control to reset references of element
		//
		internal void InitializeElement( UltraToolbarBase toolbar )
		{
			// On reuse for another toolbar the cached arrow and chevron are dropped so they are
			// rebuilt for it; the 2003 elements are re-initialized on each access instead.
			this.PrimaryContext = toolbar.QuickCustomizeTool;
			// set these ivars to null so that are re-created with the recycled element
			//
			this.chevronElement = null;
			this.arrowElement = null;
		}

		#endregion Internal Methods		

		#region Private Methods

		private void DropDownPopupMenu( 
			bool delay,
			bool closeIfAlreadyOpen)
		{
			Control control = this.Control;
			if ( control == null || control.IsDisposed || control.Disposing )
				return;

			Rectangle position = control.RectangleToScreen( this.Rect ); 
   
			// Cache the direction values.
			//
			DropDownPosition direction = (this.IsVertical) ? DropDownPosition.Left : DropDownPosition.Below;

			// get the correct position coordinate
			Point mousePosition;
			if ( this.IsVertical )
				mousePosition = control.PointToScreen( new Point( this.Rect.X, this.Rect.Top ) );
			else
				mousePosition = control.PointToScreen( new Point( this.Rect.Right, this.Rect.Bottom ) );


            bool canDropInDirection = this.IsVertical == false;

			this.Toolbar.QuickCustomizeTool.DropDown( control, mousePosition, position, direction, delay, closeIfAlreadyOpen, canDropInDirection, true, null);
		}

		#endregion Private Methods

		#endregion Methods
	}

	internal class ResetToolbarMenuItem : SpecialCommandMenuItemBase 
	{
		private UltraToolbar toolbar;

		internal ResetToolbarMenuItem( UltraToolbar toolbar )
		{
			this.toolbar = toolbar;
		}

		protected internal override void OnClick()
		{
			// reset the specific toolbars
			//
			this.toolbar.ResetState();
		}

		protected override UIElement GetMenuUIElement(UIElement parentElement, UIElement previousElement)
		{
			ResetToolbarUIElement element = null;
			
			// The previous element is reused only when it is exactly this type and has the same
			// parent; otherwise a new one is created, and either way it is bound to this item.
			if ( previousElement != null &&
				previousElement.GetType() == typeof(ResetToolbarUIElement) &&
				previousElement.Parent == parentElement )
				element = previousElement as ResetToolbarUIElement;

			if ( element == null )
				element = new ResetToolbarUIElement(parentElement, this );

			element.InitializeElement( this );

			return element;

		}

		protected internal override System.Type GetMenuUIElementType()
		{
			return typeof(ResetToolbarUIElement);
		}

		/// <summary>
		/// Always returns true since there is only one ResetToolbar menu item item in a dropdown.
		/// </summary>
		protected internal override bool IsFirstInGroup
		{
			get { return true; }
		}

		internal override bool IsSameMenuItem(MenuItemBase menuItem)
		{
			ResetToolbarMenuItem otherResetToolbarMenuItem = menuItem as ResetToolbarMenuItem;
			if (null != otherResetToolbarMenuItem)
				return otherResetToolbarMenuItem.toolbar == this.toolbar;
			return false;
		}


		/// <summary>
		/// Returns the text of the reset toolbar menu item.
		/// </summary>
		protected internal override string Text
		{
			get { return UltraToolbarsManager.ResetToolbarLiteral; }
		}

        /// <summary>
        /// Returns the role that is used to resolve the shared image and border information.
        /// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get 
			{ 
				UltraToolbarsManager manager = this.ToolbarsManager;
				if (manager != null)
					return StyleUtils.GetRole(manager, StyleUtils.Role.MenuItemResetToolbar);
				return null;
			}
		}
    }

	/// <summary>
	/// UIElement class for ResetToolbarMenuItem.
	/// </summary>
	public class ResetToolbarUIElement : SpecialCommandMenuItemUIElement
	{
		internal ResetToolbarUIElement( UIElement parent, MenuItemBase menuItem )
			: base( parent, menuItem ) { }

		/// <summary>
		/// Returns the role that is used to resolve the shared image and border information.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				UltraToolbarsManager manager = this.ToolbarsManager;
				if (manager != null)
					return StyleUtils.GetRole(manager, StyleUtils.Role.MenuItemResetToolbar);

				return null;
			}
		}
	}
}
