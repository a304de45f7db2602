using System;
using System.Drawing;

using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// UI Element for the caption area containing the close button on a UltraToolbarsWindow
    /// </summary>
    public class FloatingToolbarCaptionAreaUIElement : UIElement
    {
        private FloatingToolbarWindowBase floatingToolbarWindow;
		private FloatingToolbarCloseButtonUIElement closeBtn;
		private QuickCustomizeToolUIElement quickCustomizeElement;
		/// <summary>
		/// Holds only the Left and Right bits of the last press or release, as set by
		/// SaveMouseButton; OnDoubleClick docks only when Left is among them.
		/// </summary>
		private MouseButtons lastMouseUpOrDownButton = MouseButtons.None;

		/// <summary>
		/// Every member reads the manager and the toolbar through this window, so it must not be
		/// null.
		/// </summary>
		internal FloatingToolbarCaptionAreaUIElement( UIElement parent, FloatingToolbarWindowBase floatingToolbarWindow )
			: base( parent )
        {
            this.floatingToolbarWindow = floatingToolbarWindow;
        }

        /// <summary>
        /// The capacity of the childElements collection.
        /// </summary>
        protected override int ChildElementArrayCapacity
        {
            // At most three children are added in PositionChildElements: the close button, the
            // quick customize element and the caption text.
            get { return 3; }
        }

		/// <summary>
		/// Returns the cursor that is displayed by the control that this element belongs to.
		/// </summary>
		/// <remarks>
		/// <para class="body">By default returns the Cursor that is set on the control. Override this to provide customized behavior for specific elements.</para>
		/// </remarks>
		/// <seealso cref="UIElement.LastMouseMoveContextSensitive"/>
		public override Cursor Cursor
		{
			get
			{
				// The four-way move cursor shows only while this element holds capture, which
				// OnMouseDown takes on a left press to drag the toolbar.
				if ( this.ControlElement.ElementWithMouseCapture == this )
					return Cursors.SizeAll;

				return base.Cursor;
			}
		}

        #region InitAppearance
        /// <summary>
        /// Initializes the foreground/background and border color.
        /// </summary>
        /// <param name="appearance">The appearance data structure which will be used in drawing this element</param>
        /// <param name="requestedProps">Flags indicating which properties need to be resolved.</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
			// With no manager nothing is resolved here, and the requested flags are left as they
			// were for the caller.
			UltraToolbarsManager manager = this.ToolbarsManager;
			if (manager == null)
				return;

			Infragistics.Win.AppStyling.ResolutionOrderInfo resInfo = StyleUtils.GetResolutionOrder(manager);
			// The font defaults at the end apply only to font parts the app style did not already
			// supply.
			bool resolveFontName = true;
			bool resolveFontSize = true;
			bool resolveFontBold = true;
			if (resInfo.UseStyleBefore || resInfo.UseStyleAfter)
			{
				Infragistics.Win.AppStyling.UIRole role = this.UIRole;
				role.ResolveAppearance(ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal);
				// A font part counts as supplied by the style when the role has cleared its
				// request flag and set it on the appearance.
				if ((requestedProps & AppearancePropFlags.FontName) == 0 &&
					appearance.HasPropertyBeenSet(AppearancePropFlags.FontName))
					resolveFontName = false;
                if ((requestedProps & AppearancePropFlags.FontSize) == 0 &&
					appearance.HasPropertyBeenSet(AppearancePropFlags.FontSize))
                    resolveFontSize = false;
                if ((requestedProps & AppearancePropFlags.FontBold) == 0 &&
					appearance.HasPropertyBeenSet(AppearancePropFlags.FontBold))
                    resolveFontBold = false;
			}

            // get the themed flag resolved.  this is necessary if the BackColor or ForeColor are being resolved
            // to ensure a themed color for these properties, if themes are enabled and used.
			bool isThemedItem = !this.ControlElement.IsPrint && this.ControlElement.UltraControl.SupportThemes && XPThemes.ThemesSupported && XPThemes.AppControlsThemeThemed;

            //--------------------------------------------------------------------------------------
            //														ToolbarsManager SKINNING
            //--------------------------------------------------------------------------------------
            #region Skinning
            if ((requestedProps & AppearancePropFlags.BackColor) != 0 &&
                !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
            {
                // Office2000 uses the system caption colour; other styles use the colour table
                // when there is one, and ControlDark otherwise.
                if (this.ToolbarsManager.StyleResolved == ToolbarStyle.Office2000) 
                {
                    appearance.BackColor = SystemColors.ActiveCaption;
                }
				else if (this.ToolbarsManager.MSColors != null)
                {
                    appearance.BackColor = this.ToolbarsManager.MSColors.FloatingToolbarCaption;
                }
				else if (isThemedItem)
                {
                    appearance.BackColor = SystemColors.ControlDark;
                }
                else
                    appearance.BackColor = SystemColors.ControlDark;
                
                // Clearing the flag marks BackColor as resolved here.
                requestedProps &= ~AppearancePropFlags.BackColor;
            }

            if ((requestedProps & AppearancePropFlags.ForeColor) != 0 &&
                !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
            {
                // Same order as BackColor, except that OfficeXP without a colour table gets
                // ControlLightLight.
                if (this.ToolbarsManager.StyleResolved == ToolbarStyle.Office2000) 
                    appearance.ForeColor = SystemColors.ActiveCaptionText;
				else if (this.ToolbarsManager.MSColors != null)
					appearance.ForeColor = this.ToolbarsManager.MSColors.FloatingToolbarCaptionText;
				else if (this.ToolbarsManager.StyleResolved == ToolbarStyle.OfficeXP)
					appearance.ForeColor = SystemColors.ControlLightLight;
                else if (isThemedItem)
                {
					appearance.ForeColor = ControlPaint.Light( SystemColors.ControlText );
                }
				else
                    appearance.ForeColor = ControlPaint.Light( SystemColors.ControlText );
                
                requestedProps &= ~AppearancePropFlags.ForeColor;
            }

            if ((requestedProps & AppearancePropFlags.TextVAlign) != 0 &&
                !appearance.HasPropertyBeenSet(AppearancePropFlags.TextVAlign))
            {
                // Text sits at the bottom of the caption; PositionChildElements also shifts the
                // text rect up or down by a pixel depending on the style.
                appearance.TextVAlign = VAlign.Bottom;
                requestedProps &= ~AppearancePropFlags.TextVAlign;
            }

            if ((requestedProps & AppearancePropFlags.TextHAlign) != 0 &&
                !appearance.HasPropertyBeenSet(AppearancePropFlags.TextHAlign))
            {
                appearance.TextHAlign = HAlign.Left;
                requestedProps &= ~AppearancePropFlags.TextHAlign;
            }
            #endregion Skinning
            //
            //--------------------------------------------------------------------------------------

			if ( resolveFontBold )
				appearance.FontData.Bold = DefaultableBoolean.True;
			// Tahoma 8.25pt bold is the fallback caption font.
			if ( resolveFontName )
				appearance.FontData.Name = "Tahoma";
			if ( resolveFontSize )
				appearance.FontData.SizeInPoints = 8.25F;
        }
        #endregion InitAppearance

		/// <summary>
		/// Called when mouse capture has been aborted.
		/// </summary>
		/// <remarks>
		/// <p class="body">Invoked when the UIElement that had mouse capture loses capture for some reason, like ESC, another UltraControl stealing the capture, and so on.</p>
		/// </remarks>
		protected internal override void OnCaptureAborted()
		{
			// Ends a drag in progress so the manager does not stay in drag mode after capture is
			// lost, for example on ESC.
			if (this.ToolbarsManager.IsToolbarBeingDragged(this.floatingToolbarWindow.Toolbar))
				this.ToolbarsManager.OnDragToolbarEnd();

			base.OnCaptureAborted();
		}

        /// <summary>
        /// Clean up any references that this element might have
        /// </summary>
        protected override void OnDispose()
        {
            // The close button keeps this handler for as long as it is reused, so it is unhooked
            // here.
            if (this.closeBtn != null)
                this.closeBtn.ElementClick -= new Infragistics.Win.UIElementEventHandler(this.OnClose);
            base.OnDispose();
        }

		/// <summary>
		/// Called when the mouse has been double clicked (left)
		/// </summary>
		/// <param name="adjustableArea">If true, indicates that the mouse was double clicked in a location that allows an adjustment such as border adjustment</param>
		protected internal override void OnDoubleClick( bool adjustableArea )
		{
			// We need to handle double clicking on the caption.
			//
			if ((this.lastMouseUpOrDownButton & MouseButtons.Left) != 0 )
			{
				// Right double-clicks fall through without docking.
				this.ProcessDoubleClick();
			}
		}

        /// <summary>
        /// Called when the mouse has been pressed down in the element
        /// </summary>
		/// <param name="e">Contains information about the mouse event state</param>
        /// <param name="adjustableArea">If true, indicates that the mouse was down in a location that allows an adjustment such as border adjustment</param>
        /// <param name="captureMouseForElement">An out parameter to return the element that should get mouse events for this drag (set to null to not capture mouse events). Possibly the part that is being resizing.</param>
		/// <returns>True if the current interaction should be aborted</returns>
        protected internal override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            // Recorded before the button check so that a following double-click sees the button of
            // this press.
            this.SaveMouseButton(e.Button);
            if ((e.Button & MouseButtons.Left) != 0)
            {
                // Capturing keeps move and up events coming here while the toolbar is dragged away
                // from the caption.
                captureMouseForElement = this;

				// Use Control.MousePosition instead of using Cursor.Position since the latter could
				// be locked into a mouse state.
				//
				Point mousePoint = System.Windows.Forms.Control.MousePosition;
				// The drag start point is given to the manager in dock-area client coordinates.
				mousePoint = this.floatingToolbarWindow.DockArea.PointToClient(mousePoint);

                // save away the info we need to drag the toolbar.
                this.ToolbarsManager.OnDragToolbarBegin(this.floatingToolbarWindow.Toolbar, mousePoint );

                // A left press is fully handled here; the base handler runs only for other
                // buttons.
                return true;
            }

            return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
        }

        /// <summary>
        /// Called when the mouse has moved within the element's rect after the mouse went down in it
        /// </summary>
		/// <param name="e">Contains information about the mouse event state</param>
        protected internal override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            // make sure that we get the drag all cursor after the toolbar has been docked
            if (this.ToolbarsManager.IsToolbarBeingDragged(this.floatingToolbarWindow.Toolbar) )
            {
				// If capture has moved elsewhere, for example after the toolbar was docked, the
				// drag is ended instead of moved.
				if (this.ControlElement.ElementWithMouseCapture == this)
					this.ToolbarsManager.OnDragToolbarMove(); 
				else
					this.ToolbarsManager.OnDragToolbarEnd();
            }
        }

        /// <summary>
        /// Called when the mouse has gone up in the element
        /// </summary>
		/// <param name="e">Contains information about the mouse event state</param>
		/// <returns>Returns true if <see cref="UIElement.OnMouseUp"/> should be called</returns>
		protected internal override bool OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            this.SaveMouseButton(e.Button);

            // Releasing ends the drag; nothing happens for a toolbar that is not being dragged.
            if (this.ToolbarsManager.IsToolbarBeingDragged(this.floatingToolbarWindow.Toolbar) )
                this.ToolbarsManager.OnDragToolbarEnd();
            return base.OnMouseUp(e);
        }

        /// <summary>
        /// Returns the UIRole associated with this UIElement
        /// </summary>
        /// <remarks>
        /// <p class="body">The UIRole exposes appearance properties that can be applied to the UIElement instance. If the StyleSetName or Style properties have been set then the UIRole instance will use the same UIRole that is used by the control. Otherwise default UIRole instances will be created that expose appearance proeprties for the UI element.</p>
        /// <p class="body">Derived elements should generally delegate this property to their parent element or use the UIRole instance exposed from the ControlElement. However, if a derived element chooses it can return its own UIRole. In that case, the UIRole instance should derived from the Infragistics.Win.AppStyling.UIRole class.</p>
        /// </remarks>
        /// <seealso cref="UIRole"/>
        /// <seealso cref="Infragistics.Win.AppStyling.UIRole"/>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
				UltraToolbarsManager manager = this.ToolbarsManager;
				if ( manager != null )
                {
                    // use the ToolFloatingCaption role
                    //
                    return StyleUtils.GetRole(manager, StyleUtils.Role.ToolbarFloatingCaption);
                }

                // No manager means no role.
                return null;
            }
        }

        /// <summary>
        /// Positions its child elements
        /// </summary>
        protected override void PositionChildElements()
        {
			// bounds shrinks as the buttons take their space, from the right or, for Office2000,
			// from the left; whatever remains goes to the caption text.
			Rectangle bounds = this.Rect;

			// get the existing collection of elements
			UIElementsCollection oldElements = this.ChildElements;

			// we want to aggressively dirty it
			this.childElementsCollection = null;

            // add the close button only if allow hiding
			if ( !this.floatingToolbarWindow.Toolbar.IsMainMenuBar && 
                this.floatingToolbarWindow.Toolbar.SettingsResolved.AllowHidingResolved )
            {
                // determine the coordinates of close btn...
                Rectangle rectCloseBtn = bounds;
                // Example: a 16-pixel caption gives a 15 by 15 close button at the right edge with
                // Y unchanged. Office2000 gives a 14 by 14 button one pixel further left, centred
                // with Y moved down by 1.
                rectCloseBtn.Height = bounds.Height - 1;

                if (this.ToolbarsManager.StyleResolved == ToolbarStyle.Office2000)
                    rectCloseBtn.Height--;

                // close button is a square where height = width (since width can be
                // changed by the user as well as orientation we need to use
                // height for both dimensions)
                rectCloseBtn.Width = rectCloseBtn.Height;

                rectCloseBtn.X = bounds.Right - rectCloseBtn.Width;

                if (this.ToolbarsManager.StyleResolved == ToolbarStyle.Office2000)
                    rectCloseBtn.X--;

                // Centring moves the button only when it is shorter than the caption; an odd
                // difference rounds down.
                if (rectCloseBtn.Height < bounds.Height)
                    rectCloseBtn.Y = rectCloseBtn.Y + (bounds.Height - rectCloseBtn.Height) / 2;

                // The same close button element is reused on every layout, so its click handler is
                // attached only once.
                this.CloseBtn.Rect = rectCloseBtn;

                // initialize the element
                this.CloseBtn.Initialize(this.ToolbarsManager);

				// reuse the close button element
				this.ChildElements.Add( this.CloseBtn );


                // trim the rect of the entire caption appropriately for close button
                bounds.Width = rectCloseBtn.Left - bounds.Left;
            }

            // if allowed have the quick customize tool
            if (this.floatingToolbarWindow.Toolbar.ShowQuickCustomizeTool)
            {
                // in the Office2000 case we will use the area at the left of the caption
                // with the same width as close button
                
                // determine the coordinates of the quick customize button...
                Rectangle rectCustomBtn = bounds;
                // Sized the same way as the close button.
                rectCustomBtn.Height = bounds.Height - 1;
  
                if (this.ToolbarsManager.StyleResolved == ToolbarStyle.Office2000)
                    rectCustomBtn.Height--;

                // Close button is a square where height = width (since width can be
                // changed by the user as well as orientation we need to use
                // height for both dimensions)
                rectCustomBtn.Width = rectCustomBtn.Height;

                if (rectCustomBtn.Height < bounds.Height)
                    rectCustomBtn.Y = rectCustomBtn.Y + (bounds.Height - rectCustomBtn.Height) / 2;

                // move the rect of this element over to make room for custom button
                if (this.ToolbarsManager.StyleResolved == ToolbarStyle.Office2000)
                {
                    // Office2000 puts the button one pixel in from the left and moves the text
                    // right by its width plus 2, so a 14-pixel button shifts the text start by 16.
                    rectCustomBtn.X = bounds.Left + 1;
                    bounds.X = bounds.X + rectCustomBtn.Width + 2;
                    bounds.Width = bounds.Width - (rectCustomBtn.Width + 2);
                }
                else
                {
                    // bounds has already been trimmed, so this sits just left of the close button,
                    // or at the right edge when there is no close button.
                    rectCustomBtn.X = bounds.Right - rectCustomBtn.Width;

                    if (this.ToolbarsManager.StyleResolved == ToolbarStyle.Office2000)
                        rectCustomBtn.X--;

                    // trim the rect of the entire caption appropriately for custom button
                    bounds.Width = rectCustomBtn.Left - bounds.Left;
                }

                this.QuickCustomizeElement.Rect = rectCustomBtn;
				this.ChildElements.Add( this.QuickCustomizeElement );
            }
 

            // reuse the previous element colleciton if possible
			TextUIElement textUIElement = 
				(TextUIElement)UIElement.ExtractExistingElement( oldElements, typeof(TextUIElement), true );

            // An existing text element is reused and only its text is refreshed.
            if ( textUIElement == null )
            {
                // create an element for the toolbar's text
				textUIElement = new TextUIElement( 
					this, 
					this.floatingToolbarWindow.Toolbar.Text);
			}
			else
			{
				// initialize the toolbar's text
				textUIElement.Text = this.floatingToolbarWindow.Toolbar.Text;
			}

			// _ in the caption should not be an accelerator, so
			// strip it out
			textUIElement.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Hide;

			// Move it towards the bottom of the element.
			//
            if (this.ToolbarsManager.StyleResolved == ToolbarStyle.Office2000)
                bounds.Offset(0, 1);
            else
                bounds.Offset(0, -1);

			// The text gets whatever width the buttons left.
			textUIElement.Rect = bounds;

			this.ChildElements.Add(textUIElement);
		}


		/// <summary>
		/// Returns the ToolbarsManager associated with the toolbar being dragged if any.
		/// </summary>
		public UltraToolbarsManager ToolbarsManager
		{
			get
			{
				// Every use of the manager in this element goes through the window's toolbar.
				return this.floatingToolbarWindow.Toolbar.ToolbarsManager;
			}
		}

		private FloatingToolbarCloseButtonUIElement CloseBtn
		{
			get
			{
				// Created on first use, so the click handler is attached exactly once; OnDispose
				// removes it.
				if ( this.closeBtn == null )
				{
					this.closeBtn = new FloatingToolbarCloseButtonUIElement( this );
					this.closeBtn.ElementClick += new UIElementEventHandler( this.OnClose );
				}

				return this.closeBtn;
			}
		}

		private QuickCustomizeToolUIElement QuickCustomizeElement
		{
			get
			{
				if ( this.quickCustomizeElement == null )
				{
					// Built once from the toolbar's quick customize tool and kept across layouts.
					ToolBase tool = this.floatingToolbarWindow.Toolbar.QuickCustomizeTool;

					this.quickCustomizeElement =
						tool.GetToolbarUIElement(this, null, tool.DrawAsActive, false) as QuickCustomizeToolUIElement;
				}

				return this.quickCustomizeElement;
			}
		}

		private void OnClose( object sender, UIElementEventArgs e )
		{
			// The toolbar is hidden before the window is closed and disposed; the toolbar is still
			// read through the window afterwards to notify a tearaway owner.
			this.floatingToolbarWindow.Toolbar.Visible = false;
			this.floatingToolbarWindow.Close();
			this.floatingToolbarWindow.Dispose();

			// notify the tools in case they would like to clean up...
			if ( this.floatingToolbarWindow.Toolbar.ToolbarType == ToolbarType.Tearaway )
			{

				// get the tearaway tool that the window belongs to
				TearawayToolBase tearawayTool = this.floatingToolbarWindow.Toolbar.TearawayToolOwner.UnderlyingTool as TearawayToolBase;
				// Only a tearaway toolbar whose owner's underlying tool is a TearawayToolBase is
				// notified.
				if( null != tearawayTool )
					tearawayTool.OnTearawayToolbarClosed();
			}
		}

		void SaveMouseButton( MouseButtons mouseButtons )
		{
			// Middle and X buttons are dropped; Left and Right are both kept if they are pressed
			// together.
			this.lastMouseUpOrDownButton = MouseButtons.None;

			if ( (mouseButtons & MouseButtons.Left) != 0 )
				this.lastMouseUpOrDownButton |= MouseButtons.Left;
			if ( (mouseButtons & MouseButtons.Right) != 0 )
				this.lastMouseUpOrDownButton |= MouseButtons.Right;
		}

		/// <summary>
		/// At run time, docking is blocked by a disabled manager, by locked toolbars, or by a
		/// docked toolbar that may not float. Design mode skips these checks.
		/// </summary>
		internal void ProcessDoubleClick()
		{
			UltraToolbar toolbar = this.floatingToolbarWindow.Toolbar;

			if ( toolbar != null )
			{
				if ( !this.ToolbarsManager.IsDesignMode )
				{
					if ( !this.ToolbarsManager.Enabled ||
						this.ToolbarsManager.LockToolbars)
						return;

					if ( toolbar.DockedPosition != DockedPosition.Floating &&
						 !toolbar.SettingsResolved.AllowFloatingResolved)
						return;
				}

				// The last docked position is tried first, and SetNewDockedPosition runs only if
				// that fails. ToolbarModified fires only when one of them succeeds.
				if ( toolbar.RestoreLastDockedPosition() ||
					toolbar.SetNewDockedPosition() )
				{
					ToolbarModifiedEventArgs args = new ToolbarModifiedEventArgs( 
						toolbar, ToolbarChangeType.Docked );

					this.ToolbarsManager.FireEvent( ToolbarEventIds.ToolbarModified, args );
				}
			}
		}

    }
}
