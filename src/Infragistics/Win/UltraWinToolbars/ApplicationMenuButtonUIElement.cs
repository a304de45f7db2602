using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Automation.Provider;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
    #region ApplicationMenuButtonUIElement

    /// <summary>
    /// Used for drawing application menu button.
    /// </summary>
    public class ApplicationMenuButtonUIElement : ApplicationMenuButtonUIElementBase
    {
        #region Constructor
        internal ApplicationMenuButtonUIElement(RibbonAreaUIElement parent)
            : base(parent)
        {
        }

        internal ApplicationMenuButtonUIElement(ApplicationMenuControlUIElement parent)
            : base(parent)
        {
        }
        #endregion //Constructor

        #region Private Properties

        #region DrawAsActive
        /// <summary>
        /// True when the button should use the hot-tracked look; this drives the role state and
        /// background image chosen in InitAppearance.
        /// </summary>
        private bool DrawAsActive
        {
            get
            {
                bool hasMouse = this.IsHotTracked;
                Ribbon ribbon = this.Ribbon;

                if (hasMouse)
                {
                    // A null ribbon counts as an open popup, so the hot-track suppression checks
                    // below are skipped and the mouse state stands.
                    bool buttonHasOpenPopup = null == ribbon || ribbon.ApplicationMenu.IsOpen;

                    if (!buttonHasOpenPopup)
                    {
                        UltraToolbarsManager mgr = null != ribbon ? ribbon.ToolbarsManager : null;
                        // Without a manager, or at design time, the button never shows as
                        // hot-tracked even with the mouse over it.
                        if (null == mgr || mgr.IsDesignMode)
                            hasMouse = false;
                            // In the XPExplorerBar style when the menu is open and you resize the window,
                            // menu gets hotrack activated on the app menu button because the mouse goes over
                            // the button.
                            // 
                        else if (mgr.ToolOwnerWithCapture != null && !mgr.CanHotTrackWhileInEditMode)
                            hasMouse = false;
                            // Check the current popup control to see if its not a ribbon file menu control.
                            //
                        else if (mgr.CurrentPopupControl != null && !(mgr.CurrentPopupControl is ApplicationMenuControl))
                            hasMouse = false;
                    }
                }
                else if (ribbon != null && ribbon.ItemWithFocus != null && ribbon.ItemWithFocus.ItemType == RibbonItemType.ApplicationMenu)
                {
                    hasMouse = true;
                }

                return hasMouse;
            }
        }
        #endregion // DrawAsActive

        #endregion //Private Properties	
        
        #region Base Class Overrides

            #region ClipSelf

        /// <summary>
        /// Always returns true.
        /// </summary>
        protected override bool ClipSelf
        {
            get
            {
                return true;
            }
        }

            #endregion //ClipSelf

            #region DrawBackColor

        /// <summary>
        /// Overridden. Fills the background.
        /// </summary>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            if (Utilities.IsHighContrast)
            {
                Rectangle buttonRect = drawParams.Element.Rect;
                // Shrinking by 5 on each side keeps the filled circle inside the three border
                // rings drawn by DrawBorders, e.g. a 40x40 element fills a 30x30 ellipse.
                buttonRect.Inflate(-5, -5);

                using (GraphicsPath buttonPath = new GraphicsPath())
                {
                    buttonPath.AddEllipse(buttonRect);
                    drawParams.Graphics.FillPath(drawParams.BackBrush, buttonPath);
                }
            }
            else
                base.DrawBackColor(ref drawParams);
        }

            #endregion //DrawBackColor

            #region DrawBorders

        /// <summary>
        /// Draws the element's borders.
        /// </summary>
        protected override void DrawBorders(ref UIElementDrawParams drawParams)
        {
            if (Utilities.IsHighContrast)
            {
                Rectangle r = drawParams.Element.Rect;
                int borderDiameter = 4;
                // Inflating by -3 places the outer ring 3 pixels inside the element; each later
                // ring steps in by one more pixel, so the rings sit at insets 3, 4 and 5.
                r.Inflate(-borderDiameter + 1, -borderDiameter + 1);

                Pen borderPen = drawParams.GetPen(DrawCache.PenType.Solid, drawParams.AppearanceData.BorderColor);
                drawParams.Graphics.DrawEllipse(borderPen, r);
                r.Inflate(-1, -1);

                Pen borderPen2 = drawParams.GetPen(DrawCache.PenType.Solid2, drawParams.AppearanceData.BorderColor2);
                drawParams.Graphics.DrawEllipse(borderPen2, r);
                r.Inflate(-1, -1);

                // The outer pen is reused for the innermost ring, so the BorderColor2 ring is
                // framed on both sides by BorderColor.
                drawParams.Graphics.DrawEllipse(borderPen, r);
            }
            else
                base.DrawBorders(ref drawParams);
        }

            #endregion //DrawBorders	
    
            #region DrawImage

        /// <summary>
        /// Draws the image.
        /// </summary>
        protected override void DrawImage(ref UIElementDrawParams drawParams)
        {
            Image img = drawParams.AppearanceData.GetImage(null);

            if (img != null)
            {
                // Registers the image for animation so animated images repaint this element when
                // their frame changes.
                AnimatedImageManager.AnimateImage(img, this);

                // Caps the drawn image at 32x32; a 48x24 image is drawn as 32x24 and centred in
                // the element.
                Size imgSize = new Size(Math.Min(img.Width, 32), Math.Min(img.Height, 32));
                Rectangle imgRect = new Rectangle(Point.Empty, imgSize);

                DrawUtility.AdjustHAlign(HAlign.Center, ref imgRect, this.rectValue);
                DrawUtility.AdjustVAlign(VAlign.Middle, ref imgRect, this.rectValue);

                drawParams.DrawImage(img, imgRect, true, null, true);
            }
        }

            #endregion //DrawImage

            #region InitAppearance

        /// <summary>
        /// Initializes the appearance.
        /// </summary>
        /// <param name="appearanceData"></param>
        /// <param name="requestedProps"></param>
        protected override void InitAppearance(
            ref AppearanceData appearanceData,
            ref AppearancePropFlags requestedProps)
        {
            Ribbon ribbon = this.Ribbon;

            // Apply back color.
            //
            if ((requestedProps & AppearancePropFlags.BackColor) != 0)
            {
                if (Utilities.IsHighContrast)
                {
                    if (this.IsHotTracked || this.IsPressed)
                        appearanceData.BackColor = SystemColors.Highlight;
                    else
                        appearanceData.BackColor = SystemColors.Control;
                }
                else
                    appearanceData.BackColor = Color.Transparent;

                // Clearing the flag stops the style role and the base class from overwriting the
                // back color set here.
                requestedProps ^= AppearancePropFlags.BackColor;
            }

            // Style
            ResolutionOrderInfo order = StyleUtils.GetResolutionOrder( this.ToolbarsManager );
            UIRole uiRole = this.UIRole;

            bool isHotTrack = this.DrawAsActive;
            bool isPressed = this.IsPressed;
            // Pressed wins over hot-tracked, so an open menu keeps the pressed look while the
            // mouse is over the button.
            Infragistics.Win.AppStyling.RoleState state = isPressed ? RoleState.Pressed : ( isHotTrack ? RoleState.HotTracked : RoleState.Normal );

            if ( order.UseStyleBefore && uiRole != null )
                uiRole.ResolveAppearance( ref appearanceData, ref requestedProps, state );

            if ( order.UseControlInfo )
            {
                // Apply the ribbon's file menu button image.
                //
                if ((requestedProps & AppearancePropFlags.Image) != 0)
                {
                    if (null != ribbon && null != ribbon.ApplicationMenuButtonImage)
                    {
                        appearanceData.Image = ribbon.ApplicationMenuButtonImage;
                        // The flag is cleared only when the ribbon supplies an image, leaving the
                        // style role after this point free to supply one otherwise.
                        requestedProps ^= AppearancePropFlags.Image;
                    }
                }
            }

            if ( order.UseStyleAfter && uiRole != null )
                uiRole.ResolveAppearance( ref appearanceData, ref requestedProps, state );

            // Apply image background.
            //
            if ((requestedProps & AppearancePropFlags.ImageBackground) != 0 && !Utilities.IsHighContrast)
            {
                // Reads ribbon without a null check, so this step assumes the element is resolved
                // within a ribbon.
                appearanceData.ImageBackground = ribbon.ToolbarsManager.GetApplicationMenuButtonImage(isHotTrack, isPressed);
                requestedProps ^= AppearancePropFlags.ImageBackground;
            }

            if (Utilities.IsHighContrast)
            {
                if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
                {
                    if (this.IsMouseDownAndOver || this.IsPressed)
                        appearanceData.BorderColor = SystemColors.ControlDark;
                    else if (this.IsMouseOver)
                        appearanceData.BorderColor = SystemColors.HighlightText;
                    else
                        appearanceData.BorderColor = SystemColors.ControlLightLight;

                    requestedProps ^= AppearancePropFlags.BorderColor;
                }

                if ((requestedProps & AppearancePropFlags.BorderColor2) != 0)
                {
                    appearanceData.BorderColor2 = SystemColors.WindowFrame;

                    requestedProps ^= AppearancePropFlags.BorderColor2;
                }
            }




            base.InitAppearance(ref appearanceData, ref requestedProps);

            // Some application code might add their own props. We need to make sure any such
            // props get resolved by the base class (UIElementBorderStyle see the base class'
            // InitAppearance for more info).
            //
            requestedProps = 0;
        }

            #endregion //InitAppearance

            #region IsButtonStyleMouseActive
        
        /// <summary>
        ///  returns true. Specifies whether MouseState should be set on the element.
        /// </summary>
        protected override bool IsButtonStyleMouseActive
        {
            get { return true; }
        }

            #endregion //IsButtonStyleMouseActive

            #region IsPressed

        /// <summary>
        /// Returns true if the button element is set to pressed state. This returns true if the
        /// button element appears pressed in raised or sunken style such as the when dropdown 
        /// is open. Default is false.
        /// </summary>
        public override bool IsPressed
        {
            get
            {
                // The copy hosted inside the drop-down menu always draws pressed, since it is
                // shown only while the menu is open.
                if ( this.Parent is ApplicationMenuControlUIElement )
                    return true;

                // Handle application menu for the ribbon in the tabs dropdown.
                // 
                return base.IsPressed || this.Ribbon.ApplicationMenu.IsOpen || ( this.Ribbon.HasApplicationMenu2010 && this.Ribbon.ApplicationMenu2010.IsOpen );
            }
        }

            #endregion //IsPressed

            #region OnAfterDraw

        /// <summary>
        /// Draws the selection indicator if the element is selected.
        /// </summary>
        /// <param name="drawParams"></param>
        protected override void OnAfterDraw(ref UIElementDrawParams drawParams)
        {
            if (this.IsSelected)
            {
                using (Pen indicatorPen = Utilities.CreatePen(SystemColors.ControlText, 2f))
                {
                    // Shrinks by 2 and trims one more pixel from width and height so the 2-pixel
                    // pen stays inside the element's bounds.
                    Rectangle rect = Rectangle.Inflate(this.RectInsideBorders, -2, -2);
                    rect.Width--;
                    rect.Height--;
                    drawParams.Graphics.DrawEllipse(indicatorPen, rect);
                }
            }

            base.OnAfterDraw(ref drawParams);
        }

            #endregion // OnAfterDraw

            #region OnDoubleClick
        protected internal override void OnDoubleClick(bool adjustableArea)
        {
            // Only a double-click that began with a left press outside the adjustable area goes to
            // the ribbon; the flag is cleared so it is handled once.
            if (!adjustableArea && this.leftButtonDown)
            {
                this.leftButtonDown = false;

                Ribbon ribbon = this.Ribbon;
                if (ribbon != null)
                    ribbon.OnApplicationMenuButtonDoubleClick();

                return;
            }

            base.OnDoubleClick(adjustableArea);
        }
            #endregion //OnDoubleClick

            #region OnMouseHover
        /// <summary>
        /// Called by the manager if WantsMouseHoverNotification is overridden to return true.
        /// </summary>
        protected internal override void OnMouseHover()
        {
            // Show tooltip about the application menu button altough it is not visible. An example of this
            // would be the scenic style.
            //
            UltraToolbarsManager mgr = this.ToolbarsManager;

            if (mgr != null && !mgr.Customizing)
            {
                // Pass the cursor's position.
                //
                Point pt = Control.MousePosition;

                // However, we want to offset it in Y by ~ 20 pixels so the tooltip doesn't jump
                // in front of the mouse.
                //
                pt.Offset(0, 20);


                ApplicationMenuBase appMenu = this.Ribbon.GetResolvedFileMenu();

                // A missing menu, or one that turns tooltips off for the button, ends hover
                // handling here, before base.OnMouseHover runs.
                if (appMenu == null || !appMenu.ShouldShowToolTipOnFileMenuButton)
                    return;

                // Use the DisplayToolTipHelper method to go through the various steps.
                // This includes checking the AllowToolTips property since tool tips may not
                // be allowed for everything.
                //
                mgr.ImmediateToolTipDisplayMode = true;
                // appMenu is known to be non-null here.
                string toolText = appMenu.ToolTipText;
                string toolTitle = appMenu.ToolTipTitle;
                string toolTextFormatted = appMenu.ToolTipTextFormatted;
                mgr.DisplayToolTipHelper( toolText, toolTitle, toolTextFormatted, string.Empty,
                    true, Rectangle.Empty, pt );
            }

            base.OnMouseHover();
        }

            #endregion //OnMouseHover	
    
            #region OnMouseLeave
        /// <summary>
        /// Overridden. Invoked when the mouse leaves the element rect.
        /// </summary>
        protected internal override void OnMouseLeave()
        {
            UltraToolbarsManager mgr = this.ToolbarsManager;
            if (mgr != null)
            {
                // Resets the immediate tooltip mode set in OnMouseHover and hides any tooltip it
                // showed.
                mgr.ImmediateToolTipDisplayMode = false;
                mgr.HideToolTip();

                // Show fade out transition.
                //
                if (mgr.Ribbon.AreTransitionsEnabled)
                    this.InitiateTransition(UltraToolbarsManager.DefaultTransitionSettings,
                        UIElementTransitionType.Fade);
            }

            base.OnMouseLeave();
        }

            #endregion //OnMouseLeave

            #region Region
        
        /// <summary>
        /// Returns the region of the element. 
        /// </summary>
        public override Region Region
        {
            get
            {
                using (GraphicsPath path = new GraphicsPath())
                {
                    path.AddEllipse(this.Rect);
                    // The path is disposed when the block ends; the Region is a new object the
                    // caller owns.
                    return new Region(path);
                }
            }
        }

            #endregion //Region	
    
            #region WantsMouseHoverNotification

        /// <summary>
        /// Specifies if the element wants WM_HOVER messages. UIElementWantsMouseNotification.Hover
        /// is set in the WantsMouseNotification panel if this property returns true. If the mouse 
        /// hovers over an element and the manager finds the element where the WM_HOVER occurred to
        /// be a hover wanting element, it calls the element's OnMouseHover method.
        /// </summary>
        protected override bool WantsMouseHoverNotification
        {
            get
            {
                // Show the tool tip only when not customizing and not showing the application menu.
                if (this.IsPressed)
                    return false;

                if (null == this.ToolbarsManager || this.ToolbarsManager.Customizing)
                    return false;

                return true;
            }
        }

            #endregion //WantsMouseHoverNotification	
    
        #endregion //Base Class Overrides	
    }
    
    #endregion // ApplicationMenuButtonUIElement

    #region ApplicationMenuButtonUIElementBase

    /// <summary>
    /// Base UI element for application menu buttons which are ApplicationMenuButtonUIElement and 
    /// ScenicApplicationMenuButtonUIElement.
    /// </summary>
    public class ApplicationMenuButtonUIElementBase : ButtonUIElementBase
    {
        #region Constructor
        internal ApplicationMenuButtonUIElementBase( UIElement parent )
            : base( parent )
        {
        }
        #endregion //Constructor

        #region Base Class Overrides

            #region ButtonClick

        /// <summary>
        /// Overridden. Delegates to OnApplicationMenuButtonClick method of the ribbon.
        /// </summary>
        protected override bool ButtonClick()
        {
            // While customizing, the click is reported as handled but the menu is not opened.
            if (this.ToolbarsManager == null || this.ToolbarsManager.Customizing)
                return true;

            // Pass the element rect so the height of the ribbon area looks the same as with the 
            // file menu button.
            this.Ribbon.OnApplicationMenuButtonClick(this.Rect);
            return true;
        }

            #endregion // ButtonClick

            #region ButtonStyle

        /// <summary>
        /// Specifies whether the element is a button element and if it is which style of 
        /// the button it is. UIElementButtonStyle.Borderless is for implementing buttons
        /// which don't draw any borders and don't look like buttons by default.
        /// </summary>
        public override UIElementButtonStyle ButtonStyle
        {
            get { return UIElementButtonStyle.Borderless; }
        }

            #endregion // ButtonStyle	
    
            #region DrawTheme

        /// <summary>
        /// Overridden. Returns false.
        /// </summary>
        /// <param name="drawParams"></param>
        /// <returns></returns>
        protected override bool DrawTheme(ref UIElementDrawParams drawParams)
        {
            // Always false, so themed drawing is never used and the custom drawing above applies.
            return false;
        }

            #endregion // DrawTheme
    
            #region UIRole
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                UltraToolbarsManager mgr = this.ToolbarsManager;

                if ( null == mgr )
                    return null;

                // Returns null with no manager; callers check the role for null before resolving
                // appearance.
                return StyleUtils.GetRole( mgr, StyleUtils.Role.ApplicationMenuButton );
            }
        }
            #endregion //UIRole
    
        #endregion // Base Class Overrides

        #region Internal Properties

            #region ApplicationMenu
        /// <summary>
        /// Returns the resolved application menu associated with the ribbon.
        /// </summary>
        internal ApplicationMenu ApplicationMenu
        {
            get
            {
                Ribbon ribbon = this.Ribbon;
                return null == ribbon ? null : ribbon.ApplicationMenu;
            }
        }
            #endregion // ApplicationMenu

            #region ApplicationMenu2010
        /// <summary>
        /// Returns the target application menu in the ribbon. It returns the left application
        /// menu in mode where there are two app menus.
        /// </summary>
        internal ApplicationMenu2010 ApplicationMenu2010
        {
            get
            {
                Ribbon ribbon = this.Ribbon;
                return null == ribbon ? null : ribbon.ApplicationMenu2010;
            }
        }
            #endregion // ApplicationMenu2010

            #region IsSelected
        /// <summary>
        /// Returns true if the element is selected.
        /// </summary>
        internal bool IsSelected
        {
            get
            {
                UltraToolbarsManager mgr = this.ToolbarsManager;
                if ( mgr == null )
                    return false;

                ApplicationMenuBase appMenu = mgr.Ribbon.GetResolvedFileMenu();
                if ( appMenu == null )
                    return false;

                // Selected only during customization when the customize dialog has this menu
                // selected; OnAfterDraw then draws the focus ring.
                if ( mgr.Customizing && mgr.CustomizeDialog != null && appMenu == mgr.CustomizeDialog.SelectedObject )
                    return true;

                return false;
            }
        }

            #endregion

            #region Ribbon
        /// <summary>
        /// Returns the resolved ribbon.
        /// </summary>
        internal Ribbon Ribbon
        {
            get
            {
                // Looks for a ribbon context first, then falls back to the ribbon of an
                // application menu context, as when hosted inside the drop-down.
                Ribbon ribbon = this.GetContext( typeof( Ribbon ) ) as Ribbon;
                if ( null != ribbon )
                    return ribbon;

                ApplicationMenu appMenu = this.GetContext( typeof( ApplicationMenu ) ) as ApplicationMenu;
                if ( null != appMenu )
                    return appMenu.Ribbon;

                return null;
            }
        }
            #endregion // Ribbon
    
            #region ToolbarsManager
        /// <summary>
        /// Returns the resovled ToolbarsManager instance.
        /// </summary>
        internal UltraToolbarsManager ToolbarsManager
        {
            get
            {
                Ribbon ribbon = this.Ribbon;
                return null == ribbon ? null : ribbon.ToolbarsManager;
            }
        }
            #endregion //ToolbarsManager	
    
        #endregion //Internal Properties

        #region UIA support

        #region OverridenUIAProvider  bool IsUiaElement
        /// <summary>
        /// Specifies if the UIElement should report itself to UI Automation.
        /// </summary>
        public override bool IsUiaElement
        {
            get { return true; }
        }
        #endregion OverridenUIAProvider  bool IsUiaElement

        #region CreateUIAutomationFragmentProvider
        /// <summary>
        /// Should inharetance and override this method in order to provide concrete UiaProvider.
        /// </summary>
        /// <returns></returns>
        protected override IRawElementProviderFragment  CreateUIAutomationProvider()
        {
            return new ApplicationMenuButtonUIElementBaseUiaProviderStub(this).Provider;
        }
        #endregion // CreateUIAutomationFragmentProvider

        #region UltraToolbarUIElementUIProviderStub
        #region ApplicationMenuButtonUIElementBaseUiaProviderStub
        public class ApplicationMenuButtonUIElementBaseUiaProviderStub : Infragistics.Win.UIElement.UIElementUIAProviderStub, IInvokeProvider
        {
            #region Constructor
            internal ApplicationMenuButtonUIElementBaseUiaProviderStub(UIElement appMenuButtonUIElement):
                base(appMenuButtonUIElement)
            {

            }

            #endregion // Constructor

            #region Base Class Overrides

            #region CreateAutomationId
            /// <summary>
            /// Creates unique id per UIautomation peer.
            /// </summary>           
            /// <returns>Unique ID</returns>
            protected override string  CreateAutomationId()
            {
                // A fixed id, so every instance reports the same automation id.
                return "Application Menu Button";
            }

            #endregion // CreateAutomationId

            #region GetControlType
            /// <summary>
            /// Returns it's control type
            /// </summary>
            public override System.Windows.Automation.ControlType GetControlType()
            {
                return System.Windows.Automation.ControlType.Button;
            }

            #endregion // GetControlType
    
            #region GetDefaultName
            /// <summary>
            /// Returns the caption of the element
            /// </summary>
            /// <returns></returns>
            protected internal override string GetDefaultName()
            {
                Ribbon ribbon = this.Ribbon;
                if (ribbon != null)
                {
                    string s = ribbon.FileMenuButtonCaptionResolved;
                    // Falls back to the base name when the ribbon caption is null or empty.
                    if (!string.IsNullOrEmpty(s))
                        return s;
                }


                return base.GetDefaultName();
            }
            #endregion //GetDefaultName	
    
            #region GetIsKeyboardFocusable

            protected override bool GetIsKeyboardFocusable()
            {
                    // Reported as never keyboard-focusable to UI Automation, though Invoke is
                    // still offered.
                    return false;
            }
            #endregion //GetIsKeyboardFocusable	
    
            #endregion // Base Class Overrides

            #region Private Properties

            #region Ribbon
            /// <summary>
            /// Returns resolved Ribbon or null.
            /// </summary>
            private Ribbon Ribbon
            {
                get
                {
                    UIElement element = this.UIElement;
                    return element != null ? element.GetContext(typeof(Ribbon)) as Ribbon : null;
                }
            }
            #endregion //Ribbon

            #endregion //Private Properties

            #region IInvokeProvider Members

            void IInvokeProvider.Invoke()
            {
                UIElement element = this.UIElement;

                if (element != null)
                {
                    // Pass the element rect so the height of the ribbon area looks the same as with the 
                    // file menu button.
                    this.Ribbon.OnApplicationMenuButtonClick(element.Rect);
                }
            }

            #endregion
        }
        #endregion // ApplicationMenuButtonUIElementBaseUiaProviderStub

        #endregion // UltraToolbarUIElementUIProviderStub   

        #endregion // UIA support

    }
    
    #endregion // ApplicationMenuButtonUIElementBase
}
