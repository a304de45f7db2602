using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
    #region FloatingToolbarCloseButtonUIElement

    /// <summary>
    /// A specialized <see cref="ButtonUIElement"/> class used to display a close button with a floating toolbar. 
    /// </summary>
	/// <remarks>
	/// <p class="post-topic-note">NOTE: Please see Infragistics.Win.DrawFilter sample for information on how to write a <see cref="UIElement"/> class.</p>
	/// </remarks>
    public class FloatingToolbarCloseButtonUIElement : ButtonUIElement
    {
        #region Private Vars

        /// <summary>
        /// Set by Initialize. ButtonStyle and InitAppearance dereference it without a null check,
        /// so Initialize must run before drawing.
        /// </summary>
        private UltraToolbarsManager manager;
        private bool  toolTipDisplayed;
        private System.Windows.Forms.AccessibleObject accessibilityObject;

        #endregion Private Vars 

        #region Constructor

        internal FloatingToolbarCloseButtonUIElement(UIElement parent) : base(parent)
        {
        }

        #endregion Constructor 

        #region Public Methods

        #region Initialize
        /// <summary>
        /// Initializes the <see cref="FloatingToolbarCloseButtonUIElement"/>.
        /// </summary>
        /// <param name="manager"><see cref="UltraToolbarsManager"/> reference needed by the button.</param>
        protected internal void Initialize(UltraToolbarsManager manager)
        {
            this.manager = manager;
        }

        #endregion Initialize
       
        #endregion // Public Methods

        #region Public Overrides

        #region ButtonStyle
        /// <summary>
        /// Returns the style that should be used for drawing the button.
        /// </summary>
        /// <remarks>
        /// <p class="body">This property will only get called if the button doesn't have a specific <see cref="UIElementButtonStyle"/>.</p>
        /// </remarks>
        public override UIElementButtonStyle ButtonStyle
        {
            get
            {
                // Application style settings take precedence. The toolbar style is only consulted
                // when the role does not resolve to a specific button style.
                Infragistics.Win.AppStyling.ResolutionOrderInfo resInfo = StyleUtils.GetResolutionOrder(manager);

                if ((resInfo.UseStyleBefore || resInfo.UseStyleAfter)
                    && UIElementButtonStyle.Default != UIRole.GetButtonStyle(null))
                    return UIRole.GetButtonStyle(null);

                // This maps each toolbar style to a close button look. Styles not listed, such as
                // OfficeXP, get a flat borderless button.
                switch (manager.StyleResolved)
                {
                    case ToolbarStyle.WindowsVista:
                        return UIElementButtonStyle.WindowsVistaToolbarButton;

                    case ToolbarStyle.Office2010:
                        return UIElementButtonStyle.Office2010Button;

                    case ToolbarStyle.Office2013:
                        return UIElementButtonStyle.Office2013Button;

                    case ToolbarStyle.Office2000:
                        return UIElementButtonStyle.Button3D;
                    default:
                        return UIElementButtonStyle.FlatBorderless;
                }
            }
        }
        #endregion ButtonStyle

        #region DrawBackColor
		/// <summary>
		/// Draws the backcolor of the element, using the BackColor, BackColor2 and BackGradientStyle properties.
		/// </summary>
		/// <param name="drawParams">Parameters to aid in drawing this object.</param>
        /// <seealso cref="UIElement.DrawParams"/>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			base.DrawBackColor( ref drawParams );
            // The glow is drawn only for the hot state in Office2010, and is layered on top of the
            // base back color.
            if (ButtonStyle == UIElementButtonStyle.Office2010Button && ButtonState == UIElementButtonState.MouseOver)
            {
                DrawUtility.DrawGlowGradient(this.Rect, GlowOrientation.Bottom, drawParams.Graphics, Office2010ColorTable.Colors.ButtonHighlightGlow, System.Drawing.Color.Transparent, 75, 0, 100);
            }
		}
		#endregion DrawBackColor

        #region DrawBorders
        /// <summary>
        /// Draws our borders
        /// </summary>
        protected override void DrawBorders(ref UIElementDrawParams drawParams)
        {
            // Rounded borders apply only to the Vista and Office2010 looks while the button is hot
            // or pressed and high contrast is off. Every other case uses the base borders.
            if ( ShouldDrawRoundedBorders )
            {
                if (this.ButtonStyle == UIElementButtonStyle.WindowsVistaToolbarButton)
                {
                    Corners corners = Corners.All;
                    DrawUtility.DrawWindowsVistaToolbarButtonBorders(ref drawParams, corners);
                    return;
                }
                else if (this.ButtonStyle == UIElementButtonStyle.Office2010Button)
                {
                    // The MouseOver state is passed even when the button is pressed, so the border
                    // looks the same in both states.
                    DrawUtility.DrawOffice2010ButtonBorders(ref drawParams, UIElementButtonState.MouseOver, true, Corners.All);
                    return;
                }
            }

            base.DrawBorders(ref drawParams);
        }
        #endregion // DrawBorders

        #region DrawImage

        /// <summary>
        /// Draws the close button glyph.
        /// </summary>
        protected override void DrawImage(ref UIElementDrawParams drawParams)
        {
            System.Drawing.Image bm = manager.FloatingToolbarCloseButtonBitmap;
            if (bm != null)
            {
                System.Drawing.Rectangle rect = this.RectInsideButtonBorders;

                // Non-Office2000 styles shift the glyph down and right by 1. Office2000 shifts it
                // left by 1, and a pressed button moves it back by (1,1) to give a sunken look.
                if (manager.IsNonOffice2000Style)
                    rect.Offset(1, 1);
                else
                {
                    // move image over 1 pixel 
                    rect.Offset(-1, 0);

                    if ((this.ButtonState & UIElementButtonState.MouseDownAndOver) ==
                        UIElementButtonState.MouseDownAndOver)
                        rect.Offset(1, 1);
                }

                // remap the image color
                System.Drawing.Imaging.ImageAttributes ia = new System.Drawing.Imaging.ImageAttributes();

                // use the fore color so the bitmap can show up on a high-contrast colored
                // toolbar
                System.Drawing.Color foreColor = drawParams.AppearanceData.ForeColor;

                // test for a valid remap color
                if (foreColor != System.Drawing.Color.Magenta)
                {
                    System.Drawing.Imaging.ColorMap[] cm = new System.Drawing.Imaging.ColorMap[1];
                    cm[0] = new System.Drawing.Imaging.ColorMap();
                    cm[0].NewColor = foreColor;
                    cm[0].OldColor = System.Drawing.Color.Magenta;
                    ia.SetRemapTable(cm);
                }
                
                // image src rect
                System.Drawing.Rectangle imageSrcRect = new System.Drawing.Rectangle(new System.Drawing.Point(0, 0), bm.Size);

                // determine the location of the image in the button
                System.Drawing.Rectangle imageRect = imageSrcRect;
                // The glyph is centred in the content rect. Example: a 10x9 glyph in a 16x14 rect
                // sits at (3,2) relative to it. Odd leftovers are dropped by integer division.
                imageRect.Offset( 
                    rect.Left + (rect.Width - bm.Width)/2, 
                    rect.Top + (rect.Height - bm.Height)/2 );

                drawParams.DrawImage(bm, imageRect, new System.Drawing.Rectangle(imageSrcRect.Location, imageRect.Size), ia);
            }
        }

        #endregion DrawImage 

		#region DrawTheme
		/// <summary>
		/// Draws the element's theme.
		/// </summary>
		/// <param name="drawParams">Parameters to aid in drawing this object.</param>
        /// <seealso cref="UIElement.DrawParams"/>
        /// <returns>A value indicating whether the element was themed.</returns>
		protected override bool DrawTheme( ref UIElementDrawParams drawParams )
		{
            // Returning false disables themed drawing, so the button always uses the style and
            // appearance logic of this class.
            return false;
		}
		#endregion DrawTheme

        #region InitAppearance
		/// <summary>
		/// Sets up the appearance to use when drawing the element.
		/// </summary>
		/// <param name="appearance">Appearance to initialize.</param>
		/// <param name="requestedProps">Flags specifying properties to initialize.</param>
		/// <remarks>
		/// <p class="body">
		/// This method is used to set up an appearance to reflect the current state of the element. For example, 
	    /// the appearance will have a back color of SystemColors.Highlight if the element is selected.
		/// </p>
		/// </remarks>
        protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            Infragistics.Win.AppStyling.ResolutionOrderInfo resInfo = StyleUtils.GetResolutionOrder(manager);
            Infragistics.Win.AppStyling.UIRole role = UIRole;
            ToolbarStyle toolbarStyle = manager.StyleResolved;

            // On mouse over, we resolve before the elements state
            if (this.IsMouseOver)
            {
                if ( resInfo.UseStyleBefore || resInfo.UseStyleAfter )
                    role.ResolveAppearance( ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.HotTracked );
            }

                // no 3D effect if it isn't enabled in the UltraToolbarsManager
                if ( (requestedProps & AppearancePropFlags.BackColor) != 0 &&
                !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) &&
                    manager.IsNonOffice2000Style )
                {
                    // Pressed-and-over uses the mouse-down highlight. Either flag alone, meaning
                    // hover or pressed outside, uses the hover highlight.
                    if ((this.ButtonState & UIElementButtonState.MouseDownAndOver) == UIElementButtonState.MouseDownAndOver)
                    {
                        if (toolbarStyle == ToolbarStyle.OfficeXP)
                            appearance.BackColor = Infragistics.Shared.XPItemColor.HighlightMouseDown;
                        else
                            appearance.BackColor = ToolbarsManager.MSColors.AddRemoveHighlight;

                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }
                    else if ((this.ButtonState & UIElementButtonState.MouseDownAndOver) != 0)
                    {
                        if (toolbarStyle == ToolbarStyle.OfficeXP)
                            appearance.BackColor = Infragistics.Shared.XPItemColor.HighlightMouseOver;
                        else
                            appearance.BackColor = ToolbarsManager.MSColors.HighlightQuickCustomizeFloating;

                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }
                }


            if ( resInfo.UseStyleBefore || resInfo.UseStyleAfter )
                role.ResolveAppearance( ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal );


            // Office2000 falls back to the Control color after the role has had its chance.
            if (!manager.IsNonOffice2000Style && 
                (requestedProps & AppearancePropFlags.BackColor) != 0 &&
                !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
            {
                appearance.BackColor = System.Drawing.SystemColors.Control;
                requestedProps &= ~AppearancePropFlags.BackColor;
            }

            if (toolbarStyle == ToolbarStyle.Office2000)
            {
                if ((requestedProps & AppearancePropFlags.ForeColor) != 0 &&
                    !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
                {
                    appearance.ForeColor = System.Drawing.SystemColors.ControlText;
                    requestedProps &= ~AppearancePropFlags.ForeColor;
                }
            }
            else if ( manager.IsNonOffice2000Style &&
                toolbarStyle != ToolbarStyle.ScenicRibbon &&
                toolbarStyle != ToolbarStyle.WindowsVista &&
                (requestedProps & AppearancePropFlags.ForeColor) != 0 &&
                !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor) )
            {
                // XOR selects hover without press, or press after leaving the button. Office2010
                // and Office2013 also use MenuText while pressed and over. Vista and ScenicRibbon
                // never force a fore color here.
                if ( ( this.IsMouseOver ^ this.IsMouseDown ) || 
                    ((ToolbarStyle.Office2010 == toolbarStyle ||
                    ToolbarStyle.Office2013 == toolbarStyle) &&
                    IsMouseDownAndOver) )
                {
                    appearance.ForeColor = System.Drawing.SystemColors.MenuText;
                    requestedProps &= ~AppearancePropFlags.ForeColor;
                }
            }

            if ( (requestedProps & AppearancePropFlags.BorderColor) != 0 &&
                !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor) &&
                manager.IsNonOffice2000Style)
            {
                if (manager.StyleResolved == ToolbarStyle.WindowsVista
                    || manager.StyleResolved == ToolbarStyle.ScenicRibbon
                    || manager.StyleResolved == ToolbarStyle.Office2010
                    || manager.StyleResolved == ToolbarStyle.Office2013)
                {
                    if (this.IsMouseOver || this.IsMouseDown)
                        appearance.BorderColor = ToolbarsManager.MSColors.ToolBorderHighlight;
                    else
                        appearance.BorderColor = ToolbarsManager.MSColors.ToolBorder;
                }
                else if (toolbarStyle == ToolbarStyle.OfficeXP)
                    appearance.BorderColor = Infragistics.Shared.XPItemColor.HighlightBorder;
                else
                    appearance.BorderColor = ToolbarsManager.MSColors.PopupMenuBorder;

                requestedProps &= ~AppearancePropFlags.BorderColor;
            }

			if( ( requestedProps & AppearancePropFlags.BorderColor2 ) != 0 &&
				!appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor2 ) &&
                toolbarStyle == ToolbarStyle.WindowsVista )
			{				
			
                // When not hot or pressed, BorderColor2 is still marked as handled without a
                // value, so the base default is not applied for Vista.
                if( IsMouseOver || IsMouseDown)				
					appearance.BorderColor2 = WindowsVistaColorTable.Colors.ToolBorderHighlight2;		

				requestedProps &= ~AppearancePropFlags.BorderColor2;
			}
        }
        #endregion InitAppearance

        #region OnMouseDown

        /// <summary>
        /// Process mouse down
        /// </summary>
        protected internal override bool OnMouseDown( System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
        {
            // Pressing the button hides its tooltip and turns off immediate tooltip mode.
            this.HideToolTip();

            return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
        }
        #endregion OnMouseDown

        #region OnMouseHover
        /// <summary>
        /// Handle mouse hover notification messages
        /// </summary>
        /// <remarks>
        /// <p class="body">Mouse hover notification messages are only received when <see cref="WantsMouseHoverNotification"/> is set to true</p>
        /// </remarks>
        protected internal override void OnMouseHover()
        {
            // Hover turns on immediate mode, which DisplayToolTip requires. Until the first hover,
            // mouse moves show nothing.
            this.manager.ImmediateToolTipDisplayMode = true;
            this.DisplayToolTip();
        }
        #endregion OnMouseHover

        #region OnMouseLeave
        /// <summary>
        /// Handle MouseLeave
        /// </summary>
        protected internal override void OnMouseLeave()
        {
            // go mouse over so the mouse leaving will cause a redraw
            base.OnMouseLeave();

            // Cancel any pending tooltip if mouse leaves the control
            //
            this.HideToolTip();

            // Dirty the child elements.
            this.DirtyChildElements( );
        }
        #endregion OnMouseLeave

        #region OnMouseMove
        /// <summary>
        /// Process mouse move
        /// </summary>
        protected internal override void OnMouseMove( System.Windows.Forms.MouseEventArgs e )
        {
            // The tooltip is shown at most once per hover session. toolTipDisplayed prevents
            // repeated calls until HideToolTip resets it.
            DisplayToolTip(); 

            base.OnMouseMove( e );
        }
        #endregion OnMouseMove

        #endregion Public Overrides

        #region Properties

            #region Public Properties

                #region UIRole

        /// <summary>
        /// Indicates the <see cref="Infragistics.Win.AppStyling.UIRole"/> this element is using.
        /// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                if (null != this.manager)
                    return StyleUtils.GetRole(this.manager, StyleUtils.Role.ToolbarCloseButton);

                return null;
            }
        }
                #endregion UIRole

                #region WantsMouseHoverNotification
        /// <summary>
        /// Returns true if your element wants mouse hover notification. Default here is to return true.
        /// </summary>
        protected override bool WantsMouseHoverNotification
        {
            get
            {
                return true;
            }
        }
                #endregion WantsMouseHoverNotification

                #region IsAccessibleElement

        /// <summary>
        /// Indicates whether the <see cref="UIElement"/> should be included in accessibility object children collection.
        /// </summary>
        /// <remarks>
        /// <p class="body">This property is used to identify whether the element should be included in the children collection of the associated 
        /// accessibility object. In case we are not interested in adding an accessible child to accessibility object this property should be 
        /// overriden to return false.</p>
        /// </remarks>
        public override bool IsAccessibleElement
        {
            get
            {
                return true;
            }
        }
                #endregion IsAccessibleElement

                #region AccessibilityInstance

		/// <summary>
		/// Returns the Accessibility object associated with the element. By default returns the ButtonUIElementBase.ButtonElementAccessibleObject.
		/// </summary>
		/// <remarks>
        /// <p class="body">Element derived from <b>ButtonUIElementBase</b> or <b>ButtonUIElement</b> classes provide accessible objects associated with the element. The way
        /// accessibility objects are accessed by accessibility applications is through subscribing to child ids of accessibility object
        /// or through the GetChildren method. <b>UltraWinToolbars</b> uses child ids mechanism. Element derived from <b>ButtonUIElementBase</b> 
        /// are added to the child elements collection of accessibility object. Child ids are based on index of an element residing in children
        /// collection (child id is one based). For example, if an element has index of 5 in children collection then child id of 6 is used
        /// to access associated accessibility object for the element. One can also access element instance through accessibility object by
        /// calling element property of ButtonUIElementBase.ButtonElementAccessibleObject. 
        /// <b>ButtonUIElementBase.ButtonElementAccessibleObject.Invoke</b> method is used to click the button. Accessible application calls this method in response to 
        /// default action executed. ButtonElementAccessibleObject also provides the necessary accessibility information needed for the button.
        /// </p>
		/// </remarks>
		public override System.Windows.Forms.AccessibleObject AccessibilityInstance
		{
			get
			{
				// The accessible object is created once and cached for the element's lifetime,
				// with the close tooltip text as its name.
				if ( null == this.accessibilityObject )
					this.accessibilityObject = new ButtonElementAccessibleObject( this, ToolbarsManager.CloseWindowTooltip ).AccessibleObject;

				return this.accessibilityObject;
			}
		}
				#endregion AccessibilityInstance

            #endregion Public Properties

            #region Internal Properties
            
            #region ToolbarsManager
        /// <summary>
        /// Returns the toolbars manager.
        /// </summary>
        public UltraToolbarsManager ToolbarsManager
        {
            get
            {
                return this.manager;
            }
        }
            #endregion ToolbarsManager

            #region ShouldDrawRoundedBorders

        internal bool ShouldDrawRoundedBorders
        {
            get
            {
                // High contrast always uses the base square borders.
                if ((ButtonStyle != UIElementButtonStyle.WindowsVistaToolbarButton && this.ButtonStyle != UIElementButtonStyle.Office2010Button)
                    || Utilities.IsHighContrast)
                    return false;

                return (this.IsMouseOver || this.IsMouseDown);
            }
        }

            #endregion ShouldDrawRoundedBorders

            #endregion Internal Properties

        #endregion Properties

        #region Private Methods

        #region DisplayToolTip

        private void DisplayToolTip()
        {
            // An empty or null tooltip string is never shown, and the flag stays false so a later
            // non-empty value can still appear.
            if (!this.toolTipDisplayed && this.ToolbarsManager.ImmediateToolTipDisplayMode)
            {
                string tooltip = this.ToolbarsManager.CloseWindowTooltip;

                if (tooltip != null && tooltip.Length > 0)
                {
                    this.ToolbarsManager.DisplayToolTip(tooltip);
                    this.toolTipDisplayed = true;
                }
            }
        }

        #endregion DisplayToolTip

        #region HideToolTip

        private void HideToolTip()
        {
            if (this.toolTipDisplayed)
            {
                this.ToolbarsManager.HideToolTip();
                this.toolTipDisplayed = false;
            }

            // Immediate mode is cleared even when no tooltip was shown, so leaving or clicking
            // always ends the session.
            this.ToolbarsManager.ImmediateToolTipDisplayMode = false;
        }

        #endregion HideToolTip

        #endregion Private Methods
    }

    #endregion FloatingToolbarCloseButtonUIElement

    #region FloatingToolbarUIElement

	/// <summary>
	/// A <see cref="UIElement"/> used to house the contents of a Floating Toolbar.
	/// </summary>
	/// <remarks>
	/// <p class="post-topic-note">NOTE: Please see Infragistics.Win.DrawFilter sample for information on how to write a <see cref="UIElement"/> class.</p>
	/// </remarks>
	public class FloatingToolbarUIElement : ControlUIElementBase
	{
		#region Private Vars

		private FloatingToolbarWindowBase floatingToolbarWindow;
		private FloatingToolbarCaptionAreaUIElement captionArea;

		private UltraToolbarBase.ToolbarMetrics resizeMetrics;

		private Point capturePointInScreenCoords;

		// Flags for whether we are resizing the top or bottom, or if this toolbar
		// was moved to be undockable, whether we are resizing the width or height
		// or can't be resized at all because it's vertical or horizontal
		private ResizeBorder resize = ResizeBorder.None;
		private Size lastSizeDelta;

		// define the resize proximity
		private const int ResizeProximity = 3;
		private const int CornerResizeProximity = 10;
		#endregion // Private Vars

		#region ResizeBorder Enum

		/// <summary>
		/// Bit flags let corner values combine one vertical and one horizontal edge. This lets
		/// OnMouseMove test each axis separately.
		/// </summary>
		[Flags]
		private enum ResizeBorder
		{
			None		= 0x0000,
			Top			= 0x0001,
			Bottom		= 0x0002,
			Left		= 0x0004,
			TopLeft		= Top | Left,
			BottomLeft	= Bottom | Left,
			Right		= 0x0008,
			TopRight	= Top | Right,
			BottomRight	= Bottom | Right
		}

		#endregion ResizeBorder Enum

		#region Constructor

		internal FloatingToolbarUIElement( FloatingToolbarWindowBase floatingToolbarWindow ) : base( floatingToolbarWindow, floatingToolbarWindow.Toolbar.ToolbarsManager )
		{
			this.floatingToolbarWindow = floatingToolbarWindow;
		}

		#endregion Constructor

		#region Public Overrides 

		#region Properties 
		
		#region Adjustable
		/// <summary>
		/// If deriving from ControlUIElementBase or ControlUIElement, this property need to be overriden to return true if the element is derived from ControlUIElementBase or ControlUIElement.
		/// </summary>
		/// <remarks>
		/// <p class="body">Derived class needs to override this property to return true if it wants to be considered adjustable control element
		/// in which case it needs to override PointInAdjustableArea method to implement functionality as to where the adjustable area is located.
		/// A control that derives from ControlUIElementBase or ControlUIElement typically overrides the other members such 
		/// as Adjustable, ElementWithMouseCapture, PointInAdjustableArea, OnMouseDown, OnMouseMove ... etc to implement the ability to move, resize
		/// or perform similar actions by mouse interactions.</p>
		/// </remarks>
		/// <seealso cref="ElementWithMouseCapture"/>
		/// <seealso cref="PointInAdjustableArea"/>
		public override bool Adjustable
		{
			get
			{
				// For a TaskPane toolbar, check the resizable property of the toolbar.
				//
				if ( null != floatingToolbarWindow && floatingToolbarWindow.Toolbar is UltraTaskPaneToolbar )
                    return ((UltraTaskPaneToolbar)floatingToolbarWindow.Toolbar).AllowResize;

				return true;
			}
		}
		#endregion Adjustable

        #region AreTouchMetricsEnabled

        /// <summary>
        /// Returns whether touch metrics are being used.
        /// </summary>
        public override bool AreTouchMetricsEnabled
        {
            get
            {
                return this.ToolbarsManager.TouchMetricsEnabledResolved;
            }
        }

        #endregion //AreTouchMetricsEnabled

        #region BorderStyle
		/// <summary>
		/// Returns the UIElementBorderStyle that the borders of the element should use.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This property can be overridden by derived classes to specify a border style for the element.
        /// </p>
		/// </remarks>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				// Only supported in Office 2000 style.
				// 
				if ( this.ToolbarsManager.StyleResolved == ToolbarStyle.Office2000 )
					return UIElementBorderStyle.Raised;
				else
					return UIElementBorderStyle.None;
			}
		}
		#endregion BorderStyle
	
		#region ChildElementArrayCapacity
		/// <summary>
		/// Returns the desired capacity of the <see cref="UIElement.ChildElements"/> array that will be created when the <see cref="UIElement.ChildElements"/> property is initialy accessed. Subclasses should override this property if they need to create an array larger than 4 items.
        /// </summary>
		protected override int ChildElementArrayCapacity
		{
			get
			{
				// Only have one
				return 1;
			}
		}
		#endregion ChildElementArrayCapacity

		#endregion Properties 

        #region DrawBorders
        /// <summary>
        /// Draws the element's borders.
        /// </summary>
		/// <param name="drawParams">Parameters to aid in drawing this object.</param>
        /// <seealso cref="UIElement.DrawParams"/>
        protected override void DrawBorders(ref UIElementDrawParams drawParams) 
        {
			// Office2000 uses the raised border style returned by BorderStyle. The other styles
			// return None and draw the custom frame below.
			if (ToolbarsManager.StyleResolved == ToolbarStyle.Office2000)
			{
				base.DrawBorders(ref drawParams);
				return;
			}

            System.Drawing.Pen borderPen;
                    
			// Without MSColors the frame falls back to the system control color.
			if (ToolbarsManager.MSColors != null)
			{
				if ( floatingToolbarWindow.Toolbar is UltraTaskPaneToolbar )
					borderPen = drawParams.GetPen( DrawCache.PenType.Solid,
						ToolbarsManager.MSColors.TaskPaneBorder );
				else
					borderPen = drawParams.GetPen( DrawCache.PenType.Solid,
						ToolbarsManager.MSColors.DockAreaGradientLight );
			}
			else
				borderPen = drawParams.GetPen(DrawCache.PenType.Solid,
					System.Drawing.SystemColors.Control);

			System.Drawing.Graphics graphics = drawParams.Graphics;

			Rectangle rect = this.Rect;


			// Top
			graphics.DrawLine(borderPen,
				3, 2, 
				rect.Right-4, 2);

			// Right
			graphics.DrawLine(borderPen,
				rect.Right-3, 3, 
				rect.Right-3, rect.Bottom-4); 

			// Bottom
			graphics.DrawLine(borderPen,
				rect.Right-4, rect.Bottom-3, 
				3, rect.Bottom-3);

			// Left
			graphics.DrawLine(borderPen,
				2, rect.Bottom-4,
				2, 3 );
			
        }

        #endregion // DrawBorders

        #region GetAdjustableCursor
        /// <summary>
        /// Returns the cursor that will be displayed over the element. By default default arrow cursors is
        /// displayed (which means that the parent control's cursor is shown). If you want to have another
        /// cursor shown then overrid GetAdjustableCursor and return that cursor object.
        /// </summary>
        /// <param name="point"></param>
        /// <returns>A <see cref="System.Windows.Forms.Cursor"/> object to display at the specified point.</returns>
        /// <seealso cref="ControlUIElementBase.PointInAdjustableArea"/>
        public override System.Windows.Forms.Cursor GetAdjustableCursor(Point point)
        {
			// A null cursor is returned when the point hits no border, so the control's own cursor
			// is shown.
			ResizeBorder border = this.GetResizeBorder( point );

			switch( border )
			{
				case ResizeBorder.Top:
				case ResizeBorder.Bottom:
					return System.Windows.Forms.Cursors.SizeNS;
				
				case ResizeBorder.Right:
				case ResizeBorder.Left:
					return System.Windows.Forms.Cursors.SizeWE;

				case ResizeBorder.TopLeft:
				case ResizeBorder.BottomRight:
					return System.Windows.Forms.Cursors.SizeNWSE;

				case ResizeBorder.TopRight:
				case ResizeBorder.BottomLeft:
					return System.Windows.Forms.Cursors.SizeNESW;
			}

            return null;
        }
        #endregion // GetAdjustableCursor

        #region InitAppearance
        /// <summary>
        /// Sets up the appearance to use when drawing the element.
        /// </summary>
        /// <param name="appearance">Appearance to initialize.</param>
        /// <param name="requestedProps">Flags specifying properties to initialize.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
			if ( (requestedProps & AppearancePropFlags.BackColor) != 0 &&
				!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) )
			{
				if ( ToolbarsManager.StyleResolved == ToolbarStyle.Office2000 )
					appearance.BackColor = System.Drawing.SystemColors.Control;
				else
				{
					if (ToolbarsManager.MSColors != null)
						appearance.BackColor = ToolbarsManager.MSColors.FloatingToolbarCaption;
					else
						appearance.BackColor = System.Drawing.SystemColors.ControlDark;

				}


				requestedProps &= ~AppearancePropFlags.BackColor;
			}

        }
        #endregion //InitAppearance

		#region OnCaptureAborted
		/// <summary>
		/// Notification that the element that has captured the mouse has lost the mouse capture.
		/// </summary>
		protected internal override void OnCaptureAborted( )
		{
			// reset the metrics if necessary
			this.resizeMetrics = null;

			// Call toolbar's OnResizeEnd() method to end the 
			// dirty metrics if resizing.
			if ( null != floatingToolbarWindow && null != floatingToolbarWindow.Toolbar )
				floatingToolbarWindow.Toolbar.OnResizeEnd();

			base.OnCaptureAborted( );
		}
		#endregion OnCaptureAborted

		#region OnLostFocus
		/// <summary>
		/// Called when the control element loses focus.
		/// </summary>
		protected override void OnLostFocus()
		{
			// Focus loss while this window is being dragged by the manager is ignored, so the drag
			// is not cancelled by the base handling.
			if ( null != this.ToolbarsManager && this.ToolbarsManager.FloatingWindowBeingDragged == this.floatingToolbarWindow )
				return;

			base.OnLostFocus( );
		}
		#endregion OnLostFocus

		#region OnMouseDown
		/// <summary>
		/// Called when a mouse down event occurs.
		/// </summary>
		/// <returns>Whether to halt further processing of this event.</returns>
		protected internal override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{

			// Right-click shows a toolbar list instead of starting a drag. During customizing it
			// comes from the customize dialog, at runtime from the popup, and in design mode
			// outside customizing it falls through.
			if ( (e.Button & System.Windows.Forms.MouseButtons.Right) == System.Windows.Forms.MouseButtons.Right )
			{
				if ( this.ToolbarsManager.Customizing && this.ToolbarsManager.CustomizeDialog.ShouldDisplayToolbarList )
				{
					Point eLoc = new Point( e.X, e.Y );
					// Mouse coordinates are relative to the control, and the list is shown at
					// screen coordinates.
					Point location = this.Control.PointToScreen( eLoc );

					this.ToolbarsManager.CustomizeDialog.DisplayToolbarList( location );
					return true;
				}
				else if (!this.ToolbarsManager.Customizing && !this.ToolbarsManager.IsDesignMode)
				{
					Point eLoc = new Point(e.X, e.Y);
					Point location = this.Control.PointToScreen(eLoc);

					this.ToolbarsManager.ShowToolbarListPopup(location, null, null);
					return true;
				}


			}

			if (adjustableArea && (e.Button & MouseButtons.Left) == MouseButtons.Left )
			{
				Point point= new Point( e.X, e.Y );

				// Cache the metrics when moving/resizing begins and dirty it when
				// it ends.
				//
				resize = this.GetResizeBorder( new Point( e.X, e.Y ) );
				if ( resize == ResizeBorder.None )
					return false;

				// Metrics are taken for the current floating size with an empty delta and kept as
				// the starting state for the drag.
				this.resizeMetrics = this.floatingToolbarWindow.Toolbar.GetMetrics( this.floatingToolbarWindow.Toolbar.FloatingSize, Size.Empty);
				// The capture point is stored in screen coordinates because OnMouseMove compares
				// it with Control.MousePosition, which is in screen coordinates.
				this.capturePointInScreenCoords = this.floatingToolbarWindow.PointToScreen( point );
				captureMouseForElement = this;

				// Call toolbars OnResizeBegin() method to dirty it's metrics,
				// if any.
				this.floatingToolbarWindow.Toolbar.OnResizeBegin();

				return true;
			}
			
			return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
        }
        #endregion OnMouseDown

        #region OnMouseEnter
        /// <summary>
        /// Notification that the mouse has entered the element.
        /// </summary>
        protected internal override void OnMouseEnter()
        {
			// notify the floatable toolbar window
			if ( null != this.floatingToolbarWindow )
				this.floatingToolbarWindow.OnControlElementMouseEnter();

            base.OnMouseEnter();
        }
        #endregion // OnMouseEnter

        #region OnMouseLeave
        /// <summary>
        /// Notification that the mouse has left the element.
        /// </summary>
        protected internal override void OnMouseLeave()
        {
			// notify the floatable toolbar window
			if ( null != this.floatingToolbarWindow )
				this.floatingToolbarWindow.OnControlElementMouseLeave();

			base.OnMouseLeave();
        }
        #endregion // OnMouseLeave

        #region OnMouseMove
        /// <summary>
        /// Called when mouse move event occurs.
        /// </summary>
        protected internal override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
			// If there is an active mouse session and the captured element is
			// this element, then see if we should reposition the toolbar.
			//
			if ( ControlElement.ElementWithMouseCapture == this )
			{
				Point pointInScreenCoords = System.Windows.Forms.Control.MousePosition;

				// Nothing to do if the mouse hasn't moved since the last resize.
				// 
				if ( capturePointInScreenCoords == pointInScreenCoords )
					return;

				Rectangle windowRect;
				Size sizeDelta = new Size(0, 0);

				// Calculate the amount the resizing border has moved in the current direction.
				//
				switch( this.resize )
				{
					case ResizeBorder.Top:
						// TaskPane toolbars skip the check against the last delta.
						// 
						if ( !( this.floatingToolbarWindow.Toolbar is UltraTaskPaneToolbar ) )
						{
							// Check whether the last delta in the height was positive
							// or negative, and check against the window's bounds, so
							// mouse moves near the edge don't resize again.
							if(this.lastSizeDelta.Height > 0)
							{
								Rectangle rectWindow = this.floatingToolbarWindow.Bounds;

								// After a growth of h pixels from the top, a pointer inside the
								// window's top band of h + 4 pixels is treated as the edge itself
								// and ignored.
								if (pointInScreenCoords.Y > rectWindow.Top && pointInScreenCoords.Y < rectWindow.Top + this.lastSizeDelta.Height + 4)
									return;
							}
							else if (this.lastSizeDelta.Height < 0)
							{
								Rectangle rectWindow = this.floatingToolbarWindow.Bounds;

								// After a shrink from the top, a pointer within (4 - h) pixels
								// above the window top is ignored. Here h is negative, so for h =
								// -6 the band is 10 pixels.
								if (pointInScreenCoords.Y > rectWindow.Top - (4-this.lastSizeDelta.Height) && pointInScreenCoords.Y < rectWindow.Top)
									return;
							}
						}

						// Dragging the top border upward, which lowers Y, gives a positive height
						// delta, meaning the window grows.
						sizeDelta.Height = this.capturePointInScreenCoords.Y - pointInScreenCoords.Y;
						break;
					case ResizeBorder.Bottom:
						// TaskPane toolbars skip the check against the last delta.
						// 
						if ( !( this.floatingToolbarWindow.Toolbar is UltraTaskPaneToolbar ) )
						{
							// Check whether the last delta in the height was positive
							// or negative, and check against the window's bounds, so
							// mouse moves near the edge don't resize again.
							if(this.lastSizeDelta.Height > 0)
							{
								Rectangle rectWindow = this.floatingToolbarWindow.Bounds;

								if (pointInScreenCoords.Y < rectWindow.Bottom && pointInScreenCoords.Y > rectWindow.Bottom - (this.lastSizeDelta.Height + 4))
									return;
							}
							else if (this.lastSizeDelta.Height < 0)
							{
								Rectangle rectWindow = this.floatingToolbarWindow.Bounds;

								if (pointInScreenCoords.Y > rectWindow.Bottom && pointInScreenCoords.Y < rectWindow.Bottom - (this.lastSizeDelta.Height + 4))
									return;
							}
						}

						sizeDelta.Height = pointInScreenCoords.Y - this.capturePointInScreenCoords.Y;
						break;
					case ResizeBorder.Right:
						sizeDelta.Width = pointInScreenCoords.X - this.capturePointInScreenCoords.X;
						break;
					case ResizeBorder.Left:
						// Dragging the left border leftward gives a positive width delta, as with
						// the top border.
						sizeDelta.Width = this.capturePointInScreenCoords.X - pointInScreenCoords.X;
						break;
					case ResizeBorder.TopLeft:
					case ResizeBorder.BottomLeft:
					case ResizeBorder.TopRight:
					case ResizeBorder.BottomRight:
						{
							// Corners combine one horizontal flag and one vertical flag, and each
							// axis follows the same sign rule as its single-edge case.
							windowRect = this.floatingToolbarWindow.Bounds;

							if ( (resize & ResizeBorder.Left) != 0 )
								sizeDelta.Width = this.capturePointInScreenCoords.X - pointInScreenCoords.X;
							else if ( (resize & ResizeBorder.Right) != 0 )
								sizeDelta.Width = pointInScreenCoords.X - this.capturePointInScreenCoords.X;

							if ( (resize & ResizeBorder.Top) != 0 )
								sizeDelta.Height = this.capturePointInScreenCoords.Y - pointInScreenCoords.Y;
							else if ( (resize & ResizeBorder.Bottom) != 0 )
								sizeDelta.Height = pointInScreenCoords.Y - this.capturePointInScreenCoords.Y;
						}
						break;
				}

				// Zero delta on both axes means the drag produced no movement along the active
				// border (for example a horizontal move while resizing Top), so nothing is
				// recalculated and the window is left untouched.
				if ( sizeDelta.IsEmpty )
					return;

				// Resize a cached version of the toolbar metrics first. Once the
				// cached sizes are calculated, resize the actual floating toolbar window.
				//
				UltraTaskPaneToolbar toolbar = null;
				Size oldSize;
				Size currentSize;

				// Resize the toolbar instead of resizing the
				// ultra floating window.
				//
				if ( this.floatingToolbarWindow.Toolbar is UltraTaskPaneToolbar )
				{
					// Get The Cached Toolbar and ToolbarSize
					//
					//
					toolbar = this.floatingToolbarWindow.Toolbar as UltraTaskPaneToolbar;

					// Get The Old Size
					//
					oldSize = this.floatingToolbarWindow.Toolbar.CalculateFloatingWindowSize();

					// Apply the delta to the old size
					//
					currentSize = oldSize;
					currentSize.Width = currentSize.Width + sizeDelta.Width;
					currentSize.Height = currentSize.Height + sizeDelta.Height;

					// Make sure overall size is within min max sizes
					//
					currentSize = toolbar.EnforceFloatingSizeMinMax ( oldSize, currentSize ) ;
				}
				else
				{
					// Non-TaskPane toolbars resize through the metrics cached at mouse down.
					// resizeMetrics is only non-null between a left-button mouse down on a border
					// and mouse up or capture loss.
					oldSize = this.resizeMetrics.Size;
					currentSize = this.resizeMetrics.Size;
					ToolbarSettingsResolved settings = this.floatingToolbarWindow.Toolbar.SettingsResolved;

					// Padding is removed before the metrics calculation and added back afterwards.
					// The result is then overwritten by resizeMetrics.Size, so the outcome comes
					// from the metrics alone.
					currentSize.Width -= settings.PaddingLeftResolved + settings.PaddingRightResolved;
					currentSize.Height -= settings.PaddingTopResolved + settings.PaddingBottomResolved;

					this.resizeMetrics.CalculateFloatingMetrics( currentSize, sizeDelta );

					currentSize.Width += settings.PaddingLeftResolved + settings.PaddingRightResolved;
					currentSize.Height += settings.PaddingTopResolved + settings.PaddingBottomResolved;

					currentSize = this.resizeMetrics.Size;
				}

				// If the new size is equal to the old size then no 
				// need to resize the floating window.
				//
				if( currentSize == oldSize )
				{
					this.floatingToolbarWindow.SetWindowSize();

					return;
				}

				Point offset = Point.Empty;
				Size sizeOffset = Size.Empty;
				// The window grows by what the metrics actually accepted, not by the raw mouse
				// delta. Example: a drag of 20 pixels to the right that the toolbar can only
				// honour as 12 yields a sizeOffset.Width of 12.
				sizeOffset.Width = currentSize.Width - oldSize.Width;
				sizeOffset.Height = currentSize.Height - oldSize.Height;
				

				// adjust the capture point
				//
				if ( ( this.resize & ResizeBorder.Right ) != 0 )
					this.capturePointInScreenCoords.X += sizeOffset.Width;
				else if ( ( this.resize & ResizeBorder.Left ) != 0 )
				{
					// Left and top borders move the window origin opposite to the growth. Widening
					// by 12 from the left shifts X by -12 so the right edge stays put.
					offset.X = -sizeOffset.Width;
					this.capturePointInScreenCoords.X += offset.X;
				}

				if ( ( this.resize & ResizeBorder.Bottom ) != 0 )
					this.capturePointInScreenCoords.Y += sizeOffset.Height;
				else if ( ( this.resize & ResizeBorder.Top ) != 0 )
				{
					offset.Y = -sizeOffset.Height;
					this.capturePointInScreenCoords.Y += offset.Y;
				}

				// adjust the bounds to use when resizing the window
				//
				windowRect = this.floatingToolbarWindow.Bounds;
				windowRect.X += offset.X;
				windowRect.Y += offset.Y;
				windowRect.Width += sizeOffset.Width;
				windowRect.Height += sizeOffset.Height;
				
				// Remembered so the Top and Bottom cases can ignore moves that land within the
				// band the last resize just covered, plus a 4 pixel margin, which stops the edge
				// from oscillating.
				this.lastSizeDelta = sizeOffset;

				// The floating size is stored before SetWindowSize, because SetWindowSize derives
				// the window dimensions from it.
				this.floatingToolbarWindow.Toolbar.InternalSetFloatingSize( currentSize );

				// Dirty the child elements since element size has changed
				this.DirtyChildElements( true );

				// Figure out the new window location.
				//
				Rectangle saveWindowRect = this.floatingToolbarWindow.Bounds;

				// Call this once we resize the window since that will adjust the size of the window rectangle.
				//
				this.floatingToolbarWindow.SetWindowSize();

				if ( ( this.resize & ResizeBorder.Right ) != 0 )
					windowRect.X = saveWindowRect.X;
				else if ( ( this.resize & ResizeBorder.Left ) != 0 )
					windowRect.X = saveWindowRect.Right - this.floatingToolbarWindow.Width;

				if ( (this.resize & ResizeBorder.Bottom) != 0 )
					windowRect.Y = saveWindowRect.Y;
				else if ( (this.resize & ResizeBorder.Top) != 0 )
					windowRect.Y = saveWindowRect.Bottom - this.floatingToolbarWindow.Height;

				this.floatingToolbarWindow.Location = windowRect.Location;

				// Call Update after resizing the window. We are not guaranteed for the Size event
				// to get fired.
				//
				this.floatingToolbarWindow.Update();

				// Fire ToolbarModified event to notify the user.
				this.ToolbarsManager.FireEvent( ToolbarEventIds.ToolbarModified, new ToolbarModifiedEventArgs( this.floatingToolbarWindow.Toolbar, ToolbarChangeType.Resized ) );
			}
        }
        #endregion // OnMouseMove

		#region OnMouseUp
		/// <summary>
		/// Called when a mouse up event occurs.
		/// </summary>
		/// <returns>Whether to halt further processing of this event.</returns>
		protected internal override bool OnMouseUp(MouseEventArgs e)
		{
			// Clean up the metrics since re ending a resize operation
			resizeMetrics = null;

			// Call toolbar's OnResizeEnd() method to end the 
			// dirty metrics if resizing.
			if ( null != floatingToolbarWindow && null != floatingToolbarWindow.Toolbar )
				floatingToolbarWindow.Toolbar.OnResizeEnd();

			return base.OnMouseUp(e);
		}
		#endregion // OnMouseUp

		#region OnPreMouseDown
        /// <summary>
        /// Overridden. Called before OnMouseDown is called.
        /// </summary>
        /// <remarks>This method is called just before some time critical operations such as active tracking, selection etc... are performed. Derived classes can override this method to prevent those subsequent operations from taking place.
        /// </remarks>
        protected override bool OnPreMouseDown(ref MouseMessageInfo msgInfo)
        {      
            if ( null != this.ToolbarsManager && this.ToolbarsManager.IsDesignMode )
                this.ToolbarsManager.EnsureComponentIsSelectedInDesigner( );

            return base.OnPreMouseDown (ref msgInfo);
        }
		#endregion //OnPreMouseDown

		#region PointInAdjustableArea
		/// <summary>
		/// Returns whether the point passed in is within the child control element.
		/// </summary>
		/// <remarks>
		/// <p class="body">PointInAdjustableArea is called when a mouse message is received to determine whether the mouse coordinator reside within adjusatble area of the element. If this method returns false then the entire mouse session on the element not exist (that is OnMouseUp, OnMouseDown,... won't happen. This method returns true if the coordinator reside within own element instead of the adjustable area. You can call base class methods in derived classes to base the element on parent control rather than on its own rect.</p>
		/// </remarks>
		public override bool PointInAdjustableArea(Point point) 
		{
			// If the toolbar is a TearawayTool and the underlying tool represents a popup tool
			// then return false since in that case all the resize happens through the toolbar's
			// UIElement.
			// 
			ToolBase tearawayToolReplacement = this.floatingToolbarWindow.Toolbar.TearawayToolOwner;
			// When the torn-off tool is a popup container, resizing is left to the toolbar's own
			// element, so this frame claims no adjustable area.
			if ( null != tearawayToolReplacement )
			{
				ToolBase toolBase = tearawayToolReplacement.UnderlyingTool;
				if ( toolBase is PopupControlContainerToolBase )
					return false;
			}

			Rectangle rect = this.Rect;
			// These 3 pixel bands match the inset used for the caption in PositionChildElements
			// and the non-TaskPane thresholds in GetResizeBorder. Changing one without the others
			// makes the cursor and the drag disagree.
			if (point.Y <= rect.Top + 3 || point.Y >= rect.Bottom - 3)
				return true;

			if (point.X <= rect.Left + 3 || point.X >= rect.Right - 3)
				return true;

			return false;
		}
		#endregion // PointInAdjustableArea

		#region PositionChildElements

		/// <summary>
		/// Called when it is time to position or resize the element's child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			Rectangle rect = this.Rect;

			// Children are rebuilt on every layout, so a hidden caption simply leaves the
			// collection empty.
			this.ChildElements.Clear( );

			// Add the caption element. Don't add it if our parent control is null
			// or the caption isn't shown.
			//
			if ( null == this.floatingToolbarWindow || !this.floatingToolbarWindow.Toolbar.ShowFloatingWindowCaption )
				return;

			
			// Reduce the caption rectangle by 3 pixels from top, bottom, left and right edges. This simulates move/resize
			// border.
			//
			rect.Inflate( -3, -3 );

			// Only the height is replaced. The caption keeps the inset width and starts 3 pixels
			// below the top.
			rect.Height = this.ToolbarsManager.FloatingToolbarCaptionHeight;
			

			// Position caption area element.
			CaptionArea.Rect = rect;
			this.ChildElements.Add( this.CaptionArea );
		}
		#endregion // PositionChildElements

        #endregion Public Overrides

		#region Properties 

			#region Public Properties 

				#region ToolbarsManager
		/// <summary>
		/// Returns the toolbars manager.
		/// </summary>
		public UltraToolbarsManager ToolbarsManager
		{
			get
			{
				// Requires the window and its toolbar to be set, because there is no null check
				// here unlike the other members.
				return this.floatingToolbarWindow.Toolbar.ToolbarsManager;
			}
		}
				#endregion ToolbarsManager

			#endregion Public Properties 

			#region Private Properties 

				#region CaptionArea
		private FloatingToolbarCaptionAreaUIElement CaptionArea
		{
			get
			{
				// Created lazily and reused, so the caption element keeps its state across
				// layouts.
				if ( null == captionArea )
					captionArea = new FloatingToolbarCaptionAreaUIElement( this, floatingToolbarWindow );

				return captionArea;
			}
		}
				
				#endregion CaptionArea
			
			#endregion Private Properties 

		#endregion Properties 		

		#region Private Methods
		
		#region GetResizeBorder

		private ResizeBorder GetResizeBorder(Point point)
		{
			ResizeBorder resize = ResizeBorder.None;

			Rectangle rect = this.Rect;

			// The resizing borders are along the edge of the control as seen by the user
			// when the toolbar is undocked, regardless of the setting of the TearawayOrientation.
			// 
			if (null != floatingToolbarWindow && floatingToolbarWindow.Toolbar is UltraTaskPaneToolbar)
			{
				// TaskPane toolbars support corner resizing. Near a left or right edge, within 3
				// pixels, a 10 pixel band at the top or bottom turns the hit into a corner. Near
				// the top or bottom edge, a 10 pixel band at either side does the same.
				bool left = point.X <= rect.Left + ResizeProximity;
				// Left wins over right, and top over bottom, so a toolbar narrower than the bands
				// never yields both flags on one axis.
				bool right = !left && point.X >= rect.Right - ResizeProximity;

				bool top, bottom;

				if (left || right)
				{
					top	= point.Y <= rect.Top + CornerResizeProximity;
					bottom = !top && point.Y >= rect.Bottom - CornerResizeProximity;
				}
				else
				{
					top = point.Y <= rect.Top + ResizeProximity;
					bottom = !top && point.Y >= rect.Bottom - ResizeProximity;

					left = point.X <= rect.Left + CornerResizeProximity;
					right = !left && point.X >= rect.Right - CornerResizeProximity;
				}

				if (left)
					resize |= ResizeBorder.Left;
				else if (right)
					resize |= ResizeBorder.Right;

				if (top)
					resize |= ResizeBorder.Top;
				else if (bottom)
					resize |= ResizeBorder.Bottom;

				return resize;
			}
			
			// Other toolbars resize only from single edges, checked in the order top, bottom,
			// left, right. A point in a corner therefore resolves to Top or Bottom.
			if ( point.Y <= rect.Top + 3 )
				return ResizeBorder.Top;

			if ( point.Y >= rect.Bottom - 3 )
				return ResizeBorder.Bottom;

			if ( point.X <= rect.Left + 3 )
				return ResizeBorder.Left;

			if ( point.X >= rect.Right - 3 )
				return ResizeBorder.Right;

			return ResizeBorder.None;
		}
		#endregion GetResizeBorder
		
		#endregion Private Methods

	}

	#endregion FloatingToolbarUIElement
}
