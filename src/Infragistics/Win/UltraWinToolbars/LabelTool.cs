namespace Infragistics.Win.UltraWinToolbars
{
    #region using statements

    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using System.Windows.Forms;

    using ComponentModelDesignSerialization = System.ComponentModel.Design.Serialization;
    using Infragistics.Win.UIAutomation;
    using System.Windows.Automation;
    using Infragistics.Win.AppStyling;

    #endregion using statements

    /// <summary>
    /// Represents a <see cref="ToolBase">tool</see> that displays a label object.
    /// </summary>
    [
    Serializable,
    TypeConverter(typeof(LabelTool.LabelToolConverter))
    ]
    public class LabelTool : ToolBase, ISerializable
    {
        #region Overrides

        #region CreateUIAutomationStub

        /// <summary>
        /// Creates an instance of the UI automation stub.
        /// </summary>
        /// <returns>A <see cref="ToolBase.ToolBaseUiaProviderStub"/>.</returns>
        protected override ToolBase.ToolBaseUiaProviderStub CreateUIAutomationStub()
        {
            return new LabelToolUiaProviderStub(this);
        }

        /// <summary>
        /// The automation provider for a <see cref="LabelTool"/>.
        /// </summary>
        public class LabelToolUiaProviderStub : ToolBase.ToolBaseUiaProviderStub
        {
            internal LabelToolUiaProviderStub(LabelTool tool)
                : base(tool)
            { }

            /// <summary>
            /// Gets the control type of the object.
            /// </summary>
            /// <returns>
            /// A value from the <see cref="System.Windows.Automation.ControlType"/> enumeration.
            /// </returns>
            public override ControlType GetControlType()
            {
                // UI automation exposes the label as static text.
                return ControlType.Text;
            }

            /// <summary>
            /// Gets the provider for the specified pattern.
            /// </summary>
            /// <param name="patternId">A <see cref="AutomationPatternIds"/></param>
            /// <returns>An object that returns an interface for the specified pattern; otherwise null.</returns>
            public override object GetPatternProvider(AutomationPatternIds patternId)
            {
                // A label cannot be activated, so the invoke pattern is withheld here, while other
                // patterns fall through to the base provider.
                if (patternId == AutomationPatternIds.InvokePatternId)
                    return null;

                return base.GetPatternProvider(patternId);
            }
        }
        #endregion //CreateUIAutomationStub

        #region Constructor

        /// <summary>
        /// Initializes a new <see cref="LabelTool"/>
        /// </summary>
        /// <param name="key"></param>
        public LabelTool(string key)
            : base(key)
        {
        }
		#endregion //Constructor

        #region Deserialization Constructor

        /// <summary>
		/// Constructor used when deserialing the object.
		/// </summary>
		/// <param name="info">Serialization info.</param>
		/// <param name="context">Streaming context.</param>
		protected LabelTool(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		#endregion //Deserialization Constructor

		#region ISerializable Members

		/// <summary>
		/// The link demand requires callers of the serializer hook to hold the serialization
		/// formatter permission. No extra state is written, so the data matches the base tool,
		/// which is what the deserialization constructor expects.
		/// </summary>
		[SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}

		#endregion //ISerializable Members

        #region CanActivate

        /// <summary>
        /// Returns false. Indicates that a LabelTool cannot be activated.
        /// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool CanActivate
        {
            get { return false; }
        }
        #endregion //CanActivate

        #region CanSetToolWidth

        /// <summary>
        /// Overridden. Indicates the <see cref="ToolBase.Width"/> can be explicitly set for the label.
        /// </summary>
        protected internal override bool CanSetToolWidth
        {
            // The width can be set explicitly for this label.
            get { return true; }
        }
        #endregion //CanSetToolWidth

        #region ButtonStyle

        internal override UIElementButtonStyle ButtonStyle
        {
            get
            {
                UltraToolbarsManager manager = this.ToolbarsManager;
                if ( null != manager )
                {
                    ToolbarStyle style = manager.StyleResolved;

                    // In the ScenicRibbon, Office2010 and Office2013 styles, a header label draws
                    // borderless, while other labels take the style's button look. Styles not
                    // listed here, or a tool with no manager, fall back to the base button style.
                    switch ( style )
                    {
                        case ToolbarStyle.WindowsVista:
                            return UIElementButtonStyle.WindowsVistaToolbarButton;
                        case ToolbarStyle.Office2007:
                            return UIElementButtonStyle.Office2007RibbonButton;

                        case ToolbarStyle.ScenicRibbon:
                            if (this.IsLabelHeader)
                                return UIElementButtonStyle.Borderless;
                            return UIElementButtonStyle.ScenicRibbonButton;
                        case ToolbarStyle.Office2010:
                            if (this.IsLabelHeader)
                                return UIElementButtonStyle.Borderless;
                            return UIElementButtonStyle.Office2010Button;
                        case ToolbarStyle.Office2013:
                            if (this.IsLabelHeader)
                                return UIElementButtonStyle.Borderless;
                            return UIElementButtonStyle.Office2013Button;
                    }
                }

                return base.ButtonStyle;
            }
        }
        #endregion //ButtonStyle

        #region CalculateLogicalSizeOfToolInstance
        /// <summary>
		/// Called to obtain the logical size for the specified instance of the tool.
		/// </summary>
		/// <returns></returns>
        protected internal override System.Drawing.Size CalculateLogicalSizeOfToolInstance()
        {
			Size size = ButtonTool.CalculateLogicalSizeOfToolInstanceHelper( this );

            // The shared button sizing result is reduced by 2 in each dimension but never below
            // DefaultSize. For example, a helper result of 40x24 with a default of 23x22 gives
            // 38x22.
            size.Width = Math.Max(this.DefaultSize.Width, size.Width - 2);
            size.Height = Math.Max(this.DefaultSize.Height, size.Height - 2);

			return size;
        }
        #endregion //CalculateLogicalSizeOfToolInstance

        #region CanAddToQuickAccessToolbar
		/// <summary>
		/// Returns false.
		/// </summary>
        protected internal override bool CanAddToQuickAccessToolbar
        {
            // A label cannot be added to the quick access toolbar.
            get { return false; }
        }
        #endregion //CanAddToQuickAccessToolbar

        #region CanSetDisplayStyle

        /// <summary>
		/// Gets a value indicating if the tool can change its setting for <see cref="ToolDisplayStyle"/>.
		/// Always returns true because the tool displays both the image and caption at all times.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected internal override bool CanSetDisplayStyle
        {
            get { return true; }
        }
        #endregion //CanSetDisplayStyle

        #region Clone

        /// <summary>
        /// Returns a copy of the tool.
        /// </summary>
        protected internal override ToolBase Clone(bool cloneNewInstance)
        {
            // A clone is built through the public key constructor, and then all other state is
            // copied by InitializeFrom.
            LabelTool clone = new LabelTool(this.Key);
            clone.InitializeFrom(this, cloneNewInstance);
            return clone;
        }
        #endregion //Clone

        #region DefaultAccessibleRole

        /// <summary>
        /// Gets the AccessibleRole of the tool when the <see cref="ToolBase.SettingsResolved"/> AccessibilityType is Default
        /// </summary>
        protected override AccessibleRole DefaultAccessibleRole
        {
            // Under the Default accessibility type, the label reports no accessible role.
            get { return AccessibleRole.None; }
        }
        #endregion //DefaultAccessibleRole

        #region DefaultAction

        /// <summary>
        /// Gets the Action of the tool when the <see cref="ToolBase.SettingsResolved"/> AccessibilityType is Default
        /// </summary>
        protected override string DefaultAction
        {
            // Under the Default accessibility type, the label reports no default action.
            get { return null; }
        }
        #endregion //DefaultAction

        #region DefaultTextHAlign
		
		/// <summary>
        /// Gets the <see cref="HAlign"/> used to align the text when it is not explicitly set.
        /// </summary>
        protected internal override HAlign DefaultTextHAlign
        {
            get
            {
				// The caption placement is honoured only on a toolbar: text left of the image
				// aligns left and text right of it aligns right. Every other placement, and every
				// non-toolbar owner, centres the text.
				if ( this.OwnerIsToolbarInternal )
				{
					TextPlacement placement = this.OwningToolbarInternal.CaptionPlacementResolved;

					if (placement == TextPlacement.LeftOfImage)
                        return HAlign.Left;
                    else if (placement == TextPlacement.RightOfImage)
                        return HAlign.Right;
				}

				return HAlign.Center;
            }
        }
        #endregion //DefaultTextHAlign

        #region DefaultToolTipText

        internal override String DefaultToolTipText
        {
            // No default tooltip text is supplied, so a tooltip only appears when the text is set
            // explicitly.
            get { return string.Empty; }
        } 
        #endregion // DefaultToolTipText

        #region GetImageRect

        /// <summary>
        /// Overridden. Gets the rectangle in screen coordinates of where the image will be drawn.
        /// </summary>
        /// <returns></returns>
        protected internal override Rectangle GetImageRect()
        {
            // If the displayed instance has no LabelToolUIElement, or that element has no image
            // child, the base rectangle is returned.
            LabelToolUIElement labelElement = this.ToolBeingDisplayed.UIElement as LabelToolUIElement;

            if (null == labelElement)
                return base.GetImageRect();

            // The children are rebuilt first, so the search below sees the current image element
            // rather than a stale set.
            labelElement.VerifyChildElements();

            // get the image element
            ImageUIElement imageElement = null;

            foreach (UIElement childElement in labelElement.ChildElements)
            {
                imageElement = childElement as ImageUIElement;

                if (null != imageElement)
                    break;
            }

            if (null == imageElement)
                return base.GetImageRect();

            // The image rectangle is in client coordinates of the hosting control, so it is
            // converted here to screen coordinates.
            return imageElement.Control.RectangleToScreen(imageElement.Rect);
        }
        #endregion //GetImageRect

        #region GetKeyTipProvider

        // Return an empty provider so while we're walking up/down we don't encounter the label and use the
        // tool to the left/right.
        //
        internal override IKeyTipProvider[] GetKeyTipProviders()
        {
            // An empty array keeps key tip navigation from stopping on the label, so moving up or
            // down lands on the neighbouring tool instead.
            return new IKeyTipProvider [0];
        }

        #endregion //GetKeyTipProvider

		#region GetRibbonToolUIElement

		/// <summary>
		/// Returns the element for the ribbon group palette.
		/// </summary>
		/// <param name="tool">Instance of the tool.</param>
		/// <param name="parentElement">The parent element the new instance will be a child of.</param>
		/// <param name="previousElement">Optional. Represents an existing <see cref="UIElement"/> that can be reused.</param>
		/// <param name="drawAsActive">Indicates that the UI element will be drawn as active.</param>
		/// <param name="drawAsPressed">Indicates that the UI element will be drawn as pressed.</param>
		/// <returns></returns>
		protected internal override UIElement GetRibbonToolUIElement(ToolBase tool, UIElement parentElement, UIElement previousElement, bool drawAsActive, bool drawAsPressed)
		{
			return LabelTool.GetToolUIElement(tool, parentElement, previousElement, drawAsActive, drawAsPressed);
		}

		/// <summary>
		/// Gets the type of element used to represent the tool within a ribbon group's palette.
		/// </summary>
		/// <returns>The type of element used to represent the tool when its <see cref="RibbonGroup.ToolAreaLocationResolved"/> is <see cref="LocationOnRibbonGroup.ToolArea"/>. 
		/// Return null if the tool does not support such an area.</returns>
		protected internal override Type GetRibbonToolUIElementType()
		{
			return typeof(LabelToolUIElement);
		} 
		#endregion //GetRibbonToolUIElement

		#region GetToolbarUIElement

		/// <summary>
		/// Returns the element used when the tool is in a toolbar or similar location.
		/// </summary>
		/// <param name="tool">Instance of the tool.</param>
		/// <param name="parentElement">The parent element the new instance will be a child of.</param>
		/// <param name="previousElement">Optional. Represents an existing <see cref="UIElement"/> that can be reused.</param>
		/// <param name="drawAsActive">Indicates that the UI element will be drawn as active.</param>
		/// <param name="drawAsPressed">If true, the tool's current logical state is Active or Pressed. Indicates that the UI element will be drawn as pressed.</param>
		/// <returns></returns>
		protected internal override UIElement GetToolbarUIElement(ToolBase tool, UIElement parentElement, UIElement previousElement, bool drawAsActive, bool drawAsPressed)
		{
			return LabelTool.GetToolUIElement(tool, parentElement, previousElement, drawAsActive, drawAsPressed);
        }
		
		#region GetToolUIElement

		private static UIElement GetToolUIElement(ToolBase tool, UIElement parentElement, UIElement previousElement, bool drawAsActive, bool drawAsPressed)
		{
			LabelToolUIElement labelUIElement = null;

			// An earlier element is reused only when its exact type is LabelToolUIElement; a
			// derived type is not reused, and a new element is created under the parent instead.
			if (previousElement != null && previousElement.GetType() == typeof(LabelToolUIElement))
			{
				labelUIElement = previousElement as LabelToolUIElement;
				labelUIElement.InitializeElement(tool);
			}
			else
			{
				labelUIElement = new LabelToolUIElement(parentElement, tool);
			}

			return labelUIElement;
		}
		#endregion //GetToolUIElement

		#endregion //GetToolbarUIElement

		#region GetToolbarUIElementType
		/// <summary>
        /// Returns the type of UIElement used for displaying the tool on a toolbar or similar area.
		/// </summary>
		protected internal override Type GetToolbarUIElementType()
        {
            return typeof(LabelToolUIElement);
        }
        #endregion //GetToolbarUIElementType
            
        #region InitializeFrom
        /// <summary>
		/// Initializes the tool from another tool.
        /// </summary>
		/// <param name="sourceTool"></param>
		/// <param name="cloneNewInstance"></param>
		protected internal override void InitializeFrom( ToolBase sourceTool, bool cloneNewInstance )
        {
            base.InitializeFrom( sourceTool, cloneNewInstance );
        }
        #endregion //InitializeFrom

        #region InstanceDisplaysImageInternal

        internal override bool InstanceDisplaysImageInternal
        {
            get
            {
                // In a menu or application menu area whose label style is Header, the image is
                // suppressed, so headers draw text only; anywhere else the base rule decides.
                if (this.OwnerIsMenuInternal)
                {
                    LabelMenuDisplayStyle displayStyle = OwningMenu.SettingsResolved.LabelDisplayStyleResolved;

                    if (LabelMenuDisplayStyle.Header == displayStyle)
                        return false;
                }

                if (this.OwnerIsApplicationMenuArea)
                {
                    LabelMenuDisplayStyle displayStyle = this.OwningApplicationMenuArea.SettingsResolved.LabelDisplayStyleResolved;

                    if (LabelMenuDisplayStyle.Header == displayStyle)
                        return false;
                }

                return base.InstanceDisplaysImageInternal;
            }
        } 
        #endregion //InstanceDisplaysImageInternal

        #region IsLabelHeader
        internal override bool IsLabelHeader
        {
            get
            {
                if (this.IsOnBackStage)
                {
                    if (this.OwnerIsApplicationMenu2010NavigationMenu)
                        return this.ToolbarsManager.Ribbon.ApplicationMenu2010.NavigationMenu.SettingsResolved.LabelDisplayStyleResolved == LabelMenuDisplayStyle.Header;
                    else
                        return this.ToolbarsManager.Ribbon.ApplicationMenu2010.ContentArea.SettingsResolved.LabelDisplayStyleResolved == LabelMenuDisplayStyle.Header;
                }

                // The owners are checked in a fixed order: backstage, menu, application menu area,
                // then the manager's own menu settings. The first one that matches decides the
                // result, and a tool with none of these owners is never a header.
                if (this.OwnerIsMenuInternal)
                {
                    return this.OwningMenuInternal.SettingsResolved.LabelDisplayStyleResolved == LabelMenuDisplayStyle.Header;
                }

                if (this.OwnerIsApplicationMenuArea)
                {
                    return this.OwningApplicationMenuArea.SettingsResolved.LabelDisplayStyleResolved == LabelMenuDisplayStyle.Header;
                }

                if (this.OwnerIsToolbarsManager)
                {
                    return this.ToolbarsManager.MenuSettings.LabelDisplayStyle == LabelMenuDisplayStyle.Header;
                }

                return false;
            }
        } 
        #endregion //IsLabelHeader

		#region IsVisibleOnRibbonGroup

		/// <summary>
        /// Gets a value indicating if the tool can be visibile in a <see cref="RibbonGroup"/> if one of the group's 
        /// <see cref="RibbonGroup.ToolAreaLocationResolved"/> property is not set to <see cref="LocationOnRibbonGroup.NotVisible"/>.
        /// </summary>
        protected internal override bool IsVisibleOnRibbonGroup
        {
            get { return true; }
        }
        #endregion //IsVisibleOnRibbonGroup

        #region DefaultInstanceDisplaysTextOnToolbars

        /// <summary>
        /// Returns true. Indicates that an instance of the label displays its text on toolbars by default.
        /// </summary>
        protected internal override bool DefaultInstanceDisplaysTextOnToolbars
        {
            get { return true; }
        }
        #endregion //DefaultInstanceDisplaysTextOnToolbars

        #region MinimumSize

        /// <summary>
        /// Overridden. Gets the minimum size of the tool, with a width large enough for its image and text.
        /// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Size MinimumSize
        {
            get
            {
                Size size = base.MinimumSize;

                int imageWidth = this.InstanceDisplaysImage && this.OwnerIsToolbarInternal
                    ? this.ImageSizeResolved.Width
                    : 0;

                int textWidth = this.InstanceDisplaysText
                    ? this.GetTextSize().Width
                    : 0;

                // The width is text plus image plus a fixed 6 pixels of padding, and it replaces
                // the base width; the height stays as the base value. The image only counts on a
                // toolbar. For example, text 50 wide with a 16-pixel image gives 72.
                size.Width = textWidth + imageWidth + 2 + 4;

                return size;
            }
        }
        #endregion //MinimumSize

        #region ResolveAppearancePhaseDefaults

        internal override void ResolveAppearancePhaseDefaults(ref ResolveAppearancePhaseInfo phaseInfo, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // this is really only necessary if we're applying defaults from the manager
            if (phaseInfo.Phase == AppearanceResolutionPhase.ToolOwner)
            {
                // Header treatment applies only when menu settings are in play for this phase or
                // the tool sits in an application menu area, and the label resolves as a header;
                // plain labels fall through to the base defaults untouched.
                bool isMenuHeader = (null != phaseInfo.MenuSettings || OwnerIsApplicationMenuArea) && this.IsLabelHeader;

                if (isMenuHeader)
                {
                    if ((requestedProps & AppearancePropFlags.FontBold) == AppearancePropFlags.FontBold)
                    {
                        // Each default assigned here clears its flag from requestedProps, so the
                        // base call and later phases will not overwrite the value; a property
                        // already resolved by an earlier phase is left alone because its flag is
                        // no longer set.
                        requestedProps = requestedProps ^ AppearancePropFlags.FontBold;
                        appearance.FontData.Bold = DefaultableBoolean.True;
                    }

                    // On the backstage the header background is transparent and its border uses
                    // the light separator colour; these run before the style branches, so they
                    // take precedence over the style-specific colours below.
                    if (this.IsOnBackStage)
                    {                                                
                        if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor)
                        {
                            requestedProps = requestedProps ^ AppearancePropFlags.BackColor;
                            appearance.BackColor = Color.Transparent;
                        }

                        // IsLabelHeader is already true whenever this block is reached, so only
                        // the flag test decides here.
                        if (this.IsLabelHeader && (requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor)
                        {
                            appearance.BorderColor = Office2010ColorTable.Colors.SeparatorLight;
                            requestedProps = requestedProps ^ AppearancePropFlags.BorderColor;
                        }
                    }

					// The manager is dereferenced without a null check, so this path assumes the
					// tool is hosted in a toolbars manager whenever it resolves as a menu header.
					UltraToolbarsManager manager = this.ToolbarsManagerInControl;
					ToolbarStyle manager_style = manager.StyleResolved;

                    // Only the first matching style applies. ScenicRibbon, Office2010 and
                    // Office2013 are tested before the generic non-Office2000 branch, so each of
                    // them gets its own header colours rather than the Office2007 table.
                    if (manager_style == ToolbarStyle.ScenicRibbon)
                    {
                        if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor)
                        {
                            requestedProps = requestedProps ^ AppearancePropFlags.BorderColor;
                            appearance.BorderColor = ScenicRibbonColorTable.Colors.MenuHeaderBorderColor; 
                        }

                        if ((requestedProps & AppearancePropFlags.BorderColor2) == AppearancePropFlags.BorderColor2)
                        {
                            requestedProps = requestedProps ^ AppearancePropFlags.BorderColor2;
                            appearance.BorderColor2 = ScenicRibbonColorTable.Colors.MenuHeaderBorderColor2; 
                        }

                        if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor)
                        {
                            requestedProps = requestedProps ^ AppearancePropFlags.BackColor;
                            appearance.BackColor = ScenicRibbonColorTable.Colors.MenuHeaderBackColor;
                        }

                        if ((requestedProps & AppearancePropFlags.ForeColor) == AppearancePropFlags.ForeColor)
                        {
                            requestedProps = requestedProps ^ AppearancePropFlags.ForeColor;
                            appearance.ForeColor = ScenicRibbonColorTable.Colors.MenuHeaderForeColor;
                        }
                    }
                    else if (manager_style == ToolbarStyle.Office2010)
                    {
                        if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor)
                        {
                            requestedProps = requestedProps ^ AppearancePropFlags.BorderColor;
                            appearance.BorderColor = Office2010ColorTable.Colors.MenuHeaderBorderColor;
                        }

                        if ((requestedProps & AppearancePropFlags.BorderColor2) == AppearancePropFlags.BorderColor2)
                        {
                            requestedProps = requestedProps ^ AppearancePropFlags.BorderColor2;
                            appearance.BorderColor2 = Office2010ColorTable.Colors.MenuHeaderBorderColor2;
                        }

                        if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor)
                        {
                            requestedProps = requestedProps ^ AppearancePropFlags.BackColor;
                            appearance.BackColor = Office2010ColorTable.Colors.MenuHeaderBackColor;
                        }

                        if ((requestedProps & AppearancePropFlags.ForeColor) == AppearancePropFlags.ForeColor)
                        {
                            requestedProps = requestedProps ^ AppearancePropFlags.ForeColor;
                            appearance.ForeColor = Office2010ColorTable.Colors.MenuHeaderForeColor;
                        }
                    }
                    else if (manager_style == ToolbarStyle.Office2013)
                    {
                        if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor)
                        {
                            requestedProps = requestedProps ^ AppearancePropFlags.BorderColor;
                            appearance.BorderColor = Office2013ColorTable.Colors.MenuHeaderBorderColor;
                        }

                        if ((requestedProps & AppearancePropFlags.BorderColor2) == AppearancePropFlags.BorderColor2)
                        {
                            requestedProps = requestedProps ^ AppearancePropFlags.BorderColor2;
                            appearance.BorderColor2 = Office2013ColorTable.Colors.MenuHeaderBorderColor2;
                        }

                        if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor)
                        {
                            requestedProps = requestedProps ^ AppearancePropFlags.BackColor;
                            appearance.BackColor = Office2013ColorTable.Colors.MenuHeaderBackColor;
                        }

                        if ((requestedProps & AppearancePropFlags.ForeColor) == AppearancePropFlags.ForeColor)
                        {
                            requestedProps = requestedProps ^ AppearancePropFlags.ForeColor;
                            appearance.ForeColor = Office2013ColorTable.Colors.MenuHeaderForeColor;
                        }
                    }
                    else if (manager.IsNonOffice2000Style)
                    {
                        if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor)
                        {
                            requestedProps = requestedProps ^ AppearancePropFlags.BorderColor;
                            appearance.BorderColor = Office2007ColorTable.Colors.ColorBoxBorder;
                        }

                        if ((requestedProps & AppearancePropFlags.BorderColor2) == AppearancePropFlags.BorderColor2)
                        {
                            requestedProps = requestedProps ^ AppearancePropFlags.BorderColor2;
                            appearance.BorderColor2 = Color.White;
                        }

                        if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor)
                        {
                            requestedProps = requestedProps ^ AppearancePropFlags.BackColor;
                            appearance.BackColor = Office2007ColorTable.Colors.MenuHeaderBackColor;
                        }
                    }
                }
            }

            // The base call always runs, so any flags still set after the header defaults are
            // resolved in the usual way.
            base.ResolveAppearancePhaseDefaults(ref phaseInfo, ref appearance, ref requestedProps);
        }
        #endregion // ResolveAppearancePhaseDefaults
        #endregion //Overrides

		#region Base Class Overrides

		#region UIRoleOnMenus

		/// <summary>
		/// Returns the <see cref="UIRole"/> object associated with this tool when it has an menu area location.
		/// </summary>
		public override UIRole UIRoleOnMenus
		{
			get
			{
				UltraToolbarsManager tbMgr = this.ToolbarsManagerInControl;

				// With no manager hosting the control there is no style to resolve, so no role is
				// returned.
				if (tbMgr == null)
					return null;

				// Header labels and plain labels use different style roles, so switching the label
				// display style in menus also changes which app style role applies.
				if (this.IsLabelHeader)
					return StyleUtils.GetRole(this.ToolbarsManagerInControl, StyleUtils.Role.MenuItemLabelHeader);
				else
					return StyleUtils.GetRole(this.ToolbarsManagerInControl, StyleUtils.Role.MenuItemLabel);
			}
		}

		#endregion // UIRoleOnMenus

		#region UIRoleOnRibbonGroups

		/// <summary>
		/// Returns the <see cref="UIRole"/> object associated with this tool when it has an ribbon group area location.
		/// </summary>
		public override UIRole UIRoleOnRibbonGroups
		{
			get
			{
				UltraToolbarsManager tbMgr = this.ToolbarsManagerInControl;

				if (tbMgr == null)
					return null;

				return StyleUtils.GetRole(tbMgr, StyleUtils.Role.RibbonGroupItemLabel);
			}
		}

		#endregion // UIRoleOnRibbonGroups

		#region UIRoleOnToolbars

		/// <summary>
		/// Returns the <see cref="UIRole"/> object associated with this tool when it has a toolbar location.
		/// </summary>
		public override UIRole UIRoleOnToolbars
		{
			get
			{
				UltraToolbarsManager tbMgr = this.ToolbarsManagerInControl;

				if (tbMgr == null)
					return null;

				// The toolbar role depends on the toolbar's orientation.
				return StyleUtils.GetRole(tbMgr, this.IsVertical ? StyleUtils.Role.ToolbarItemLabelVertical : StyleUtils.Role.ToolbarItemLabel);
			}
		}

		#endregion // UIRoleOnToolbars

		#endregion // Base Class Overrides
		
        #region LabelToolConverter Class

        /// <summary>
        /// Converts a LabelTool to a code fragment. This allows the form designer to generate code 
        /// to create a new instance of the label tool.
        /// </summary>
        public class LabelToolConverter : ExpandableObjectConverter
        {
            #region CanConvertTo
            /// <summary>
            /// Overridden to allow for converting a LabelTool to an InstanceDescriptor.
            /// </summary>
            /// <param name="context"></param>
            /// <param name="destinationType"></param>
            /// <returns></returns>
			public override bool CanConvertTo( ITypeDescriptorContext context, Type destinationType )
			{
				// InstanceDescriptor is the type the form designer asks for when it generates
				// construction code.
				if ( destinationType == typeof( ComponentModelDesignSerialization.InstanceDescriptor ) )
					return true;

                return base.CanConvertTo(context, destinationType);
            }
            #endregion //CanConvertTo

            #region ConvertTo
            /// <summary>
            /// Converts a LabelTool into a code fragment. This allows the form designer to generate code 
            /// to create a new instance of the label tool.
            /// </summary>
            /// <param name="context"></param>
            /// <param name="culture"></param>
            /// <param name="value"></param>
            /// <param name="destinationType"></param>
            /// <returns></returns>
            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
			{
				if ( destinationType == typeof( ComponentModelDesignSerialization.InstanceDescriptor ) )
				{
					// Create a constructor attribute with one parameter composed of the tool key.
					ConstructorInfo cons = typeof( LabelTool ).GetConstructor( new Type[] { typeof( String ) } );

					// The value is cast directly, so a value that is not a LabelTool throws an
					// invalid cast exception instead of falling through to the base converter.
					LabelTool item = (LabelTool)value;

					// Passing false marks the descriptor as incomplete, so the designer still
					// serializes the remaining properties after the constructor call.
					return new ComponentModelDesignSerialization.InstanceDescriptor( cons, new object[] { item.Key }, false );
				}
                
                return base.ConvertTo(context, culture, value, destinationType);
            }
            #endregion //ConvertTo
        }
        #endregion //LabelToolConverter Class
    }
}
