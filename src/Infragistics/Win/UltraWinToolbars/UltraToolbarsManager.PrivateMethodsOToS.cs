/*
 * Partial-class members of the toolbars manager that react to system and window events, route
 * Escape, mnemonic and navigation keys, and persist or repaint the layout. The key handlers always
 * check an active tool editor first, then an open popup, then capture and ribbon focus, so the
 * most nested UI gets the key before the toolbars do. Theme and user-preference handlers marshal
 * themselves onto the dock container's thread before they touch cached fonts, glass or metrics.
 * SetRedraw and ProcessPendingInvalidation work as a pair: redraw is suspended on the container's
 * visible children, then pending MDI-parent paint flags are flushed when redraw resumes.
 */
namespace Infragistics.Win.UltraWinToolbars
{
    using Infragistics.Shared;
    using NativeWindowMethods = Infragistics.Win.NativeWindowMethods;
    using Infragistics.Shared.Serialization;
    using Infragistics.Win;
    using Infragistics.Win.UltraWinDock;
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Configuration;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Security;
    using System.Threading;
    using System.Windows.Forms;

    public partial class UltraToolbarsManager : UltraComponentControlManagerBase, ISupportInitialize, IUltraLicensedComponent, IToolsCollectionOwner, IExtenderProvider, IMessageFilter, IImageListProvider, IPopupItemProvider, IToolbarsManager, ICodeDomSerializableEX, ICodeDomSerializable, IValidatorClient, IPersistComponentSettings, IHandleUserPreferenceChanged, Infragistics.Win.Notifications.INotificationBadgeSettingsOwner
    {
        /// <summary>
        /// Runs once per hook, because it removes itself from the sending form's Deactivate event.
        /// If the manager's form is still active, it hooks the owned-form Deactivate event again;
        /// otherwise CheckActiveForm recomputes the active state.
        /// </summary>
        private void OnOwnedFormDeactivate(object sender, EventArgs e)
        {
            Form form = sender as Form;
            if (form != null)
            {
                form.Deactivate -= new EventHandler(this.OnOwnedFormDeactivate);
            }
            this.activeOwnedForm = null;
            this.InvalidateActiveTaskPaneToolbar();
            if (this.IsFormActiveInternal)
            {
                this.HookOwnedFormDeactivateEvent();
            }
            else
            {
                this.CheckActiveForm();
            }
        }

        private void OnThemeChanged(object sender, EventArgs e)
        {
            // Theme notifications can arrive on another thread, so the handler re-posts itself to
            // the container's thread. Control.Invoke with an EventHandler supplies the sender and
            // empty event args. Any failure while marshalling is swallowed and the theme change is
            // ignored.
            if ((this.DockWithinContainer != null) && this.DockWithinContainer.InvokeRequired)
            {
                try
                {
                    this.DockWithinContainer.Invoke(new EventHandler(this.OnThemeChanged));
                }
                catch
                {
                }
            }
            else
            {
                // The cached 2003-style menu expand button is disposed and cleared so a later use
                // cannot draw with images from the old theme.
                if (this.menuExpandButton2003 != null)
                {
                    this.menuExpandButton2003.Dispose();
                    this.menuExpandButton2003 = null;
                }
                // Custom glass areas depend on the theme, so a top-level form has its handle
                // recreated to rebuild the frame. MDI children and design mode are skipped.
                if (!this.DesignMode && (this.IsGlassSupported && ToolbarsManagerUtilities.ShouldToolbarsManagerRenderCustomGlassArea(this.CurrentFormDisplayStyle)))
                {
                    Form dockWithinContainer = this.dockWithinContainer as Form;
                    if ((dockWithinContainer != null) && !dockWithinContainer.IsMdiChild)
                    {
                        ForceRecreateHandle(dockWithinContainer);
                    }
                }
            }
        }

        private void OnUserPreferenceChanged(object sender, UserPreferenceChangedEventArgs e)
        {
            // Only Window-category changes matter here. Any other category leaves fonts and
            // metrics untouched.
            if (e.Category == UserPreferenceCategory.Window)
            {
                Control control = this.DockWithinContainer;
                if (control != null)
                {
                    // Invoke passes the original sender and args so the re-entered call on the
                    // container's thread takes the same path. Whether the invoke succeeds or
                    // fails, the off-thread call returns without doing the work.
                    if (control.InvokeRequired)
                    {
                        try
                        {
                            UserPreferenceChangedEventHandler method = new UserPreferenceChangedEventHandler(this.OnUserPreferenceChanged);
                            control.Invoke(method, new object[] { sender, e });
                            return;
                        }
                        catch
                        {
                            return;
                        }
                    }
                    // With a container, the menu font cache is cleared and every ribbon metric,
                    // the tab manager font and each tab's metrics are dirtied. The elements are
                    // then dirtied and the form border style is resynchronized, so the next layout
                    // picks up the new system settings.
                    this.menuFont = null;
                    if (this.ribbon != null)
                    {
                        this.ribbon.Metrics.Dirty(Infragistics.Win.UltraWinToolbars.Ribbon.RibbonMetricsFlags.UserPreferenceChanged);
                        this.ribbon.DirtyTabManager(Infragistics.Win.UltraWinToolbars.Ribbon.TabManagerChangeType.Font);
                        for (int i = 0; i < this.ribbon.Tabs.Count; i++)
                        {
                            this.ribbon.Tabs[i].DirtyAllMetrics();
                        }
                    }
                    this.DirtyAllElements();
                    this.SynchronizeToolbarFormBorderStyle();
                }
                else
                {
                    // Without a dock container there is nothing to relayout, so the current system
                    // menu font is just stored.
                    this.menuFont = SystemInformation.MenuFont;
                }
            }
        }

