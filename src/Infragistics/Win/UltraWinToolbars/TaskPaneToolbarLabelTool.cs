namespace Infragistics.Win.UltraWinToolbars
{
    #region Using directives

    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Infragistics.Win.AppStyling;
    using Infragistics.Win.UIAutomation;
    using Infragistics.Win.UIAutomation.Stubs;
    using Infragistics.Shared;
    using System.Security.Permissions;

    #endregion

    #region TaskPaneToolbarLabelTool

    /// <summary>
    /// Toolbar tool used to display the selected task item in the content area of a task pane toolbar.
    /// </summary>
    /// <seealso cref="UltraTaskPaneToolbar"/>
    internal class TaskPaneToolbarLabelTool : LabelTool
    {
        /// <summary>
        /// Back-reference to the task pane toolbar that built this tool; the UIA parent lookup
        /// reads it and assumes it is never null.
        /// </summary>
        private UltraTaskPaneToolbar owner;
        
        #region Constructors

        /// <summary>
        /// The tool is created with a null key and never goes through the normal add path, so the
        /// constructor performs that registration itself.
        /// </summary>
        internal TaskPaneToolbarLabelTool(UltraTaskPaneToolbar owner)
            : base(null)
        {
            this.owner = owner;

            // Registers against the owner's Tools collection so members that walk the owning
            // collection see this tool as part of that toolbar.
            this.OnAddedToCollection(owner.Tools);

            // The tool acts as its own root, so its shared properties belong to it rather than to
            // some other tool instance.
            this.SharedProps.InternalSetRootTool(this);

            // Priority 300 is lower than the menu tool's 500; the two values set the order the two
            // header tools are handled in against each other.
            this.SharedProps.Priority = 300;
        }

        #endregion //Constructors

        #region Base Class Overrides

        /// <summary>
        /// Non-null whenever the constructor ran, because the constructor dereferences owner.Tools
        /// before storing it.
        /// </summary>
        internal UltraTaskPaneToolbar OwningTaskPaneToolbar 
        { 
            get { return this.owner; } 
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
        /// Gets a boolean value indicating whether an instance of the tool can be defaulted to display an image on toolbars. Read Only.
        /// </summary>
        /// <remarks>
        /// <p class="body">If the user has not explictly set the <see cref="ToolBase.InstanceDisplaysImageOnToolbars"/> property to a non-default value and the tool is added to a toolbar, the value of this property will be used to initialize the value of <b>InstanceDisplaysImageOnToolbars</b> for this toolbar item.</p>
        /// <p class="body">The LabelTool sets this property to false.</p>
        /// </remarks>
        /// <seealso cref="ToolBase.InstanceDisplaysImageOnToolbars"/>
        /// <seealso cref="ButtonTool.DefaultInstanceDisplaysImageOnToolbars"/>
        /// <seealso cref="StateButtonTool.DefaultInstanceDisplaysImageOnToolbars"/>
        /// <seealso cref="PopupToolBase.DefaultInstanceDisplaysImageOnToolbars"/>
        /// <seealso cref="ToggleButtonTool.DefaultInstanceDisplaysImageOnToolbars"/>
        protected internal override bool DefaultInstanceDisplaysImageOnToolbars
        {
            get { return false; }
        }
        internal override string DefaultToolTipText
        {
            get { return string.Empty; }
        }
        /// <summary>
        /// The label only appears on toolbars that belong to a task pane; a null toolbar, or one
        /// with no owning task pane, hides it.
        /// </summary>
        internal override bool IsVisibleOnToolbar( UltraToolbarBase toolbar )
        {
            return toolbar != null && toolbar.OwningTaskPaneToolbar != null;
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Size MinimumSize
        {
            // The width minimum of 1 lets the header shrink the label almost to nothing, while the
            // height stays at 16 pixels.
            get { return new Size(1, 16); }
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
            // Only the Final phase is customised; every phase, including Final, still reaches the
            // base at the end.
            if (phaseInfo.Phase == AppearanceResolutionPhase.Final)
            {
                ResolutionOrderInfo resolutionOrder = phaseInfo.ResolutionOrder;

                // When the style takes precedence, the role may supply alignment and bold first;
                // any flag it resolves is cleared and the defaults below skip it.
                if (resolutionOrder.UseStyleBefore)
                    phaseInfo.UIRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal, AppearancePropFlags.TextHAlign | AppearancePropFlags.FontBold);

                // Left alignment is applied only while no earlier source has claimed TextHAlign.
                if ((requestedProps & AppearancePropFlags.TextHAlign) == AppearancePropFlags.TextHAlign)
                {
                    appearance.TextHAlign = HAlign.Left;
                    requestedProps &= ~AppearancePropFlags.TextHAlign;
                }

                // Bold is applied only when the manager has MSColors and bold is still requested;
                // otherwise the base phase decides the font weight.
                if (phaseInfo.Manager != null && phaseInfo.Manager.MSColors != null && (requestedProps & AppearancePropFlags.FontBold) == AppearancePropFlags.FontBold)
                {
                    appearance.FontData.Bold = DefaultableBoolean.True;
                    requestedProps &= ~AppearancePropFlags.FontBold;
                }
            }

            // Runs unconditionally so the base handles the remaining flags and phases.
            base.ResolveAppearancePhase(ref phaseInfo, ref appearance, ref requestedProps);
        }

        #endregion ResolveAppearancePhase

        #region UIRoleOnToolbars

        /// <summary>
        /// For tools that have a fixed ui role when they are displayed on a toolbar, this property will return the UIRole. Inheriting classes should override this property.
        /// </summary>
        /// <seealso cref="UIRoleOnMenus"/>
        /// <seealso cref="ToolBase.UIRole"/>
        /// <seealso cref="Infragistics.Win.UltraWinToolbars.UltraToolbar.UIRole"/>
        /// <seealso cref="Infragistics.Win.UltraWinToolbars.UltraToolbarsManager.UIRole"/>
        public override UIRole UIRoleOnToolbars
        {
            get
            {
                // The manager may be null; the role is looked up for whatever value the property
                // returns.
                UltraToolbarsManager toolbarsManager = this.ToolbarsManagerInControl;
                return StyleUtils.GetRole(toolbarsManager, StyleUtils.Role.ToolbarItemTaskPaneLabel);
            }
        }
        #endregion UIRoleOnToolbars
        #endregion Base Class Overrides

        #region UIAutomation Related

        #region CreateUIAutomationStub

        /// <summary>
        /// Creates and returns the stub object that will be used for accessibility.
        /// </summary>
        /// <returns>A <b>ToolBaseUiaProviderStub</b> instance that can be used by accessibility clients.</returns>
        protected override ToolBase.ToolBaseUiaProviderStub CreateUIAutomationStub()
        {
            // Supplies the stub that gives this label a fixed automation id and reports the task
            // pane toolbar as its UIA parent.
            return new TaskPaneToolbarLabelToolUiaProviderStub(this);
        }

        #endregion CreateUIAutomationStub

        #region TaskPaneToolbarLabelToolUiaProviderStub
        /// <summary>
        /// An object that contains the logic required to support UIAutomation for an TaskPaneToolbarLabelTool instance.  This class provides the virtual method overrides required to customize the behavior of the standard ToolBaseUiaProviderStub.
        /// </summary>
        /// <remarks>
        /// <para class="body">It's important to note that a tool stub is a shared object, meaning that it can be and probably will be shared across many tool instances.</para>
        /// <para class="body">For any property or method that returns a struct (e.g. Rect, Point, VariantObject), a null value is often used to indicate that the base tool implementation should be called.  In this way, you only need to return custom information for those tool instances / states that are of interest -- the rest can be left null.</para>
        /// </remarks>
        public class TaskPaneToolbarLabelToolUiaProviderStub : LabelTool.LabelToolUiaProviderStub
        {
            #region Constructor

            internal TaskPaneToolbarLabelToolUiaProviderStub( TaskPaneToolbarLabelTool tool ) : base( tool ) { }

            #endregion //Constructor

            #region Overrides

            /// <summary>
            /// Called when a new id is needed for UIAutomation
            /// </summary>
            /// <returns></returns>
            protected override string CreateAutomationId()
            {
                // A fixed id, so every instance of this label reports the same automation id.
                return "Selected Tool Label";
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
                // The stub is only built by CreateUIAutomationStub with a
                // TaskPaneToolbarLabelTool, so the cast is not expected to yield null.
                TaskPaneToolbarLabelTool t = this.Tool as TaskPaneToolbarLabelTool;
                // Tree navigation goes through the owning task pane toolbar's provider instead of
                // through the base tool lookup.
                return ((IProvideUIAutomation)t.OwningTaskPaneToolbar).UIAutomationProvider;
            }

            #endregion //Overrides
        }
        #endregion //TaskPaneToolbarLabelToolUiaProviderStub

        #endregion UIAutomation Related
    }
    #endregion //TaskPaneToolbarLabelTool
}
