using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Security.Permissions;
using Infragistics.Shared;
using System.Drawing.Design;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// UIElement class used to draw the group dialog box launcher
    /// </summary>
	/// <remarks>
	/// <para class="body">
	/// The <b>RibbonGroupDialogBoxLauncherUIElement</b> class represents the dialog box launcher displayed in the
	/// <see cref="RibbonGroup"/> caption area when the <see cref="RibbonGroup.DialogBoxLauncherTool"/> is visible.
	/// </para>
	/// </remarks>
	/// <seealso cref="RibbonGroupCaptionAreaUIElement"/>
	public class RibbonGroupDialogBoxLauncherUIElement : ButtonUIElementBase
    {
        #region Private Members

        private ButtonTool tool;
        private bool forceMouseOver;

        #endregion Private Members
        
        #region Constructor

        internal RibbonGroupDialogBoxLauncherUIElement( RibbonGroupCaptionAreaUIElement parent ) 
            : base( parent )
        {
        }

        #endregion // Constructor	

        #region Base class overrides

        #region DialogBoxLauncherTool
		
		/// <summary>
		/// Returns the tool associated with this <see cref="UIElement"/>.
		/// </summary>
        internal ButtonTool DialogBoxLauncherTool
        {
            get
            {
                RibbonGroup group = this.Group;
				
                if ( group == null )
                    return null;

                return group.DialogBoxLauncherTool;
            }
        }

        #endregion // DialogBoxLauncherTool

        #region ButtonClick

        /// <summary>
        /// Performs action associated with a button click. Returns 
        /// a value indicating whether the state of the button has changed (e.g. in the cases of check and radio buttons.
        /// </summary>
        protected override bool ButtonClick()
        {
            ButtonTool tool = this.DialogBoxLauncherTool;

            if (tool != null)
            {
                // A disabled launcher reports the click as handled without raising it.
                if (!tool.EnabledResolved)
                    return true;

				// Dismiss the popups before raising the click in case this causes
				// focus to be set.
				//
				UltraToolbarsManager manager = tool.ToolbarsManagerInControl;

				if (manager != null)
					manager.PopupManager.CloseAllPopups();

                // Popups are closed before the click is raised because the click handler may set
                // focus.
                tool.OnToolClick();
            }

            return true;
        }

        #endregion // ButtonClick

        #region ButtonState
        /// <summary>
        /// Returns or sets a value indication the state of the button (read/write).
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// The property returns one or more members of the <see cref="UIElementButtonState"/> enumeration.
        /// </para>
        /// </remarks>
        /// <seealso cref="UIElementButtonState"/>
        public override UIElementButtonState ButtonState
        {
            get
            {
                UIElementButtonState state = base.ButtonState;

                // Inactive is added whenever the tool is disabled, so DrawImage selects the
                // disabled image.
                if (this.tool != null && false == this.tool.EnabledResolved)
                    state |= UIElementButtonState.Inactive;

                return state;
            }
            set
            {
                base.ButtonState = value;
            }
        }

        #endregion // ButtonState

        #region ButtonStyle
        /// <summary>
        /// Returns the style of the button.
        /// </summary>
		public override UIElementButtonStyle ButtonStyle
		{
			get
			{
				RibbonGroup group = this.Group;
                Ribbon ribbon = group == null ? null : group.Ribbon;

                return ribbon == null ? base.ButtonStyle : ribbon.Metrics.DialogBoxLauncherStyle;
			}
		} 
        #endregion // ButtonStyle

        #region ClipSelf
		/// <summary>
		/// Indicates whether the <see cref="UIElement.DrawingRegion"/> should be intersected
		/// with the <see cref="System.Drawing.Graphics.Clip"/> before drawing and children are positional.
		/// </summary>
		/// <seealso cref="UIElement.DrawingRegion"/>
		/// <seealso cref="UIElement.Rect"/>
		/// <seealso cref="UIElement.VisibleRect"/>
		protected override bool ClipSelf
		{
			get
			{
                return DrawUtility.IsRoundedBorderStyle( this.BorderStyleRegion );				
			}
		}
        #endregion // ClipSelf

        #region DrawBackColor

        /// <summary>
        /// Draws the background color for the button within the button's outer border. 
        /// </summary>
        /// <param name="drawParams"><see cref="UIElementDrawParams"/> used to draw the element</param>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
			// Disabled or uninitialised launchers draw no background or border, only the glyph.
			if (this.tool == null || false == this.tool.EnabledResolved)
				return;

            base.DrawBackColor(ref drawParams);
        }

        #endregion // DrawBackColor

        #region DrawBorders

        /// <summary>
        /// Draws the borders for the button.
        /// </summary>
        /// <param name="drawParams"><see cref="UIElementDrawParams"/> used to draw the element</param>
        protected override void DrawBorders( ref UIElementDrawParams drawParams )
        {
			if (this.tool == null || false == this.tool.EnabledResolved)
				return;

            base.DrawBorders( ref drawParams );
        }
        #endregion // DrawBorders

        #region DrawImage

        /// <summary>
        /// Draws the image portion of the button. No image is drawn if no image has been set for the button. 
        /// </summary>
        /// <param name="drawParams"><see cref="UIElementDrawParams"/> used to draw the element</param>
        protected override void DrawImage( ref UIElementDrawParams drawParams )
        {
			UltraToolbarsManager manager = drawParams.ControlElement.UltraControl as UltraToolbarsManager;
			Image img = manager == null ? null : manager.GetDialogBoxLauncherGlyph();

            if (img == null)
                return;

			// Registers the glyph with the animation manager; images that do not animate are
			// presumably unaffected.
			AnimatedImageManager.AnimateImage( img, this );

			// Draw the foreground color
			Color oldColor = drawParams.AppearanceData.ForeColor;

			Color newColor = SystemColors.ControlLightLight;
			// The glyph's white pixels are recoloured per toolbar style: to the Office2007 inner
			// border colour, to transparent for Office2010 and Office2013, and to
			// ControlLightLight for other styles.
			switch ( this.tool.ToolbarsManager.StyleResolved )
			{
				case ToolbarStyle.Office2007:
					newColor = Office2007ColorTable.Colors.RibbonGroupDialogBoxLauncherInnerBorderColor;
					break;
				case ToolbarStyle.Office2010:
				case ToolbarStyle.Office2013:
					newColor = Color.Transparent;
					break;
			}
            ImageAttributes imgAttributes = new ImageAttributes();
            try
            {
                // Black in the glyph maps to the resolved fore colour, so the glyph follows the
                // appearance set in InitAppearance.
                ColorMap[] remapSystemColors = new ColorMap[2];
                remapSystemColors[0] = new ColorMap();

                remapSystemColors[0].OldColor = Color.Black;
                remapSystemColors[0].NewColor = oldColor;

                remapSystemColors[1] = new ColorMap();
                remapSystemColors[1].OldColor = Color.White;
                remapSystemColors[1].NewColor = newColor;

                imgAttributes.SetRemapTable(remapSystemColors);

                Rectangle destRect = this.RectInsideButtonBorders;
                Size imgSize = img.Size;

                // The glyph keeps its own size and is centred in the button: a 7x7 image in a
                // 13x13 area is offset by 3 on each axis.
                Rectangle imageRect = new Rectangle(destRect.X + (destRect.Width - imgSize.Width) / 2, destRect.Y + (destRect.Height - imgSize.Height) / 2, imgSize.Width, imgSize.Height);

                if ((this.ButtonState & UIElementButtonState.Inactive) == 0)
                {
                    drawParams.DrawImage(img, imageRect, true, imgAttributes);
                }
                else
                {
                    // The disabled image is created on every draw, so it is disposed right after
                    // use to avoid leaking GDI handles.
                    Image disabledImage = DrawUtility.CreateDisabledImage(img, Color.Transparent, imgAttributes);
                    try
                    {
                        drawParams.DrawImage(disabledImage, imageRect, true, imgAttributes);
                    }
                    finally
                    {
                        if (disabledImage != null)
                            disabledImage.Dispose();
                    }
                }
            }
            finally
            {
                if (imgAttributes != null)
                    imgAttributes.Dispose();
            }
        }

        #endregion // DrawImage	
    
		#region GetContext

		/// <summary>
		/// Returns the object (<paramref name="type"/>) associated with this UIElement
		/// </summary>
		/// <param name="type">The type of object desired</param>
		/// <param name="checkParentElementContexts">If true and the object is not found on the element, the parent element will also be checked </param>
		public override object GetContext( Type type, bool checkParentElementContexts )
		{
			// Only requests for ToolBase or one of its base types can return the tool; the tool is
			// returned only if its runtime type fits the requested type.
			if (type != null && type.IsAssignableFrom(typeof(ToolBase)))
			{
				ButtonTool tool = this.DialogBoxLauncherTool;

				if (tool != null && type.IsAssignableFrom(tool.GetType()))
					return tool;
			}

			return base.GetContext (type, checkParentElementContexts);
		}
        #endregion // GetContext

        #region InitAppearance

        /// <summary>
        /// Initializes the appearance of the element.
        /// </summary>
        /// <param name="appearanceData"><see cref="AppearanceData"/> structure that needs to be updated.</param>
        /// <param name="requestedProps">Flags indicating which properties are being requested. FOr efficiency additional properties should not be resolved.</param>
        protected override void InitAppearance( ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps )
        {
			RibbonGroup group = this.Group;
			UltraToolbarsManager manager = group != null ? group.ToolbarsManager : null;
			Infragistics.Win.AppStyling.ResolutionOrderInfo order = StyleUtils.GetResolutionOrder( manager );
			Infragistics.Win.AppStyling.UIRole uiRole = this.UIRole;

			// if this ui element has a role, use it to get the appearance
			if ( uiRole != null )
			{
				// Pressed, then hot-tracked, then normal states are resolved in that order.
				// Properties filled in by an earlier state are not overwritten by later ones.
				if ( this.IsMouseDown )
				{
					// give the app styling role first crack at the appearance
					if ( order.UseStyleBefore || order.UseStyleAfter )
						uiRole.ResolveAppearance( ref appearanceData,
							ref requestedProps,
							Infragistics.Win.AppStyling.RoleState.Pressed );
				}

				if ( this.IsMouseOver )
				{
					// give the app styling role first crack at the appearance
					if ( order.UseStyleBefore || order.UseStyleAfter )
						uiRole.ResolveAppearance( ref appearanceData,
							ref requestedProps,
							Infragistics.Win.AppStyling.RoleState.HotTracked );
				}

				// give the app styling role first crack at the appearance
				if ( order.UseStyleBefore || order.UseStyleAfter )
					uiRole.ResolveAppearance( ref appearanceData,
						ref requestedProps,
						Infragistics.Win.AppStyling.RoleState.Normal );
			}

			// Since we're drawing things with system elements, we should
			// make a decent effort to at least get the right foreground color.
			//
			if ((AppearancePropFlags.ForeColor & requestedProps) != 0)
			{
				// This dereferences the tool unconditionally, so it assumes Initialize has already
				// run before a fore colour is requested.
				ToolbarStyle style = this.tool.ToolbarsManager.StyleResolved;
				switch (style)
				{
					case ToolbarStyle.Office2007:
						appearanceData.ForeColor = Office2007ColorTable.Colors.RibbonGroupDialogBoxLauncherOuterBorderColor;
						break;
					case ToolbarStyle.Office2010:
					case ToolbarStyle.Office2013:
						appearanceData.ForeColor = System.Drawing.Color.FromArgb( 139, 148, 156 );
						break;
					default:
						appearanceData.ForeColor = SystemColors.ControlDarkDark;
						break;
				}

				// The fore colour flag is cleared so the base resolution does not overwrite the
				// colour set above.
				requestedProps = requestedProps ^ AppearancePropFlags.ForeColor;
			}

            base.InitAppearance( ref appearanceData, ref requestedProps );

			// set it to transparent
			if ((requestedProps & AppearancePropFlags.ThemedElementAlpha) != 0)
            {
				appearanceData.ThemedElementAlpha = Alpha.Transparent;
				// Themed drawing is made fully transparent, so only the custom background and
				// glyph are visible.
				requestedProps ^= AppearancePropFlags.ThemedElementAlpha;
            }
        }

        #endregion // InitAppearance		

        #region OnButtonStateChange

        /// <summary>
        /// Called when the button state changes so that derived objects can perform any needed actions.
        /// </summary>
        protected override void OnButtonStateChange()
        {
			// Keep the mouse over flag while it is being forced, unless the mouse is down.
			if ( this.forceMouseOver && ( this.buttonStateValue & UIElementButtonState.MouseDownAndOver ) == 0 )
				this.buttonStateValue |= UIElementButtonState.MouseOver;

            base.OnButtonStateChange();
        }

        #endregion // OnButtonStateChange	
  
		#region OnCheckStateChange
		
		/// <summary>
		/// Called when the check state has changed due to a click on the checkable ui element.
		/// </summary>
		protected override void OnCheckStateChange()
		{
			if (this.tool is StateButtonTool)
				((StateButtonTool)this.tool).Checked = (this.CheckState == CheckState.Checked);

			base.OnCheckStateChange();
		}
		#endregion //OnCheckStateChange

		#region OnMouseHover
		
		/// <summary>
		/// Called when the mouse has hovered over the control. This occurs when
		/// the mouse moves in the client area of the control but does not move
		/// for the system's mouse hover time.
		/// </summary>
		protected internal override void OnMouseHover()
		{
			if (this.tool != null &&
				this.tool.ToolbarsManagerInControl != null &&
				this.Group.SettingsResolved.ShowToolTips )
			{
				this.tool.ToolbarsManagerInControl.DisplayToolTip(tool);
			}

			base.OnMouseHover();
		}
		#endregion //OnMouseHover

		#region OnMouseLeave
		
		/// <summary>
		/// Called when the mouse leaves the bounds of the control.
		/// </summary>
		protected internal override void OnMouseLeave()
		{
			if (this.tool != null &&
				this.tool.ToolbarsManagerInControl != null)
			{
				this.tool.ToolbarsManagerInControl.HideToolTip(tool);
			}

            RibbonGroup group = this.Group;

            // A fade transition is started on leave so the hot-tracked look fades out instead of
            // disappearing at once.
            if (group != null && group.AreToolTransitionsEnabled)
                this.InitiateTransition(UltraToolbarsManager.DefaultTransitionSettings, UIElementTransitionType.Fade);

			base.OnMouseLeave();
		}
		#endregion //OnMouseLeave

        #region Region

        /// <summary>
        /// Returns the element's region that falls outside of any ancestor elements. For an element with borders and a
        /// non-rectangular region, this would account for the region around the border as well.
        /// </summary>
        public override Region Region
        {
            get 	
            {
                // if the borders are drawn thick rounded borders then our region should 
                // use that information
                return DrawUtility.CreateBorderRegion( this.Rect, this.BorderStyleRegion, Corners.All );
            }

        }

        #endregion // Region

        #region UIRole

        /// <summary>
		/// Returns the <see cref="Infragistics.Win.AppStyling.UIRole"/> (read only)
		/// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
				RibbonGroup group = this.Group;

				if (group == null || group.ToolbarsManager == null)
					return null;

				return StyleUtils.GetRole(group.ToolbarsManager, StyleUtils.Role.RibbonGroupDialogBoxLauncher);
            }
        } 

        #endregion // UIRole

        #region WantsMouseHoverNotification
		
		/// <summary>
		/// Indicates whether the element wants to receive mouse hover notification from 
		/// the control even if another element already received the notification.
		/// </summary>
		protected override bool WantsMouseHoverNotification
		{
			get
			{
				// Set to true so the launcher shows its tooltip even when the caption area has
				// already received the hover notification.
				return true;
			}
		}
		#endregion //WantsMouseHoverNotification

        #region BorderStyleRegion

        private UIElementBorderStyle BorderStyleRegion
        {
            get
            {
                return Ribbon.RibbonMetrics.GetBorderStyleRegion(this.ButtonStyle);
            }
        }

        #endregion // BorderStyleRegion

        #endregion Base class overrides	
	
        #region Private Properties

		#region ForceMouseOver

		internal bool ForceMouseOver
		{
			get
			{
				return this.forceMouseOver;
			}
			set
			{
				this.forceMouseOver = value; 
				
				// If we want to force the mouse over draw, we need to set the button state, since 
				// there may not be a MouseEnter message where we could do it.
				if ( value )
				{
					// The state is set directly, and OnButtonStateChange is called by hand,
					// because no MouseEnter may arrive to trigger it.
					this.buttonStateValue |= UIElementButtonState.MouseOver;
					this.OnButtonStateChange();
				}
				else
				{
					// If we do not want to force the mouseover, just make sure that everything is
					// correct in case the user really was over the dlb.
					if ( ( this.buttonStateValue & UIElementButtonState.MouseOver ) != 0 )
						this.VerifyMouseOverButton();
				}
			}
		}

		#endregion // ForceMouseOver
		
		#region Group

		internal RibbonGroup Group
		{
			get
			{
				return this.GetContext( typeof( RibbonGroup ) ) as RibbonGroup;
			}
		}
		#endregion //Group

		#endregion //Private Properties

        #region Internal Methods

        internal void Initialize(ButtonTool tool)
        {
            StateButtonTool sbtool = tool as StateButtonTool;

            if (null != sbtool)
            {
                // State button tools behave as toggles seeded from their Checked value; all other
                // tools are push buttons that start unchecked.
                this.ButtonType = UIElementButtonType.Toggle;
                this.InitializeCheckState(sbtool.Checked);
            }
            else
            {
                this.ButtonType = UIElementButtonType.PushButton;
                this.InitializeCheckState(false);
            }

            this.tool = tool;
        }

        #endregion //Internal Methods
    }

}
