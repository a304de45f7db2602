/*
 * Menu agent shared by drop-downs that belong to a popup tool. It holds the tool passed to its
 * constructor and forwards image list, border overlap and appearance requests to that tool and to
 * its toolbars manager. On the drop-down side, DropDownBegin tells the manager's popup manager
 * that the popup opened and repaints the parent menu item, while DropDownFailed and OnPopupClosed
 * tell it that the popup closed. Animation state is read from, and written to, whichever toolbar
 * or menu owns the tool. When the tool sits on the backstage, animation is off and the open state
 * comes from the backstage manager.
 */
namespace Infragistics.Win.UltraWinToolbars
{
    using Infragistics.Shared;
    using Infragistics.Win;
    using System;
    using System.Security;
    using System.Windows.Forms;
    using System.Diagnostics;
    using Infragistics.Win.AppStyling;

    internal abstract class PopupToolAgentBase : MenuAgentBase
    {
        private PopupToolBase popupTool;
        /// <summary>
        /// Null until InternalSetSourceControl assigns it; nothing else in this class sets it.
        /// </summary>
        private Control sourceControl;

        #region Constructor

        /// <summary>
        /// The base constructor dereferences popupTool before the field is assigned, so a null tool
        /// fails here.
        /// </summary>
        public PopupToolAgentBase(PopupToolBase popupTool)
            : base(popupTool.ToolbarsManagerInControl)
        {
            this.popupTool = popupTool;
        }

        #endregion Constructor

        #region Base Class Overrides

        #region DrawInterruptedBorders

        protected internal override bool DrawInterruptedBorders
        {
            get { return this.PopupTool.OverlapMenuBorders; }
        }

        #endregion DrawInterruptedBorders

        #region DropDownBegin

        protected override void DropDownBegin()
        {
            // Registers the open popup first, then repaints the owning menu item without walking
            // further up the chain.
            this.ToolbarsManager.PopupManager.PopupOpened(this, this.PopupTool);
            this.InvalidateParentMenuItem();
        }

        #endregion DropDownBegin

        #region DropDownFailed

        protected override void DropDownFailed()
        {
            // Undoes the registration made in DropDownBegin when the drop-down could not be shown.
            this.ToolbarsManager.PopupManager.PopupClosed(this, this.PopupTool);
        }

        #endregion DropDownFailed

        #region GetImageList

        protected internal override ImageList GetImageList(object context)
        {
            return this.PopupTool.ImageList;
        }

        #endregion GetImageList

        #region IsMenuAnimationActive

        protected internal override bool IsMenuAnimationActive
        {
            get
            {
                // The backstage test runs before the style test, so a backstage tool never
                // animates, even under Office2000.
                if (this.IsOnBackStage)
                    return false;

                if (this.ToolbarsManager.StyleResolved == ToolbarStyle.Office2000)
                    return true;

                // For other styles the owner's flag decides: a toolbar's IsMenuAnimationActive or
                // a menu's IsSubMenuAnimationActive.
                if (this.PopupTool.OwnerIsToolbarInternal)
                    return this.PopupTool.OwningToolbarInternal.IsMenuAnimationActive;
                if (this.PopupTool.OwnerIsMenuInternal)
                    return this.PopupTool.OwningMenuInternal.IsSubMenuAnimationActive;

                // Unknown parent type; fall back to animating.
                Debug.Assert(false, "Unexpected parent type!");
                return true;
            }
            set
            {
                // Unlike the getter, this ignores backstage and style. If the owner is neither a
                // toolbar nor a menu, the value is dropped.
                if (this.PopupTool.OwnerIsToolbarInternal)
                    this.PopupTool.OwningToolbarInternal.IsMenuAnimationActive = value;
                else
                if (this.PopupTool.OwnerIsMenuInternal)
                    this.PopupTool.OwningMenuInternal.IsSubMenuAnimationActive = value;
            }
        }

        #endregion IsMenuAnimationActive

        #region IsOpen

        internal override bool IsOpen
        {
            get
            {
                // On the backstage, open means the backstage manager holds this tool. It is false
                // when no backstage manager exists, and base IsOpen is not consulted.
                if ( this.IsOnBackStage )
                {
                    ApplicationMenu2010 appMenu = this.ToolbarsManager.Ribbon.ApplicationMenu2010;
                    return appMenu.HasBackStageManager && appMenu.BackStageManager.ContainsTool( this.PopupTool );
                }

                return base.IsOpen;
            }
        }

        #endregion // IsOpen

        #region OnMenuItemActivated

        protected internal override void OnMenuItemActivated(MenuItemBase item)
        {
            base.OnMenuItemActivated(item);
            // A recursive repaint, so every ancestor popup agent's item updates for the newly
            // activated item.
            this.InvalidateParentMenuItem(true);
        }

        #endregion OnMenuItemActivated

        #region OnPopupClosed

