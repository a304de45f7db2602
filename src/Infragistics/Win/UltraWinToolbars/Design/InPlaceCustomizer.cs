/*
 * Designer customizer that adds selection tracking and keyboard deletion to InPlaceCustomizerBase.
 * Each click override records the clicked ribbon, gallery, toolbar or tool object in
 * LastSelectedObject and then calls the base. While a context menu for a manager-owned tool is
 * open, it takes the designer's Delete, arrow, cancel and default-action key commands out of
 * IMenuCommandService so those keys reach the keyboard hook, and puts them back when the menu
 * closes. A drag does the same for Delete and cancel only, restoring them in DragItemEnd. In the
 * hook, the Delete key removes the selected tool, toolbar, ribbon tab or ribbon group.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using System.Drawing;


namespace Infragistics.Win.UltraWinToolbars.Design
{
    internal class InPlaceCustomizer : InPlaceCustomizerBase
    {
        #region Instance variables

        /// <summary>
        /// Written through AreNativeHooksDisabled and read only by IsEnabled; while true, IsEnabled
        /// reports false no matter what the base would say.
        /// </summary>
        private bool areHooksDisabled = false;

        // These commands are used to store the Delete command so that we can remove the Delete command
        // from the form's command set. While in customize mode, we need to hook the keys that would otherwise
        //  be handled by these commands.
        private MenuCommand oldDeleteCommand = null;
        /// <summary>
        /// Each of these fields holds one command removed from the menu command service, or null
        /// when none is held. RestoreMenuCommand adds the command back and resets the field to
        /// null, so restoring a field twice does nothing.
        /// </summary>
        private MenuCommand oldMoveLeftCommand = null;
        private MenuCommand oldMoveRightCommand = null;
        private MenuCommand oldMoveUpCommand = null;
        private MenuCommand oldMoveDownCommand = null;
        private MenuCommand oldCancelCommand = null;
        private MenuCommand oldDefaultActionCommand = null;
        /// <summary>
        /// Assembly-qualified type name resolved with Type.GetType; its public static fields,
        /// looked up by name such as "KeyCancel", supply the CommandID values of the key commands.
        /// </summary>
        private const string MenuCommandsClassName = "System.Windows.Forms.Design.MenuCommands, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";

        #endregion Instance variables

        #region InPlaceCustomizer (constructor)

        internal InPlaceCustomizer(IUltraToolbarsManagerDesigner designer)
            : base(designer)
        {
        }

        #endregion InPlaceCustomizer (constructor)

        #region DragItemEnd overridden

        /// <summary>
        /// Puts back only Delete and cancel, the two commands removed when the drag began in
        /// OnAfterCloseToolContextMenusForItemDrag. The base call afterwards commits the drag
        /// transaction.
        /// </summary>
        public override void DragItemEnd(DragItemType itemType)
        {
            this.RestoreMenuCommand(ref this.oldDeleteCommand);
            this.RestoreMenuCommand(ref this.oldCancelCommand);

            base.DragItemEnd(itemType);
        }

        #endregion DragItemEnd overridden

        #region AreNativeHooksDisabled

        internal bool AreNativeHooksDisabled
        {
            get { return this.areHooksDisabled; }
            set { this.areHooksDisabled = value; }
        }

        #endregion AreNativeHooksDisabled

        #region IsEnabled overridden

        public override bool IsEnabled
        {
            get
            {
                // The disabled flag is checked before everything else, so it wins even over the
                // base's MiniToolbarDesigner case.
                if (this.areHooksDisabled)
                    return false;

                return base.IsEnabled;
            }
        }

        #endregion IsEnabled overridden

        #region IsPointInCurrentOpenSubForm overridden

        /// <summary>
        /// WindowFromPointApi gives the native window under the screen point, and
        /// Control.FromChildHandle maps it to a managed control. FindForm then walks up to that
        /// control's form; a point over no managed control gives null and falls through to the base
        /// check.
        /// </summary>
        public override bool IsPointInCurrentOpenSubForm(Point screenPt)
        {
            // Handle cases where user actually right clicks inside the other forms. The mouse is currently captured,
            // however the form won't get the right click at the given point because it doesn't have activation.
            IntPtr handleAtPoint = NativeWindowMethods.WindowFromPointApi( screenPt );
            Control ctlAtPoint = Control.FromChildHandle( handleAtPoint );
            Form ctlAtPointForm = ctlAtPoint != null ? ctlAtPoint.FindForm( ) : null;

            // A point inside either customize sub-dialog counts as inside the open sub-form, even
            // though that form is not active and would not receive the click itself.
            if (ctlAtPointForm is CustomizeDialogAddCommand || ctlAtPointForm is CustomizeDialogExistingTool)
                return true;

            return base.IsPointInCurrentOpenSubForm( screenPt );
        }

        #endregion IsPointInCurrentOpenSubForm overridden

        #region OnApplicationMenuButtonClicked overridden

        public override void OnApplicationMenuButtonClicked()
        {
            Ribbon ribbon = this.ManagerBeingDesigned.Ribbon;

            // Selects the menu object that matches the resolved file menu style, and None clears
            // the selection. A style not listed here leaves LastSelectedObject as it was before
            // the base runs.
            switch (ribbon.FileMenuStyleResolved)
            {
                case FileMenuStyle.None:
                    LastSelectedObject = null;
                    break;
                case FileMenuStyle.ApplicationMenu:
                    LastSelectedObject = ribbon.ApplicationMenu;
                    break;
                case FileMenuStyle.ApplicationMenu2010:
                    LastSelectedObject = ribbon.ApplicationMenu2010;
                    break;
            }

            base.OnApplicationMenuButtonClicked();
        }

        #endregion OnApplicationMenuButtonClicked overridden

        #region OnContextualTabGroupClicked overridden

        public override void OnContextualTabGroupClicked(ContextualTabGroup group)
        {
            // Like the other click overrides that follow, this records the clicked object as the
            // last selection first and only then defers to the base handling.
            this.LastSelectedObject = group;
            base.OnContextualTabGroupClicked(group);
        }

        #endregion OnContextualTabGroupClicked overridden

        #region OnGalleryFilterClicked overridden

        public override void OnGalleryFilterClicked(GalleryToolItemGroupFilter filter)
        {
            this.LastSelectedObject = filter;
            base.OnGalleryFilterClicked(filter);
        }

        #endregion OnGalleryFilterClicked overridden

        #region OnGalleryGroupClicked overridden

        public override void OnGalleryGroupClicked(GalleryToolItemGroup group)
        {
            this.LastSelectedObject = group;
            base.OnGalleryGroupClicked(group);
        }

        #endregion //OnGalleryGroupClicked overridden
 
        #region OnGalleryItemClicked overridden

        public override void OnGalleryItemClicked(GalleryToolItem item)
        {
            this.LastSelectedObject = item;
            base.OnGalleryItemClicked(item);
        }

        #endregion //OnGalleryItemClicked overridden

        #region OnNewCustomizeToolSelected overridden

        public override void OnNewCustomizeToolSelected(ToolBase tool, Point mousePoint)
        {
            this.LastSelectedObject = tool;
            base.OnNewCustomizeToolSelected(tool, mousePoint);
        }

        #endregion //OnNewCustomizeToolSelected overridden

        #region OnRibbonGroupClicked overridden

        public override void OnRibbonGroupClicked(RibbonGroup group)
        {
            this.LastSelectedObject = group;
            base.OnRibbonGroupClicked(group);
        }

        #endregion OnRibbonGroupClicked overridden
 
        #region OnTabClicked overridden

        public override void OnTabClicked(RibbonTab tab)
        {
            this.LastSelectedObject = tab;
            base.OnTabClicked(tab);
        }

        #endregion OnTabClicked overridden

        #region OnToolbarClicked overridden

        public override void OnToolbarClicked(UltraToolbarBase toolbar)
        {
            this.LastSelectedObject = toolbar;
            base.OnToolbarClicked(toolbar);
        }

        #endregion OnToolbarClicked overridden

        #region ShouldDisplayDesignerButtons overridden

        public override bool ShouldDisplayDesignerButtons
        {
            // This, ShouldDisplayNewToolPlaceHolder and ShouldDisplayToolbarList all return the
            // inverse of the designer's IsInheritedReadOnly, so an inherited read-only manager
            // shows none of the three.
            get { return !this.Designer.IsInheritedReadOnly; }
        }

        #endregion ShouldDisplayDesignerButtons overridden

        #region ShouldDisplayNewToolPlaceHolder overridden

        public override bool ShouldDisplayNewToolPlaceHolder(object toolsOwner)
        {
            // The toolsOwner argument is ignored at this level; MiniToolbarCustomizer narrows it
            // by owner type before deferring here.
            return !this.Designer.IsInheritedReadOnly;
        }

        #endregion ShouldDisplayNewToolPlaceHolder overridden

        #region ShouldDisplayToolbarList overridden

        public override bool ShouldDisplayToolbarList
        {
            get { return !this.Designer.IsInheritedReadOnly; }
        }

        #endregion ShouldDisplayToolbarList overridden

        #region RemoveAndStoreMenuCommand

        /// <summary>
        /// Reads a CommandID from a named public static field of the type given by name, then
        /// removes the command with that ID. If the type or field cannot be found, it returns with
        /// command untouched. Any exception, including a failed cast of the field value, is
        /// swallowed, and command then keeps whatever it held.
        /// </summary>
        private void RemoveAndStoreMenuCommand(string className, string fieldName, ref MenuCommand command)
        {
            try
            {
                Type cmdsType = Type.GetType(className);
                if (cmdsType == null)
                    return;

                FieldInfo fi = cmdsType.GetField(fieldName, BindingFlags.Public | BindingFlags.Static);
                if (fi == null)
                    return;

                // Static field, so GetValue needs no instance and takes null.
                CommandID deleteCommandId = (CommandID)fi.GetValue(null);

                this.RemoveAndStoreMenuCommand(deleteCommandId, ref command);
            }
            catch (Exception)
            {
                // Catch all exceptions as we don't want our process to be blown away.
            }
        }

        /// <summary>
        /// Looks up the command registered under the ID, stores it in command and removes it from
        /// the service. If nothing is registered, command becomes null and nothing is removed. If
        /// the service is unavailable, command keeps its previous value.
        /// </summary>
        private void RemoveAndStoreMenuCommand(CommandID commandId, ref MenuCommand command)
        {
            if (command != null)
            {
                System.Diagnostics.Debugger.Break();
            }

            // GetService goes through the designed component's site and may return null when there
            // is no component or site.
            System.ComponentModel.Design.IMenuCommandService menuCommandSvc = this.GetService(typeof(IMenuCommandService)) as IMenuCommandService;

            if (menuCommandSvc != null)
            {
                // Make sure the command is not null before attempting to remove it.
                command = menuCommandSvc.FindCommand(commandId);
                if (command != null)
                {
                    menuCommandSvc.RemoveCommand(command);
                }
            }
        }

        #endregion RemoveAndStoreMenuCommand

        #region RestoreMenuCommand

        /// <summary>
        /// A null field means nothing is held, so the method returns at once. Otherwise the command
        /// is added back when the service is available and the field is always cleared. Without a
        /// service the stored command is therefore dropped rather than kept for a later restore.
        /// </summary>
        private void RestoreMenuCommand(ref MenuCommand command)
        {
            if (command == null)
                return;

            System.ComponentModel.Design.IMenuCommandService menuCommandSvc = this.GetService(typeof(IMenuCommandService)) as IMenuCommandService;

            if (menuCommandSvc != null)
                menuCommandSvc.AddCommand(command);

            command = null;
        }

        #endregion RestoreMenuCommand

        #region OnAfterCloseToolContextMenusForItemDrag overridden

        protected override void OnAfterCloseToolContextMenusForItemDrag()
        {
            // During a drag only Delete and cancel are removed, while the arrow and default-action
            // commands stay registered; DragItemEnd restores exactly these two.
            this.RemoveAndStoreMenuCommand(StandardCommands.Delete, ref this.oldDeleteCommand);
            this.RemoveAndStoreMenuCommand(MenuCommandsClassName, "KeyCancel", ref this.oldCancelCommand);

            base.OnAfterCloseToolContextMenusForItemDrag();
        }

        #endregion OnAfterCloseToolContextMenusForItemDrag overridden

        #region OnToolContextMenuCloseup overridden

        protected override void OnToolContextMenuCloseup(object sender, ToolDropdownEventArgs e)
        {
            // The base runs first, and then all seven commands are restored for manager-owned
            // tools, the same condition used when they were removed. Fields still null are skipped
            // by RestoreMenuCommand.
            base.OnToolContextMenuCloseup(sender, e);

            if (e.Tool.OwnerIsToolbarsManager)
            {
                this.RestoreMenuCommand(ref this.oldDeleteCommand);
                this.RestoreMenuCommand(ref this.oldMoveDownCommand);
                this.RestoreMenuCommand(ref this.oldMoveLeftCommand);
                this.RestoreMenuCommand(ref this.oldMoveRightCommand);
                this.RestoreMenuCommand(ref this.oldMoveUpCommand);
                this.RestoreMenuCommand(ref this.oldCancelCommand);
                this.RestoreMenuCommand(ref this.oldDefaultActionCommand);
            }
        }

        #endregion OnToolContextMenuCloseup overridden

        #region OnToolContextMenuDropDown overridden

        protected override void OnToolContextMenuDropDown(object sender, ToolDropdownEventArgs e)
        {
            // Commands are removed before the base call that drops the menu down, so they are
            // already gone when the menu opens. Tools not owned by the manager leave the command
            // set as it is.
            if (e.Tool.OwnerIsToolbarsManager)
            {
                // These commands remove and override commands that will prevent us 
                // from getting the key presses that we need.
                this.RemoveAndStoreMenuCommand(StandardCommands.Delete, ref this.oldDeleteCommand);
                this.RemoveAndStoreMenuCommand(MenuCommandsClassName, "KeyMoveDown", ref this.oldMoveDownCommand);
                this.RemoveAndStoreMenuCommand(MenuCommandsClassName, "KeyMoveLeft", ref this.oldMoveLeftCommand);
                this.RemoveAndStoreMenuCommand(MenuCommandsClassName, "KeyMoveRight", ref this.oldMoveRightCommand);
                this.RemoveAndStoreMenuCommand(MenuCommandsClassName, "KeyMoveUp", ref this.oldMoveUpCommand);
                this.RemoveAndStoreMenuCommand(MenuCommandsClassName, "KeyCancel", ref this.oldCancelCommand);
                this.RemoveAndStoreMenuCommand(MenuCommandsClassName, "KeyDefaultAction", ref this.oldDefaultActionCommand);
            }

            base.OnToolContextMenuDropDown(sender, e);
        }

        #endregion OnToolContextMenuDropDown overridden

        #region OnKeyboardHookCallback overridden

        protected override void OnKeyboardHookCallback(object sender, KeyHookEventArgs e)
        {
            // The base handles the hook message first. Only key-down messages that pass
            // ShouldProcessKeyHookMessage are examined, and only the Delete key acts; other keys
            // are left unhandled.
            base.OnKeyboardHookCallback(sender, e);

            // Return immediately if the hook message should not be processed here.
            // 
            if (false == this.ShouldProcessKeyHookMessage(e))
                return;

            switch (e.EventType)
            {
                case KeyHookEventType.CM_KeyDown:

                    switch (e.KeyData)
                    {
                        // Delete key downs should result in the control being deleted.
                        //
                        case Keys.Delete:
                            {
                                // The selection is tested as a tool, then a toolbar, a ribbon tab
                                // and a ribbon group, and the first matching type handles the key.
                                // A selection that cannot be modified returns with Handled left
                                // false, so the key is not consumed.
                                if (this.SelectedObject is ToolBase)
                                {
                                    ToolBase selectedTool = this.SelectedObject as ToolBase;
                                    if (selectedTool.CanBeModified == false)
                                        return;

                                    // The selection is cleared before the object is removed, so it
                                    // no longer refers to the deleted tool afterwards.
                                    this.LastSelectedObject = null;

                                    selectedTool.Delete();

                                    // Set ToolBeingCustomized to null after deleting a tool so the
                                    // deleted tool is no longer displayed.
                                    //
                                    this.ManagerBeingDesigned.ToolBeingCustomized = null;
                                    e.Handled = true;
                                    return;
                                }
                                    
                                if (this.SelectedObject is UltraToolbar)
                                {
                                    UltraToolbar selectedToolbar = this.SelectedObject as UltraToolbar;
                                    if (selectedToolbar.CanBeModified == false)
                                        return;

                                    this.LastSelectedObject = null;

                                    // A toolbar without a parent collection is not removed, but
                                    // the key is still marked handled.
                                    ToolbarsCollection coll = selectedToolbar.ParentCollection;

                                    // Make sure the toolbar is in a collection before attempting to remove it.
                                    if (coll != null)
                                        coll.Remove(selectedToolbar);
                                    e.Handled = true;
                                    return;
                                }

                                if (this.SelectedObject is RibbonTab)
                                {
                                    RibbonTab selectedRibbonTab = this.SelectedObject as RibbonTab;
                                    if (selectedRibbonTab.CanBeModified == false)
                                        return;

                                    this.LastSelectedObject = null;

                                    RibbonTabCollection parentCollection = selectedRibbonTab.ParentCollection;
                                    if (parentCollection != null)
                                    {
                                        // The index is read before removal and then clamped to the
                                        // last remaining tab. For example, deleting index 2 of
                                        // three tabs leaves two, and Min(2, 1) = 1 selects the new
                                        // last tab. Deleting index 0 of three selects the tab that
                                        // moved into slot 0. Deleting the only tab gives Min(0,
                                        // -1) = -1, so no tab is selected.
                                        int index = selectedRibbonTab.Index;
                                        parentCollection.RemoveAt(index);

                                        index = Math.Min(index, parentCollection.Count - 1);
                                        if ( index >= 0 )
                                            parentCollection.Ribbon.SelectedTab = parentCollection[index];
                                    }
                                    e.Handled = true;
                                    return;
                                }

                                if (this.SelectedObject is RibbonGroup)
                                {
                                    RibbonGroup selectedRibbonGroup = this.SelectedObject as RibbonGroup;
                                    // Unlike the cases above, a group that cannot be modified does
                                    // not return; it reaches the break with Handled false, so the
                                    // effect is the same.
                                    if (selectedRibbonGroup.CanBeModified)
                                    {
                                        this.LastSelectedObject = null;

                                        RibbonGroupCollection parentCollection = selectedRibbonGroup.ParentCollection;
                                        if (parentCollection != null)
                                            parentCollection.Remove(selectedRibbonGroup);

                                        e.Handled = true;
                                    }
                                }

                                break;
                            }
                    }

                    break;
            }
        }

        #endregion OnKeyboardHookCallback overridden
    }
}