        /// <summary>
        /// Static handler: a General-category change clears the shared cache of the
        /// accesskey-underline setting for all managers.
        /// </summary>
        private static void OnUserPreferenceChanging(object obj, UserPreferenceChangingEventArgs e)
        {
            if (e.Category == UserPreferenceCategory.General)
            {
                menuAccessKeysUnderlinedCache = null;
            }
        }

        /// <summary>
        /// Convenience overload that requires the manager's form to be active.
        /// </summary>
        internal bool ProcessEscapeKey(bool passToPopupContainer)
        {
            return this.ProcessEscapeKey(passToPopupContainer, true);
        }

        /// <summary>
        /// Returns true only when Escape was consumed. The checks run in a fixed order: inactive
        /// form, toolbar drag, in-place editor, open popup, capture owner, ribbon focus. A false
        /// result lets the key continue to the focused control.
        /// </summary>
        internal bool ProcessEscapeKey(bool passToPopupContainer, bool ensureFormIsActive)
        {
            if (ensureFormIsActive && !this.IsFormActiveInternal)
            {
                return false;
            }
            if (this.toolbarBeingDragged != null)
            {
                return false;
            }
            if (this.toolBeingEdited != null)
            {
                EmbeddableEditorBase editor = this.toolBeingEdited.Editor;
                if (editor != null)
                {
                    // If the editor treats Escape as an input key, or the caller wants it passed
                    // to a popup container, the key goes to the editor or container instead.
                    if (editor.IsInputKey(Keys.Escape))
                    {
                        return false;
                    }
                    if (passToPopupContainer)
                    {
                        return false;
                    }
                    // Escape unwinds one level at a time. An open editor drop-down is closed
                    // first, and only a second Escape leaves edit mode, with false arguments to
                    // ExitEditMode.
                    if (editor.IsInEditMode)
                    {
                        this.OnProcessEscapeKey();
                        if (editor.IsDroppedDown)
                        {
                            editor.CloseUp();
                            return true;
                        }
                        this.toolBeingEdited.ExitEditMode(false, false);
                        return true;
                    }
                }
            }
            PopupControlBase currentPopupControl = this.CurrentPopupControl;
            if (currentPopupControl != null)
            {
                PopupControlContainerAgent menuAgent = currentPopupControl.MenuAgent as PopupControlContainerAgent;
                // When the popup is a control container that holds focus and the key must pass to
                // it, this block is skipped. Control then falls through to the ribbon-focus check
                // below, not to the capture branch.
                if (!(passToPopupContainer && ToolbarsManagerUtilities.ContainsFocus(menuAgent)))
                {
                    this.OnProcessEscapeKey();
                    MenuAgentBase popupMenuAgent = currentPopupControl.MenuAgent;
                    PopupToolBase popupTool = null;
                    if (popupMenuAgent is PopupToolAgentBase)
                    {
                        popupTool = ((PopupToolAgentBase)popupMenuAgent).PopupTool;
                    }
                    // allowToolbarCaptureRelease is false only while the drop-down closes, and the
                    // finally block restores it even if CloseDropDown throws.
                    this.allowToolbarCaptureRelease = false;
                    try
                    {
                        popupMenuAgent.CloseDropDown(false);
                    }
                    finally
                    {
                        this.allowToolbarCaptureRelease = true;
                    }
                    // Focus returns to whatever opened the popup. For a toolbar owner, auto
                    // drop-down is turned off and the tool stays active. If that toolbar is no
                    // longer visible and still holds capture, capture is cleared.
                    if ((popupTool != null) && popupTool.OwnerIsToolbarInternal)
                    {
                        popupTool.OwningToolbarInternal.AutoDropDownMode = false;
                        this.InternalSetActiveTool(popupTool.ToolBeingDisplayed, true, false);
                        if (!popupTool.OwningToolbarInternal.VisibleResolved && (this.ToolOwnerWithCapture == popupTool.OwningToolbarInternal))
                        {
                            this.ToolOwnerWithCapture = null;
                        }
                    }
                    else if (((popupTool != null) && popupTool.OwnerIsMenu) && popupTool.OwningMenu.IsOpen)
                    {
                        MenuAgentBase owningMenuAgent = popupTool.OwningMenu.MenuAgent;
                        MenuItemBase menuItemFromTool = null;
                        if (owningMenuAgent != null)
                        {
                            menuItemFromTool = owningMenuAgent.GetMenuItemFromTool(popupTool);
                        }
                        if (menuItemFromTool != null)
                        {
                            menuItemFromTool.Activate();
                        }
                    }
                    else if (((popupTool != null) && popupTool.OwnerIsApplicationMenuArea) && popupTool.OwningApplicationMenuArea.ApplicationMenu.IsOpen)
                    {
                        MenuAgentBase applicationMenuAgent = popupTool.OwningApplicationMenuArea.ApplicationMenu.MenuAgent;
                        MenuItemBase applicationMenuItem = null;
                        if (applicationMenuAgent != null)
                        {
                            applicationMenuItem = applicationMenuAgent.GetMenuItemFromTool(popupTool);
                        }
                        if (applicationMenuItem != null)
                        {
                            applicationMenuItem.Activate();
                        }
                    }
                    else
                    {
                        // A popup with no known owner simply clears the active tool.
                        this.InternalSetActiveTool(null, false, true);
                    }
                    return true;
                }
            }
            else if (this.ToolOwnerWithCapture != null)
            {
                this.OnProcessEscapeKey();
                this.toolOwnerWithCapture = null;
                if (this.activeTool != null)
                {
                    this.InternalSetActiveTool(null, false, false);
                }
                this.ExitHotkeyMode(false);
                return true;
            }
            if (this.ObjectWithFocus is Ribbon)
            {
                this.OnProcessEscapeKey();
                this.ClearRibbonItemWithFocus();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Handles an accelerator character. Returns false while key tips are shown, or while an
        /// editor is editing and Alt alone is not held, so the editor receives the character.
        /// </summary>
        internal bool ProcessMnemonic(char charCode)
        {
            if (!this.IsFormActiveInternal)
            {
                return false;
            }
            if (this.AreKeyTipsShown)
            {
                return false;
            }
            if (this.toolBeingEdited != null)
            {
                EmbeddableEditorBase editor = this.toolBeingEdited.Editor;
                if (((editor != null) && editor.IsInEditMode) && (Control.ModifierKeys != Keys.Alt))
                {
                    return false;
                }
            }
            PopupControlBase currentPopupControl = this.CurrentPopupControl;
            if (currentPopupControl != null)
            {
                // An open popup owns mnemonics entirely and its agent's result is returned
                // directly.
                return currentPopupControl.MenuAgent.ProcessMnemonic(charCode);
            }
            List<IProcessMnemonic> toolsThatMatch = null;
            List<RibbonGroup> groupsThatMatch = null;
            List<RibbonTab> tabsThatMatch = null;
            // With Alt or Shift+Alt held, every toolbar and the ribbon's tools, groups and tabs
            // are searched. Without a modifier, only the current capture owner is searched, and
            // nothing happens if none has capture.
            if ((Control.ModifierKeys == Keys.Alt) || (Control.ModifierKeys == (Keys.Shift | Keys.Alt)))
            {
                toolsThatMatch = new List<IProcessMnemonic>();
                foreach (UltraToolbar toolbar in this.Toolbars)
                {
                    toolbar.GetToolsThatMatchMnemonic(charCode, toolsThatMatch);
                }
                if (this.ribbon != null)
                {
                    this.ribbon.GetToolsThatMatchMnemonic(charCode, toolsThatMatch);
                    groupsThatMatch = new List<RibbonGroup>();
                    tabsThatMatch = new List<RibbonTab>();
                    this.ribbon.GetGroupsThatMatchMnemonic(charCode, groupsThatMatch);
                    this.ribbon.GetTabsThatMatchMnemonic(charCode, tabsThatMatch);
                }
            }
            else
            {
                if ((this.ToolOwnerWithCapture == null) && (this.CurrentPopupControl == null))
                {
                    return false;
                }
                toolsThatMatch = new List<IProcessMnemonic>();
                if (this.ToolbarWithCapture != null)
                {
                    this.ToolbarWithCapture.GetToolsThatMatchMnemonic(charCode, toolsThatMatch);
                }
                else if (this.RibbonGroupWithCapture != null)
                {
                    this.RibbonGroupWithCapture.GetToolsThatMatchMnemonic(charCode, toolsThatMatch);
                }
                else if (this.ToolOwnerWithCapture is RibbonTab)
                {
                    ((RibbonTab)this.ToolOwnerWithCapture).GetToolsThatMatchMnemonic(charCode, toolsThatMatch);
                }
            }
            // All matches are counted together so tools, groups and tabs cycle as one sequence.
            // For example, 2 tools, 1 group and 1 tab give totalMatchingItems 4. Tools are tried
            // first, and groups or tabs only get the key when the tool step returns false.
            int matchCount = toolsThatMatch.Count;
            int groupCount = ((groupsThatMatch != null) ? groupsThatMatch.Count : 0);
            matchCount += groupCount;
            int tabCount = (tabsThatMatch != null) ? tabsThatMatch.Count : 0;
            int totalMatchingItems = matchCount + tabCount;
            return (this.ProcessMnemonicForTools(toolsThatMatch, totalMatchingItems) || (this.ProcessMnemonicForGroups(groupsThatMatch) || this.ProcessMnemonicForTabs(tabsThatMatch)));
        }

        /// <summary>
        /// Only the first matching group is used: it becomes the capture owner and then handles the
        /// mnemonic itself.
        /// </summary>
        internal bool ProcessMnemonicForGroups(List<RibbonGroup> groupsForThisMnemonic)
        {
            if ((groupsForThisMnemonic != null) && (groupsForThisMnemonic.Count > 0))
            {
                RibbonGroup group = groupsForThisMnemonic[0];
                this.ToolOwnerWithCapture = group;
                return group.OnMnemonicPressed();
            }
            return false;
        }

        /// <summary>
        /// Cycles through matching tabs. The loop stops before the last entry, so selecting after
        /// the last tab wraps to index 0. For example, with tabs [A,B,C] and B selected, index
        /// becomes 2 and C is selected; with C selected, the loop never matches and A is selected.
        /// </summary>
        internal bool ProcessMnemonicForTabs(List<RibbonTab> tabsForThisMnemonic)
        {
            if (((this.ribbon != null) && (tabsForThisMnemonic != null)) && (tabsForThisMnemonic.Count > 0))
            {
                int index = 0;
                if (this.ribbon.SelectedTab != null)
                {
                    for (int i = 0; i < (tabsForThisMnemonic.Count - 1); i++)
                    {
                        if (tabsForThisMnemonic[i] == this.ribbon.SelectedTab)
                        {
                            index = i + 1;
                            break;
                        }
                    }
                }
                RibbonTab tab = tabsForThisMnemonic[index];
                this.ribbon.SetSelectedTab(tab, true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// A single match across all kinds runs that tool's mnemonic action directly. Several
        /// matches enter hotkey mode and move activation to the next match after the active one.
        /// </summary>
        internal bool ProcessMnemonicForTools(List<IProcessMnemonic> toolsForThisMnemonic, int totalMatchingItems)
        {
            if (toolsForThisMnemonic.Count > 0)
            {
                if (totalMatchingItems == 1)
                {
                    return toolsForThisMnemonic[0].ProcessMnemonic();
                }
                this.EnterHotkeyMode();
                int index = 0;
                for (int i = 0; i < toolsForThisMnemonic.Count; i++)
                {
                    if (toolsForThisMnemonic[i].IsActive)
                    {
                        index = i + 1;
                        break;
                    }
                }
                // Wraps when the active tool is the last of all matches. For example, with 2 tools
                // and 1 tab (total 3) and the second tool active, index is 2. That is neither 3
                // nor less than 2, so false is returned and ProcessMnemonic moves on to the tab.
                if (index == totalMatchingItems)
                {
                    index = 0;
                }
                if (index < toolsForThisMnemonic.Count)
                {
                    return toolsForThisMnemonic[index].Activate();
                }
            }
            return false;
        }

        /// <summary>
        /// Convenience overload that requires the manager's form to be active.
        /// </summary>
        internal bool ProcessNavigationKey(Keys keyCode, bool passToPopupContainer)
        {
            return this.ProcessNavigationKey(keyCode, passToPopupContainer, true);
        }

        /// <summary>
        /// Returns true when the manager consumed the navigation key. The editor is checked first,
        /// then an open popup, then Ctrl+Tab, ribbon focus, and finally the toolbar that owns the
        /// focused tool.
        /// </summary>
        internal bool ProcessNavigationKey(Keys keyCode, bool passToPopupContainer, bool ensureFormIsActive)
        {
            if (ensureFormIsActive && !this.IsFormActiveInternal)
            {
                return false;
            }
            if (this.toolBeingEdited != null)
            {
                EmbeddableEditorBase editor = this.toolBeingEdited.Editor;
                if (editor != null)
                {
                    // Editors judge input keys with the modifiers included, so Shift+Tab and Tab
                    // can be treated differently.
                    Keys keys = keyCode | Control.ModifierKeys;
                    if (editor.IsInputKey(keys))
                    {
                        // An editor that cannot take focus never sees real key messages, so a
                        // synthetic KeyDown is forwarded and its Handled flag decides. A focusable
                        // editor gets the key through normal focus routing.
                        if (!editor.CanFocus)
                        {
                            KeyEventArgs e = new KeyEventArgs(keys);
                            this.ForwardKeyDownToEditor(e);
                            return e.Handled;
                        }
                        return false;
                    }
                    // Space and Return, and Tab on a ribbon-group tool when no ribbon object has
                    // focus, are left unhandled so the edit control or form can act on them.
                    if (((keyCode == Keys.Space) || (keyCode == Keys.Return)) || (((keyCode == Keys.Tab) && this.toolBeingEdited.OwnerIsRibbonGroup) && (this.ObjectWithFocus == null)))
                    {
                        return false;
                    }
                }
            }
            PopupControlBase currentPopupControl = this.CurrentPopupControl;
            ToolBase toolWithFocus = this.ToolWithFocus;
            if (currentPopupControl != null)
            {
                // When keys should pass to a popup control container that is open and holds focus,
                // false is returned so the hosted control navigates itself. The focused tool is
                // checked first, then the popup tool behind the agent.
                if (passToPopupContainer)
                {
                    PopupControlContainerToolBase underlyingTool = null;
                    if (toolWithFocus != null)
                    {
                        underlyingTool = toolWithFocus.UnderlyingTool as PopupControlContainerToolBase;
                    }
                    if ((underlyingTool == null) && (currentPopupControl.MenuAgent != null))
                    {
                        PopupToolBase popupTool = currentPopupControl.MenuAgent.PopupTool;
                        if ((popupTool != null) && popupTool.IsControlContainer)
                        {
                            underlyingTool = popupTool.UnderlyingTool as PopupControlContainerToolBase;
                        }
                    }
                    if ((underlyingTool != null) && underlyingTool.IsOpen)
                    {
                        PopupControlContainerAgent menuAgent = currentPopupControl.MenuAgent as PopupControlContainerAgent;
                        if (ToolbarsManagerUtilities.ContainsFocus(menuAgent))
                        {
                            return false;
                        }
                    }
                }
                bool handled = true;
                QuickCustomizeAgentBase quickCustomizeAgent = currentPopupControl.MenuAgent as QuickCustomizeAgentBase;
                // The quick-customize menu's bumped-tools toolbar navigates only while no menu
                // item in it is active; otherwise the agent handles the key.
                if (((quickCustomizeAgent != null) && (quickCustomizeAgent.BumpedToolsToolbar != null)) && (quickCustomizeAgent.ActiveMenuItem == null))
                {
                    handled = quickCustomizeAgent.BumpedToolsToolbar.ProcessNavigationKey(toolWithFocus, keyCode);
                }
                else
                {
                    bool useToolbarNavigation = false;
                    // For toolbar-style popups, such as a popup toolbar, the key may go to the
                    // popup's own toolbar instead of the menu agent. The popup does not count as
                    // toolbar-style when it was opened from an open menu with a different style,
                    // or from an open application menu.
                    if ((quickCustomizeAgent == null) && (currentPopupControl.MenuAgent.PopupStyle == PopupStyle.Toolbar) && (currentPopupControl.MenuAgent.PopupTool != null) && (currentPopupControl.MenuAgent.PopupTool.PopupToolbar != null))
                    {
                        PopupToolBase popupTool = currentPopupControl.MenuAgent.PopupTool;
                        bool isToolbarPopup = true;
                        if (popupTool.OwnerIsMenuInternal && popupTool.OwningMenuInternal.IsMenuAgentCreated && popupTool.OwningMenuInternal.IsOpen && (popupTool.OwningMenuInternal.MenuAgent.PopupStyle != PopupStyle.Toolbar))
                        {
                            isToolbarPopup = false;
                        }
                        else if (popupTool.OwnerIsApplicationMenuArea && popupTool.OwningApplicationMenuArea.ApplicationMenu.IsOpen)
                        {
                            isToolbarPopup = false;
                        }
                        if (isToolbarPopup)
                        {
                            // In a toolbar-style popup, if focus is on the tool that opened the
                            // popup, only Down, Up and Tab move into the popup toolbar; with any
                            // other focus, all keys do. For a menu-hosted popup, only Right, or
                            // Tab from the opening tool, enters the toolbar.
                            if ((toolWithFocus != null) && (popupTool == toolWithFocus.UnderlyingTool))
                            {
                                useToolbarNavigation = (keyCode == Keys.Down) || (keyCode == Keys.Up) || (keyCode == Keys.Tab);
                            }
                            else
                            {
                                useToolbarNavigation = true;
                            }
                        }
                        else if (((toolWithFocus != null) && (popupTool == toolWithFocus.UnderlyingTool)) && ((keyCode == Keys.Right) || (keyCode == Keys.Tab)))
                        {
                            useToolbarNavigation = true;
                        }
                        else
                        {
                            useToolbarNavigation = keyCode == Keys.Right;
                        }
                    }
                    if (useToolbarNavigation)
                    {
                        handled = currentPopupControl.MenuAgent.PopupTool.PopupToolbar.ProcessNavigationKey(toolWithFocus, keyCode);
                    }
                    else
                    {
                        handled = currentPopupControl.MenuAgent.ProcessNavigationKey(keyCode);
                    }
                }
                // If the key was unhandled and not meant for a popup container, an open control
                // container that holds focus still takes precedence and the key is released.
                if (!(handled || (passToPopupContainer || (currentPopupControl == null))))
                {
                    PopupControlContainerToolBase containerTool = null;
                    if (toolWithFocus != null)
                    {
                        containerTool = toolWithFocus.UnderlyingTool as PopupControlContainerToolBase;
                    }
                    else if (currentPopupControl.MenuAgent != null)
                    {
                        PopupToolBase agentPopupTool = currentPopupControl.MenuAgent.PopupTool;
                        if ((agentPopupTool != null) && agentPopupTool.IsControlContainer)
                        {
                            containerTool = agentPopupTool.UnderlyingTool as PopupControlContainerToolBase;
                        }
                    }
                    if ((containerTool != null) && containerTool.IsOpen)
                    {
                        PopupControlContainerAgent containerAgent = currentPopupControl.MenuAgent as PopupControlContainerAgent;
                        if (ToolbarsManagerUtilities.ContainsFocus(containerAgent))
                        {
                            return false;
                        }
                    }
                }
                bool result = true;
                // An unhandled key is still consumed unless the agent's ShouldHandleNavigationKey
                // says otherwise, so keys do not leak to the form behind an open popup.
                if (!((handled || (currentPopupControl == null)) || (currentPopupControl.MenuAgent == null)))
                {
                    return currentPopupControl.MenuAgent.ShouldHandleNavigationKey(keyCode);
                }
                return result;
            }
            if (keyCode == Keys.Tab)
            {
                Keys modifierKeys = Control.ModifierKeys;
                // Ctrl+Tab and Ctrl+Shift+Tab try manager-level navigation first; if that does not
                // handle it, processing continues below.
                if ((modifierKeys == Keys.Control) || (modifierKeys == (Keys.Shift | Keys.Control)))
                {
                    if (this.ProcessCtrlTabNavigation())
                    {
                        return true;
                    }
                }
            }
            if (this.ObjectWithFocus is Ribbon)
            {
                return this.Ribbon.ProcessNavigationKey(keyCode);
            }
            // Toolbar navigation applies only when the focused tool's own popup is closed; an open
            // popup would have been handled above.
            if ((toolWithFocus != null) && toolWithFocus.OwnerIsToolbarInternal)
            {
                PopupToolBase popupTool = toolWithFocus.PopupTool;
                if ((popupTool == null) || !popupTool.IsOpen)
                {
                    return toolWithFocus.OwningToolbarInternal.ProcessNavigationKey(toolWithFocus, keyCode);
                }
            }
            return false;
        }

        /// <summary>
        /// Applies paint work deferred for the MDI parent. Nothing runs while MDI-parent paint
        /// processing is prevented, and the flags stay queued for a later call.
        /// </summary>
        private void ProcessPendingInvalidation()
        {
            if ((this.mdiParentInvalidateFlags != WmPaintEvents.None) && !this.PreventMdiParentPaintProcessing)
            {
                // The flags are copied and cleared before redrawing, so invalidations raised
                // during the redraw are queued again rather than lost.
                WmPaintEvents mdiParentInvalidateFlags = this.mdiParentInvalidateFlags;
                this.mdiParentInvalidateFlags = WmPaintEvents.None;
                if ((this.mdiClientSubClasser != null) && (this.DockWithinContainer != null))
                {
                    try
                    {
                        IntPtr hwnd = this.MdiParentHandle;
                        if (IntPtr.Zero != hwnd)
                        {
                            // The redraw always uses a base flag, adds one bit when a non-client
                            // paint is pending and another when a background erase is pending, and
                            // goes to the MDI parent window. A missing subclasser, container or
                            // handle skips it.
                            uint uiFlags = 1;
                            if ((mdiParentInvalidateFlags & WmPaintEvents.WM_NCPAINT) == WmPaintEvents.WM_NCPAINT)
                            {
                                uiFlags |= 0x400;
                            }
                            if ((mdiParentInvalidateFlags & WmPaintEvents.WM_ERASEBKGND) == WmPaintEvents.WM_ERASEBKGND)
                            {
                                uiFlags |= 4;
                            }
                            NativeWindowMethods.RedrawWindowApi(hwnd, IntPtr.Zero, IntPtr.Zero, uiFlags);
                        }
                    }
                    catch (SecurityException)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Runs before a mouse-down is dispatched. A click outside the active toolbar UI releases
        /// capture and deactivates the active tool, as a click outside a Windows menu would.
        /// </summary>
        private void ProcessPreMouseDown(ref Message msg)
        {
            if ((this.ToolOwnerWithCapture == null) || this.IsDesignMode)
            {
                return;
            }
            Form form = this.FindForm();
            if (form == null)
            {
                return;
            }
            // Only clicks on controls owned by this thread are considered, since the parent chain
            // is walked directly.
            Control control = ToolbarsManagerUtilities.ControlFromChildHandle(msg.HWnd);
            if ((control == null) || control.InvokeRequired)
            {
                return;
            }
            Form clickedForm = null;
            UltraToolbarsDockArea area = null;
            // The walk goes up the parent chain and ends at the first dock area or form. If it
            // ends without a form, including when it stops at a dock area, nothing changes.
            for (; (clickedForm == null) && (area == null) && (control != null); control = ToolbarsManagerUtilities.GetParent(control))
            {
                if (area == null)
                {
                    area = control as UltraToolbarsDockArea;
                }
                clickedForm = control as Form;
                if (clickedForm != null)
                {
                    break;
                }
            }
            if (clickedForm == null)
            {
                return;
            }
            // A click deactivates only when it lands in the manager's form, one of its MDI
            // children, or a form it owns. An owned form can veto through
            // IOwnedFormToolbarsShouldDeactivateActiveTool. An owned form without that interface
            // is left alone when DisposableObject.HasSamePublicKey returns true for its type.
            if ((clickedForm != form) && (ToolbarsManagerUtilities.GetMdiParent(clickedForm) != form))
            {
                if (ToolbarsManagerUtilities.GetOwner(clickedForm) != form)
                {
                    return;
                }
                IOwnedFormToolbarsShouldDeactivateActiveTool deactivateQuery = clickedForm as IOwnedFormToolbarsShouldDeactivateActiveTool;
                if (deactivateQuery != null)
                {
                    if (!deactivateQuery.ShouldDeactivateActiveTool)
                    {
                        return;
                    }
                }
                else if (DisposableObject.HasSamePublicKey(clickedForm.GetType()))
                {
                    return;
                }
            }
            if ((area != null) && (area == this.GetToolbarDockArea(this.ToolbarWithCapture)))
            {
                return;
            }
            // Capture is released before the active tool is cleared. An in-place edit is forced to
            // end first so its value is not left half-committed.
            this.ToolOwnerWithCapture = null;
            if (this.activeTool != null)
            {
                if (this.toolBeingEdited != null)
                {
                    this.ForceExitEditMode();
                }
                this.InternalSetActiveTool(null, false, true);
            }
        }

        /// <summary>
        /// After a tools collection changes, every open drop-down built from it is refreshed. The
        /// checks are independent, so more than one refresh can run for the same owner.
        /// </summary>
        private static void RefreshToolCollectionDropDownContents(ToolsCollectionBase tools)
        {
            // IsSubclassOf excludes the exact PopupToolBase type and matches only derived tool
            // types.
            if (tools.Owner.GetType().IsSubclassOf(typeof(PopupToolBase)))
            {
                ((PopupToolBase)tools.Owner).RefreshDropDownContents();
            }
            if (tools.OwnerIsApplicationMenuArea)
            {
                tools.OwningApplicationMenuArea.ApplicationMenu.RefreshDropDownContents();
            }
            if (tools.OwnerIsBackStageMenuArea)
            {
                tools.OwningBackStageArea.ApplicationMenu2010.RefreshDropDownContents();
            }
            if (tools.Owner is UltraTaskPaneToolbar)
            {
                ((UltraTaskPaneToolbar)tools.Owner).NavigationMenuTool.RefreshDropDownContents();
            }
            // The exact-type test leaves out derived toolbars such as the task pane toolbar, which
            // is handled above. A popup-type toolbar refreshes its tearaway tool's drop-down
            // instead.
            if ((tools.Owner.GetType() == typeof(UltraToolbar)) && (((UltraToolbar)tools.Owner).ToolbarType == ToolbarType.Popup))
            {
                TearawayToolBase underlyingTool = ((UltraToolbar)tools.Owner).TearawayToolOwner.UnderlyingTool as TearawayToolBase;
                if (underlyingTool != null)
                {
                    underlyingTool.RefreshDropDownContents();
                }
            }
        }

        /// <summary>
        /// Registers the dock container as a docking-area parent with DockingAreaManager; nothing
        /// happens without a container.
        /// </summary>
        private void RegisterDockWithinContainer()
        {
            if (this.dockWithinContainer != null)
            {
                DockingAreaManager.RegisterDockingAreaParent(this.dockWithinContainer);
            }
        }

        /// <summary>
        /// Adds a tool type to the shared ToolTypes registry. Registering the same ID with the same
        /// provider again returns true. A different provider throws, and an entry that is not a
        /// ToolDefinition returns false.
        /// </summary>
        private static bool RegisterToolType(IToolProvider toolProvider, Guid toolID, string customizerDisplayName, string instanceNameBase, bool isCustom)
        {
            if (ToolTypes.Contains(toolID))
            {
                ToolDefinition definition = ToolTypes[toolID] as ToolDefinition;
                if (definition != null)
                {
                    if (definition.ToolProvider != toolProvider)
                    {
                        throw new InvalidOperationException("Tool ID already registered by another tool provider!");
                    }
                    return true;
                }
                return false;
            }
            if (toolProvider == null)
            {
                throw new ArgumentException("ToolProvider is null!  You must supply a reference to an object that implemenets IToolProvider.");
            }
            // A missing instance-name base rejects registration without throwing. A missing
            // display name falls back to the GUID's string form.
            if (ToolbarsManagerUtilities.IsNullOrEmpty(instanceNameBase))
            {
                return false;
            }
            if (ToolbarsManagerUtilities.IsNullOrEmpty(customizerDisplayName))
            {
                customizerDisplayName = toolID.ToString();
            }
            // Only the insertion itself is locked on the shared table. Spaces are removed from the
            // name base, so "My Tool" becomes "MyTool".
            Monitor.Enter(ToolTypes);
            try
            {
                ToolTypes.Add(toolID, new ToolDefinition(toolProvider, toolID, customizerDisplayName, instanceNameBase.Replace(" ", ""), isCustom));
            }
            finally
            {
                Monitor.Exit(ToolTypes);
            }
            return true;
        }

        /// <summary>
        /// Extending the frame by zero margins removes the glass area. The glass flag and stored
        /// extension height are reset so they no longer describe an extended frame. In design mode
        /// the call returns early and the flag stays set.
        /// </summary>
        private void RemoveGlass(IntPtr handle)
        {
            if (this.haveExtendedGlass && !handle.Equals(IntPtr.Zero))
            {
                if (this.DesignMode)
                {
                    return;
                }
                NativeWindowMethods.MARGINS structure = new NativeWindowMethods.MARGINS(0, 0, 0, 0);
                NativeWindowMethods.DwmExtendFrameIntoClientAreaApi(handle, ref structure);
                this.haveExtendedGlass = false;
                this.lastGlassExtensionHeight = -1;
            }
        }

        /// <summary>
        /// The Disposed handler is removed together with the list entry, so a later disposal does
        /// not call back for a form that is no longer tracked.
        /// </summary>
        private void RemoveMaximizedMdiChildForm(Form form)
        {
            if ((form != null) && (this.maximizedMdiChildren != null))
            {
                form.Disposed -= new EventHandler(this.OnMaximizedMdiChildFormDisposed);
                this.maximizedMdiChildren.Remove(form);
            }
        }

        /// <summary>
        /// The active flag is cleared only when removal succeeds. Any exception is swallowed and
        /// leaves the flag set, so a later call tries again.
        /// </summary>
        internal void RemoveMessageFilter()
        {
            if (this.messageFilterActive)
            {
                try
                {
                    MessageFilterManager.RemoveManager(this);
                    this.messageFilterActive = false;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Covers the four fixed dock areas and then every floating window. When taking ownership,
        /// child elements are verified first so the hosted controls' elements exist before
        /// reparenting.
        /// </summary>
        private void ReparentContainedControls(bool takeOwnership)
        {
            for (int i = 0; i < 4; i++)
            {
                if (this.dockAreas[i] != null)
                {
                    if (takeOwnership)
                    {
                        this.dockAreas[i].ControlElement.VerifyChildElements(true);
                    }
                    this.dockAreas[i].ReparentContainedControls(takeOwnership);
                }
            }
            if (this.floatingWindows != null)
            {
                foreach (FloatingToolbarWindowBase floatingWindow in this.floatingWindows)
                {
                    if (takeOwnership)
                    {
                        floatingWindow.DockArea.ControlElement.VerifyChildElements(true);
                    }
                    floatingWindow.DockArea.ReparentContainedControls(takeOwnership);
                }
            }
        }

        private void ResetDockContainerRedrawState()
        {
            this.SetRedraw(true);
        }

        /// <summary>
        /// Toggling Enabled off and on makes each floating window reapply its enabled state, while
        /// the surrounding update block holds off intermediate repaints.
        /// </summary>
        private void ResetFloatingWindowsEnabledState()
        {
            this.BeginUpdate();
            foreach (FloatingToolbarWindowBase floatingWindow in this.FloatingWindows)
            {
                floatingWindow.Enabled = false;
                floatingWindow.Enabled = true;
            }
            this.EndUpdate();
        }

        /// <summary>
        /// The saveCustomizations flag travels as the StreamingContext's additional state so
        /// serializers can read it. Simple assembly style writes assembly names without version
        /// details.
        /// </summary>
        private void SaveAsBinaryHelper(Stream stream, bool saveCustomizations)
        {
            UsingBinaryFormat = true;
            StreamingContext context = new StreamingContext(StreamingContextStates.Persistence, saveCustomizations);
            BinaryFormatter formatter = new BinaryFormatter(null, context) {
                AssemblyFormat = FormatterAssemblyStyle.Simple
            };
            IFormatter persistFormatter = formatter;
            this.SaveHelper(stream, persistFormatter);
        }

        private void SaveHelper(Stream stream, IFormatter formatter)
        {
            // Live floating-window positions and sizes are copied into their toolbars first,
            // because only the toolbars are serialized.
            if (this.floatingWindows != null)
            {
                foreach (FloatingToolbarWindowBase floatingWindow in this.floatingWindows)
                {
                    floatingWindow.Toolbar.InternalSetFloatingLocation(floatingWindow.Location);
                    floatingWindow.Toolbar.InternalSetFloatingSize(floatingWindow.DockArea.Size);
                }
            }
            UltraToolbarsStreamer graph = new UltraToolbarsStreamer(this);
            try
            {
                // Any serializer failure is rethrown as an ApplicationException that keeps the
                // original as its inner exception.
                formatter.Serialize(stream, graph);
            }
            catch (Exception innerException)
            {
                throw new ApplicationException(SR.GetString(SR.GetString("LE_V2_Exception_109")), innerException);
            }
        }

        /// <summary>
        /// The capture flag and the dialog's capture are changed together. With no customize
        /// dialog, neither changes.
        /// </summary>
        private void SetCustomizeDialogCapture(bool setOn)
        {
            if (this.customizeDialog != null)
            {
                this.customizeDialogHasCapture = setOn;
                this.customizeDialog.SetCapture(this.customizeDialogHasCapture);
            }
        }

        /// <summary>
        /// HookActiveMdiChildEvents runs on every call, even for the same form. Layout and Closed
        /// handlers move from the previous child to the new one only when the child changes, so
        /// they are never attached twice. Passing null detaches them.
        /// </summary>
        private void SetNonManagedActiveMdiChildForm(Form childForm)
        {
            this.HookActiveMdiChildEvents(childForm);
            if (childForm != this.nonManagedActiveMdiChildForm)
            {
                if (this.nonManagedActiveMdiChildForm != null)
                {
                    this.nonManagedActiveMdiChildForm.Layout -= new LayoutEventHandler(this.OnFormLayout);
                    this.nonManagedActiveMdiChildForm.Closed -= new EventHandler(this.OnMdiChildFormClosed);
                }
                this.nonManagedActiveMdiChildForm = childForm;
                if (this.nonManagedActiveMdiChildForm != null)
                {
                    this.nonManagedActiveMdiChildForm.Layout += new LayoutEventHandler(this.OnFormLayout);
                    this.nonManagedActiveMdiChildForm.Closed += new EventHandler(this.OnMdiChildFormClosed);
                }
            }
        }

        /// <summary>
        /// Suspends or resumes painting on each visible child of the dock container; reading Handle
        /// there can create a handle that did not exist yet. setRedrawPending records that painting
        /// is suspended. Pending MDI-parent invalidation is then flushed, and on resume the whole
        /// container is redrawn with one combined flag set. A SecurityException ends the work
        /// silently.
        /// </summary>
        private void SetRedraw(bool setRedrawOn)
        {
            if (this.DockWithinContainer != null)
            {
                try
                {
                    foreach (Control control in this.DockWithinContainer.Controls)
                    {
                        if (control.Visible)
                        {
                            IntPtr hWnd = control.Handle;
                            int msg = 11;
                            IntPtr wParam = setRedrawOn ? NativeWindowMethods.TRUE : NativeWindowMethods.FALSE;
                            NativeWindowMethods.SendMessageApi(hWnd, msg, wParam, IntPtr.Zero);
                        }
                    }
                    this.setRedrawPending = !setRedrawOn;
                    this.ProcessPendingInvalidation();
                    if (setRedrawOn)
                    {
                        NativeWindowMethods.RedrawWindowApi(this.DockWithinContainer.Handle, IntPtr.Zero, IntPtr.Zero, 0x787);
                    }
                }
                catch (SecurityException)
                {
                }
            }
        }
    }
}