        protected internal override void OnPopupClosed(object sender, EventArgs e)
        {
            // Order: repaint the parent item, clear a quick-customize tool's active state, report
            // the close, turn sub-menu animation back on for the tool, and only then run base
            // handling.
            this.InvalidateParentMenuItem();

            // Reset the active tool when the popup of a quick customize tool is closed,
            // since the quick customize tool would otherwise remain the active tool.
            //
            if (this.PopupTool is QuickCustomizeToolBase)
                this.ResetActiveTool();

            this.ToolbarsManager.PopupManager.PopupClosed(this, this.PopupTool);

            this.PopupTool.IsSubMenuAnimationActive = true;

            base.OnPopupClosed(sender, e);
        }

        #endregion OnPopupClosed

        #region PopupTool

        protected internal override PopupToolBase PopupTool
        {
            get { return this.popupTool; }
        }

        #endregion PopupTool

        #region ResolveMenuAppearance

        protected internal override void ResolveMenuAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, object ocntext)
        {
            // The context argument is ignored; the manager resolves the popup appearance using
            // this agent's UIRole.
            this.ToolbarsManager.ResolvePopupAppearance(this.PopupTool, this.UIRole, ref appearance, ref requestedProps);
        }

        #endregion ResolveMenuAppearance

        #region ShowSupplementalDropShadows
        protected override bool ShowSupplementalDropShadows
        {
            get
            {
                if (base.ShowSupplementalDropShadows)
                {
                    // Menu-owned popups get no supplemental shadows, even when the base would
                    // allow them.
                    return this.PopupTool.OwnerIsToolbarInternal;
                }

                return false;
            }
        }
        #endregion //ShowSupplementalDropShadows
        #endregion Base Class Overrides

        #region Properties

        #region SourceControl
        internal Control SourceControl
        {
            get { return this.sourceControl; }
        }
        #endregion //SourceControl

        #region IsOnBackStage

        internal bool IsOnBackStage
        {
            get
            {
                // Guards callers such as IsOpen and IsMenuAnimationActive when no tool is set.
                if (this.PopupTool == null)
                    return false;

                return this.PopupTool.IsOnBackStage;
            }
        }
        #endregion //IsOnBackStage

        #endregion //Properties


        #region Methods
        internal void InternalSetSourceControl( Control sourceControl )
        {
            this.sourceControl = sourceControl;
        }

        #region InvalidateParentMenuItem

        internal void InvalidateParentMenuItem()
        {
            this.InvalidateParentMenuItem(false);
        }

        internal void InvalidateParentMenuItem(bool recursive)
        {
            // Menu ownership and application-menu-area ownership are tested independently, so if
            // both hold, both parent agents are repainted.
            if (this.PopupTool != null && this.PopupTool.OwnerIsMenu)
            {
                MenuAgentBase parentMenuAgent = this.PopupTool.OwningMenu.MenuAgent;
                this.InvalidateParentMenuItem(recursive, parentMenuAgent);
            }
            if (this.PopupTool != null && this.PopupTool.OwnerIsApplicationMenuArea)
            {
                MenuAgentBase parentMenuAgent = PopupTool.OwningApplicationMenuArea.ApplicationMenu.MenuAgent;
                this.InvalidateParentMenuItem(recursive, parentMenuAgent);
            }
        }

        private void InvalidateParentMenuItem(bool recursive, MenuAgentBase agent)
        {
            // If the agent, the item or its element is missing, nothing is invalidated at this
            // level.
            MenuItemBase parentMenuItem = (agent != null) ? agent.GetMenuItemFromTool(this.PopupTool) : null;
            UIElement parentMenuItemElement = (parentMenuItem != null) ? parentMenuItem.UIElement : null;

            if (parentMenuItemElement != null)
                parentMenuItemElement.Invalidate(false);

            // Recursion continues only while the parent agent is itself a popup agent and stops at
            // any other agent type.
            if (recursive && agent is PopupToolAgentBase)
            {
                (agent as PopupToolAgentBase).InvalidateParentMenuItem(recursive);
            }
        }
        #endregion InvalidateParentMenuItem

        #endregion Methods

        #region ResetActiveTool

        private void ResetActiveTool()
        {
            if (this.PopupTool != null
                && this.ToolbarsManager != null && this.ToolbarsManager.ActiveTool == this.PopupTool)
            {
                UIElement uiElement = this.PopupTool.UIElement;
                ControlUIElementBase ctrlUiElem = uiElement != null ? uiElement.ControlElement : null;
                UIElement lastMouseEnterElem = ctrlUiElem != null ? ctrlUiElem.LastElementEntered : null;

                // True when the element the mouse last entered is the tool's element or lies
                // inside it, such as the tool's own text or image part.
                bool mouseInsideToolOnLastEnterElement = lastMouseEnterElem != null && (lastMouseEnterElem == uiElement || lastMouseEnterElem.HasAncestor(uiElement));

                // If mouse is inside the tool's ui element, then don't reset the active tool.
                // 
                if (false == mouseInsideToolOnLastEnterElement)
                {
                    // Clears the active tool and repaints the element so it drops its active look.
                    this.ToolbarsManager.InternalSetActiveTool(null, false, false);

                    if (uiElement != null)
                        uiElement.Invalidate();
                }
            }
        }

        #endregion // ResetActiveTool
    }
}
