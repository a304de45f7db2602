/*
 * Draws and handles one caption-bar system button for a form run by an UltraFormManager, keyed by
 * a system menu ID. The manager's resolved form style picks the button style, and that style
 * decides the border drawing, the rounded clipping, the glow overlay and how mouse-over
 * highlighting is reported. Mouse enter and leave toggle isActiveTool, which feeds ButtonState,
 * InitAppearance, rounded-border checks and the glyph recolouring, so each toggle re-runs
 * VerifyColorMaps. A click is queued with BeginInvoke and later sent as WM_SYSCOMMAND to the
 * active MDI child, with direct Form calls used when sending throws.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics; // For Debug.Assert()
using System.Security.Permissions;

using Infragistics.Win.AppStyling;
using Infragistics.Shared;
using Infragistics.Win;
using System.Drawing;
using System.Drawing.Imaging;


namespace Infragistics.Win.UltraWinForm
{
	/// <summary>
	/// An element that represents a system command button on the caption bar (close, restore, maximize, minimize).
	/// </summary>
	public class SystemActionButtonUIElement : ImageAndTextButtonUIElement
	{
		/// <summary>
		/// True from OnMouseEnter until OnMouseLeave; drives the hot look in ButtonState,
		/// InitAppearance, ShouldDrawRoundedBorders and GetImageMappingColor.
		/// </summary>
		private bool isActiveTool;
        /// <summary>
        /// Supplies the form, resolved style, appearance resolution, images and tooltips; members
        /// use it without a null check, so it must be non-null from construction on.
        /// </summary>
        private UltraFormManager manager;
        /// <summary>
        /// System command ID: sent as the WM_SYSCOMMAND wParam, mapped to a UIRole, and cast to
        /// SystemButtonId for tooltips and default images.
        /// </summary>
        private int menuID;

        /// <summary>
        /// Parameterless signature so OnClickPosted can be queued through Control.BeginInvoke.
        /// </summary>
        private delegate void DeferredToolClickHandler( );
        
        #region Constructors

        /// <summary>
        /// Initializes a new <see cref="SystemActionButtonUIElement"/>
        /// </summary>
        /// <param name="parent">The <see cref="UIElement"/> that contains this instance.</param>
        /// <param name="manager">The associated <see cref="UltraFormManager"/></param>
        /// <param name="menuID">The system menu ID for the button represented by this element.</param>
        public SystemActionButtonUIElement(UIElement parent, UltraFormManager manager, int menuID)
            : base(parent)
        {
            // Neither argument is validated here; a null manager fails later on first use.
            this.manager = manager;
            this.menuID = menuID;
        }

        #endregion // Constructors

        #region Properties

        #region BorderStyle

        /// <summary>
        /// Indicates the border style
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                // Reported as Raised for every style, though DrawBorders bypasses the base drawing
                // for the Vista and ribbon-like styles.
                return UIElementBorderStyle.Raised;
            }
        }

        #endregion //BorderStyle

        #region ButtonClick

        /// <summary>
        /// Invoked when the button is clicked. The system command is posted to the form.
        /// </summary>
        protected override bool ButtonClick()
        {
            Form form = this.manager.Form;

            // Only checked in debug builds; release builds rely on the null test below.
            Debug.Assert(form != null, "SystemActionButtonUIElement.ButtonClick() - Form doesn't exist. This isn't expected.");

            // Without a form there is nowhere to post the command, so base click handling is used
            // instead.
            if (form == null)
                return base.ButtonClick();

            // BeginInvoke queues OnClickPosted on the form's message loop, so the system command
            // runs after the current mouse handling has returned rather than inside it; true
            // reports the click as handled.
            form.BeginInvoke( new DeferredToolClickHandler( OnClickPosted ) );

            return true;
        }

        #endregion // ButtonClick

        /// <summary>
        /// Returns or sets the state of the button.
        /// </summary>
        /// <returns>A valid combination of <see cref="UIElementButtonState"/></returns>
        public override UIElementButtonState ButtonState
        {
            get
            {
                // Button3DOldStyle, also the fallback for unknown styles, reports the base state
                // without any hot-tracking adjustment.
                if (this.ButtonStyle == UIElementButtonStyle.Button3DOldStyle)
                {
                    return base.ButtonState;
                }

                // While the mouse is over the element MouseOver is forced on; for the four
                // ribbon-like styles a MouseDown state is passed through unchanged. Example:
                // Office2010Button, active, base state MouseDown gives MouseDown alone, while
                // FlatBorderless gives MouseDown|MouseOver.
                if (this.isActiveTool)
                {
                    if ((this.ButtonStyle == UIElementButtonStyle.Office2007RibbonButton ||
                         this.ButtonStyle == UIElementButtonStyle.ScenicRibbonButton || 
                         this.ButtonStyle == UIElementButtonStyle.Office2010Button ||
                         this.ButtonStyle == UIElementButtonStyle.Office2013Button) &&
                        ((base.ButtonState & UIElementButtonState.MouseDown) == UIElementButtonState.MouseDown))
                    {
                        return base.ButtonState;
                    }
                    else
                        return base.ButtonState | UIElementButtonState.MouseOver;
                }

                // When not active MouseOver is stripped, so base MouseOver|MouseDown reads as
                // MouseDown only.
                return base.ButtonState & (~UIElementButtonState.MouseOver);
            }
            set
            {
                // The setter stores the raw value; the getter's adjustments are applied on every
                // read and never stored.
                base.ButtonState = value;
            }
        }

        #region ButtonStyle

        /// <summary>
        /// Indicates the <see cref="UIElementButtonStyle"/> that should be applied to the button.
        /// </summary>
        public override UIElementButtonStyle ButtonStyle
        {
            get
            {
                // Read from the manager on every access, so a style change takes effect on the
                // next paint without resetting the element.
                UltraFormStyle style = this.manager.StyleResolved;

                switch (style)
                {
                    case UltraFormStyle.Standard:
                    case UltraFormStyle.WindowsXP:
                        return UIElementButtonStyle.FlatBorderless;

                    case UltraFormStyle.VisualStudio2005:
                        return UIElementButtonStyle.VisualStudio2005Button;

                    case UltraFormStyle.Office2000:
                        return UIElementButtonStyle.Button3DOldStyle;

                    case UltraFormStyle.Office2007:
                        return UIElementButtonStyle.Office2007RibbonButton;

                    case UltraFormStyle.WindowsVista:
                        return UIElementButtonStyle.WindowsVistaButton;

		    case UltraFormStyle.AlphaBlending:
                        return UIElementButtonStyle.ScenicRibbonButton;
		    
		    case UltraFormStyle.Office2010:
                        return UIElementButtonStyle.Office2010Button;
		    
		    case UltraFormStyle.Office2013:
                        return UIElementButtonStyle.Office2013Button;

                    // Unknown styles fall back to Button3DOldStyle, which ButtonState leaves
                    // unadjusted.
                    default:
                        Debug.Assert(false, "Unexpected UltraFormManager::FormStyle value.");
                        return UIElementButtonStyle.Button3DOldStyle;
                }
            }
        }
        #endregion //ButtonStyle

        #region ClipSelf

        /// <summary>
        /// Returns true if the element clips itself.
        /// </summary>
        protected override bool ClipSelf
        {
            get
            {
                // Clipping is forced on whenever rounded corners apply, so painting stays inside
                // the rounded Region built below.
                Corners roundCorners = this.CalculateRoundCorners();

                return roundCorners == Corners.None
                    ? base.ClipSelf
                    : true;
            }
        }

        #endregion // ClipSelf

        #region DrawBackColor

        /// <summary>
        /// Performs the actual drawing of the back color
        /// </summary>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            bool drawBackColor = true;
            Rectangle paramsRect = this.Rect;

            #region Refactored

            // Base background is painted first; the glow below is drawn on top of it.
            if ( drawBackColor )
                base.DrawBackColor( ref drawParams );

            Color backColor = drawParams.AppearanceData.BackColor;

            // The glow is only added for an opaque back colour, the Office2007RibbonButton style
            // and outside high-contrast mode.
            if ( backColor.A == 255 && ButtonStyle == UIElementButtonStyle.Office2007RibbonButton && !Utilities.IsHighContrast )
            {
                Color glowColor = Color.Empty;

                // Mouse down over the button wins; otherwise an unpressed button glows when
                // hovered or down, and a pressed (checked) button picks the checked glow,
                // highlighted when the mouse is over it.
                if ( this.IsMouseDownAndOver )
                {
                    glowColor = Office2007ColorTable.Colors.ButtonPressedGlow;
                }
                else if ( !this.IsPressed )
                {
                    if ( this.isActiveTool || this.IsMouseOver || this.IsMouseDown )
                    {
                        glowColor = Office2007ColorTable.Colors.ButtonHighlightGlow;
                    }
                }
                else if ( this.IsPressed )
                {
                    if ( this.IsMouseOver )
                    {
                        glowColor = Office2007ColorTable.Colors.ButtonHighlightCheckedGlow;
                    }
                    else
                    {
                        glowColor = Office2007ColorTable.Colors.ButtonCheckedGlow;
                    }
                }

                // No matching state leaves the colour empty and no glow is drawn.
                if ( glowColor.IsEmpty )
                    return;

                // The glow fades from the colour at the bottom edge of the element's rect towards
                // transparent.
                Infragistics.Win.DrawUtility.DrawGlowGradient( paramsRect, GlowOrientation.Bottom, drawParams.Graphics,
                    glowColor, Color.Transparent, 50, 0, 100 );
            }
            
            #endregion // Refactored
        }

        #endregion //DrawBackColor

        #region DrawBorders

        /// <summary>
        /// Invoked to draw the element borders
        /// </summary>
        /// <param name="drawParams">Parameters used to render the borders</param>
        protected override void DrawBorders(ref UIElementDrawParams drawParams)
        {
			UIElementButtonStyle style = this.ButtonStyle;

            // For WindowsVistaButton borders appear only in the rounded (hot or pressed) case;
            // otherwise no border at all is drawn, not even the base one.
            if ( style == UIElementButtonStyle.WindowsVistaButton )
            {
				if (this.ShouldDrawRoundedBorders)
                {
					Corners roundedCorners = this.CalculateRoundCorners();
                    DrawUtility.DrawWindowsVistaToolbarButtonBorders(ref drawParams, roundedCorners);
                }
			}
            else if ( style == UIElementButtonStyle.Office2007RibbonButton ||
                ( ( style == UIElementButtonStyle.ScenicRibbonButton || style == UIElementButtonStyle.Office2010Button || style == UIElementButtonStyle.Office2013Button ) && Utilities.IsHighContrast == false ) )
            {
				if (this.ShouldDrawRoundedBorders)
				{
					// Uses the adjusted ButtonState getter, so the border renderer sees the forced
					// or stripped MouseOver flag.
					UIElementButtonState buttonState = this.ButtonState;

					Corners roundedCorners = this.CalculateRoundCorners();

					if ( this.ButtonStyle == UIElementButtonStyle.ScenicRibbonButton )
					    DrawUtility.DrawScenicRibbonButtonBorders( ref drawParams, buttonState, roundedCorners );
					else if ( this.ButtonStyle == UIElementButtonStyle.Office2010Button )
					    DrawUtility.DrawOffice2010ButtonBorders( ref drawParams, buttonState, true, roundedCorners );
					else if ( this.ButtonStyle == UIElementButtonStyle.Office2013Button )
					    DrawUtility.DrawOffice2013ButtonBorders( ref drawParams, buttonState, true, roundedCorners );
					else
					    DrawUtility.DrawOffice2007RibbonButtonBorders( ref drawParams, buttonState, true, roundedCorners );
				}
			}
            else
    		base.DrawBorders(ref drawParams);
		}

        #endregion //DrawBorders

        #region DrawImageBackground

        /// <summary>
        /// Invoked to allow an element to draw some back color or border around the image.
        /// </summary>
        protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
        {
        }

        #endregion //DrawImageBackground

        #region DrawTheme

        /// <summary>
        /// Performs the actual drawing when OS themes are used
        /// </summary>
        /// <param name="drawParams">Draw parameters</param>
        /// <returns>True if the element should draw itself. False otherwise.</returns>
        protected override bool DrawTheme(ref UIElementDrawParams drawParams)
        {
            // Returns false in every case, so this override does no OS-theme rendering.
            return false;
        }

        #endregion //DrawTheme

        #region InitAppearance

        /// <summary>
        /// Method that sets the default back color, border color and font properties for the specified appearance.
        /// May optionally consider appearances determined by hottracking, selection, active or pressed state.
        /// </summary>
        /// <param name="appearance">Structure to receive the resolved properties</param>
        /// <param name="requestedProps">Flags indicating which properties to resolve</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // For Office2000 with a state button held down and no mouse over, a 50 percent white
            // hatch is set and those flags are removed from requestedProps so later resolution
            // does not overwrite them.
            if (this.manager.StyleResolved == UltraFormStyle.Office2000 &&
                this.IsStateButtonDown == true &&
                this.IsMouseOver == false &&
                this.IsMouseOver == false)
            {
                appearance.BackHatchStyle = BackHatchStyle.Percent50;
                appearance.BackColor2 = Color.White;
                appearance.BackGradientStyle = GradientStyle.None;

                requestedProps &= ~(AppearancePropFlags.BackColor2 | 
                    AppearancePropFlags.BackGradientStyle |
                    AppearancePropFlags.BackHatchStyle);
            }
            
            // Adjusted state from the ButtonState getter, further trimmed below before it is
            // handed to the manager.
            UIElementButtonState buttonState = this.ButtonState;

            // Local copy so the ribbon-style rule can lower it without touching the field, which
            // is still passed unchanged to the manager.
            bool isActiveTool = this.isActiveTool;
            object roleCompData = null;

            // if the button is in a down state then don't highlight it because we want
			// the normal button to show let them know it went down when they released the button
			if (this.ButtonStyle == UIElementButtonStyle.Office2007RibbonButton ||
                this.ButtonStyle == UIElementButtonStyle.ScenicRibbonButton || 
                this.ButtonStyle == UIElementButtonStyle.Office2010Button ||
                this.ButtonStyle == UIElementButtonStyle.Office2013Button)
            {
                // Pressed and then dragged off the button: it is treated as not active, so it
                // shows its normal look.
                if (isActiveTool == true && this.IsMouseDown == true && this.IsMouseOver == false)
                    isActiveTool = false;
            }

            if ( roleCompData == null )
            {
                // A button treated as inactive must not report MouseOver to the role resolution.
                if ( !isActiveTool )
                    buttonState &= ~UIElementButtonState.MouseOver;

                // Packs the button type and trimmed state for the manager's ribbon-button
                // appearance resolution.
                roleCompData = new UltraFormManager.ResolveAppearanceRibbonButtonInfo(
                    this.ButtonType, buttonState );
            }

            // True while the mouse is held down over the button; selects the pressed look here and
            // in the manager.
            bool reverseOfficeStates = this.IsMouseDownAndOver;
            
            if ( Utilities.IsHighContrast )
            {
                // Only applies when BorderColor is still requested and not set; XOR clears the
                // flag because the test has just shown it is set. Pressed uses ControlDark,
                // hot-tracked uses HighlightText.
                if ( 0 != ( AppearancePropFlags.BorderColor & requestedProps ) && !(appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor) ) )
                {
                    if (reverseOfficeStates )
                    {
                        appearance.BorderColor = System.Drawing.SystemColors.ControlDark;
                        requestedProps = requestedProps ^ AppearancePropFlags.BorderColor;
                    }
					else if (this.IsHotTracked)
					{
						appearance.BorderColor = System.Drawing.SystemColors.HighlightText;
						requestedProps = requestedProps ^ AppearancePropFlags.BorderColor;
					}
                }

                // BorderColor2 is only overridden for the pressed case; hot-tracking leaves it to
                // the manager.
                if ( 0 != ( AppearancePropFlags.BorderColor2 & requestedProps ) && !( appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor2 ) ) )
                {
                    if (reverseOfficeStates )
                    {
                        appearance.BorderColor2 = System.Drawing.SystemColors.ControlDark;
                        requestedProps = requestedProps ^ AppearancePropFlags.BorderColor2;
                    }
                }
            }

            // The manager fills whatever is still requested, getting both the adjusted and the raw
            // active flag.
            manager.ResolveCaptionButtonAppearance( ref appearance, ref requestedProps, 
				this.UIRole, isActiveTool, reverseOfficeStates, this.isActiveTool, true, 
				this.ButtonStyle, this.menuID, roleCompData );

			UIElementButtonStyle buttonStyle = this.ButtonStyle;
			// True for FlatBorderless, VisualStudio2005Button and Button3DOldStyle, the styles
			// with no rounded rendering.
			bool isOldStyle = buttonStyle != UIElementButtonStyle.Office2007RibbonButton &&
				buttonStyle != UIElementButtonStyle.WindowsVistaButton &&
				buttonStyle != UIElementButtonStyle.ScenicRibbonButton &&
				buttonStyle != UIElementButtonStyle.Office2010Button &&
				buttonStyle != UIElementButtonStyle.Office2013Button;

            // Pressed older-style buttons get a darker back colour, provided the manager reports a
            // non-Office2000 style.
            if (isActiveTool && this.manager.IsNonOffice2000Style && isOldStyle && reverseOfficeStates )
            {
                // A resolved XP highlight colour is swapped for the XP mouse-down colour instead
                // of being darkened.
                if (appearance.BackColor == XPItemColor.HighlightMouseOver ||
                    appearance.BackColor == XPItemColor.HighlightStateToolPressed )
                {
                    appearance.BackColor = XPItemColor.HighlightMouseDown;
                }
                else
                {
					// Any other colour is darkened, with a larger amount passed to DarkenColor for
					// VisualStudio2005.
					if (this.manager.StyleResolved != UltraFormStyle.VisualStudio2005) // 2005 button colors looked better this way
					{
						appearance.BackColor = UltraFormManager.DarkenColor(appearance.BackColor, 25);
					}
					else
						appearance.BackColor = UltraFormManager.DarkenColor(appearance.BackColor, 30);
                }
            }
        }

        #endregion //InitAppearance

        #region OnMouseEnter

        /// <summary>
        /// Method that is invoked when the mouse enters the element.
        /// </summary>
        protected internal override void OnMouseEnter()
        {
            // The flag is set before VerifyColorMaps so GetImageMappingColor resolves the
            // hot-tracked foreground.
            this.isActiveTool = true;
            this.VerifyColorMaps();
            base.OnMouseEnter();
        }

        #endregion //OnMouseEnter

        #region OnMouseHover
	  
	  	/// <summary>
		/// Overridden. Called when the mouse hovers.
		/// </summary>
		protected internal override void OnMouseHover()
		{
		    // Tooltip is chosen by casting menuID to SystemButtonId; hover events arrive because
		    // WantsMouseHoverNotification returns true.
		    this.manager.FormStyleSettings.DisplayFormCaptionToolTip((SystemButtonId)this.menuID);
			base.OnMouseHover ();
		}
	  
	  	#endregion //OnMouseHover
	  
	  	#region OnMouseLeave

        /// <summary>
        /// Method that is invoked when the mouse leaves the element.
        /// </summary>
        protected internal override void OnMouseLeave()
        {
			// Hides any hover tooltip, then clears the flag before recolouring so the glyph
			// returns to the normal foreground.
			this.manager.HideToolTip();
            this.isActiveTool = false;
            this.VerifyColorMaps();
            base.OnMouseLeave();
        }

        #endregion //OnMouseLeave

        #region Region

        /// <summary>
        /// Returns the Region to use when clipping drawn data to ensure that it is wholly contained within the Region
        /// </summary>
        public override Region Region
        {
            get
            {
                // Rounded corners yield a Rounded1 border region over Rect; otherwise the base
                // region is used.
                Corners roundCorners = this.CalculateRoundCorners();

                return roundCorners == Corners.None
                    ? base.Region
                    : DrawUtility.CreateBorderRegion(this.Rect, UIElementBorderStyle.Rounded1, roundCorners);
            }
        }

        #endregion //Region

        #region UIRole

        /// <summary>
        /// Returns the <see cref="UIRole"/> for this UI element.
        /// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                UltraFormStyleUtils.Role role;

                // Maps each of the five handled IDs to a caption-button role; any other ID returns
                // null, which GetImageMappingColor checks.
                switch (this.menuID)
                {
                    case 0xF020:
                        role = UltraFormStyleUtils.Role.UltraFormMaximizedMdiChildCaptionMinimizeButton;
                        break;
                    case 0xF030:
                        role = UltraFormStyleUtils.Role.UltraFormMaximizedMdiChildCaptionMaximizeButton;
                        break;
                    case 0xF060:
                        role = UltraFormStyleUtils.Role.UltraFormMaximizedMdiChildCaptionCloseButton;
                        break;
                    case 0xF120:
                        role = UltraFormStyleUtils.Role.UltraFormMaximizedMdiChildCaptionRestoreButton;
                        break;
                    case 0xF180:
                       role = UltraFormStyleUtils.Role.UltraFormMaximizedMdiChildCaptionContextHelpButton;
                        break;
                    default:
                        return null;
                }

                // The role object is looked up through the manager, so it follows the manager's
                // style library.
                return UltraFormStyleUtils.GetRole(this.manager, role);
            }
        }

        #endregion //UIRole
      
        #region WantsMouseHoverNotification 

        /// <summary>
        /// Overridden. Returns true. <see cref="UIElement.WantsMouseHoverNotification"/>
        /// </summary>
        protected override bool WantsMouseHoverNotification
        {
            get
            {
                return true;
            }
        }

        #endregion // WantsMouseHoverNotification
      
        #endregion //Properties

        #region Methods

        #region CalculateRoundCorners
        /// <summary>
        /// Yields None or All, never a subset; ClipSelf, Region and DrawBorders all use it so
        /// clipping and borders agree.
        /// </summary>
        private Corners CalculateRoundCorners()
        {
            if (!this.ShouldDrawRoundedBorders)
                return Corners.None;

            Corners retValue = Corners.All;

            return retValue;
        }
        #endregion //CalculateRoundCorners

        #region GetImageMappingColor
        /// <summary>
        /// Foreground colour used to recolour the glyph, defaulting to ControlText.
        /// </summary>
        internal Color GetImageMappingColor()
        {
            Color color = SystemColors.ControlText;

			// When the component's resolution order uses no style before or after, the role is not
			// consulted and ControlText is returned.
			ResolutionOrderInfo order = this.manager.ComponentRole.GetResolutionOrderInfo();
			if ((false == order.UseStyleAfter) && (false == order.UseStyleBefore))
			{
				return color;
			}

            UIRole role = this.UIRole;
            if (null != role)
            {
                AppearanceData appData = new AppearanceData();
                AppearancePropFlags requestedProps = AppearancePropFlags.ForeColor;

                // look hottracked
                if (this.isActiveTool)
                    role.ResolveAppearance(ref appData, ref requestedProps, Infragistics.Win.AppStyling.RoleState.HotTracked);

                // look normal
                role.ResolveAppearance(ref appData, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal);

                // ForeColor is only taken once the requested flag has been cleared; if neither
                // state supplied it, ControlText stays.
                if (0 == requestedProps)
                    color = appData.ForeColor;
            }

            return color;
        }
        #endregion //GetImageMappingColor

        #region OnClickPosted

        /// <summary>
        /// Runs later on the form's message loop via the BeginInvoke in ButtonClick.
        /// </summary>
        private void OnClickPosted( )
        {
            // The target is the active MDI child from the Form property, while actualMDIChild is
            // the manager's form itself; both must exist.
            Form form = this.Form;

            Form actualMDIChild = this.manager.Form;

            if (form == null)
                return;

            if (actualMDIChild == null)
                return;

            // Captured before sending, since a close can change the child's MDI state.
            bool showingMDIChild = form.IsMdiChild;
            try
            {
                // Every ID other than close is sent straight to the active child as WM_SYSCOMMAND
                // with menuID as wParam.
                if (this.menuID != 0xF060) // close
                {
                    NativeWindowMethods.SendMessageApi(form.Handle, NativeWindowMethods.WM_SYSCOMMAND, new IntPtr(this.menuID), IntPtr.Zero);
                    return;
                }
                else
                {
                    NativeWindowMethods.SendMessageApi(form.Handle, NativeWindowMethods.WM_SYSCOMMAND, new IntPtr(this.menuID), IntPtr.Zero);

                    // After closing an MDI child the manager re-checks the active child, redraw is
                    // re-enabled on the manager's form and RedrawWindow repaints its frame and all
                    // children.
                    if (showingMDIChild)
                    {
                        this.manager.VerifyActiveMdiChildHasChanged(form);
                        
                        NativeWindowMethods.SendMessageApi(actualMDIChild.Handle, NativeWindowMethods.WM_SETREDRAW, NativeWindowMethods.TRUE, IntPtr.Zero);

                        // RedrawWindow to cause the caption and border to repaint.
                        //
                        NativeWindowMethods.RedrawWindowApi(actualMDIChild.Handle, IntPtr.Zero, IntPtr.Zero, NativeWindowMethods.RDW_INVALIDATE |
                            NativeWindowMethods.RDW_INTERNALPAINT |
                            NativeWindowMethods.RDW_ERASE |
                            NativeWindowMethods.RDW_ALLCHILDREN |
                            NativeWindowMethods.RDW_ERASENOW |
                            NativeWindowMethods.RDW_FRAME);

                    }
                }
            }
            catch (Exception)
            {
                // If sending throws, the command is applied directly to the Form by ID; IDs
                // without a case, such as context help, do nothing.
                switch (this.menuID)
                {
                    case 0xF060: // close
                        if (showingMDIChild == true)
                        {
                            // Menus are restored before the MDI child closes, then the active
                            // child is re-checked.
                            this.manager.RestoreMenus();

                            form.Close();

                            this.manager.VerifyActiveMdiChildHasChanged(form);
                        }
                        else
                            form.Close();
                        break;
                    case 0xF030: // maximize
                        form.WindowState = FormWindowState.Maximized;
                        break;
                    case 0xF020: // minimize
                        form.WindowState = FormWindowState.Minimized;
                        break;
                    case 0xF120: // restore
                        form.WindowState = FormWindowState.Normal;
                        break;
                    default:
                        break;
                }
            }

            // Reached after the close path or the exception fallback, clearing the manager's
            // system-command flag.
            manager.ProcessingSysCommand = false;
        }

        #endregion // OnClickPosted
      
        #region VerifyColorMaps
        private void VerifyColorMaps()
        {
            // One map entry is enough: only Magenta pixels in the glyph are replaced, by the
            // resolved foreground colour; a new array replaces any earlier map.
            System.Drawing.Imaging.ColorMap[] mapThe2ColorImage = new System.Drawing.Imaging.ColorMap [1];
			// Images need to be drawn based on the button foreground color.
			//
  			mapThe2ColorImage[0] = new ColorMap();
			mapThe2ColorImage[0].NewColor = this.GetImageMappingColor();
			mapThe2ColorImage[0].OldColor = Color.Magenta;
			this.ImageAndTextElement.ImageElement.ColorMaps = mapThe2ColorImage;
		}
        #endregion //VerifyColorMaps

        #region VerifyImage
        /// <summary>
        /// Resolves only the Image property through InitAppearance, so user appearances can supply
        /// the glyph.
        /// </summary>
        internal void VerifyImage()
        {
            AppearanceData appearance = new AppearanceData();
            AppearancePropFlags requestedProps = AppearancePropFlags.Image;

            this.InitAppearance(ref appearance, ref requestedProps);

            // With no appearance image the manager's default caption image is used, together with
            // 2-by-2 image padding.
            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.Image))
            {
                appearance.Image = this.manager.GetCaptionButtonImage((SystemButtonId)this.menuID, true);
                // Also set the image padding to 2 which is the appearance image padding effective for these caption
                // system buttons.
                // 
                this.ImagePadding = new Size( 2, 2 );
            }

            // The as cast leaves the image null when the appearance value is not a
            // System.Drawing.Image.
            this.Image = appearance.Image as System.Drawing.Image;

            this.ReserveShadowSpace = manager.ShouldToolImagesReserveShadowSpace;
            // The glyph is never scaled; shadow space follows the manager's setting.
            this.ScaleImage = ScaleImage.Never;
            // Recolours the newly set glyph for the current hot state.
            this.VerifyColorMaps();
        }
        #endregion //VerifyImage
      
        #endregion //Methods

        #region Private Properties

	    #region Form

	  	/// <summary>
		/// Returns the active MDI child of the associated form.
		/// </summary>
		private Form Form
		{
			get
			{
                // Returns the manager form's ActiveMdiChild, or null when there is no form or no
                // active child, and OnClickPosted targets it.
                Form theForm = this.manager.Form;

                return theForm == null ? null : theForm.ActiveMdiChild;
			}
		}

		#endregion //Form

	    #region ShouldDrawRoundedBorders

	  	/// <summary>
		/// Returns true if the rounded borders should be drawn.
		/// </summary>
		internal bool ShouldDrawRoundedBorders
		{
	  		get
			{
				// True only for the five rounded styles outside high contrast while hovered or
				// state-pressed. Example: Office2013Button hovered gives true and Corners.All,
				// while FlatBorderless hovered gives false.
				UIElementButtonStyle buttonStyle = this.ButtonStyle;
            
				if ( ( buttonStyle == UIElementButtonStyle.WindowsVistaButton ||
					buttonStyle == UIElementButtonStyle.Office2007RibbonButton || 
					buttonStyle == UIElementButtonStyle.ScenicRibbonButton ||
					buttonStyle == UIElementButtonStyle.Office2010Button ||
					buttonStyle == UIElementButtonStyle.Office2013Button ) &&
					Utilities.IsHighContrast == false &&
					(this.isActiveTool || this.IsStateButtonDown))
				{
					return true;
				}
				else
					return false;
			}
		}

		#endregion //ShouldDrawRoundedBorders

        #endregion // Private Properties
    }
}
