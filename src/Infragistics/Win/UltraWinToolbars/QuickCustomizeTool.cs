/*
 * Manages the quick-customize tool at the end of a toolbar: it sizes and draws the tool, and
 * builds the drop-down menus that let users customize toolbars. The main menu agent comes from
 * CreateMenuAgent and RefreshDropDownContents. It gets an add/remove item only when
 * AreAnyToolbarsCustomizable holds. Two more agents are created on first use and then reused: a
 * toolbar picker menu and an add/remove buttons menu. Each is cleared and refilled every time it
 * drops down, and closing the picker also closes the add/remove menu.
 * ResolveAppearancePhaseDefaults fills in hot-tracked and open-state colors from the manager's
 * MSColors before handing the remaining requested properties to the base class.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
    #region UltraWinToolbars Assembly
    /// <summary>
    /// Sealed, so Clone can build a new QuickCustomizeTool directly and GetToolbarUIElement can
    /// match element types exactly.
    /// </summary>
    internal sealed class QuickCustomizeTool : QuickCustomizeToolBase
    {
        #region Member Variables

        /// <summary>
        /// Null until DropDownAddRemoveButtonsMenu first runs. After that the same agent is reused
        /// and its MenuItems are cleared before each refill.
        /// </summary>
        private AddRemoveButtonsAgent   addRemoveButtonsAgent;
        /// <summary>
        /// Toolbar whose tools the add/remove menu is listing. DropDownAddRemoveButtonsMenu sets it
        /// and CloseAddRemoveButtonsMenu resets it to null. It lets a repeat request for the same
        /// toolbar return early.
        /// </summary>
        private UltraToolbarBase        addRemoveButtonsToolbar;
        /// <summary>
        /// Null until DropDownToolbarPickerMenu first runs. After that it is reused and its items
        /// are rebuilt on each drop-down.
        /// </summary>
        private ToolbarPickerMenuAgent  toolbarPickerAgent;

        internal const int MinimumToolHeight = 22;

        #endregion // Member Variables

        #region Constructor

        internal QuickCustomizeTool(UltraToolbarBase toolbar) : base(toolbar) { }

        #endregion  // Constructor

        #region Properties

        #region AddRemoveButtonsToolbar

        internal UltraToolbarBase AddRemoveButtonsToolbar
        {
            get { return this.addRemoveButtonsToolbar; }
        }

        #endregion // AddRemoveButtonsToolbar

        #region IsAddRemoveButtonsMenuOpen

        /// <summary>
        /// A null agent means the menu was never dropped down, so this reports false without
        /// touching the agent.
        /// </summary>
        internal bool IsAddRemoveButtonsMenuOpen
        {
            get { return this.addRemoveButtonsAgent != null && this.addRemoveButtonsAgent.IsOpen; }
        }

        #endregion // IsAddRemoveButtonsMenuOpen

        #region IsToolbarPickerMenuOpen

        internal bool IsToolbarPickerMenuOpen
        {
            get { return this.toolbarPickerAgent != null && this.toolbarPickerAgent.IsOpen; }
        }

        #endregion // IsToolbarPickerMenuOpen

        #region AreAnyToolbarsCustomizable

        /// <summary>
        /// Checked in order: the toolbar's ShowAddRemoveButtonsInQuickCustomize flag, then an
        /// in-control manager showing the quick-customize button, then the picker root toolbars.
        /// With roots [A not customizable, B customizable] the loop returns true at B. With no
        /// roots, the result falls back to this toolbar's own AllowCustomizeResolved.
        /// </summary>
        internal bool AreAnyToolbarsCustomizable
        {
            get
            {
                if (!this.Toolbar.ShowAddRemoveButtonsInQuickCustomize)
                    return false;

                if (this.ToolbarsManagerInControl != null &&
                    this.ToolbarsManagerInControl.ShowQuickCustomizeButton)
                {
                    UltraToolbarBase[] rootToolbars = this.Toolbar.GetToolbarPickerRootToolbars();

                    if (rootToolbars == null || rootToolbars.Length < 1)
                        return this.Toolbar.AllowCustomizeResolved;

                    foreach (UltraToolbarBase rootToolbar in rootToolbars)
                    {
                        if (rootToolbar.AllowCustomizeResolved)
                            return true;
                    }
                }

                return false;
            }
        }

        #endregion // AreAnyToolbarsCustomizable

        #endregion // Properties

        #region Protected/Internal

        #region CalculateLogicalSizeOfToolInstance

        /// <summary>
        /// Width and height come from the bitmap GetChevronBitmap returns. A vertical tool uses the
        /// bitmap's height for both, a horizontal one its width. A bitmap 5 wide on a horizontal
        /// toolbar gives width 5+1+2=8 and height 5*2+2=12. Touch metrics can then raise each
        /// dimension to the touch image size, and MSColors on a docked toolbar adds 2 to the width,
        /// so 8 becomes 10.
        /// </summary>
        protected internal override System.Drawing.Size CalculateLogicalSizeOfToolInstance()
        {

            // The result is used below without a null check, so this call is expected to return an
            // image.
            Image chevronBitmap = ToolbarsManager.GetChevronBitmap(true, this.IsVertical, this.UseLargeImagesOnToolbarResolved);

            int width, height;

            if (this.IsVertical)
            {
                width = chevronBitmap.Height + 1 + 2;
                height = chevronBitmap.Height * 2 + 2;
            }
            else
            {
                width = chevronBitmap.Width + 1 + 2;
                height = chevronBitmap.Width * 2 + 2;
            }

            UltraToolbarsManager tbManager = this.ToolbarsManager;

            // Math.Max keeps touch sizing from ever shrinking the bitmap-based size. It only
            // enlarges a dimension that is smaller than the touch image size.
            if (tbManager.TouchMetricsEnabledResolved)
            {
                Size imageSize = this.UseLargeImagesOnToolbarResolved ? tbManager.ImageSizeTouchLarge : tbManager.ImageSizeTouchSmall;

                width = Math.Max(width, imageSize.Width);
                height = Math.Max(height, imageSize.Height);
            }

            if (null != this.ToolbarsManager.MSColors &&
                !this.Toolbar.IsFloating)
                width = width + 2;

            return new Size(width, height);
        }

        #endregion // CalculateLogicalSizeOfToolInstance

        #region CancelPendingDropDowns

        /// <summary>
        /// Both sub-menu agents can hold a delayed drop-down request. Each is cancelled here before
        /// the base class handles the main menu, so no sub-menu appears after the tool has given up
        /// its drop-downs.
        /// </summary>
        internal override void CancelPendingDropDowns()
        {
            // If we have a toolbar picker pending, call CancelPendingDropdownRequest to
            // ensure we don't attempt to display it.
            //
            if ( null != this.toolbarPickerAgent )
                this.ToolbarsManager.DropdownCloseupManager.CancelPendingDropdownRequest( this.toolbarPickerAgent );

            // Also call CancelPendingDropdownRequest on the add/remove buttons menu agent too.
            //
            if ( null != this.addRemoveButtonsAgent )
                this.ToolbarsManager.DropdownCloseupManager.CancelPendingDropdownRequest( this.addRemoveButtonsAgent );

            base.CancelPendingDropDowns();
        }

        #endregion // CancelPendingDropDowns

        #region CloseAddRemoveButtonsMenu

        /// <summary>
        /// Closes the add/remove menu if it is open, and cancels any pending request even if it is
        /// not, so a delayed drop-down cannot show it afterwards. Clearing addRemoveButtonsToolbar
        /// makes the next request rebuild the menu even for the same toolbar. The main popup is
        /// invalidated so it repaints after the sub-menu state changes.
        /// </summary>
        internal void CloseAddRemoveButtonsMenu()
        {
            if (this.addRemoveButtonsAgent != null)
            {
                if (this.addRemoveButtonsAgent.IsOpen)
                    this.addRemoveButtonsAgent.CloseDropDown(false);

                
                this.ToolbarsManager.DropdownCloseupManager.CancelPendingDropdownRequest(this.addRemoveButtonsAgent);
            }

            this.addRemoveButtonsToolbar = null;

            if (this.MenuAgent.PopupControl != null)
                this.MenuAgent.PopupControl.Invalidate();
        }

        #endregion // CloseAddRemoveButtonsMenu

        #region CloseToolbarPickerMenu

        internal void CloseToolbarPickerMenu()
        {
            // Closing the picker also closes the add/remove menu, so CloseToolbarPickerMenu leaves
            // neither sub-menu open.
            this.CloseAddRemoveButtonsMenu();

            if (this.toolbarPickerAgent != null)
            {
                if (this.toolbarPickerAgent.IsOpen)
                    this.toolbarPickerAgent.CloseDropDown(false);

                
                this.ToolbarsManager.DropdownCloseupManager.CancelPendingDropdownRequest(this.toolbarPickerAgent);
            }

            if (this.MenuAgent.PopupControl != null)
                this.MenuAgent.PopupControl.Invalidate();
        }

        #endregion // CloseToolbarPickerMenu

        #region DropDownAddRemoveButtonsMenu

        /// <summary>
        /// Returns at once if the add/remove menu is already open for this same toolbar. If it is
        /// open for another toolbar, that menu is closed first. The tool then takes capture and
        /// becomes the active tool, and the agent's items are rebuilt from toolbar.Tools. The
        /// arguments are passed unchanged to the agent's DropDown.
        /// </summary>
        internal void DropDownAddRemoveButtonsMenu(
            UltraToolbarBase toolbar, 
            Control owningControl, 
            Point point, 
            Rectangle exclusionRect, 
            DropDownPosition dropDownPosition, 
            bool delay, 
            bool closeIfAlreadyOpen, 
            bool alignRight,
#pragma warning disable 1591
            bool autocloseDropdown)
#pragma warning restore 1591
        {
            if (this.addRemoveButtonsAgent != null && this.addRemoveButtonsAgent.IsOpen)
            {
                // if the add-remove buttons menu is already open for the same toolbar,
                // then return.
                if (this.addRemoveButtonsToolbar == toolbar)
                    return;

                this.CloseAddRemoveButtonsMenu();
            }

            UltraToolbarsManager tbManager = this.ToolbarsManager;

            // The toolbar becomes the capture owner and this tool the active tool before the menu
            // drops down.
            tbManager.ToolOwnerWithCapture = this.Toolbar;
            tbManager.InternalSetActiveTool(this, true, true);

            if (this.addRemoveButtonsAgent == null)
                this.addRemoveButtonsAgent = new AddRemoveButtonsAgent(this);
            else
                this.addRemoveButtonsAgent.MenuItems.Clear();

            this.addRemoveButtonsToolbar = toolbar;

            bool inDesignMode = tbManager.IsDesignMode;

            // A tool is listed only if it has an underlying tool, is not hidden by an MDI merge,
            // is visible through its shared props, and is visible for the toolbar's orientation.
            // For example, a tool with IsVisibleOnVerticalToolbars false is skipped on a vertical
            // toolbar but can still be listed on a horizontal one.
            foreach (ToolBase tool in toolbar.Tools)
            {
                if (tool.IsHiddenByMdiMerge ||
                    null == tool.UnderlyingTool ||
                    !tool.SharedProps.Visible)
                    continue;

                // At runtime, an instance whose Visible is explicitly False is left out. In design
                // mode such tools stay listed.
                if (!inDesignMode &&
                    tool.HasInstanceProps &&
                    DefaultableBoolean.False == tool.InstanceProps.Visible)
                    continue;

                if (toolbar.IsVertical && !tool.IsVisibleOnVerticalToolbars ||
                    !toolbar.IsVertical && !tool.IsVisibleOnToolbars)
                    continue;

                AddRemoveToolMenuItem addRemoveMenuItem = new AddRemoveToolMenuItem(tool);
                this.addRemoveButtonsAgent.MenuItems.Add(addRemoveMenuItem);
            }

            // The reset item, and after it the optional customize item, are added only for an
            // UltraToolbar that allows customizing while the in-control manager shows the
            // quick-customize button.
            UltraToolbar ultraTB = toolbar as UltraToolbar;
			if( ultraTB != null && 
				toolbar.AllowCustomizeResolved &&
                this.ToolbarsManagerInControl.ShowQuickCustomizeButton)
            {
                ResetToolbarMenuItem resetMenuItem = new ResetToolbarMenuItem(ultraTB);
                this.addRemoveButtonsAgent.MenuItems.Add(resetMenuItem);

				// The customize dialog is only supported in Office2000 style.
				//
				if ( tbManager.StyleResolved == Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2000 && tbManager.IsCustomizeOptionEnabled( RuntimeCustomizationOptions.AllowCustomizeDialog ) )
					this.addRemoveButtonsAgent.MenuItems.Add( new CustomizeMenuItem( ) );
            }

            this.addRemoveButtonsAgent.DropDown(owningControl, point, exclusionRect, dropDownPosition, delay, closeIfAlreadyOpen, alignRight, autocloseDropdown);
        }

        #endregion // DropDownAddRemoveButtonsMenu

        #region DropDownToolbarPickerMenu

        /// <summary>
        /// Unlike the add/remove menu, an already open picker makes this return without rebuilding,
        /// whichever toolbar asked. Otherwise the picker is filled with one item per customizable
        /// UltraToolbar among the main agent's RootToolbars. When the quick-customize button is
        /// hidden, it drops down with no items.
        /// </summary>
        internal void DropDownToolbarPickerMenu(Control owningControl, Point point, Rectangle exclusionRect, DropDownPosition dropDownPosition,
            bool delay, bool closeIfAlreadyOpen, bool alignRight,
#pragma warning disable 1591
            bool autocloseDropdown)
#pragma warning restore 1591
        {
            if (this.toolbarPickerAgent != null && this.toolbarPickerAgent.IsOpen)
                return;

            UltraToolbarsManager tbManager = this.ToolbarsManager;
            
            tbManager.ToolOwnerWithCapture = this.Toolbar;
            tbManager.InternalSetActiveTool(this, true, true);

            if (this.toolbarPickerAgent == null)
                this.toolbarPickerAgent = new ToolbarPickerMenuAgent(this);
            else
                this.toolbarPickerAgent.MenuItems.Clear();
         
            
            // MenuAgent is cast to QuickCustomizeAgent, which is the type CreateMenuAgent creates,
            // and qcAgent is then used without a null check.
            QuickCustomizeAgent qcAgent = this.MenuAgent as QuickCustomizeAgent;
            
            if (this.ToolbarsManagerInControl.ShowQuickCustomizeButton)
            {
                bool anyCustomizable = false;

                foreach (UltraToolbarBase toolbar in qcAgent.RootToolbars)
                {
                    UltraToolbar ultraTB = toolbar as UltraToolbar;
                    if (toolbar.AllowCustomizeResolved &&
                        ultraTB != null)
                    {
                        ToolbarPickerMenuItem pickerMenuItem = new ToolbarPickerMenuItem(this, ultraTB);
                        this.toolbarPickerAgent.MenuItems.Add(pickerMenuItem);
                        
                        anyCustomizable = true;
                    }			                    
                }

                // Only show the customize menu item if at least one toolbar is customizable
                // and the customize dialog is allowed.
                //
                if (anyCustomizable && 
                    this.ToolbarsManagerInControl.IsCustomizeOptionEnabled(RuntimeCustomizationOptions.AllowCustomizeDialog))
                    this.toolbarPickerAgent.MenuItems.Add(new CustomizeMenuItem());
            }

            this.toolbarPickerAgent.DropDown(owningControl, point, exclusionRect, dropDownPosition, delay, closeIfAlreadyOpen, alignRight, autocloseDropdown);
        }

        #endregion // DropDownToolbarPickerMenu

        #region Clone

        /// <summary>
        /// The clone is created on the same parent toolbar and copies its settings through
        /// InitializeFrom.
        /// </summary>
        protected internal override ToolBase Clone(bool cloneNewInstance)
        {
            UltraToolbarBase cloneToolbarParent = this.Toolbar;
            QuickCustomizeTool clonedTool = new QuickCustomizeTool(cloneToolbarParent);
            clonedTool.InitializeFrom(this, cloneNewInstance);
            return clonedTool;
        }

        #endregion // Clone

        #region CreateMenuAgent

        /// <summary>
        /// Creates an instance of a MenuAgent used to show drop down UI for the tool.
        /// </summary>
        [System.Security.Permissions.StrongNameIdentityPermissionAttribute(System.Security.Permissions.SecurityAction.InheritanceDemand, PublicKey="002400000480000094000000060200000024000052534131000400000100010001AFA6285B0AF5CDD03AA2B6FDAF33FC4759CF9CD9BCF8B778AE60B9FCF71FC8126B78DBF930519614013B7999297907DD9C00BCC487A14F4C6733FE9ADB96C053F005D7148F1666FCB882A0F9BA4307C85694B3322889DAB357AD5CEFD72CCC45E1B6973BDD2F15B2A300077B8D9DE30739200887C5407C8A68C90345CBC4F1")]
        internal override MenuAgentBase CreateMenuAgent()
        {
            // The add/remove item is added under the same condition RefreshDropDownContents uses,
            // so creating and refreshing the main menu give the same items.
            QuickCustomizeAgent agent = new QuickCustomizeAgent(this);
        
            // Add the add/remove buttons item only when at least one toolbar is customizable.
            //
            if (this.AreAnyToolbarsCustomizable)
                agent.MenuItems.Add(new AddRemoveButtonsMenuItem(this));

            return agent;
        }

        #endregion // CreateMenuAgent        
        
        #region DefaultToolTipText

        internal override string DefaultToolTipText
        {
            get { return this.ToolbarsManager.QuickCustomizeToolTipText; }
        }

        #endregion // DefaultToolTipText

        #region GetToolbarUIElement

        /// <summary>
        /// A previous element is reused only when its exact runtime type is
        /// QuickCustomizeToolUIElement and it has the same parent. Reused elements are
        /// re-initialized with this toolbar. Anything else gets a new element.
        /// </summary>
        protected internal override UIElement GetToolbarUIElement(
            ToolBase tool, 
            UIElement parentElement, 
            UIElement previousElement, 
            bool drawAsActive,
            bool drawAsPressed)
        {
            QuickCustomizeToolUIElement newElem = null;
         
            if (previousElement != null &&
                 previousElement.GetType() == typeof(QuickCustomizeToolUIElement))
                newElem = previousElement as QuickCustomizeToolUIElement;

            
            if (newElem == null ||
                newElem.Parent != parentElement )
            {
                newElem = new QuickCustomizeToolUIElement(parentElement, this.Toolbar);
            }
            else
                newElem.InitializeElement(this.Toolbar);
            
            return newElem;            
        }

        #endregion //GetToolbarUIElement

        #region GetToolbarUIElementType

        protected internal override Type GetToolbarUIElementType()
        {
            return typeof(QuickCustomizeToolUIElement);
        }

        #endregion // GetToolbarUIElementType

        #region RefreshDropDownContents

        /// <summary>
        /// After the base class rebuilds the main menu's items, the add/remove item is re-added
        /// when at least one toolbar is customizable, matching CreateMenuAgent.
        /// </summary>
        protected internal override void RefreshDropDownContents()
        {
            base.RefreshDropDownContents();

            if ( null != this.MenuAgent && this.AreAnyToolbarsCustomizable )
                MenuAgent.MenuItems.Add(new AddRemoveButtonsMenuItem(this));
        }

        #endregion // RefreshDropDownContents

        #region ResolveAppearancePhaseDefaults

        /// <summary>
        /// Each default is written only when its flag is in requestedProps and, for most of them,
        /// the appearance has not already set it. The flag is then cleared, so the base call at the
        /// end and later phases leave that property alone. The hot-track colors apply only while
        /// the drop-down is closed. The tool-owner phase covers both the open and the closed state.
        /// </summary>
        internal override void ResolveAppearancePhaseDefaults(
            ref ToolBase.ResolveAppearancePhaseInfo phaseInfo,
            ref AppearanceData appearance,
            ref AppearancePropFlags requestedProps )
        {
            bool isFloating = this.Toolbar.IsFloating;

            // IsOpen reflects whether the tool's own drop-down is showing. It chooses between the
            // hot-track and open color sets below.
            bool areDropDownsVisible = this.IsOpen;

            if (phaseInfo.Phase == ToolBase.AppearanceResolutionPhase.HotTrack)
            {
                if (phaseInfo.Manager.MSColors != null &&
                    !areDropDownsVisible)
                {
                    if ((requestedProps & AppearancePropFlags.BackColor) != 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                    {
                        // A floating toolbar gets only a single highlight back color. BackColor2
                        // and the gradient style are skipped for it, so it draws without a
                        // gradient.
                        if (isFloating == false)
                            appearance.BackColor = this.ToolbarsManager.MSColors.HighlightQuickCustomizeGradientLight;
                        else
                            appearance.BackColor = this.ToolbarsManager.MSColors.HighlightQuickCustomizeFloating;

                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }

                    if ((requestedProps & AppearancePropFlags.BackColor2) != 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2) &&
                        !isFloating)
                    {
                        appearance.BackColor2 = this.ToolbarsManager.MSColors.HighlightQuickCustomizeGradientDark;
                        requestedProps &= ~AppearancePropFlags.BackColor2;
                    }

                    if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) &&
                        !isFloating)
                    {
                        // The gradient runs across the arrangement: a vertically arranged tool
                        // gets a Horizontal gradient, and a horizontal one a Vertical gradient.
                        if (this.IsArrangedVertically)
                            appearance.BackGradientStyle = GradientStyle.Horizontal;
                        else
                            appearance.BackGradientStyle = GradientStyle.Vertical;

                        requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                    }
                }
            }

            if (phaseInfo.Phase == ToolBase.AppearanceResolutionPhase.ToolOwner)
            {
                // The border color and the OfficeXP back color are set whenever they are requested
                // and the tool is open on a toolbar. They do not check HasPropertyBeenSet first.
                if ((requestedProps & AppearancePropFlags.BorderColor) != 0 &&
                    this.OwnerIsToolbarInternal &&
                    areDropDownsVisible &&
                    phaseInfo.Manager.IsNonOffice2000Style)
                {
                    if (phaseInfo.Manager.StyleResolved == ToolbarStyle.OfficeXP)
                        appearance.BorderColor = XPItemColor.MenuDroppedBorder;
                    else
                        appearance.BorderColor = this.ToolbarsManager.MSColors.PopupMenuBorder;
                    requestedProps &= ~AppearancePropFlags.BorderColor;
                }

                if ((requestedProps & AppearancePropFlags.BackColor) != 0 &&
                    this.OwnerIsToolbarInternal &&
                    areDropDownsVisible &&
                    phaseInfo.Manager.StyleResolved == ToolbarStyle.OfficeXP)
                {
                    appearance.BackColor = SystemColors.Control;
                    requestedProps &= ~AppearancePropFlags.BackColor;
                }

                if (phaseInfo.Manager.MSColors != null)
                {
                    // While open, BackColor takes the dark shade and BackColor2 the light one.
                    // When closed, they take the light and dark closed shades in that order. A
                    // closed floating toolbar gets none of these colors.
                    if (areDropDownsVisible)
                    {
                        if ((requestedProps & AppearancePropFlags.BackColor) != 0 &&
                            !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                        {
                            if (isFloating)
                                appearance.BackColor = this.ToolbarsManager.MSColors.QuickCustomizeOpenFloating;
                            else
                                appearance.BackColor = this.ToolbarsManager.MSColors.QuickCustomizeOpenGradientDark;

                            requestedProps &= ~AppearancePropFlags.BackColor;
                        }

                        if ((requestedProps & AppearancePropFlags.BackColor2) != 0 &&
                            !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2) &&
                            !isFloating)
                        {
                            appearance.BackColor2 = this.ToolbarsManager.MSColors.QuickCustomizeOpenGradientLight;
                            requestedProps &= ~AppearancePropFlags.BackColor2;
                        }
                    }
                    else
                    {
                        if ((requestedProps & AppearancePropFlags.BackColor) != 0 &&
                            !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) &&
                            !isFloating)
                        {
                            appearance.BackColor = this.ToolbarsManager.MSColors.QuickCustomizeGradientLight;
                            requestedProps &= ~AppearancePropFlags.BackColor;
                        }

                        if ((requestedProps & AppearancePropFlags.BackColor2) != 0 &&
                            !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2) &&
                            !isFloating)
                        {
                            appearance.BackColor2 = this.ToolbarsManager.MSColors.QuickCustomizeGradientDark;
                            requestedProps &= ~AppearancePropFlags.BackColor2;
                        }
                    }

                    if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) &&
                        !isFloating)
                    {
                        if (this.IsArrangedVertically)
                            appearance.BackGradientStyle = GradientStyle.Horizontal;
                        else
                            appearance.BackGradientStyle = GradientStyle.Vertical;

                        requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                    }

                }
            }

            // Runs last, so the base class sees only the properties still requested after this
            // class has filled in its defaults.
            base.ResolveAppearancePhaseDefaults(ref phaseInfo, ref appearance, ref requestedProps);
        }

        #endregion // ResolveAppearancePhaseDefaults

        #endregion // Protected/Internal

        #region Base class overrides

		#region UIRoleOnMenus
		/// <summary>
		/// Used to resolve Tool Image, BackColor, ForeColor (NonEmbeddable Appearance) from the Tool's StyleSet or appearance.
		/// </summary>
		public override UIRole UIRoleOnMenus
		{
			// Returning null gives the tool no style role on menus.
			get { return null; }
		}
		#endregion

        #region UIRoleOnRibbonGroups
		public override UIRole UIRoleOnRibbonGroups
		{
			// Returning null gives the tool no style role on ribbon groups.
			get { return null; }		
		}
		#endregion

		#region UIRoleOnToolbars

		public override UIRole UIRoleOnToolbars
		{
			get
			{
				// On toolbars, the style role is looked up through the in-control toolbars
				// manager, using the quick-customize toolbar item role.
				return StyleUtils.GetRole( this.ToolbarsManagerInControl, StyleUtils.Role.ToolbarItemQuickCustomize );
			}
		}

		#endregion //UIRoleOnToolbars
		#endregion // Base class overrides
    }
    #endregion // UltraWinToolbars Assembly
}
