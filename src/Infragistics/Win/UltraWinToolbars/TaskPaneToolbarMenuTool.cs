namespace Infragistics.Win.UltraWinToolbars
{
    #region Using directives

    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Infragistics.Win.AppStyling;
    using Infragistics.Win.UIAutomation;
    using Infragistics.Win.UIAutomation.Stubs;
    using s = Infragistics.Shared;
    using System.Security.Permissions;

    #endregion

    #region TaskPaneToolbarMenuTool

    /// <summary>
    /// Toolbar tool that displays a popup menu with a list of item to expand in the task pane toolbar.
    /// </summary>
    /// <seealso cref="UltraTaskPaneToolbar"/>
    internal class TaskPaneToolbarMenuTool : PopupMenuTool
    {
        /// <summary>
        /// Owning task pane toolbar. It is read by the size, role and UIA members without any null
        /// check, except in DefaultSize.
        /// </summary>
        private UltraTaskPaneToolbar owner;
      
        #region Constructors

        /// <summary>
        /// Same bootstrap as the label tool: null key, manual registration in owner.Tools, and the
        /// tool set as its own root.
        /// </summary>
        internal TaskPaneToolbarMenuTool( UltraTaskPaneToolbar owner )
            : base( null )
        {
            this.owner = owner;

            this.OnAddedToCollection( owner.Tools );

            this.SharedProps.InternalSetRootTool(this);

            // 500 ranks this menu above the header label, which uses 300.
            this.SharedProps.Priority = 500;
        }
        #endregion //Constructors

        #region Base Class Overrides

        internal UltraTaskPaneToolbar OwningTaskPaneToolbar
        {
            get { return this.owner; }
        }

        /// <summary>
        /// Gets the size of the arrow used to indicate the tool has a popup.
        /// </summary>
        /// <seealso cref="Infragistics.Win.ArrowUIElement"/>
        /// <seealso cref="Infragistics.Win.ArrowUIElement.ArrowSize"/>
        /// <seealso cref="Infragistics.Win.UltraWinToolbars.UltraToolbarsManager.ToolbarSettings.ArrowSize"/>
        protected internal override ArrowUIElement.ArrowSize ArrowSize
        {
            // Always returns the large arrow, regardless of the toolbar's ArrowSize setting; the
            // arrow bitmap width used in sizing comes from this.
            get { return ArrowUIElement.ArrowSize.Large; }
        }
        /// <summary>
        /// Calculates the logical size of a specific tool instance.
        /// </summary>
        /// <returns>
        /// A Size structure that contains the logical size of the tool instance.
        /// </returns>
        /// <remarks>
        /// <p class="body">This method will be called if the <see cref="ToolBase.CalculateToolInstanceSize"/> event is not handled and fires all the way to the source of the tool. Inheriting classes should override this method if they implement some method of calculating their default size that is independent of the specific tool instance.</p>
        /// <p class="body">For example, the <see cref="LabelTool"/> calculates its size based on the font and text values for a specific tool instance and thus overrides this method. The <see cref="ButtonTool"/> class doesn't calculate its size based on any of the instance values and thus instead overrides the ToolBase <see cref="ToolBase.DefaultSize"/> property.</p>
        /// </remarks>
        protected internal override Size CalculateLogicalSizeOfToolInstance()
        {
            // With the header label shown, this menu keeps a small fixed footprint and the label
            // takes the width. Otherwise the base sizing based on content applies.
            if (this.OwningTaskPaneToolbar.ShowHeaderLabelInToolbar)
            {
                Size sizeOfArrow = Size.Empty;
                if (this.DisplayDropDownArrow)
                    sizeOfArrow = this.ToolbarsManager.GetArrowBitmap(ArrowUIElement.ArrowOrientation.Down, this.ArrowSize).Size;

                // The base width is 6 pixels, or 5 when a manager without MSColors is present.
                int widthToUse = this.ToolbarsManager != null ? (this.ToolbarsManager.MSColors != null ? 4 + 2 : 4 + 1) : 4 + 2;

                Size size = new Size(widthToUse, 16);

                if (this.DisplayDropDownArrow)
                {
                    // The arrow adds to the running length: height when vertical, width when
                    // horizontal. For example, an arrow 7 wide on a horizontal toolbar gives 6 + 7
                    // + 4 = 17.
                    if (this.IsVertical)
                        size.Height += sizeOfArrow.Width + 4;
                    else
                        size.Width += sizeOfArrow.Width + 4;
                }

                // Check for vertical docked
                //
                if (this.IsVertical)
                    size.Width += 4;
                else
                    size.Height += 4;

                // Example, horizontal with MSColors and an arrow 7 wide: 17 by 20.
                return size;
            }
            else
                return base.CalculateLogicalSizeOfToolInstance();
        }
        /// <summary>
        /// Gets a value that indicates whether the width of the tool can be set.
        /// </summary>
        protected internal override bool CanSetToolWidth
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Returns the default size of the tool instance on toolbars.
        /// </summary>
        /// <remarks>
        /// <p class="body">Note that it is not guaranteed that the tool instance will have this size on a toolbar. The size of the tool instance may be adjusted to align the borders with those of tool instances on other ribbon items in the same group.</p>
        /// </remarks>
        /// <seealso cref="UltraToolbar.ToolWidth"/>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Size DefaultSize
        {
            get
            {
                // A width of 0 lets the header label take all the horizontal space when it is
                // shown. Otherwise the menu is a 16x16 square.
                if (this.OwningTaskPaneToolbar != null && this.OwningTaskPaneToolbar.ShowHeaderLabelInToolbar)                
                    return new Size(0, 16);

                return new Size(16, 16);
            }
        } 
        internal override string DefaultToolTipText
        {
            get { return UltraTaskPaneToolbar.HeaderMenuToolToolTipText; }
        }
        /// <summary>
        /// Visible only on toolbars that belong to a task pane.
        /// </summary>
        internal override bool IsVisibleOnToolbar( UltraToolbarBase toolbar )
        {
            return toolbar != null && toolbar.OwningTaskPaneToolbar != null; 
        }
        internal override UIRole MenuUIRole
        {
            get 
            { 
                UltraToolbarsManager tbMgr = this.ToolbarsManagerInControl;
                return StyleUtils.GetRole(tbMgr, StyleUtils.Role.TaskPaneToolbarMenu);
            }
        }
        #region ResolveAppearancePhase

        /// <summary>
        /// Called to process a resolution phase while resolving appearance. Inheriting classes should override this method and process the additional phases they add and then, if the phase is not handled, call the base class.
        /// </summary>
        /// <param name="phaseInfo"><see cref="ToolBase.ResolveAppearancePhaseInfo"/> instance that contains paramaters used while resolving properties during the appearance resolution process.</param>
        /// <param name="appearance"><see cref="AppearanceData"/> structure to be modified based on the specified resolution phase.</param>
        /// <param name="requestedProps">Appearance properties that still need to be resolved.</param>
        protected override void ResolveAppearancePhase(ref ResolveAppearancePhaseInfo phaseInfo, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Same Final-phase defaults as the header label: left text, and bold under MSColors,
            // each applied only if still requested.
            if (phaseInfo.Phase == AppearanceResolutionPhase.Final)
            {
                ResolutionOrderInfo resolutionOrder = phaseInfo.ResolutionOrder;

                if (resolutionOrder.UseStyleBefore)
                    phaseInfo.UIRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal, AppearancePropFlags.TextHAlign | AppearancePropFlags.FontBold);

                if ((requestedProps & AppearancePropFlags.TextHAlign) == AppearancePropFlags.TextHAlign)
                {
                    appearance.TextHAlign = HAlign.Left;
                    requestedProps &= ~AppearancePropFlags.TextHAlign;
                }

                if (phaseInfo.Manager != null && phaseInfo.Manager.MSColors != null && (requestedProps & AppearancePropFlags.FontBold) == AppearancePropFlags.FontBold)
                {
                    appearance.FontData.Bold = DefaultableBoolean.True;
                    requestedProps &= ~AppearancePropFlags.FontBold;
                }
            }

            base.ResolveAppearancePhase(ref phaseInfo, ref appearance, ref requestedProps);
        }

        #endregion //ResolveAppearancePhase
        /// <summary>
        /// Indicates whether the tool should display tooltips. Read Only.
        /// </summary>
        /// <remarks>
        /// <p class="body">This property indicates whether a tool instance should display tooltips for that tool instance. If this property returns false, tooltips for the tool instance will be suppressed.</p>
        /// </remarks>
        /// <seealso cref="ToolBase.ToolTipText"/>
        /// <seealso cref="ExternalToolbarCloseWindowTool.ShouldDisplayToolTip"/>
        /// <seealso cref="ExternalToolbarMaximizeRestoreTool.ShouldDisplayToolTip"/>
        /// <seealso cref="ExternalToolbarMinimizeTool.ShouldDisplayToolTip"/>
        /// <seealso cref="MdiButtonTool.ShouldDisplayToolTip"/>
        /// <seealso cref="Infragistics.Win.UltraWinToolbars.UltraToolbarsManager.ShowFullToolTips"/>
        /// <seealso cref="ToolbarsSettings.ShowFullToolTips"/>
        /// <seealso cref="PopupToolBase.ShouldDisplayToolTip"/>
        /// <seealso cref="UltraToolbarsManager.ShowFullToolTips"/>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool ShouldDisplayToolTip
        {
            // Tooltips are always shown; the text comes from DefaultToolTipText.
            get { return true; }
        }
        #region UIRoleOnMenus

        /// <summary>
        /// For tools that have a fixed ui role when they are displayed on menus, this property will return the UIRole. Inheriting classes should override this property.
        /// </summary>
        /// <seealso cref="UIRoleOnToolbars"/>
        /// <seealso cref="ToolBase.UIRole"/>
        /// <seealso cref="Infragistics.Win.UltraWinToolbars.UltraToolbar.UIRole"/>
        /// <seealso cref="Infragistics.Win.UltraWinToolbars.UltraPopupMenuTool.UIRole"/>
        /// <seealso cref="Infragistics.Win.UltraWinToolbars.UltraToolbarsManager.UIRole"/>
        public override UIRole UIRoleOnMenus
        {
            get 
            {
                // No fixed role on menus, so role resolution falls back to whatever the base
                // decides.
                return null;
            }
        }
        /// <summary>
        /// For tools that have a fixed ui role when they are displayed on toolbars, this property will return the UIRole. Inheriting classes should override this property.
        /// </summary>
        /// <seealso cref="UIRoleOnMenus"/>
        /// <seealso cref="ToolBase.UIRole"/>
        /// <seealso cref="Infragistics.Win.UltraWinToolbars.UltraToolbar.UIRole"/>
        /// <seealso cref="Infragistics.Win.UltraWinToolbars.UltraToolbarsManager.UIRole"/>
        public override UIRole UIRoleOnToolbars
        {
            get
            {
                UltraToolbarsManager toolbarsManager = this.ToolbarsManagerInControl;
                // The full menu role is used with the header label, and the slim role without it,
                // which matches the small 16x16 DefaultSize.
                return StyleUtils.GetRole(toolbarsManager, this.OwningTaskPaneToolbar.ShowHeaderLabelInToolbar ?  StyleUtils.Role.TaskPaneToolbarMenu : StyleUtils.Role.ToolbarItemTaskPaneMenu);
            }
        }
        #endregion UIRoleOnToolbars

        #endregion BaseClassOverrides

        #region UIAutomation Related

        #region CreateUIAutomationStub

        /// <summary>
        /// Creates and returns the stub object that will be used for accessibility.
        /// </summary>
        /// <returns>A <b>ToolBaseUiaProviderStub</b> instance that can be used by accessibility clients.</returns>
        protected override ToolBase.ToolBaseUiaProviderStub CreateUIAutomationStub()
        {
            return new TaskPaneToolbarMenuToolUiaProviderStub(this);
        }
        #endregion //CreateUIAutomationStub

        #region TaskPaneToolbarMenuToolUiaProviderStub
        /// <summary>
        /// An object that contains the logic required to support UIAutomation for an TaskPaneToolbarMenuTool instance.  This class provides the virtual method overrides required to customize the behavior of the standard ToolBaseUiaProviderStub.
        /// </summary>
        public class TaskPaneToolbarMenuToolUiaProviderStub : PopupToolBase.PopupToolBaseUiaProviderStub
        {
            #region Constructor

            internal TaskPaneToolbarMenuToolUiaProviderStub( TaskPaneToolbarMenuTool tool ) : base( tool ) { }

            #endregion //Constructor

            #region Overrides

            /// <summary>
            /// Called when a new id is needed for UIAutomation
            /// </summary>
            /// <returns></returns>
            protected override string CreateAutomationId()
            {
                // A fixed automation id that is the same for every instance.
                return "Navigation Menu";
            }

            /// <summary>
            /// Gets the RawElementProviderFragment for this element’s logical parent.
            /// </summary>
            /// <returns></returns>
            /// <remarks>
            /// <para class="note"><b>Note:</b> Because we don't set the owner tool on menu items, we need to override this base method and manually retrieve the UIAutomation parent object from the tool instance.</para>
            /// </remarks>
            public override System.Windows.Automation.Provider.IRawElementProviderFragment GetParent()
            {
                // The stub is created only with a TaskPaneToolbarMenuTool, so the cast is expected
                // to succeed.
                TaskPaneToolbarMenuTool t = this.Tool as TaskPaneToolbarMenuTool;
                return ((IProvideUIAutomation)t.OwningTaskPaneToolbar).UIAutomationProvider;
            }

            #endregion //Overrides
        }
        #endregion //TaskPaneToolbarMenuToolUiaProviderStub

        #endregion UIAutomation Related
    }
    #endregion //TaskPaneToolbarMenuTool
}
