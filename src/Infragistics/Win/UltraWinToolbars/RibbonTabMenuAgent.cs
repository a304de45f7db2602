/*
 * Shows the selected tab's page of a minimized ribbon as a popup, and fires the tab drop-down,
 * after drop-down and close-up events around it. Tab is read from the ribbon's SelectedTab on
 * every access rather than stored, so the agent follows the current selection. Dropping down is
 * allowed only while the ribbon reports IsMinimized_Legacy and a tab is selected; the popup is
 * sized to the ribbon's container width and tab page height. Keyboard handling moves focus among
 * the tab's items and routes mnemonics across tools, groups and tabs of the whole ribbon.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
    internal class RibbonTabMenuAgent : RibbonMenuAgentBase
    {
        #region Member Variables

        /// <summary>
        /// Set once in the constructor; every size, metric and navigation call goes through it.
        /// </summary>
        private Ribbon ribbon;
        #endregion

        internal RibbonTabMenuAgent(Ribbon ribbon)
            : base(ribbon.ToolbarsManager)
        { 
            this.ribbon = ribbon; 
        }

        #region Properties

        internal Ribbon Ribbon
        {
            get { return this.ribbon; }
        }

        internal RibbonTab Tab
        {
            // May be null when no tab is selected; OkToDropDown checks this before a drop-down
            // starts.
            get { return this.ribbon.SelectedTab; }
        }

        #endregion Properties

        #region Overrides

        #region AfterDropDown

        protected internal override void AfterDropDown()
        {
            // Fired before we call base since the base will create the drop shadows 
            // and it seems that the after operation should come after the after we create.
            //
            this.ToolbarsManager.FireEvent(ToolbarEventIds.AfterRibbonTabDropDown, new RibbonTabEventArgs(this.Tab));

            base.AfterDropDown();
        }

        #endregion AfterDropDown

        #region BeforeDropDown

        protected internal override void BeforeDropDown(ref bool cancel)
        {
            // The event always fires, but its Cancel value is honoured only when
            // EnforceOffice2007Resolution is false. Otherwise the drop-down proceeds regardless.
            BeforeRibbonTabDropDownEventArgs args = new BeforeRibbonTabDropDownEventArgs(this.Tab);
            this.ToolbarsManager.FireEvent(ToolbarEventIds.BeforeRibbonTabDropDown, args);

            // If we are emulating Office 2007 then the active tab has to be
            // the tab it was when we initiated the drop down.
            //
            if (!this.ToolbarsManager.EnforceOffice2007Resolution)
                cancel = args.Cancel;

            if (!cancel)
            {
                // Temporarily adjust the height to be normal so the
                // drop down is calculated correctly.
                //
                if (this.ribbon.IsMinimized_Legacy)
                    this.ribbon.OnBeforeTabMenuDropDown();

                if (null != this.Tab)
                    this.Tab.BringIntoView();
            }

            // The base still clears the active tool and can still set cancel in edit mode after
            // the ribbon has been prepared above.
            base.BeforeDropDown(ref cancel);
        }

        #endregion BeforeDropDown

        #region CalculateRequiredDropDownSize

        internal override void CalculateRequiredDropDownSize(out Size minSize, out Size preferredMinSize, out Size preferredSize, out Size maxSize)
        {
            // All sizes except the minimum are the same. With a container extent of 800 and a tab
            // page height of 94, the preferred, preferred-minimum and maximum sizes are all
            // 800x94, and the minimum is empty.
            Size size = new Size(this.ribbon.RibbonContainerExtent, this.ribbon.Metrics.TabPageHeight);
            minSize = Size.Empty;
            maxSize = size;
            preferredSize = preferredMinSize = size;
        }

        #endregion CalculateRequiredDropDownSize

        #region ContainsTool

        internal override bool ContainsTool(ToolBase tool)
        {
            // A root tool belongs to this menu only when it is the dialog box launcher tool of one
            // of the selected tab's groups.
            if (tool != null && tool.IsRootTool)
            {
                for (int i = 0, count = this.Tab.Groups.Count; i < count; i++)
                {
                    // Use the tab group dialog box tool
                    if (this.Tab.Groups[i].DialogBoxLauncherTool == tool)
                        return true;
                }
            }

            // A tool owned by a ribbon group belongs when it lies within the selected tab; any
            // other tool, and null, gives false.
            if (tool != null && tool.OwnerIsRibbonGroup)
            {
                return tool.IsWithinOwner(this.Tab);
            }
            return false;
        }

        #endregion ContainsTool

        #region DropDownBorderStyle

        protected internal override UIElementBorderStyle BorderStyleRegion
        {
            get
            {
                // Taken from the ribbon metrics, so the base shapes the popup to match the tab
                // page border.
                return this.ribbon.Metrics.TabPageBorderStyle;
            }
        }

        #endregion DropDownBorderStyle

        #region OkToDrop

        protected internal override bool OkToDropDown
        {
            get
            {
                // False with no selected tab; otherwise it follows the ribbon's legacy minimized
                // state.
                if (null != this.Tab)
                    return this.ribbon.IsMinimized_Legacy;

                return false;
            }
        }

        #endregion OkToDrop

        #region OnPopupClosed

        protected internal override void OnPopupClosed(object sender, EventArgs e)
        {
            base.OnPopupClosed(sender, e);

            // Runs after the base has already run PerformCleanup. Dirtying the tab area's child
            // elements makes it rebuild them for the closed state.
            UIElement tabAreaElement = this.Ribbon.GetRibbonElement(typeof(Infragistics.Win.UltraWinToolbars.RibbonTabAreaUIElement));

            if (null != tabAreaElement)
                tabAreaElement.DirtyChildElements(true);

            if (null != this.ToolbarsManager)
                this.ToolbarsManager.FireEvent(ToolbarEventIds.AfterRibbonTabCloseUp, new RibbonTabEventArgs(this.Tab));
        }

        #endregion OnPopupClosed

        #region PerformCleanup

        internal override void PerformCleanup()
        {
            base.PerformCleanup();

            // RootToolOwner is Tab, so the base has usually released this capture already; this
            // repeats the same check.
            if (this.ToolbarsManager.ToolOwnerWithCapture == this.Tab)
                this.ToolbarsManager.ToolOwnerWithCapture = null;

            // Runs on close, failed drop-down and cancelled pending drop-down alike, since all
            // three reach PerformCleanup.
            this.Ribbon.OnAfterTabMenuCloseUp();
        }

        #endregion PerformCleanup

        #region ProcessMnemonic

        protected internal override bool ProcessMnemonic(char charCode)
        {
            // Matches are gathered from the whole ribbon, not just the dropped-down tab.
            List<IProcessMnemonic> processMnemonicTools = new List<IProcessMnemonic>();
            ribbon.GetToolsThatMatchMnemonic(charCode, processMnemonicTools);

            List<RibbonGroup> processMnemonicGroups = new List<RibbonGroup>();
            ribbon.GetGroupsThatMatchMnemonic(charCode, processMnemonicGroups);

            List<RibbonTab> processMnemonicTabs = new List<RibbonTab>();
            ribbon.GetTabsThatMatchMnemonic(charCode, processMnemonicTabs);

            // Only the tool step receives the combined count. If a character matches two tools and
            // one tab, it gets 3.
            int totalMatches = processMnemonicTools.Count + processMnemonicGroups.Count + processMnemonicTabs.Count;

            if (this.ToolbarsManager.ProcessMnemonicForTools(processMnemonicTools, totalMatches))
                return true;

            // Groups and then tabs are tried only when no tool handled the character; the first
            // step that handles it wins.
            if (this.ToolbarsManager.ProcessMnemonicForGroups(processMnemonicGroups))
                return true;

            return this.ToolbarsManager.ProcessMnemonicForTabs(processMnemonicTabs);
        }

        #endregion ProcessMnemonic

        #region ProcessNavigationKey

        protected internal override bool ProcessNavigationKey(System.Windows.Forms.Keys keyCode)
        {
            switch (keyCode)
            {
                case Keys.Tab:
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                    RibbonItem currentItem = this.ItemWithFocus;

                    // A focused tool outside the current tab is treated as if nothing had focus.
                    if (null != currentItem && currentItem.Context is ToolBase && !((ToolBase)currentItem.Context).IsWithinOwner(this.Tab))
                        currentItem = null;

                    if (null == currentItem)
                    {
                        // With nothing focused, Tab or Down moves focus to the tab's first
                        // activatable item. Up, Left and Right are passed to the ribbon's own
                        // navigation instead.
                        if (keyCode == Keys.Tab || keyCode == Keys.Down)
                        {
                            this.ItemWithFocus = this.Tab.GetFirstActivatableItem(true);
                            return true;
                        }
                        else
                            return this.ribbon.ProcessNavigationKey(keyCode);
                    }

                    RibbonLayoutItemDirection direction = Ribbon.GetDirection(keyCode);

                    // A direction of -1 routes the move through the ribbon's ProcessTabKey within
                    // this tab; any other direction uses RibbonTab.ProcessArrowKey.
                    if (direction == (RibbonLayoutItemDirection)(-1))
                    {
                        RibbonItem itemWithFocus = this.ribbon.ProcessTabKey(currentItem, this.Tab);

                        if (null == itemWithFocus && direction == RibbonLayoutItemDirection.Left)
                            itemWithFocus = currentItem;

                        // A null result clears focus through the setter, which deactivates the
                        // previous item.
                        this.ItemWithFocus = itemWithFocus;
                    }
                    else
                    {
                        RibbonItem itemWithFocus = RibbonTab.ProcessArrowKey(keyCode, currentItem);

                        if (null == itemWithFocus && keyCode == Keys.Up)
                            itemWithFocus = null;

                        this.ItemWithFocus = itemWithFocus;
                    }

                    // Once an item had focus, these keys are consumed even if no new item was
                    // found.
                    return true;
                case Keys.Enter:
                case Keys.Space:
                    {
                        if (null != this.ItemWithFocus)
                        {
                            RibbonItemType itemType = this.ItemWithFocus.ItemType;

                            // Only a group drop-down button is handled here, by dropping its group
                            // down. Tools and dialog box launchers fall to the base, which invokes
                            // enabled tools on Enter or Space.
                            if (itemType == RibbonItemType.RibbonGroupDropDownButton)
                            {
                                RibbonGroup group = this.ItemWithFocus.Context as RibbonGroup;

                                if (null != group)
                                {
                                    group.DropDown();
                                    return true;
                                }
                            }
                        }
                    }
                    break;
            }

            return base.ProcessNavigationKey(keyCode);
        }

        #endregion ProcessNavigationKey

        #region RootToolOwner

        protected override object RootToolOwner
        {
            // Tracks the selected tab, so capture is released for whichever tab is current at
            // cleanup time.
            get { return this.Tab; }
        }

        #endregion RootToolOwner

        internal override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                UltraToolbarsManager manager = this.ToolbarsManager;
                // Null when there is no manager; otherwise the tab page drop-down role resolved
                // against that manager.
                return manager == null ? null : StyleUtils.GetRole(manager, StyleUtils.Role.RibbonTabPageDropDown);
            }
        }

        #endregion Overrides
    }
}
