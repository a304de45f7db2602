/*
 * Pairs a ribbon item kind with a weakly held target object, such as a tab, tool, ribbon group,
 * ribbon or application menu, and routes accessibility lookup, repainting, activation and
 * deactivation to that target by kind and by runtime type. Because the target is held through a
 * WeakReference, Context becomes null once the target is collected, and each branch then does
 * nothing or returns null. GetToolbarsManager finds the owning manager from whichever target type
 * is present and serves both the accessibility and the activation paths. Equals and GetHashCode
 * let two items with the same kind and the same target be treated as one.
 */
using System;

using System.Diagnostics.CodeAnalysis;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// Identity is the pair of item kind and target; the item never keeps its target alive.
    /// </summary>
    internal class RibbonItem
    {
        /// <summary>
        /// Always assigned in the constructor and read only through Context, which yields null once
        /// the target has been collected.
        /// </summary>
        private WeakReference context;
        private RibbonItemType itemType;

        internal RibbonItem(RibbonItemType type, object context)
        {
            this.itemType = type;
            this.context = new WeakReference(context);
        }

        #region Internal Methods

        internal System.Windows.Forms.AccessibleObject AccessibleObject
        {
            get
            {
                // Each case expects a particular target type; a target of another type, or a
                // collected one, makes the case return null. ApplicationMenu and SystemMenu do not
                // ask the target itself but the manager found by GetToolbarsManager, so their
                // target only needs to be a type that method recognizes.
                switch (this.ItemType)
                {
                    case RibbonItemType.TabItem:
                        {
                            Infragistics.Win.UltraWinTabs.ITabItem tabItem = this.Context as Infragistics.Win.UltraWinTabs.ITabItem;
                            return tabItem != null ? tabItem.AccessibilityObject : null;
                        }

                    case RibbonItemType.TabItemToolbarTool:
                    case RibbonItemType.QatTool:
                    case RibbonItemType.RibbonTool:
                        {
                            ToolBase tool = this.Context as ToolBase;
                            return tool != null ? tool.AccessibilityObject : null;
                        }

                    case RibbonItemType.ApplicationMenu:
                        {
                            UltraToolbarsManager toolbarsManager = this.GetToolbarsManager();
                            if (toolbarsManager != null)
                                return toolbarsManager.Ribbon.ApplicationMenu.ApplicationMenuButtonAccessibilityObject;
                        }
                        break;

                    case RibbonItemType.SystemMenu:
                        {
                            UltraToolbarsManager toolbarsManager = this.GetToolbarsManager();
                            if (toolbarsManager != null && toolbarsManager.CaptionSystemMenu != null)
                                return toolbarsManager.CaptionSystemMenu.AccessibilityObject;
                        }
                        break;

                    case RibbonItemType.RibbonGroupDialogBoxLauncher:
                        {
                            RibbonGroup ribbonGroup = this.Context as RibbonGroup;
                            if (ribbonGroup != null)
                                return ribbonGroup.DialogBoxLauncherAccessiblilityObject;
                        }
                        break;

                    case RibbonItemType.RibbonGroupDropDownButton:
                        {
                            RibbonGroup ribbonGroup = this.Context as RibbonGroup;
                            if (ribbonGroup != null)
                                return ribbonGroup.RibbonGroupButtonAccessiblilityObject;
                        }
                        break;
                }

                return null;
            }
        }

        internal RibbonItemType ItemType
        {
            get { return this.itemType; }
        }

        internal object Context
        {
            get { return this.context == null ? null : this.context.Target; }
        }

        internal void Invalidate()
        {
            // The target's runtime type is tested before the item kind, so a RibbonTab or ToolBase
            // target takes those paths whatever ItemType says; the kind-based branches below are
            // reached only for other targets.
            if (this.Context is RibbonTab)
            {
                RibbonTab tab = this.Context as RibbonTab;
                if (tab != null && tab.Ribbon != null)
                    tab.Ribbon.TabManager.InvalidateTabItem(this.Context as RibbonTab);
            }
            else if (this.Context is ToolBase)
            {
                ToolBase tool = this.Context as ToolBase;

                // The quick customize tool of a top Qat does not have a unique element.
                // It shares the same element with all other top Qat tools, so we must
                // dirty the ribbon caption element to cause the owning Qat to be regenerated.
                if (tool is QatQuickCustomizeTool && ((QuickAccessToolbar)tool.OwningToolbarInternal).Location == QuickAccessToolbarLocation.AboveRibbon)
                {
                    Ribbon ribbon = ((QuickAccessToolbar)tool.OwningToolbarInternal).Ribbon;
                    if (ribbon != null)
                        ribbon.DirtyRibbonCaptionElement();
                }
                else if (tool != null)
                    tool.DirtyOwnerElements();
            }
            else if (this.ItemType == RibbonItemType.ApplicationMenu)
            {
                Ribbon ribbon = this.Context as Ribbon;
                if (ribbon != null)
                    ribbon.InvalidateApplicationMenuButton();
            }
            else if (this.ItemType == RibbonItemType.RibbonGroupDialogBoxLauncher)
            {
                RibbonGroup ribbonGroup = this.Context as RibbonGroup;
                if (ribbonGroup != null)
                    ribbonGroup.InvalidateDialogBoxLauncher();
            }
            else if (this.ItemType == RibbonItemType.RibbonGroupDropDownButton)
            {
                RibbonGroup ribbonGroup = this.Context as RibbonGroup;
                if (ribbonGroup != null)
                    ribbonGroup.InvalidateElements();
            }
            else if (this.ItemType == RibbonItemType.SystemMenu && this.Context is Ribbon)
            {
                // The ribbon caption element contains the system menu button.
                Ribbon ribbon = this.Context as Ribbon;
                if (ribbon != null)
                    ribbon.InvalidateApplicationMenuButton();
            }
        }

        internal void Deactivate()
        {
            this.SetActiveHelper(false);
        }

        internal void Activate()
        {
            this.SetActiveHelper(true);
        }

        #endregion Internal Methods

        #region Private Methods

        /// <summary>
        /// Deactivation removes the target's forced highlight, active-tool state or tab selection;
        /// activation selects or focuses the target, clears the manager's active tool when the
        /// target is not itself a tool, and raises an accessibility focus change.
        /// </summary>
        private void SetActiveHelper(bool isActive)
        {
            if (isActive == false)
            {
                // Launchers and drop-down buttons are recognized by kind first, because their
                // target is a RibbonGroup rather than a tool or a tab.
                if (this.ItemType == RibbonItemType.RibbonGroupDialogBoxLauncher ||
                    this.ItemType == RibbonItemType.RibbonGroupDropDownButton)
                {
                    RibbonGroup ribbonGroup = this.Context as RibbonGroup;
                    if (ribbonGroup != null)
                    {
                        if (this.ItemType == RibbonItemType.RibbonGroupDialogBoxLauncher)
                        {
                            ribbonGroup.SetDialogBoxLauncherForceMouseOver(false);
                        }
                        else
                        {
                            ribbonGroup.SetDropDownButtonForceMouseOver(false);

                            // Leaving the drop-down button also closes the group's popup when it
                            // is open, passing false to CloseDropDown.
                            if (ribbonGroup.IsGroupPopupOpen)
                                ribbonGroup.GroupMenuAgent.CloseDropDown(false);
                        }
                    }
                }
                else if (this.Context is ToolBase)
                {
                    ToolBase tB = this.Context as ToolBase;

                    if (tB != null && 
                        tB.ToolbarsManager != null)
                        tB.ToolbarsManager.InternalSetActiveTool(tB, false, tB.IsToolInEditMode, true);
                }
                else if (this.Context is RibbonTab)
                {
                    RibbonTab tab = this.Context as RibbonTab;
                    Ribbon ribbon = tab != null ? tab.Ribbon : null;

                    // The tab-manager selection is cleared only while the ribbon is minimized the
                    // legacy way and its tab page is not in view; otherwise deactivating a tab
                    // leaves the selection alone.
                    if (ribbon != null &&
                        ribbon.IsMinimized_Legacy == true && 
                        ribbon.IsTabPageInView == false)
                    {
                        ribbon.InitializeTabManagerSelectedTab(null, true);
                    }
                }
            }
            else
            {
                UltraToolbarsManager toolbarsManager = this.GetToolbarsManager();

                if (this.Context is RibbonTab)
                {
                    RibbonTab tab = this.Context as RibbonTab;
                    Ribbon ribbon = tab != null ? tab.Ribbon : null;

                    if (ribbon != null)
                    {
                        if (ribbon.IsMinimized_Legacy == true && 
                            ribbon.IsTabPageInView == false)
                        {
                            // Initialize selected tab with our RibbonTab. Make sure it is expanded if its selected.
                            ribbon.InitializeTabManagerSelectedTab(tab, tab == ribbon.SelectedTab, false);
                        }
                        else
                        {
                            // With the page in view, or the ribbon not minimized, the ribbon's own
                            // SelectedTab is set instead of only the tab manager's selection.
                            ribbon.SelectedTab = tab;

                            // In this case the popup failed to give us the first item when it opened.
                            if (ribbon.IsTabPopupOpen == true && ribbon.TabMenuAgent.ItemWithFocus == null)
                            {
                                ribbon.TabMenuAgent.ItemWithFocus = ribbon.SelectedTab.GetFirstActivatableItem(true);
                            }
                        }

                        // Deactivate the active tool if there is one.
                        toolbarsManager.InternalSetActiveTool(null, false, false, true);
                    }
                }
                else if (this.Context is ToolBase)
                {
                    ToolBase tB = this.Context as ToolBase;

                    if (tB != null && 
                        tB.ToolbarsManager != null)
                    {
                        // The tool is made active first, then scrolled into view, and only then
                        // put into edit mode when CanEnterEditMode allows it.
                        tB.ToolbarsManager.InternalSetActiveTool(tB, true, false, true);
                        tB.BringIntoView();

                        if (tB.CanEnterEditMode)
                            tB.EnterEditMode(false);
                    }
                }
                else
                {
                    // Targets that are neither tabs nor tools cannot be the active tool, so the
                    // manager's active tool is cleared before the target is highlighted.
                    if (toolbarsManager != null)
                        toolbarsManager.InternalSetActiveTool(null, false, false, true);

                    if (this.ItemType == RibbonItemType.RibbonGroupDialogBoxLauncher ||
                        this.ItemType == RibbonItemType.RibbonGroupDropDownButton)
                    {
                        RibbonGroup ribbonGroup = this.Context as RibbonGroup;
                        if (ribbonGroup != null)
                        {
                            if (this.ItemType == RibbonItemType.RibbonGroupDialogBoxLauncher)
                            {
                                ribbonGroup.SetDialogBoxLauncherForceMouseOver(true);
                            }
                            else
                            {
                                // The drop-down button gets forced hot-tracking and its group is
                                // scrolled into view; the dialog box launcher above only gets the
                                // hot-tracking.
                                ribbonGroup.SetDropDownButtonForceMouseOver(true);

                                ribbonGroup.BringIntoView();
                            }

                            toolbarsManager.NotifyAccessibilityFocusChange();
                        }
                    }
                    else if (this.ItemType == RibbonItemType.ApplicationMenu ||
                             this.ItemType == RibbonItemType.SystemMenu)
                    {
                        toolbarsManager.NotifyAccessibilityFocusChange();
                    }
                }
                if (toolbarsManager != null)
                    toolbarsManager.NotifyAccessibilityFocusChange();
            }
        }

        private UltraToolbarsManager GetToolbarsManager()
        {
            // Target types are tested in order; an ApplicationMenuBase reaches its manager through
            // its Ribbon, and any other or collected target gives null.
            if (this.Context is RibbonGroup)
            {
                RibbonGroup ribbonGroup = this.Context as RibbonGroup;
                if (ribbonGroup != null)
                    return ribbonGroup.ToolbarsManager;
            }
            else if (this.Context is Ribbon)
            {
                return ((Ribbon)this.Context).ToolbarsManager;
            }
            else if (this.Context is ToolBase)
            {
                ToolBase tB = this.Context as ToolBase;
                if (tB != null)
                    return tB.ToolbarsManager;
            }
            else if (this.Context is RibbonTab)
            {
                return ((RibbonTab)this.Context).ToolbarsManager;
            }
            else if (this.Context is ApplicationMenuBase)
            {
                return ((ApplicationMenuBase)this.Context).Ribbon.ToolbarsManager;
            }

            return null;
        }

        #region Base Class Overrides
        public override int GetHashCode()
        {
            // Hashes the kind only, so the value stays the same after the weakly held target is
            // collected and stays consistent with Equals, which requires equal kinds.
            return this.itemType.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            RibbonItem ribbonItem = obj as RibbonItem;
            // Equal when the kinds match and the current targets are equal; two items of the same
            // kind whose targets have both been collected compare equal, since both Contexts are
            // null.
            if (ribbonItem != null && ribbonItem.itemType == this.itemType)
                return object.Equals(this.Context, ribbonItem.Context);

            return false;
        }

        public override string ToString()
        {
            if (this.context == null)
                return this.itemType.ToString();

            return this.itemType.ToString() + " - " + this.context.ToString();
        }
        #endregion Base Class Overrides

        #endregion Private Methods
    }
}
