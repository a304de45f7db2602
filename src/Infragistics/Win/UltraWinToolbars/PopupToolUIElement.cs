namespace Infragistics.Win.UltraWinToolbars {

	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing;
	using System.Drawing.Drawing2D;

	/// <summary>
	/// UI element associated with a <see cref="PopupToolBase"/>.
	/// </summary>
	public class PopupToolUIElement : ToolUIElement, IPopupElement {
		private const int HTCLIENT = 1;
		private const int HTSYSMENU = 3;

		private DateTime lastClickProcessedTime = DateTime.MinValue;
		private bool mouseDownSinceLastClick = false;
		private bool ignoreNextClick;
		private bool isMouseOver = false;

		/// <summary>
		/// Initializes a new <see cref="PopupToolUIElement"/>.
		/// </summary>
		internal PopupToolUIElement( UIElement parent, ToolBase popupTool ) : base( parent, popupTool ) {
			// A tool owned by neither a toolbar nor a ribbon group needs no extra setup; the base
			// constructor has already run either way.
			if ( popupTool.OwnerIsToolbarInternal == false && popupTool.OwnerIsRibbonGroup == false )
				return;
		}

		/// <summary>
		/// Returns sides of the element that should have borders.
		/// </summary>
		public override Border3DSide BorderSides {
			get {
				UltraToolbarsManager manager = this.ToolbarsManager;

				if ( manager == null )
					return 0;

				// A tool being customized gets a border on every side so the selection shows, even
				// for a system menu tool.
				if ( manager.CustomizingTool( this.Tool ) )
					return Border3DSide.All;

				if ( this.Tool is SystemMenuTool )
					return 0;

				return base.BorderSides;
			}
		}

		/// <summary>
		/// Gets the border style of the element when it is drawn
		/// </summary>
		public override UIElementBorderStyle BorderStyle {
			get {
				if (this.Tool is SystemMenuTool)
					return UIElementBorderStyle.None;

				UltraToolbarsManager manager = this.ToolbarsManager;
				if (manager == null)
					return UIElementBorderStyle.Default;

				// In high contrast the three newer styles use a solid border before any open-state
				// rule is checked.
				switch (this.ToolbarsManager.StyleResolved)
				{
					case ToolbarStyle.ScenicRibbon:
					case ToolbarStyle.Office2010:
					case ToolbarStyle.Office2013:
						if (Utilities.IsHighContrast)
							return UIElementBorderStyle.Solid;
						break;
				}

				PopupToolBase popupTool = this.Tool.PopupTool;
				if (popupTool != null && popupTool.IsOpen)
				{
					// If the manager is a non-Office2000 style, draw a border around the popup menu area, otherwise draw it inset
					if (manager.IsNonOffice2000Style)
						return UIElementBorderStyle.Solid;

					return UIElementBorderStyle.InsetSoft;
				}

				return base.BorderStyle;
			}
		}

		/// <summary>
		/// Returns true if this element will clip its child elements
		/// </summary>
		protected override bool ClipSelf
		{
			// Clipping is forced whenever corners are rounded, so children do not paint over the
			// rounded edges.
			get 
			{
				// We need to make sure any round cornered elements get repainted
				Corners corners = this.CalculateRoundCorners();
				if (corners != Corners.None)
					return true;

				return base.ClipSelf;
			}
		}

		/// <summary>
		/// True for a hot, segmented Office 2013 button whose menu is neither open nor opening;
		/// DrawBackColor skips the background for such a button unless it is a checked state
		/// button.
		/// </summary>
		internal bool IsHotTrackedSegmentedOffice2013RibbonButton()
		{
			PopupToolBase popupTool = this.Tool.PopupTool;

			if (popupTool != null &&
				(popupTool.ButtonStyle == UIElementButtonStyle.Office2013Button) &&
				popupTool.DrawAsActive)
			{
				DropDownArrowStyle arrowStyle = popupTool.DropDownArrowStyleResolved;
				bool isSegmented = arrowStyle == DropDownArrowStyle.Segmented || arrowStyle == DropDownArrowStyle.SegmentedStateButton;
				if (isSegmented)
				{
					bool isPopupOpenOrOpening = popupTool.IsOpen || popupTool.IsOpening;
					if (!isPopupOpenOrOpening)
						return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Draws the element's background
		/// </summary>
		/// <param name="drawParams">Contains information about the draw operation</param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			PopupToolBase popupTool = this.Tool.PopupTool;

			// Skipping the background here leaves the segment parts to show the hot state.
			if (this.IsHotTrackedSegmentedOffice2013RibbonButton() && popupTool != null)
			{
				bool isOfficeWindows7 = popupTool.DropDownArrowStyle == DropDownArrowStyle.SegmentedStateButton;
				bool isChecked = isOfficeWindows7 && popupTool.Checked;

				if (!isChecked)
					return;
			}

			base.DrawBackColor(ref drawParams);

			if (popupTool != null &&
				popupTool.ButtonStyle == UIElementButtonStyle.WindowsVistaToolbarButton)
			{
				UIElementButtonState buttonState = this.ButtonState;

				bool popupVisible = popupTool.IsOpen || popupTool.IsOpening;
				bool mouseDown = (buttonState & UIElementButtonState.MouseDown) == UIElementButtonState.MouseDown;
				bool isSegmentedDropDownStyle = popupTool.DropDownArrowStyle == DropDownArrowStyle.SegmentedStateButton;
				bool isChecked = isSegmentedDropDownStyle && popupTool.Checked;

				// The border still needs to be drawn elsewhere, so this should not be drawn when the popup is visible
				if (popupVisible == false)
					DrawUtility.DrawWindowsVistaToolbarButtonOverlay(ref drawParams, this.Enabled, mouseDown, isSegmentedDropDownStyle, isChecked, this.IsMouseOver);
			}

			Color backColor = drawParams.AppearanceData.BackColor;

			// Only an opaque back color gets the glow; a translucent one is left alone.
			if ( backColor.A == 255 )
			{
				// popupTool is used here without a null check, unlike the checks above.
				if ( popupTool.ButtonStyle == UIElementButtonStyle.Office2007RibbonButton ||
					 popupTool.ButtonStyle == UIElementButtonStyle.ScenicRibbonButton ||
					 popupTool.ButtonStyle == UIElementButtonStyle.Office2010Button )
				{
					if (popupTool.EnabledResolved && 
						this.IsInButtonGroup == false &&
						Utilities.IsHighContrast == false)
					{
						Color glowColor = Color.Empty;

						switch (popupTool.DropDownArrowStyleResolved)
						{
							case DropDownArrowStyle.Segmented:
							case DropDownArrowStyle.SegmentedStateButton:
								bool checkGlow = ( this.ButtonState & UIElementButtonState.StateButtonDown ) == UIElementButtonState.StateButtonDown;

								if ( checkGlow )
									glowColor = Office2007ColorTable.Colors.ButtonCheckedGlow;
								else if ( popupTool.DrawAsActive )
									glowColor = Office2007ColorTable.Colors.ButtonHighlightGlow;

								break;
						}

						// Non-segmented styles and idle segmented buttons get no glow color, so
						// no glow is drawn for them.
						// The glow is drawn over the whole element rect from the bottom edge.
						if (glowColor.IsEmpty == false)
							DrawUtility.DrawGlowGradient(this.Rect, GlowOrientation.Bottom,
								drawParams.Graphics, glowColor, ToolBase.OuterGlowColor,
								50, 0, 100);
					}
				}
			}

			// An open, non-segmented scenic ribbon button is drawn with a pressed shadow
			if (popupTool != null &&
				popupTool.ButtonStyle == UIElementButtonStyle.ScenicRibbonButton &&
				popupTool.IsSegmentedDropDownArrowStyle == false &&
				popupTool.IsOpen)
			{
				ButtonToolUIElement.DrawScenicRibbonPressedShadow(ref drawParams, this.Rect);
			}
		}

		/// <summary>
		/// Draws the element's borders
		/// </summary>
		/// <param name="drawParams">Contains information about the draw operation</param>
		/// <remarks>
		/// <p class="body">The topleft and bottomright properties of the rect parameter determine how thick the top,left bottom and right borders should be.  For instance if the top property of the topleft property is greater than the top property of the bottomright point then the borders will not be drawn on the top. Also the increases in the top property of the topleft point determine the width of the top border.  This allows for the implementation of borders that might involve changing styles from left to right, top to bottom or any combination thereof.</p>
		/// </remarks>
		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			// High contrast in the newer styles always uses the base borders, skipping the rounded
			// and separator drawing.
			switch (this.ToolbarsManager.StyleResolved)
			{
				case ToolbarStyle.ScenicRibbon:
				case ToolbarStyle.Office2010:
				case ToolbarStyle.Office2013:
					if (Utilities.IsHighContrast)
					{
						base.DrawBorders(ref drawParams);
						return;
					}
					break;
			}

			switch (this.Tool.ButtonStyle)
			{
				case UIElementButtonStyle.Office2007RibbonButton:
				case UIElementButtonStyle.ScenicRibbonButton:
				case UIElementButtonStyle.Office2010Button:
					if (this.ShouldDrawRoundedBorders(true))
					{
						Corners corners = this.CalculateRoundCorners();

						if (this.Tool.ButtonStyle == UIElementButtonStyle.ScenicRibbonButton)
							DrawUtility.DrawScenicRibbonButtonBorders(ref drawParams, this.ButtonState, corners);
						else if (this.Tool.ButtonStyle == UIElementButtonStyle.Office2010Button)
							DrawUtility.DrawOffice2010ButtonBorders(ref drawParams, this.ButtonState, this.Tool.EnabledResolved, corners);
						else
							DrawUtility.DrawOffice2007RibbonButtonBorders(ref drawParams, this.ButtonState, this.Tool.EnabledResolved, corners);
					}

					if (this.ShouldDrawGroupButtonSeparators)
					{
						RibbonButtonGroupUIElement buttonGroupElement = this.GetRibbonButtonGroupUIElement();

						if (buttonGroupElement != null)
						{
							// Cache the bounds of the corresponding elements for inside use
							Rectangle elementBounds = this.Rect;
							Rectangle groupBounds = buttonGroupElement.Rect;
							bool isLeftEdge = elementBounds.Left == groupBounds.Left;
							bool isRightEdge = elementBounds.Right == groupBounds.Right;

							// Separators lie inside the borders. The dark line is on the right
							// unless the button is last in the group, with one pixel kept clear at
							// the top and two at the bottom.
							Rectangle insideBorders = this.RectInsideBorders;
							Graphics graphics = drawParams.Graphics;

							if (isRightEdge == false)
							{
								Pen pen = drawParams.GetPen(DrawCache.PenType.Solid, Office2007ColorTable.Colors.ButtonGroupSeparatorDark);

								// Use the rect inside borders for the separator
								Point topPoint = new Point(insideBorders.Right - 1, insideBorders.Top + 1);
								Point bottomPoint = new Point(insideBorders.Right - 1, insideBorders.Bottom - 2);

								graphics.DrawLine(pen, topPoint, bottomPoint);
							}

							int incrementInt;
							// When the group holds only buttons, the light line moves one pixel
							// right, just past the dark separator drawn by the neighbouring
							// button.
							if (buttonGroupElement.HasOnlyButtons)
								incrementInt = 1;
							else
								incrementInt = 0;

							if ( isLeftEdge == false )
							{
								Pen pen = drawParams.GetPen(DrawCache.PenType.Solid, Office2007ColorTable.Colors.ButtonGroupSeparatorLight);
								Point topPoint = new Point(insideBorders.Left + incrementInt, insideBorders.Top + 1);
								Point bottomPoint = new Point(insideBorders.Left + incrementInt, insideBorders.Bottom - 2);

								graphics.DrawLine(pen, topPoint, bottomPoint);
							}
						}
					}

					// Ribbon button styles return here even when neither rounded borders nor
					// separators were drawn, so base borders never appear for them.
					return;
			}

			if (this.Tool.ButtonStyle == UIElementButtonStyle.WindowsVistaToolbarButton)
			{
				if (this.ShouldDrawRoundedBorders(true))
				{
					Corners corners = this.CalculateRoundCorners();
					DrawUtility.DrawWindowsVistaToolbarButtonBorders(ref drawParams, corners);
				}

				return;
			}

			base.DrawBorders(ref drawParams);
		}

		/// <summary>
		/// Returns the non-client hit test code for the element.
		/// </summary>
		/// <remarks>
		/// <b>GetNonClientHitTestCode</b> returns HTSYSMENU for a system menu tool on a ribbon tab item toolbar. The method will be called continously as the mouse moves over the control so the logic should be fast.
		/// </remarks>
		/// <param name="point">The point to find in the elements' non-client zones.</param>
		/// <returns> Returns HTSYSMENU for a system menu tool on a ribbon tab item toolbar, otherwise HTCLIENT.</returns>
		[ EditorBrowsable( EditorBrowsableState.Never) ]
		public override int GetNonClientHitTestCode( Point point)
		{
			PopupToolBase popupTool = this.PopupTool;

			// A system menu on a ribbon tab toolbar reports HTSYSMENU so the window treats it as
			// the system menu; anything else is client area. This runs on every mouse move.
			if (popupTool is SystemMenuTool && popupTool.Owner is RibbonTabItemToolbar)
				return HTSYSMENU;

			return HTCLIENT;
		}

		/// <summary>
		/// Initializes the passed in AppearacneData with the appearance of the main ui element.
		/// </summary>
		/// <param name="appearance">An empty AppearanceData struct.</param>
		/// <param name="requestedProps">The properties that should be attempted to be resolved.</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			switch ( this.Tool.ButtonStyle )
			{
				case UIElementButtonStyle.Office2007RibbonButton:
				case UIElementButtonStyle.ScenicRibbonButton:
				case UIElementButtonStyle.Office2013Button:
				case UIElementButtonStyle.Office2010Button:

					object exclusions = null;
					UIElementButtonType buttonType = UIElementButtonType.PushButton;
					UIElementButtonState buttonState = this.ButtonState;

					switch ( this.PopupTool.DropDownArrowStyleResolved )
					{
						case DropDownArrowStyle.Segmented:
						case DropDownArrowStyle.SegmentedStateButton:

							buttonType = UIElementButtonType.Toggle;

							// On the scenic ribbon an open segmented button drops the
							// StateButtonDown bit, since the pressed look already shows the open
							// state.
							if ( this.Tool.ButtonStyle == UIElementButtonStyle.ScenicRibbonButton &&
								 this.PopupTool.IsOpen)
							{
								// On the scenic ribbon, we dont need the state button down state, the
								// pressed button will adequately show this state
								buttonState &= ~UIElementButtonState.StateButtonDown;
							}

							break;

						default:

							buttonType = UIElementButtonType.PushButton;

							break;
					}
						

					exclusions = new ToolBase.ResolveAppearanceRibbonButtonInfo( buttonType, buttonState );

					bool hasBeenDrawn;
					// The tool is drawn as hot when it is active or its menu is open.
					if (this.Tool.DrawAsActive == false)
						hasBeenDrawn = this.PopupTool.IsOpen;
					else
						hasBeenDrawn = true;

					this.Tool.ResolveAppearance(
						false, 
						ref appearance,
						ref requestedProps, 
						hasBeenDrawn,
						this.PopupTool.Checked,
						exclusions );

					break;

				default:

					if ( this.PopupTool.DropDownArrowStyleResolved == DropDownArrowStyle.SegmentedStateButton )
					{
						bool isChecked = ( this.Tool.ButtonStyle == UIElementButtonStyle.WindowsVistaToolbarButton && this.PopupTool.Checked );
						this.Tool.ResolveAppearance( ref appearance, ref requestedProps, this.Tool.DrawAsActive, isChecked );
					}
					else
						base.InitAppearance( ref appearance, ref requestedProps );

					break;
			}

			QuickAccessToolbar qat = this.Tool.OwningToolbarBase as QuickAccessToolbar;
			if (qat != null)
			{
				// A quick access toolbar above the ribbon never resolves a back color, so the
				// caption area shows through.
				if (qat.Location == QuickAccessToolbarLocation.AboveRibbon)
					requestedProps &= ~AppearancePropFlags.BackColor;
			}
		}

		/// <summary>
		/// Raised after the element has been drawn.
		/// </summary>
		/// <param name="drawParams">The draw params being used.</param>
		protected override void OnAfterDraw(ref UIElementDrawParams drawParams)
		{
			UltraToolbarsManager manager = this.ToolbarsManager;
			if (manager == null)
				return;

			if (manager.CustomizingTool(this.Tool))
				manager.DrawToolSelectionRect(this, ref drawParams, this.Tool);

			if (this.Tool != null)
				this.Tool.DrawToolInsertionBar(this, ref drawParams);
		}

		/// <summary>
		/// Processes a left mouse button click.
		/// </summary>
		protected internal override void OnClick() {
			this.DoClickProcessing();
		}

		/// <summary>
		/// Processes a DoubleClick event over the element.
		/// </summary>
		/// <param name="adjustableArea">True if this element is an adjustable area.</param>
		protected internal override void OnDoubleClick(bool adjustableArea) 
		{
			base.OnDoubleClick(adjustableArea);
			this.DoClickProcessing();
		}

		/// <summary>
		/// Called when the left mouse button has been pressed down over this element.
		/// </summary>
		protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement) 
		{
			if ( this.ToolbarsManager == null )
				return true;

			// If the left button is being pressed track it for drop down lists
			this.ToolbarsManager.LeftButtonDownOnMenuItem = (e.Button & MouseButtons.Left) == MouseButtons.Left;

			// Marks a real press so DoClickProcessing does not drop the following click as a
			// double-click repeat.
			this.mouseDownSinceLastClick = true;

			if ( this.ToolbarsManager.Customizing )
				return true;

			if ( (e.Button & MouseButtons.Left) == MouseButtons.Left && this.PopupTool != null ) 
			{
				// A press on an open popup closes it; the click that follows the same press must
				// then be ignored, or it would act on the closed menu.
				if ( this.PopupTool.IsOpen ) 
				{
					this.PopupTool.ClosePopup();

					if ( this.ToolbarsManager.ActiveTool == this.Tool
						&& ((this.Tool.OwnerIsToolbarInternal || this.Tool.OwnerIsRibbonGroup))) 
					{
						((UltraToolbarsDockArea)this.Control).IgnoreNextMouseClick = true;
						this.ignoreNextClick = true;
					}
				} 
				else 
				{
					// The popup only opens once this tool has become the active tool; if
					// activation is refused the press does nothing more.
					if (this.ToolbarsManager.ActiveTool != this.Tool)
						this.ToolbarsManager.InternalSetActiveTool(
							this.Tool, 
							true, /* Activate the tool's owner */
							true, /* Store the reason for activation */
							true /* Autoclose drop down */ );
					if (this.ToolbarsManager.ActiveTool == this.Tool) 
					{
						this.DropDownPopupMenu(
							false, 	// Show with no wait.
							true,	// If already open, close
							true /* Autoclose drop down */ );

						// Both the dock area and this element are told to skip the coming click,
						// so the mouse up from this press does not close the menu it just opened.
						if ((this.Tool.OwnerIsToolbarInternal || this.Tool.OwnerIsRibbonGroup)) 
						{
							// reset it in case it was set before the drop down is displayed
							((UltraToolbarsDockArea)this.Control).IgnoreNextMouseClick = true;

							// set our own flag so we can ignore the click.
							this.ignoreNextClick = true;
						}
					}
				}
			}

			// Only a right press goes on to the base handling; a left press is consumed here by
			// returning false.
			if ( (e.Button & MouseButtons.Right) == MouseButtons.Right )
				return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

			return false;
		}

		/// <summary>
		/// Called when the cursor hovers in a non client area for a given period of time.
		/// </summary>
		protected internal override void OnMouseHover() 
		{
			// Hovering switches on immediate tooltip mode, so tooltips on tools entered afterwards
			// show at once; OnMouseLeave switches it off.
			if ( this.Tool != null && this.Tool.ShouldDisplayToolTip ) {
				
				this.ToolbarsManager.ImmediateToolTipDisplayMode = true;

				this.Tool.DisplayToolTip();
			}

			return;
		}

		/// <summary>
		/// Called when the mouse exits this element's rectangle.
		/// </summary>
		protected internal override void OnMouseLeave() 
		{
			// Cleared before the early return so the hover flag stays right while customizing.
			this.isMouseOver = false;

			if ( this.ToolbarsManager == null || this.ToolbarsManager.Customizing )
				return;

			this.Tool.HideToolTip();

			// Turn off the immediate tooltip display mode since the mouse is leaving 
			// this element.
			this.ToolbarsManager.ImmediateToolTipDisplayMode = false;

			base.OnMouseLeave();
		}

		/// <summary>
		/// Called when the mouse enters this element's rectangle.
		/// </summary>
		protected internal override void OnMouseEnter() 
		{
			this.isMouseOver = true;

			if ( this.ToolbarsManager.Customizing )
				return;

			if ( ( this.ToolbarsManager.ToolBeingEdited != null &&
				   this.ToolbarsManager.CanHotTrackWhileInEditMode == false ) )
				return;

			// If the tool is owned by a ToolbarBase and the base is the toolbarwithcapture then close any opened submenus and open the popup for this tool
			if (this.Tool.OwnerIsToolbarInternal && this.Tool.OwningToolbarInternal.Equals(
				this.ToolbarsManager.ToolbarWithCapture))
			{
				// Capture release is blocked while other menus close so the toolbar keeps capture;
				// the finally block restores it even if closing throws.
				this.ToolbarsManager.AllowToolbarCaptureRelease = false;

				bool hasPopupBeenClosed = false;
				try
				{
					this.Tool.OwningToolbarInternal.CancelPendingSubmenuDropDowns();

					if ( this.Tool.OwningToolbarInternal.QuickCustomizeTool != null &&
						 this.Tool.OwningToolbarInternal.QuickCustomizeTool.IsOpen )
					{
						this.Tool.OwningToolbarInternal.QuickCustomizeTool.MenuAgent.CloseDropDown(true);
						// Passed as the delay argument to DropDownPopupMenu below, so the menu is
						// shown with a wait after a quick customize menu has just been closed.
						hasPopupBeenClosed = true;
					}
					else
						this.Tool.OwningToolbarInternal.CloseOpenSubmenuTools(this.Tool);
				}
				finally
				{
					this.ToolbarsManager.AllowToolbarCaptureRelease = true;
				}

				if (this.Tool.OwningToolbarInternal.AutoDropDownMode)
				{
					// A close of this popup already scheduled is cancelled, so hovering back onto
					// the tool keeps its menu from closing.
					if (this.PopupTool != null && this.PopupTool.IsMenuAgentCreated)
						this.ToolbarsManager.DropdownCloseupManager.CancelPendingCloseup(this.PopupTool.MenuAgent);

					if (this.PopupTool == null || this.PopupTool.IsOpen == false)
						this.DropDownPopupMenu(
							hasPopupBeenClosed,		// If we closed it already, dont do it again.
							false,					// If already open, close
							true );					// Autoclose drop down					
				}
			}

			base.OnMouseEnter();
		}

		/// <summary>
		/// Called when the mouse has moved over this element's rectangle.
		/// </summary>
		/// <param name="e">A <see cref="System.Windows.Forms.MouseEventArgs"/> that contains information the MouseMove event.</param>
		protected internal override void OnMouseMove(MouseEventArgs e) 
		{
			UltraToolbarsManager manager = this.ToolbarsManager;

			if (manager == null)
				return;
			if (manager.Customizing)
				return;

			if (this.Tool != null)
				this.Tool.DisplayToolTip();

			base.OnMouseMove(e);
		}

		/// <summary>
		/// Called when the left mouse button is released.
		/// </summary>
		/// <param name="e">A <see cref="System.Windows.Forms.MouseEventArgs"/> that contains information about what mouse button was pressed.</param>
		protected internal override bool OnMouseUp(MouseEventArgs e) 
		{
			Rectangle rect = this.Rect;

			// Mouse up counts as a click only when it is released inside this element.
			if ( rect.Contains( new Point(e.X,e.Y)))
				this.DoClickProcessing();

			return base.OnMouseUp(e);
		}

		/// <summary>
		/// Gets the Region used to draw the border of the element.
		/// </summary>
		public override System.Drawing.Region Region
		{
			get
			{
				// if there are round corners return a region clipped by the rounded corners
				Corners corners = this.CalculateRoundCorners();

				if (corners != Corners.None)
					return DrawUtility.CreateBorderRegion(
						this.Rect,
						UIElementBorderStyle.Rounded1,
						corners);

				return base.Region;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the element wants mouse hover notifications.
		/// </summary>
		protected override bool WantsMouseHoverNotification
		{
			get
			{
				UltraToolbarsManager manager = this.ToolbarsManager;

				if (manager == null || manager.Customizing)
					return false;

				if  (this.PopupTool != null)
					return this.PopupTool.ShouldDisplayToolTip;

				return false;
			}
		}
		#region IPopupElement Members

		void IPopupElement.ShowDropdown(bool delay)
		{
			// Show the menu.
			this.DropDownPopupMenu(
				delay,	// Wait or not.
				true,	// If already open, close
				// If we are customizing, we don't want to close the drop down
				!this.ToolbarsManager.Customizing );

		}

		#endregion

		/// <summary>
		/// Called to position any child elements that should be positioned.
		/// </summary>
		protected override void PositionChildElements()
		{
			// Without a manager the element shows no children at all.
			UltraToolbarsManager manager = this.ToolbarsManager;

			if ( manager == null )
			{
				this.ChildElements.Clear();
				return;
			}

			PopupToolBase popupTool = this.PopupTool;

			if ( popupTool == null )
				return;

			// Check to see if the tool's drop down style includes an arrow button.
			bool displayDropDownArrow = popupTool.DisplayDropDownArrow;
			bool isSegmentedDropDownArrowStyle = displayDropDownArrow && popupTool.DisplayDropDownArrowSegmented;

			ToolBase toolBase = this.Tool;
			bool isLargeRibbonTool = toolBase.IsLargeRibbonTool;

			Rectangle mainButtonBounds;
			// A plain tool that is neither hot nor open is laid out inside its borders; otherwise
			// the children take the whole rect so the hot look reaches the edges.
			if ( isSegmentedDropDownArrowStyle == false && 
				 toolBase.DrawAsActive == false && 
				 toolBase.PopupTool.IsOpen == false )
			{
				mainButtonBounds = this.RectInsideBorders;
			}
			else
			{
				mainButtonBounds = this.Rect;
			}

			// Define the rects to be used inside this full rect
			Rectangle topRect = Rectangle.Empty, arrowRect = Rectangle.Empty, mainButtonRect = Rectangle.Empty, dropDownButtonRect = Rectangle.Empty;
			Size arrowSize = Size.Empty;

			// Cache the child collection.
			UIElementsCollection childCollection = this.ChildElements;

			// Reset the CachedChildElementsCollection property, since the drop down may close any time.
			this.childElementsCollection = null;

			// Create and resize the child elements.
			TextUIElement textElement = null;
			ArrowUIElement arrowElement = null;
			ButtonToolUIElement buttonElement = null;
			PopupToolDropDownButtonUIElement dropDownButtonElement = null;

			bool isVertical = toolBase.IsVertical;

			// A text-only, non-segmented tool is drawn as a caption plus arrow; every other case
			// uses a button element plus an optional drop-down button.
			if ( isSegmentedDropDownArrowStyle == false &&
				 toolBase.InstanceDisplaysImage == false &&
				 toolBase.InstanceDisplaysText == true )
			{
				textElement = (TextUIElement)UIElement.ExtractExistingElement( childCollection, typeof(TextUIElement), true );

				if ( textElement == null )
				{
					textElement = new TextUIElement( this, toolBase.CaptionResolved );

					textElement.ShouldUseTypographicFormatString = toolBase.OwnerIsRibbonGroup;
				}
				else
				{
					textElement.Text = toolBase.CaptionResolved;
				}

				textElement.HotkeyPrefix = toolBase.HotkeyPrefix;
				textElement.Vertical		= isVertical;
				textElement.MultiLine		= true;

				if ( displayDropDownArrow )
				{
					ArrowUIElement.ArrowOrientation arrowDirection = isVertical ?
						ArrowUIElement.ArrowOrientation.Left :
						ArrowUIElement.ArrowOrientation.Down;

					arrowElement = (ArrowUIElement)UIElement.ExtractExistingElement( childCollection, typeof(ArrowUIElement), true );

					if ( arrowElement == null )
					{
						arrowElement = new ArrowUIElement( this, this.ToolbarsManager, arrowDirection, popupTool.ArrowSize );
					}
					else
						arrowElement.Initialize( arrowDirection, popupTool.ArrowSize );

					arrowSize = arrowElement.Image.Size;

					// Set the Arrow and top rects relative to the main button size or own size
					if ( isVertical )
					{
						// Set the top part rect
						topRect = mainButtonBounds;
						topRect.Height = topRect.Height - arrowSize.Width;

						// Set the arrow rect
						arrowRect = mainButtonBounds;
						arrowRect.Width = arrowSize.Width;
						arrowRect.Height = arrowSize.Height;
						// The arrow sits 5 pixels above the text area's end; e.g. a 40 pixel high
						// button with a 7 pixel wide arrow image gives a 33 pixel text area, so
						// the arrow starts 28 pixels down.
						arrowRect.Y = arrowRect.Y + ( topRect.Height - 4 - 1 );	// Remember the - 4 is (arrow image height - 1)
						arrowRect.X = arrowRect.X + ( mainButtonBounds.Width - arrowRect.Width ) / 2;
					}
					else
					{
						// Set the top part rect
						topRect = mainButtonBounds;
						topRect.Width = topRect.Width - arrowSize.Width;

						// Set the arrow rect
						arrowRect = mainButtonBounds;
						arrowRect.Height = arrowSize.Height;
						arrowRect.Width = arrowSize.Width;

						// In the horizontal case the same 5 pixel pull-back applies along the
						// width: a 50 pixel button with a 7 pixel arrow gives a 43 pixel text area
						// and an arrow starting at 38.
						arrowRect.X = arrowRect.X + ( topRect.Width - 4 - 1 );	// Yes we do the exact math
						arrowRect.Y = mainButtonBounds.Y + ( mainButtonBounds.Height - arrowRect.Height ) / 2;
					}
				}
				else
				{
					topRect = mainButtonBounds;
				}
			}
			else
			{
				bool isPressed = toolBase.IsPressed;

				buttonElement = (ButtonToolUIElement)UIElement.ExtractExistingElement( childCollection, typeof(ButtonToolUIElement), true );

				if ( buttonElement == null )
				{
					buttonElement = new ButtonToolUIElement( this, toolBase, UIElementButtonType.PushButton );
				}
				else
				{	
					// A press still held on the existing button keeps the image resolved in its
					// pressed state.
					if ( buttonElement.IsMouseDownAndOver )
						isPressed = true;
					
					buttonElement.InitializeElement( toolBase );
					buttonElement.ButtonType = UIElementButtonType.PushButton;
				}

				// Draw a borderless button if the arrowed tool is a system menu tool
				if (toolBase is SystemMenuTool)
					buttonElement.Style = UIElementButtonStyle.Borderless;

				// Set up the button type and initialize its check state.
				if ( popupTool.DropDownArrowStyleResolved == DropDownArrowStyle.SegmentedStateButton )
				{
					buttonElement.InitializeCheckState( popupTool.Checked );
					buttonElement.ButtonType = UIElementButtonType.Toggle;
				}
				else
				{
					buttonElement.InitializeCheckState( false );
					buttonElement.ButtonType = UIElementButtonType.PushButton;
				}

				buttonElement.MultiLine	= true;

				// Getting rectangles for the drop down top button element
				mainButtonRect = mainButtonBounds;

				if ( displayDropDownArrow )
				{
					dropDownButtonElement = (PopupToolDropDownButtonUIElement)UIElement.ExtractExistingElement( childCollection, typeof(PopupToolDropDownButtonUIElement), true );

					if ( dropDownButtonElement == null )
					{
						dropDownButtonElement =  new PopupToolDropDownButtonUIElement( this, toolBase );
					}
					else
					{
						dropDownButtonElement.InitializeElement( toolBase );
					}

					Bitmap arrowBitmap = (Bitmap)manager.GetArrowBitmap( ArrowUIElement.ArrowOrientation.Down, popupTool.ArrowSize );
					arrowSize = arrowBitmap.Size;

					dropDownButtonRect	= mainButtonBounds;
					
					if ( !isLargeRibbonTool )
					{
						// A small tool's drop-down segment is the arrow width plus 4 pixels,
						// adjusted for touch mode, and is cut from the right of the main button.
						dropDownButtonRect.Width = arrowSize.Width + 4;

						// Adjust the width when in touch mode
						dropDownButtonRect.Width = manager.AdjustWidthForTouchMode( dropDownButtonRect.Width, false );

						dropDownButtonRect.X		= mainButtonBounds.Right - dropDownButtonRect.Width;
						mainButtonRect.Width -= dropDownButtonRect.Width;
					}
					else
					{
						UIElementBorderWidths borderWidths = DrawUtility.CalculateButtonBorderWidths( toolBase.ButtonStyle, UIElementButtonState.None, this.BorderSides, this, true );
						Size mainImageSize = toolBase.ImageSizeResolved;
						// A large ribbon tool splits its height: image plus 4 plus borders on top,
						// the rest for caption and arrow. Spare height is shared, e.g. 66 high
						// with a 40 top and a 20 caption part leaves 6 spare, so the arrow segment
						// is 26 minus 3, giving 23.
						int mainButtonHeight = mainImageSize.Height + 4 + borderWidths.Top + borderWidths.Bottom;
						Size captionSize = toolBase.LargeRibbonButtonTextInfo.TotalTextSize;
						int captionHeight = captionSize.Height + 2 + borderWidths.Left + borderWidths.Right;

						int heightAdj = mainButtonBounds.Height - ( mainButtonHeight + captionHeight );
						dropDownButtonRect.Height = mainButtonBounds.Height - mainButtonHeight;

						if ( heightAdj > 0 )
							dropDownButtonRect.Height -= heightAdj / 2;

						dropDownButtonRect.Y = mainButtonBounds.Bottom - dropDownButtonRect.Height;
						mainButtonRect.Height -= dropDownButtonRect.Height;
					}

					// In non-Office2000 styles the main button grows by one pixel into the
					// drop-down segment, so their shared border is drawn once.
					if ( manager.IsNonOffice2000Style )
					{
						if (toolBase.IsLargeRibbonTool)
							mainButtonRect.Height += 1;
						else
							mainButtonRect.Width += 1;
					}
				}

				// A large ribbon tool with an arrow leaves the caption to the drop-down segment,
				// so the main button draws no text.
				bool useTextPlacement = toolBase.InstanceDisplaysText && ( isLargeRibbonTool == false || displayDropDownArrow == false );
				buttonElement.UseTextPlacement = useTextPlacement;

				if ( useTextPlacement )
				{
					buttonElement.Text = toolBase.CaptionResolved;
					buttonElement.TextPlacement = toolBase.CaptionPlacement;
					buttonElement.HotkeyPrefix = toolBase.HotkeyPrefix;
					buttonElement.Vertical = isVertical;
					buttonElement.ImageAndTextElement.TranslateAlignments = buttonElement.Vertical;
				}
				else
				{
					buttonElement.Text = null;
				}

				buttonElement.Image = null;

				// Check to see if the underlying tool has an image.
				if ( toolBase.InstanceDisplaysImage )
				{
					AppearanceData appearance = new AppearanceData();
					AppearancePropFlags requestedProps = AppearancePropFlags.ImageHAlign | AppearancePropFlags.ImageVAlign | AppearancePropFlags.Image;
					Image buttonImage = null;

					// Check to see if the underlying tool has an image.  First check the tool's colors then the manager.
					toolBase.ResolveAppearance( ref appearance, ref requestedProps, toolBase.DrawAsActive, isPressed );

					if ( appearance.Image != null )
						buttonImage = appearance.GetImage( toolBase.ImageList );

					// If this tool doesn't have an image, but does have text, try checking the default image of the tool.  The reason
					// we don't do this when the tool doesn't have text is because the drop down arrow tools need to always display their
					// popup tool's image and we don't want them trying to show their default image in place of their popup tool's.
					if ( buttonImage == null && toolBase.InstanceDisplaysText == false )
						buttonImage = toolBase.DefaultImage;

					if ( buttonImage != null )
					{
						buttonElement.Image = buttonImage;
						if ( toolBase is SystemMenuTool )
						{
							// We usually draw a two pixel border around tool images in drop down lists.
							// Since our menu icons are 18x18, and the menus allow 20x20 icons, don't draw the borders.
							buttonElement.ImagePadding = Size.Empty;
						}
						else if ( toolBase.OwnerIsRibbonGroup )
						{
							// We usually draw a two pixel border around tool images in drop down lists.
							// Since our large ribbon icons are 32x32, and the group rows are 60 pixels
							// high, don't draw the possible 4 pixel borders around the image.
							buttonElement.ImagePadding = new Size( 1, 2 );
						}
						else
							buttonElement.ImagePadding = new Size( 2, 2 );

						if ( toolBase is SystemMenuTool )
						{
							// When a system menu tool is in a quick access toolbar, the image should be scaled to the 
							// small icon size.
							if ( ((SystemMenuTool)toolBase).MenuSource == SystemMenuSource.DockWithinContainerForm )
								buttonElement.ScaledImageSize = SystemInformation.SmallIconSize;
							else
								buttonElement.ScaleImage = ScaleImage.Never;
						}
						else
						{
							buttonElement.ScaledImageSize	= toolBase.ImageSizeResolved;
							buttonElement.ScaleImage		= manager.ShouldScaleImage( buttonImage.Size, buttonElement.ScaledImageSize ) ? ScaleImage.Always : ScaleImage.Never;
						}

						if ( toolBase.EnabledResolved )
						{
							buttonElement.ReserveShadowSpace = manager.ShouldToolImagesReserveShadowSpace &&
															  ( toolBase is SystemMenuTool == false );

							// The shadow is drawn only when space is kept for it and the popup is
							// open or hot.
							buttonElement.ShadowImage		=  buttonElement.ReserveShadowSpace && ( popupTool.IsOpen || popupTool.DrawAsActive );
						}
						else
						{
							buttonElement.ReserveShadowSpace = false;
							buttonElement.ShadowImage = false;
						}

						buttonElement.ImageAndTextElement.ImageElement.ColorMaps = toolBase.GetColorRemapTable( appearance.Image, true, false );
					}
				}
			}

			if ( textElement != null )
				textElement.Rect = topRect;

			if ( arrowElement != null )
				arrowElement.Rect = arrowRect;

			if ( buttonElement != null )
				buttonElement.Rect = mainButtonRect;

			if ( dropDownButtonElement != null )
				dropDownButtonElement.Rect = dropDownButtonRect;

			// Add the newly configured child elements back to the collection in the order that
			// we want the hit-logic to test against.
			if ( textElement != null )
				this.ChildElements.Add( textElement );

			if ( arrowElement != null )
				this.ChildElements.Add( arrowElement );

			if ( buttonElement != null )
				this.ChildElements.Add( buttonElement );

			if ( dropDownButtonElement != null )
				this.ChildElements.Add( dropDownButtonElement );

			// Open the popup
			if ( popupTool.IsOpen )
			{
				// Handle the case where the owner form has been closed
				Control ownerControl = this.Control;
				if ( ownerControl == null || ownerControl.IsDisposed || ownerControl.Disposing )
					return;

				// With menus, display in the letter box
				Rectangle exclusionRect = ownerControl.RectangleToScreen( this.Rect );
				if ( popupTool.OverlapMenuBorders )
					exclusionRect = GetMenuDropDownExclusionRect( exclusionRect, this.GetMenuDropDownPosition() );

				popupTool.RepositionDropDown( this.GetMenuDropDownPoint(), exclusionRect );
			}
		}
		
		/// <summary>
		/// Gets the <see cref="PopupToolBase"/> property.
		/// </summary>
		public PopupToolBase PopupTool
		{
			get { return this.Tool.PopupTool; }
		}

		/// <summary>
		/// Builds the button state from the popup. Segmented styles show a pressed state while the
		/// menu is open or opening, and active, open or opening tools show mouse over.
		/// </summary>
		private UIElementButtonState ButtonState {
			get {
				UIElementButtonState buttonState = UIElementButtonState.None;

				PopupToolBase popupTool = this.PopupTool;

				if (popupTool != null)
				{
					DropDownArrowStyle dropDownArrowStyle = popupTool.DropDownArrowStyleResolved;
					switch (dropDownArrowStyle)
					{
						case DropDownArrowStyle.Segmented:
						case DropDownArrowStyle.SegmentedStateButton:
							// For segmented style, the inset will depend on the popup opened state.
							if (popupTool.IsOpen || popupTool.IsOpening)
								buttonState |= UIElementButtonState.StateButtonDown;
							break;
					}
					if (popupTool.DrawAsActive || popupTool.IsOpen || popupTool.IsOpening)
						buttonState |= UIElementButtonState.MouseOver;
				}

				return buttonState;
			}
		}

		internal bool ClipSelfInternal
		{
			get { return this.ClipSelf; }
		}

		internal bool IsMouseOver
		{
			get { return this.isMouseOver; }
		}

		private bool IsInButtonGroup
		{
			get
			{
				RibbonButtonGroupUIElement element = this.GetRibbonButtonGroupUIElement();
				return element != null;
			}
		}

		/// <summary>
		/// Returns true if the element should draw rounded borders.
		/// </summary>
		private bool ShouldDrawRoundedBorders(bool checkSegmentedStyle)
		{
			ToolBase tool = this.Tool;
			if (tool == null)
				return false;

			if (this.Tool.ButtonStyle == UIElementButtonStyle.Office2013Button)
				return false;

			bool isVistaStyle	= this.Tool.ButtonStyle == UIElementButtonStyle.WindowsVistaToolbarButton;
			bool isOffice2007   = this.Tool.ButtonStyle == UIElementButtonStyle.Office2007RibbonButton;
			bool isWin7			= this.Tool.ButtonStyle == UIElementButtonStyle.ScenicRibbonButton;
			bool isOffice2010	= this.Tool.ButtonStyle == UIElementButtonStyle.Office2010Button;

			if (isOffice2007 == false && isWin7 == false && isOffice2010 == false && isVistaStyle == false) 
				return false;

			if((isWin7 || isOffice2010) && Utilities.IsHighContrast)
				return false;

			if ( isVistaStyle && this.Tool.IsOnMainMenuBar )
				return false;

			PopupToolBase popupTool = this.Tool.PopupTool;

			if (popupTool == null)
				return false;

			// The DrawAsActive and StateButtonDown test is grouped by && before ||, so mouse over
			// alone is enough to round the borders.
			if ( !checkSegmentedStyle || this.PopupTool.IsSegmentedDropDownArrowStyle == false)
			{
				UIElementButtonState buttonState = this.ButtonState;

				if ( popupTool.DrawAsActive && ( buttonState & UIElementButtonState.StateButtonDown ) == UIElementButtonState.StateButtonDown 
					 || ( buttonState & UIElementButtonState.MouseOver ) == UIElementButtonState.MouseOver )
				return true;
			}

			// special case PopupRibbonGroupTool. These ui elements should always display round borders.
			if (popupTool is PopupRibbonGroupTool)
				return true;

			return false;
		}

		internal bool ShouldDrawGroupButtonSeparators
		{
			get
			{
				PopupToolBase popupTool = this.PopupTool;

				if ( popupTool == null )
					return false;

				switch ( popupTool.ButtonStyle )
				{
					case UIElementButtonStyle.Office2007RibbonButton:
					case UIElementButtonStyle.ScenicRibbonButton:
					case UIElementButtonStyle.Office2013Button:
					case UIElementButtonStyle.Office2010Button:
						break;
					default:
						return false;
				}

				if ( !this.IsInButtonGroup )
					return false;

				// MouseEnter is ignored; separators show only when the button is otherwise in no
				// state at all, since a hot or pressed button draws its own borders.
				UIElementButtonState buttonState = this.ButtonState & ~UIElementButtonState.HotTracked;

				if (buttonState != UIElementButtonState.None)
					return false;

				return true;
			}
		}

		internal bool ForwardOnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			return this.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
		}

		/// <summary>
		/// Works out which corners are rounded. A tool alone gets all four, or only the left ones
		/// for a segmented scenic ribbon button. In a button group it gets the left corners
		/// when it lies on the group's left edge and the right corners on its right edge.
		/// </summary>
		private Corners CalculateRoundCorners()
		{
			if ( this.ShouldDrawRoundedBorders( false ) == false )
				return Corners.None;

			PopupToolBase popupTool = this.PopupTool;
			Corners corners = Corners.None;

			// Determine whether we're at the edge of the group by using the GetRibbonButtonGroupUIElement which 
			// will return a button group that does not act as a toolbase.
			//
			RibbonButtonGroupUIElement buttonGroupElement = this.GetRibbonButtonGroupUIElement();

			if ( buttonGroupElement == null )
			{
				if ( this.PopupTool.ButtonStyle == UIElementButtonStyle.ScenicRibbonButton &&
					 this.PopupTool.IsSegmentedDropDownArrowStyle)
				{
					corners = Corners.Left;
				}
				else
				{
					corners = Corners.All;
				}
			}
			else
			{
				bool isLeftEdgeOfGroup = false,
					 isRightEdgeOfGroup = false;

				corners = Corners.None;

				isLeftEdgeOfGroup	= this.Rect.Left == buttonGroupElement.Rect.Left;
				if ( isLeftEdgeOfGroup )
					corners |= Corners.Left;

				isRightEdgeOfGroup	= this.Rect.Right == buttonGroupElement.Rect.Right;
				// popupTool is never null past ShouldDrawRoundedBorders.
				if ( isRightEdgeOfGroup && popupTool != null )
					corners |= Corners.Right;
			}

			return corners;
		}

		/// <summary>
		/// Opens this tool's menu. While customizing only menu tools open; otherwise the tool must
		/// become the active tool first, and both the owning control and the drop-down owner must
		/// still be alive.
		/// </summary>
		private void DropDownPopupMenu(
			bool delay,
			bool closeIfAlreadyOpen,
			bool autocloseDropdown )
		{
			PopupToolBase popupTool = this.PopupTool;

			if ( popupTool == null )
				return;

			UltraToolbarsManager manager = this.ToolbarsManager;

			if ( manager == null )
				return;

			if (manager.Customizing)
			{
				// Allow displaying the menu for menu tools while customizing.
				if ( !( this.Tool is PopupMenuTool ) )
				{
					return;
				}
			}
			else
			{
				if (manager.ActiveTool != this.Tool)
					manager.InternalSetActiveTool(
						this.Tool,
						true,			/* Activate the tool's owner */
						false);			/* Do not store the reason for activation */

				// Activation can be refused; the menu is then not shown.
				if (manager.ActiveTool != this.Tool)
					return;
			}

			this.Tool.AttachToUnderlyingTool();

			Control owner = null;
			owner = popupTool.GetDropDownOwner(this);

			// Return if the element's control has been disposed or is disposing.
			Control control = this.Control;
			if ( control == null || control.IsDisposed || control.Disposing )
				return;

			if ( owner == null || owner.IsDisposed || owner.Disposing )
				return;

			// The exclusion rect is in screen coordinates, so the menu is placed clear of this
			// button wherever the control sits.
			Rectangle exclusionRect = control.RectangleToScreen(this.Rect);
			if ( popupTool.OverlapMenuBorders )
				exclusionRect = GetMenuDropDownExclusionRect( exclusionRect, this.GetMenuDropDownPosition() );

			popupTool.DropDown(
				owner,
				this.GetMenuDropDownPoint(),
				exclusionRect,
				this.GetMenuDropDownPosition(),
				delay,
				closeIfAlreadyOpen,
				manager.RightAlignedMenusResolved,
				autocloseDropdown,
				null);
		}

		/// <summary>
		/// Trims one pixel off the border the menu touches, so the menu overlaps that border. Below
		/// the element the height shrinks by 2 (a 20 pixel high rect becomes 18); beside it the
		/// width shrinks by 2 instead.
		/// </summary>
		internal static Rectangle GetMenuDropDownExclusionRect( Rectangle rect, DropDownPosition dropdownPosition )
		{
			// We want to avoid the inside border when the drop down is positioned below the 
			// element and the outside border when it is positioned to either side since 
			// that is the border we will exclude.
			if ( dropdownPosition == DropDownPosition.BelowExclusionRect )
				return Rectangle.Inflate( rect, 0, -1 );

			return Rectangle.Inflate( rect, -1, 0 );
		}

		/// <summary>
		/// Returns the screen point where the menu opens, or Point.Empty when the control is gone.
		/// </summary>
		private Point GetMenuDropDownPoint()
		{
			Control control = this.Control;
			if ( control != null && control.IsDisposed == false && control.Disposing == false )
			{
				bool overlapMenuBorders = this.PopupTool.OverlapMenuBorders;

				// Task pane menus are right-aligned under the button: the menu's left edge is the
				// button's right edge minus the menu width, one pixel higher when borders overlap.
				if ( this.PopupTool is TaskPaneToolbarMenuTool )
				{
					if ( overlapMenuBorders == false )
					{
						Size contextMenuSize = this.PopupTool.MenuAgent.CalculateRequiredDropDownSize();
						return control.PointToScreen( new Point( this.Rect.Right - contextMenuSize.Width, this.Rect.Bottom ) );
					}
					else
					{
						Size contextMenuSize = this.PopupTool.MenuAgent.CalculateRequiredDropDownSize();
						return control.PointToScreen( new Point( this.Rect.Right - contextMenuSize.Width, this.Rect.Bottom - 1) );
					}
				}
				else
				{
					Point dropDownPoint = this.PopupTool.GetDropDownPoint( this.Rect );
					return control.PointToScreen( dropDownPoint );
				}
			}

			return Point.Empty;
		}

		/// <summary>
		/// Gets the position in which the drop down menu should be display so that it 
		/// aligns correctly with the tools in this element.
		/// </summary>
		DropDownPosition GetMenuDropDownPosition()
		{
			if ( this.Tool.IsArrangedVertically )
			{
				bool isRightAligned = this.ToolbarsManager.RightAlignedMenusResolved;

				if ( isRightAligned )
					return DropDownPosition.LeftOfExclusionRect;

				return DropDownPosition.RightOfExclusionRect;
			}

			return DropDownPosition.BelowExclusionRect;
		}

		/// <summary>
		/// Looks for a ribbon button group as the parent or grandparent only; returns null when
		/// neither is one.
		/// </summary>
		private RibbonButtonGroupUIElement GetRibbonButtonGroupUIElement()
		{
			UIElement element = this.Parent;

			RibbonButtonGroupUIElement buttonGroupElement = element as RibbonButtonGroupUIElement;

			if ( buttonGroupElement != null )
				return buttonGroupElement;

			if ( element == null )
				return null;

			element = element.Parent;

			return element as RibbonButtonGroupUIElement;
		}

		/// <summary>
		/// Shared by OnClick, OnDoubleClick and OnMouseUp, so one physical click can reach it more
		/// than once; the LeftButtonDownOnMenuItem gate and the time check keep the popup from
		/// being opened and closed again by the same gesture.
		/// </summary>
		private void DoClickProcessing() 
		{
			if (this.PopupTool == null)
				return;

			DateTime thisClickTime = DateTime.Now;

			DateTime lastClick = this.lastClickProcessedTime;

			if (this.ToolbarsManager == null)
				return;

			// Only a left press recorded by OnMouseDown lets a click through; a click that arrives
			// without a press on this item is dropped.
			if ( this.ToolbarsManager.LeftButtonDownOnMenuItem == false )
				return;

			// Adjust so there isn't a timing issue with a click message that might be sent when the ultraToolbarsManager instance is set to on focus
			// and the first click starts the drop-down and the second closes the drop-down.
			this.ToolbarsManager.LeftButtonDownOnMenuItem = false;

			try
			{
				// A click with no mouse down since the last processed one is treated as a repeat;
				// it is dropped when it falls within the system double-click time, e.g. 300 ms
				// after a click with a 500 ms setting.
				if ( this.mouseDownSinceLastClick == false )
				{
					// check to see if this is the second click in a mouse
					// down/mouse up/(...optional mouse move...)/mouse down sequence. If it is,
					// return so we don't attempt to open and close the drop down more than once.
					TimeSpan timeSinceLastClick = thisClickTime.Subtract( lastClick );
					if ( timeSinceLastClick.TotalMilliseconds < SystemInformation.DoubleClickTime )
						return;
				}

				// if the drop down is open and the popup is already captured, close the drop down.
				if ( this.Tool.OwnerIsToolbarInternal )
				{
					// Don't close the popup if we are processing a mouse up after processing
					// a mouse down that opened the popup.
					if ( !this.ignoreNextClick 
						&& this.PopupTool.IsOpen
						&& ( this.Tool.OwningToolbarInternal.Equals(
						     this.ToolbarsManager.ToolbarWithCapture )
						  || this.Tool.OwningToolbarInternal.ToolbarType == ToolbarType.Popup ) )
						this.PopupTool.MenuAgent.CloseDropDown(false);
				}
				else if ( this.Tool.OwnerIsRibbonGroup )
				{
					if ( !this.ignoreNextClick 
						&& this.PopupTool.IsOpen
						&& this.Tool.OwningRibbonGroup.Equals( this.ToolbarsManager.RibbonGroupWithCapture ) )
						this.PopupTool.MenuAgent.CloseDropDown(false);
				}
			}
			finally
			{
				// Runs even on the early return for a repeat click, so the time window restarts
				// from every processed click and the mouse down flag is always consumed.
				this.lastClickProcessedTime	= DateTime.Now;
				this.mouseDownSinceLastClick = false;
			}


			// We only want to ignore a single mouse click and not continue to ignore all
			// clicks after the user has opened the popup tool. Do not assign the 
			// IgnoreNextMouseClick property here.
			this.ignoreNextClick = false;
		}
	}
}
