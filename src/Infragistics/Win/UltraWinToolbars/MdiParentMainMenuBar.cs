/*
 * Implements the main menu bar of an MDI parent form as a toolbar with fixed behaviour: it can't
 * be customized, dragged or cloned, and its dock area is the ribbon's container. Settings changes
 * are forwarded to listeners as a change of the bar's Settings property. Accessibility calls
 * (parent, navigation and client notifications) are routed through that dock area. When the
 * toolbars manager has a system menu and an MDI child is active, the bar lazily creates and caches
 * close, minimize and restore system-action tools and reports whether the system menu is shown and
 * how much room it needs.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.UIAutomation;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;
using System.Drawing.Imaging;
using System.Windows.Automation.Provider;
using Infragistics.Win.Misc;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Main menu bar of an MDI parent form. It has no menu items and only hosts tools.
	/// </summary>
    internal class MdiParentMainMenuBar : UltraToolbarBase
    {
        /// <summary>
        /// Command identifiers handed to each SystemActionTool, named after the Windows system
        /// commands for closing, minimizing and restoring a window.
        /// </summary>
        private const int SC_CLOSE = 0xF060;
        private const int SC_MINIMIZE = 0xF020;
        private const int SC_RESTORE = 0xF120;

        /// <summary>
        /// Owning manager; cleared on dispose, after which the system-menu tool getters return null
        /// instead of creating tools.
        /// </summary>
        private UltraToolbarsManager toolbarsManager;

        /// <summary>
        /// Created in the constructor and owned by this bar; OnDispose unhooks, disposes and clears
        /// it.
        /// </summary>
        private MdiParentMainMenuBarSettings settings;

        /// <summary>
        /// Created on first request by the matching getter and then reused; disposed in OnDispose.
        /// </summary>
        private SystemActionTool closeWindowTool;
        private SystemActionTool restoreWindowTool;
        private SystemActionTool minimizeWindowTool;

        internal MdiParentMainMenuBar(UltraToolbarsManager toolbarsManager)
        {
            this.toolbarsManager = toolbarsManager;
            this.settings = new MdiParentMainMenuBarSettings(this);
            // This subscription is what routes settings changes into OnSubObjectPropChanged, which
            // republishes them as a Settings change.
            this.settings.SubObjectPropChanged += new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
        }

        internal override bool AllowCustomizeResolved
        {
            get { return false; } // Never allow the main menu bar to be customized
        }


        #region Misc Overrides
        //
        #region OnDispose
        //
        /// <summary>
        /// Handles cleanup associated with disposing of this object.
        /// </summary>
        protected override void OnDispose()
        {
            if (this.settings != null)
            {
                // Unhooking before Dispose keeps the settings from reporting back to this bar
                // while it is being torn down.
                this.settings.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
                this.settings.Dispose();
                this.settings = null;
            }

            
            if (this.closeWindowTool != null)
            {
                this.closeWindowTool.Dispose();
                this.closeWindowTool = null;
            }

            if (this.restoreWindowTool != null)
            {
                this.restoreWindowTool.Dispose();
                this.restoreWindowTool = null;
            }

            if (this.minimizeWindowTool != null)
            {
                this.minimizeWindowTool.Dispose();
                this.minimizeWindowTool = null;
            }

            // With the manager cleared, the CloseWindowTool, MinimizeWindowTool and
            // RestoreWindowTool getters return null at their first check rather than recreating
            // tools.
            this.toolbarsManager = null;

            base.OnDispose();
        }
        #endregion //OnDispose

        #region OnSubObjectPropChanged
        /// <summary>
        /// Reports a change of the bar's settings as a change of its Settings.
        /// </summary>
        protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            // A change coming from this bar's own settings is reported under PropertyIds.Settings
            // and does not reach the base handling; changes from any other sub-object go to the
            // base class.
            if (propChange.Source == this.settings)
            {
                this.NotifyPropChange(PropertyIds.Settings, propChange);
                return;
            }

            base.OnSubObjectPropChanged(propChange);
        }
        #endregion //OnSubObjectPropChanged
        //
        #endregion //Misc Overrides

        #region Base class overrides
        #region ToolbarsManager
        //
        /// <summary>
        /// Returns the UltraToolbarsManager to which the Toolbar belongs to
        /// </summary>
        public override UltraToolbarsManager ToolbarsManager
        {
            get
            {
                return this.toolbarsManager;
            }
        }
        #endregion ToolbarsManager

        #region UIRole
        /// <summary>
        /// Returns the UIRole associated with the toolbar.
        /// </summary>
        public override UIRole UIRole
        {
            // The role is looked up from the manager each time, not cached.
            get { return StyleUtils.GetRole(this.toolbarsManager, StyleUtils.Role.MdiParentMenuBar); }
        }
        #endregion //UIRole

        #region AccessibleParent
        /// <summary>
        /// Returns an AccessibleObject that represents the parent of this control.
        /// </summary>
        internal override System.Windows.Forms.AccessibleObject AccessibleParent
        {
            get
            {
                UltraToolbarsDockArea dockArea = this.DockArea;

                // With no dock area there is no accessible parent, so null is returned.
                return dockArea != null ? dockArea.AccessibilityObject : null;
            }
        }
        #endregion //AccessibleParent

        #region CanBeDragged
        /// <summary>
        /// Returns true if the toolbar can be dragged.
        /// </summary>
        internal override bool CanBeDragged
        {
            get { return false; }
        }
        #endregion //CanBeDragged

        #region SettingsInternal
        internal override ToolbarSettingsBase SettingsInternal
        {
            get
            {
                return this.settings;
            }
        }
        #endregion //SettingsInternal

        #region IsMainMenuBarInternal
        internal override bool IsMainMenuBarInternal
        {
            get
            {
                return true;
            }
        }
        #endregion //IsMainMenuBarInternal

        #region ToolbarType
        internal override ToolbarType ToolbarType
        {
            get { return ToolbarType.MdiParentMenuBar; }
        }
        #endregion //ToolbarType

        #region UIElementType
        internal override Type UIElementType
        {
            get { return typeof(ToolbarUIElement); }
        }
        #endregion //UIElementType
      
        #region AccessibilityNotifyClientsInternal (Method)

        internal override void AccessibilityNotifyClientsInternal(AccessibleEvents accEvent, int childID)
        {
            UltraToolbarsDockArea dockArea = this.DockArea;

            // Notifications are dropped silently when there is no dock area.
            if (null != dockArea)
                dockArea.AccessibilityNotifyClientsInternal(accEvent, childID);
        }

        #endregion AccessibilityNotifyClientsInternal (Method)	

        #region Clone (method)
        internal override UltraToolbarBase Clone()
        {
            // Cloning this bar isn't supported; any caller gets a NotSupportedException.
            throw new NotSupportedException();
        }
        #endregion //Clone (method)

        #region Navigate (Method)

        internal override AccessibleObject Navigate(AccessibleNavigation navdir)
        {
            UltraToolbarsDockArea dockArea = this.DockArea;

            // Navigation is delegated to the dock area, which knows this bar's neighbours; null
            // when there is no dock area.
            return null != dockArea
                ? dockArea.NavigateToolbar(this, navdir)
                : null;
        }
		#endregion Navigate (Method)
        #endregion //Base class overrides

        #region SystemMenu related

        #region CloseWindowTool
        /// <summary>
        /// Needs both a manager and a system menu; when either is missing it returns null without
        /// creating a tool. Unlike the minimize and restore tools, it does not depend on the active
        /// MDI child's state.
        /// </summary>
        internal override SystemActionTool CloseWindowTool
        {
            get
            {
                if (null == this.ToolbarsManager)
                    return null;

                if (null == this.ToolbarsManager.SystemMenu)
                    return null;

                if (this.closeWindowTool == null)
                {
                    // Created once and cached, so later calls return the same instance until the
                    // bar is disposed.
                    this.closeWindowTool = new SystemActionTool(String.Empty, this, SC_CLOSE, false, null);
                }

                return this.closeWindowTool;
            }
        }
        #endregion //CloseWindowTool

        #region MinimizeWindowTool
        internal override SystemActionTool MinimizeWindowTool
        {
            get
            {
                if (null == this.ToolbarsManager)
                    return null;

                if (null == this.ToolbarsManager.SystemMenu)
                    return null;

                // Returned only when the active MDI child is maximized and shows at least one of
                // the minimize and maximize boxes. For example, a maximized child with MinimizeBox
                // false and MaximizeBox true still gets the tool, while one with both false gets
                // null.
                if (null == this.ToolbarsManager.ActiveMdiChildForm ||
                     this.ToolbarsManager.ActiveMdiChildForm.WindowState != FormWindowState.Maximized ||
                    (!this.ToolbarsManager.ActiveMdiChildForm.MinimizeBox && !this.ToolbarsManager.ActiveMdiChildForm.MaximizeBox))
                    return null;

                if (this.minimizeWindowTool == null)
                {
                    this.minimizeWindowTool = new SystemActionTool(String.Empty, this, SC_MINIMIZE, false, null);

                }

                return this.minimizeWindowTool;
            }
        }
        #endregion //MinimizeWindowTool

        #region RestoreWindowTool
        internal override SystemActionTool RestoreWindowTool
        {
            get
            {
                if (null == this.ToolbarsManager)
                    return null;

                if (null == this.ToolbarsManager.SystemMenu)
                    return null;

                // Same gate as MinimizeWindowTool: an active, maximized MDI child with a minimize
                // or maximize box; otherwise null.
                if (null == this.ToolbarsManager.ActiveMdiChildForm ||
                    this.ToolbarsManager.ActiveMdiChildForm.WindowState != FormWindowState.Maximized ||
                    (!this.ToolbarsManager.ActiveMdiChildForm.MinimizeBox && !this.ToolbarsManager.ActiveMdiChildForm.MaximizeBox))
                    return null;

                if (this.restoreWindowTool == null)
                {
                    this.restoreWindowTool = new SystemActionTool(String.Empty, this, SC_RESTORE, false, null);

                }

                return this.restoreWindowTool;
            }
        }
        #endregion //RestoreWindowTool
	
        #region ShowSystemMenu
        /// <summary>
        /// Returns true if the system menu should be shown.
        /// </summary>
        internal override bool ShowSystemMenu
        {
            get
            {
                // Hidden while the manager is customizing, when no MDI child is active, or when
                // the manager has chosen a different toolbar to host the system menu.
                if (this.ToolbarsManager == null || this.ToolbarsManager.Customizing ||
                    this.ToolbarsManager.ActiveMdiChildForm == null ||
                    this.ToolbarsManager.SystemMenuToolbar != this)
                    return false;

                return this.ToolbarsManager.SystemMenu != null;                    
            }
        }
        #endregion //ShowSystemMenu

        #region SystemMenuToolSize
        internal override System.Drawing.Size SystemMenuToolSize
        {
            get
            {
                // Returning Size.Empty when the system menu isn't shown means no room is reserved
                // for it in layout.
                if (!this.ShowSystemMenu)
                    return Size.Empty;

                // Reaching here means ShowSystemMenu was true, which already checked that the
                // manager and its SystemMenu are non-null.
                return this.ToolbarsManager.SystemMenu.CalculateLogicalSizeOfToolInstanceHelper();
            }
        }
        #endregion //SystemMenuToolSize
	
        #endregion //SystemMenu related

        #region DockArea
        internal UltraToolbarsDockArea DockArea
        {
            // The bar always lives in the ribbon's container, so every accessibility call above
            // goes through it.
            get { return this.toolbarsManager.Ribbon.RibbonContainer; }
        }
    	#endregion //DockArea	
    }
}
