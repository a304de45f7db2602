/*
 * Private and internal helpers of the toolbars manager that build accessible objects for its
 * parts, track the owning form and its maximized MDI children, attach and detach window
 * subclassers, create and destroy the four docked toolbar areas, and hit-test screen points
 * against toolbar surfaces. The Check methods compare whether a subclasser is wanted with whether
 * its field is set, and they act only when the two differ. They assert unmanaged-code and window
 * permissions around the switch and swallow any failure. The maximized MDI child set is created
 * lazily, is shared with the MDI client subclasser, and entries leave it through
 * RemoveMaximizedMdiChildForm. Dock areas live in a four-slot array that creation, hit-testing and
 * teardown all index, and teardown goes through the designer host when one exists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Configuration;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Design;
using System.Resources;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;
using Infragistics.Win.CalcEngine;
using Infragistics.Win.Misc;
using Infragistics.Win.Printing;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinTabs;
using Infragistics.Win.UltraWinToolbars.Design;
using Infragistics.Win.UltraWinToolTip;
using Infragistics.Win.Notifications;

namespace Infragistics.Win.UltraWinToolbars
{
    public partial class UltraToolbarsManager : UltraComponentControlManagerBase, 
                                        IUltraLicensedComponent, 
                                        ISupportInitialize, 
                                        IToolsCollectionOwner, 
                                        IExtenderProvider, 
                                        IMessageFilter, 
                                        IImageListProvider, 
                                        IPopupItemProvider, 
                                        IToolbarsManager,
                                        ICodeDomSerializableEX,
                                        ICodeDomSerializable,
                                        IValidatorClient,
                                        IPersistComponentSettings,
                                        IHandleUserPreferenceChanged,
                                        INotificationBadgeSettingsOwner
    {
        #region Accessibility Support

        /// <summary>
        /// Creates an AccessibilityObject instance given a related component object.
        /// </summary>
        /// <param name="relatedObject">The related object.</param>
        /// <returns>The accessible object for the related object, or null if none applies.</returns>
        protected internal virtual AccessibleObject CreateAccessibilityInstance(object relatedObject)
        {
            // Dispatches on the runtime type of the related object. The first matching test
            // returns, so for an object that matches several of these types the order below
            // decides which wrapper it gets. Most wrappers hand back the real object through their
            // AccessibleObject property, while the dock area and application menu control wrappers
            // are returned directly.
            if (relatedObject is ToolBase)
                return ((ToolBase)relatedObject).CreateAccessibilityInstance();
                
            if (relatedObject is QuickAccessToolbar)
                return new QuickAccessToolbar.QuickAccessToolbarAccessibleObject((QuickAccessToolbar)relatedObject).AccessibleObject;

            if (relatedObject is RibbonTabItemToolbar)
                return new RibbonTabItemToolbar.RibbonTabItemToolbarAccessibleObject((RibbonTabItemToolbar)relatedObject).AccessibleObject;

            if (relatedObject is UltraToolbar)
                return new UltraToolbarBase.ToolbarAccessibleObject((UltraToolbar)relatedObject).AccessibleObject;

            if (relatedObject is UltraToolbarsDockArea)
                return new UltraToolbarsManager.DockAreaAccessibleObject((UltraToolbarsDockArea)relatedObject);

            if (relatedObject is NavigationToolbar)
                return new UltraToolbarBase.ToolbarAccessibleObject((NavigationToolbar)relatedObject).AccessibleObject;

            if (relatedObject is ApplicationMenuControl)
                return new ApplicationMenuControl.ApplicationMenuControlAccessibleObject((ApplicationMenuControl)relatedObject);
            
            if (relatedObject is ApplicationMenuFooterToolbar)
               return new ApplicationMenuFooterToolbar.ApplicationMenuFooterToolbarAccessibleObject((ApplicationMenuFooterToolbar)relatedObject).AccessibleObject;

            if (relatedObject is Ribbon)
                return new Ribbon.RibbonAccessibleObject((Ribbon)relatedObject).AccessibleObject;
            
            if (relatedObject is ApplicationMenuLeftArea)
                return new ApplicationMenuLeftArea.ApplicationMenuLeftAreaAccessibleObject((ApplicationMenuLeftArea)relatedObject).AccessibleObject;

            if (relatedObject is ApplicationMenuRightArea)
                return new ApplicationMenuRightArea.ApplicationMenuRightAreaAccessibleObject((ApplicationMenuRightArea)relatedObject).AccessibleObject;            
                       
            if (relatedObject is NavigationMenu)
                return new NavigationMenu.NavigationMenuAccessibleObject((NavigationMenu)relatedObject).AccessibleObject;

            if (relatedObject is MiniToolbar)
                return new MiniToolbar.MiniToolbarAccessibleObject((MiniToolbar)relatedObject).AccessibleObject;
            
            // An object array carries a context descriptor rather than a component. Element 0 is a
            // Ribbon.RibbonAccessibleObjectContext and element 1 the Ribbon or RibbonGroup it
            // belongs to; for caption and pager buttons, element 2 holds an int or a ScrollButton.
            // The array must have as many elements as the chosen context reads, or indexing
            // throws. An 'as' cast that does not match passes null into the wrapper.
            if (relatedObject is object[])
            {                
                object[] objs = relatedObject as object[];

                if (objs[0] is Ribbon.RibbonAccessibleObjectContext)
                {
                    Ribbon.RibbonAccessibleObjectContext context = (Ribbon.RibbonAccessibleObjectContext)objs[0];

                    switch (context)
                    {
                        case Ribbon.RibbonAccessibleObjectContext.CaptionArea:
                            return new Ribbon.RibbonCaptionAreaAccessibleObject(objs[1] as Ribbon).AccessibleObject;
                        case Ribbon.RibbonAccessibleObjectContext.CaptionButton:
                            // Caption buttons are told apart by the int in element 2, so this
                            // context needs three elements, and a value in that position that is
                            // not a boxed int makes the cast throw.
                            return new Ribbon.RibbonCaptionButtonAccessibleObject(objs[1] as Ribbon, (int)objs[2]).AccessibleObject;
                        case Ribbon.RibbonAccessibleObjectContext.TabItemArea:
                            return new Ribbon.RibbonTabItemAreaAccessibleObject(objs[1] as Ribbon).AccessibleObject;
                        case Ribbon.RibbonAccessibleObjectContext.GroupArea:
                            return new Ribbon.RibbonGroupAreaAccessibleObject(objs[1] as Ribbon).AccessibleObject;
                        case Ribbon.RibbonAccessibleObjectContext.TabItemAreaPagerButton:
                            // Both pager-button contexts read a ScrollButton from element 2 to say
                            // which of the ribbon's pager buttons is meant.
                            return new Ribbon.RibbonTabPagerButtonAccessibleObject(objs[1] as Ribbon, (System.Windows.Forms.ScrollButton)objs[2]).AccessibleObject;
                        case Ribbon.RibbonAccessibleObjectContext.GroupAreaPagerButton:
                           return new Ribbon.RibbonGroupAreaPagerButtonAccessibleObject(objs[1] as Ribbon, (System.Windows.Forms.ScrollButton)objs[2]).AccessibleObject;
                        case Ribbon.RibbonAccessibleObjectContext.DialogBoxLauncher:
                           return new RibbonGroup.DialogBoxLauncherAccessibleObject(objs[1] as RibbonGroup).AccessibleObject;
                        case Ribbon.RibbonAccessibleObjectContext.RibbonGroup:
                           return new RibbonGroup.RibbonGroupAccessibleObject(objs[1] as RibbonGroup).AccessibleObject;
                        case Ribbon.RibbonAccessibleObjectContext.RibbonGroupButton:
                           return new RibbonGroup.RibbonGroupButtonAccessibleObject(objs[1] as RibbonGroup).AccessibleObject;
                    }
                }
            }
            // Reached for an unrecognised type, for an array whose first element is not a ribbon
            // context, or for a context value with no case above.
            return null;
        }
        #endregion
        #region Form State

        /// <summary>
        /// Property used internally for access to WindowState of Form containing this control.
        /// </summary>
        /// <remarks>
        /// <p>Returns FormWindowState.Normal if UltraToolbarsManager is not contained within a Form.</p>
        /// </remarks>
        protected internal virtual FormWindowState FormWindowState
        {
            get
            {
                // FindForm walks up to the containing form. With none, Normal is reported, so a
                // manager outside any form never appears minimized or maximized.
                Form form = this.FindForm();

                if (form == null)
                    return FormWindowState.Normal;

                return form.WindowState;
            }
        }

		/// <summary>
		/// Internal method for determining if a specified control is on the currently active form
		/// </summary>
		/// <param name="control">Control to check</param>
		/// <returns>True if the specified control is on the active form, false otherwise</returns>
		protected virtual bool IsControlOnActiveForm(Control control)
		{
			if (control == null)
				return false;

			// The control's form is located through FindFormHelper, and its active state is judged
			// by IsFormActiveHelper. A null control short-circuits to false before either helper
			// runs.
			return IsFormActiveHelper(FindFormHelper(control));
		}

		#endregion Form State
        #region Overridable Notifications

        /// <summary>
		/// Allow the derived control to process Begin Init
		/// </summary>
		protected virtual void OnBeginInit( )
		{
		}

		/// <summary>
		/// Allow the derived control to process End Init
		/// </summary>
		protected virtual void OnEndInit( )
		{
		}

		/// <summary>
		/// Called when a floating toolbar window is shown.
		/// </summary>
		/// <param name="floatingToolbarWindow">The floating toolbar window that was shown.</param>
		protected internal virtual void OnFloatingToolbarWindowShown( FloatingToolbarWindowBase floatingToolbarWindow )
		{
			 
		}

		/// <summary>
		/// Called when the form that owns this instance is activated 
		/// </summary>
        protected void OnFormActivated()
        {
            // Forwards to the event-handler overload with a null sender and null event args, so
            // that overload is reached here without any real activation event.
            OnFormActivated(null, null);
        }

		/// <summary>
		/// Called when the form that owns this instance is deactivated 
		/// </summary>
        protected void OnFormDeactivate()
        {
            // Same forwarding as OnFormActivated, with nulls passed to the deactivate handler.
            OnFormDeactivate(null, null);
        }

        #endregion Overridable Notifications
        #region AddMaximizedMdiChildForm

        private void AddMaximizedMdiChildForm(Form form)
        {
            // The dictionary is used as a set of forms, with every value null, and is created on
            // first use. The MDI client subclasser, if one exists, is told the moment the
            // collection comes into being.
            if (null == this.maximizedMdiChildren)
            {
                this.maximizedMdiChildren = new Dictionary<Form, object>();
                if (null != this.mdiClientSubClasser)
                    ((MdiClientSubClasser)this.mdiClientSubClasser).OnMaximizedMdiChildrenCollectionCreated();
            }

            // Duplicates are ignored, which also keeps the Disposed handler from being attached
            // twice to the same form.
            if (this.maximizedMdiChildren.ContainsKey(form))
                return;

            // Hooking Disposed lets OnMaximizedMdiChildFormDisposed react when a tracked child
            // form is disposed.
            form.Disposed += this.OnMaximizedMdiChildFormDisposed;
            this.maximizedMdiChildren.Add(form, null);
        }

        #endregion // AddMaximizedMdiChildForm

        #region AddMessageFilter

        internal void AddMessageFilter()
        {
            // Registration happens at most once while the flag is set. It never happens in design
            // mode or while the component is still initializing, so no filter is installed for a
            // manager that is only being designed or loaded.
            if (!this.messageFilterActive && !this.DesignMode && !this.Initializing)
            {
                try
                {
                    MessageFilterManager.AddManager(this);
                    // The flag is set only after AddManager returns. If AddManager throws, the
                    // exception is swallowed, the flag stays false and a later call tries again.
                    this.messageFilterActive = true;
                }
                catch
                {
                }
            }
        }

        #endregion // AddMessageFilter

        #region AddToolbarsToDockArea

        private void AddToolbarsToDockArea(DockedPosition targetDockArea)
        {
            List<UltraToolbar> toolbarList = null;

            foreach (UltraToolbar toolbar in this.Toolbars)
            {
                // Only visible toolbars whose DockedPosition equals the requested area are taken,
                // and every other toolbar is skipped.
                if (!toolbar.VisibleResolved || toolbar.DockedPosition != targetDockArea)
                    continue;

                // Floating toolbars are added one at a time with no row adjustment. Docked
                // toolbars are collected and placed together so that their rows can be shifted
                // consistently.
                if (targetDockArea == DockedPosition.Floating)
                {
                    this.AddToolbarToDockArea(toolbar);
                    toolbar.SaveDockedPosition();
                }
                else
                {
                    // The list is created lazily with room for every toolbar, so a call for an
                    // area with no matching toolbar allocates nothing and returns early.
                    if (toolbarList == null)
                        toolbarList = new List<UltraToolbar>(this.Toolbars.Count);

                    toolbarList.Add(toolbar);
                }
            }

            if (toolbarList == null || toolbarList.Count < 1)
                return;

            this.AddToolbarsToDockArea(toolbarList);
        }

        private void AddToolbarsToDockArea(List<UltraToolbar> toolbarList)
        {
            // Sorting with CompareToolbarsByDockedPosition sets the placement order, and a
            // single-item list needs no sort.
            if (toolbarList.Count > 1)
                toolbarList.Sort(CompareToolbarsByDockedPosition);

            // lastPosition starts as null, so the first toolbar always begins a new group and
            // resets rowOffset to 0.
            DockedPosition? lastPosition = null;
            int rowOffset = 0;

            foreach (UltraToolbar toolbar in toolbarList)
            {
                if (toolbar.DockedPosition != lastPosition)
                {
                    rowOffset = 0;
                    lastPosition = toolbar.DockedPosition;
                }

                // Earlier toolbars in the same area may have landed on a different row than they
                // asked for, and their total shift is added to a non-negative requested row to
                // keep the relative layout. For example, if the first toolbar asked for row 1 but
                // landed on row 2, rowOffset becomes 1 and a later toolbar asking for row 3 is
                // moved to row 4. A negative row is left unshifted.
                if (toolbar.DockedRow >= 0)
                    toolbar.InternalSetDockedRow(toolbar.DockedRow + rowOffset);

                // The requested row is captured after the shift and clamped to 0, so a negative
                // row counts as row 0 when the move is measured.
                int originalRow = Math.Max(0, toolbar.DockedRow);

                this.AddToolbarToDockArea(toolbar);
                toolbar.SaveDockedPosition();

                // Adds how far AddToolbarToDockArea moved this toolbar from its requested row, and
                // that amount adjusts the toolbars that follow. A toolbar with row -1 that ends up
                // on row 2 adds 2.
                rowOffset += toolbar.DockedRow - originalRow;
            }
        }

        #endregion // AddToolbarsToDockArea

        #region CheckForFillControl

        private void CheckForFillControl(Control containerControl)
        {
            // Runs only at design time after initialization has finished. At run time, or while
            // loading, nothing is checked.
            if (!this.DesignMode || !this.Initialized)
                return;

            IDesignerHost host = this.DesignerHost;
            if (host == null)
                return;

            IFormManagerDesigner designer = host.GetDesigner(this) as IFormManagerDesigner;
            if (designer == null)
                return;

            // The fill-control check is delegated to the manager's designer. If there is no host,
            // or the designer does not implement IFormManagerDesigner, the call does nothing.
            designer.CheckForFillControl(containerControl);
        }

        #endregion // CheckForFillControl

        #region CheckIfMdiClientSubclasserNeeded

        private void CheckIfMdiClientSubclasserNeeded(Form form)
        {
            // MDI subclassing is wanted only when the docking container is itself an MDI parent
            // form that is not being disposed and has a created handle, outside design mode.
            bool needed = form != null
                && form == this.dockWithinContainer
                && form.IsMdiContainer
                && !form.Disposing
                && !form.IsDisposed
                && form.IsHandleCreated
                && !this.DesignMode;

            // The MDI client subclasser's existence stands for both subclassers. When it is wanted
            // and present, or unwanted and absent, there is nothing to change.
            if (needed == (this.mdiClientSubClasser != null))
                return;

            try
            {
                PermissionSet permissions = new PermissionSet(null);
                permissions.AddPermission(new SecurityPermission(SecurityPermissionFlag.UnmanagedCode));
                permissions.AddPermission(new UIPermission(UIPermissionWindow.SafeTopLevelWindows));

                // The assert is made only when Utilities.CanAssert allows it. Otherwise creation
                // or deactivation runs under the caller's own permissions, and any exception is
                // swallowed by the empty catch.
                if (Utilities.CanAssert)
                    permissions.Assert();

                // Deactivation clears both subclasser fields. Creation looks for the form's
                // MdiClient and may leave both fields null if it finds none.
                if (!needed)
                    this.DeactivateMdiSubClassers();
                else
                    this.CreateMdiSubClassers(form);

                PermissionSet.RevertAssert();
            }
            catch
            {
            }
        }

        #endregion // CheckIfMdiClientSubclasserNeeded

        #region CheckIfFormSubclasserNeeded

        private void CheckIfFormSubclasserNeeded()
        {
            CheckIfFormSubclasserNeeded(false);
        }

        internal void CheckIfFormSubclasserNeeded(bool skipActivation)
        {
            // The form subclasser is wanted whenever the container is a Form drawn with any
            // FormDisplayStyle other than Standard.
            bool needed = this.dockWithinContainer is Form
                && this.FormDisplayStyleResolved != Infragistics.Win.UltraWinToolbars.FormDisplayStyle.Standard;

            if (!needed)
            {
                if (this.formSubClasser == null)
                    return;
            }
            else
            {
                FormSubClasser sc = this.formSubClasser as FormSubClasser;
                if (sc != null)
                {
                    // An existing subclasser is reactivated rather than recreated. skipActivation
                    // lets a caller confirm the subclasser exists without activating it.
                    if (!skipActivation)
                        sc.Activate();

                    return;
                }
            }

            try
            {
                PermissionSet permissions = new PermissionSet(null);
                permissions.AddPermission(new SecurityPermission(SecurityPermissionFlag.UnmanagedCode));
                permissions.AddPermission(new UIPermission(UIPermissionWindow.SafeTopLevelWindows));
                // The asserted permissions cover the window work done when the subclasser is
                // created or deactivated, and any exception is swallowed by the empty catch.
                permissions.Assert();

                if (!needed)
                    this.DeactivateFormSubClasser();
                else
                    this.CreateFormSubClasser();

                PermissionSet.RevertAssert();
            }
            catch
            {
            }
        }

        #endregion // CheckIfFormSubclasserNeeded

        #region CheckFormSystemMenu

        private void CheckFormSystemMenu()
        {
            Form form = this.DockWithinContainer as Form;
            if (form == null || !form.IsHandleCreated)
                return;

            try
            {
                // GetSystemMenu with a false revert flag returns the form's window menu handle, or
                // zero when the form has none, in which case nothing is initialized.
                IntPtr systemMenu = NativeWindowMethods.GetSystemMenuApi(form.Handle, false);
                if (systemMenu != IntPtr.Zero)
                {
                    // The caption menu, its image and its stream are passed by ref so
                    // InitializeSystemMenu can replace the manager's cached fields directly. The
                    // ribbon's tab item toolbar and the DockWithinContainerForm source say which
                    // menu is being built, and errors from the native calls are swallowed.
                    this.InitializeSystemMenu(systemMenu, form, ref this.captionSystemMenu, ref this.captionSystemMenuImage,
                        ref this.captionSystemMenuStream, this.Ribbon.TabItemToolbar, SystemMenuSource.DockWithinContainerForm);
                }
            }
            catch
            {
            }
        }

        #endregion // CheckFormSystemMenu

        #region CheckMdiChildWindowState

        private void CheckMdiChildWindowState()
        {
            const int WM_SETREDRAW = 0x000B;

            // With no active MDI child, or no toolbar for its system menu, the menus are restored
            // and the child elements dirtied so the display returns to the unmerged state.
            Form child = this.ActiveMdiChildForm;
            if (child == null || this.SystemMenuToolbar == null)
            {
                this.RestoreMenus();
                this.DirtyChildElements();
                return;
            }

            // cachedMdiChildWindowState records the last state acted on, so repeated calls with no
            // change in the child's state do nothing.
            if (child.WindowState == this.cachedMdiChildWindowState)
                return;

            if (this.ribbon != null)
            {
                // The ribbon is notified only on a change into or out of Maximized, such as Normal
                // to Maximized or Maximized to Minimized. A change from Normal to Minimized does
                // not notify it.
                if (this.cachedMdiChildWindowState == FormWindowState.Maximized || child.WindowState == FormWindowState.Maximized)
                    this.ribbon.OnMdiChildMaximizedStateChanged();
            }

            this.cachedMdiChildWindowState = child.WindowState;

            // Any non-maximized state puts the menus back, and the rest of the method applies only
            // to a maximized child.
            if (child.WindowState != FormWindowState.Maximized)
            {
                this.RestoreMenus();
                this.cachedMdiChildWindowState = child.WindowState;
                return;
            }

            try
            {
                // The child's menu handle is read with a false revert flag. If the result is zero,
                // the child has no system menu and initialization is skipped.
                IntPtr systemMenu = NativeWindowMethods.GetSystemMenuApi(child.Handle, false);
                if (systemMenu != IntPtr.Zero)
                    this.InitializeSystemMenu(systemMenu);

                Form parentForm = this.FindForm();
                if (parentForm.Handle != IntPtr.Zero)
                {
                    // The parent's menu handle is kept in cachedParentMenu before the menu bar is
                    // detached, because after SetMenu with zero the form no longer reports it.
                    this.cachedParentMenu = NativeWindowMethods.GetMenuApi(parentForm.Handle);
                    if (this.cachedParentMenu != IntPtr.Zero)
                    {
                        // Redraw is suspended only when the child window is visible and no system
                        // command is being processed. Otherwise the menu is detached without
                        // touching WM_SETREDRAW.
                        bool suspendRedraw = !this.processingSysCommand && NativeWindowMethods.IsWindowVisibleApi(child.Handle);

                        if (suspendRedraw)
                            NativeWindowMethods.SendMessageApi(parentForm.Handle, WM_SETREDRAW, NativeWindowMethods.FALSE, IntPtr.Zero);

                        // Passing zero to SetMenu detaches the menu bar from the parent form
                        // without destroying the menu.
                        NativeWindowMethods.SetMenuApi(parentForm.Handle, IntPtr.Zero);

                        if (suspendRedraw)
                        {
                            NativeWindowMethods.SendMessageApi(parentForm.Handle, WM_SETREDRAW, NativeWindowMethods.TRUE, IntPtr.Zero);
                            // Turning redraw back on does not repaint anything by itself, so
                            // RedrawWindow is called explicitly to repaint the parent after the
                            // menu bar change.
                            NativeWindowMethods.RedrawWindowApi(parentForm.Handle, IntPtr.Zero, IntPtr.Zero, 0x687u);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        #endregion // CheckMdiChildWindowState

        #region ClearBitmapCache

        private void ClearBitmapCache(bool disposing)
        {
            // The cache holds 140 slots. When not disposing, the context help slot is kept and all
            // other slots are released. When disposing, every slot is released. (The switch also kept
            // slots named None and _3dOutlineIndex/Mask2-4, which CachedBitmapIndex has not.)
            for (int i = 0; i < 140; i++)
            {
                if (!disposing && (CachedBitmapIndex)i == CachedBitmapIndex.ContextHelp)
                    continue;

                // A slot's bitmap and its stream sit at the same index in parallel arrays and are
                // released independently. Each is set to null so later use of the slot finds it
                // empty.
                if (this.cachedBitmaps[i] != null)
                {
                    this.cachedBitmaps[i].Dispose();
                    this.cachedBitmaps[i] = null;
                }

                if (this.cachedBitmapStreams[i] != null)
                {
                    this.cachedBitmapStreams[i].Close();
                    this.cachedBitmapStreams[i] = null;
                }
            }
        }
        #endregion // ClearBitmapCache

        #region ClearMaximizedMdiChildren
        private void ClearMaximizedMdiChildren()
        {
            if (null == this.maximizedMdiChildren)
                return;

            // The keys are copied first, so the loop works over a snapshot while
            // RemoveMaximizedMdiChildForm works on the dictionary.
            List<Form> forms = new List<Form>(this.maximizedMdiChildren.Keys);
            foreach (Form form in forms)
            {
                this.RemoveMaximizedMdiChildForm(form);
            }

            // Dropping the dictionary means the next AddMaximizedMdiChildForm creates a new one
            // and notifies the MDI client subclasser again.
            this.maximizedMdiChildren = null;
        }
        #endregion //ClearMaximizedMdiChildren

        #region ClearRibbonItemWithFocus
        private void ClearRibbonItemWithFocus()
        {
            // Does nothing when no ribbon has been created.
            if (null != this.ribbon)
                this.ribbon.ClearItemWithFocus();
        }
        #endregion //ClearRibbonItemWithFocus

        #region CorrectMaximizedMdiChildSize
        private void CorrectMaximizedMdiChildSize(Form mdiParent)
        {
            if (null == this.maximizedMdiChildren)
                return;

            Form child = mdiParent.ActiveMdiChild;
            // Only a child that is both active and recorded as maximized is corrected, and in any
            // other case the method returns at once.
            if (null == child || !this.maximizedMdiChildren.ContainsKey(child))
                return;

            // The child is removed from the set before the resize, so this correction runs once
            // for each recorded maximize.
            RemoveMaximizedMdiChildForm(child);

            // Re-use the ToolbarsManagerUtilities.GetParent in case its an embeddable.
            //
            Control parent = ToolbarsManagerUtilities.GetParent(child);

            if (null == parent)
                return;

            try
            {
                // Sends the parent a WM_SIZE at its current size, packed by EncodeSize, so it
                // processes a size notification without any real change. A SecurityException from
                // the native call is ignored.
                NativeWindowMethods.SendMessageApi(parent.Handle, NativeWindowMethods.WM_SIZE, IntPtr.Zero, NativeWindowMethods.EncodeSize(parent.Size));
            }
            catch (SecurityException) { }
        }
        #endregion //CorrectMaximizedMdiChildSize

        #region CreateFormSubClasser
        private void CreateFormSubClasser()
        {
            Form form = this.dockWithinContainer as Form;
            // Reading form.Handle creates the window handle if it does not exist yet, so the
            // subclasser is given a real window.
            if (null != form)
                this.formSubClasser = new FormSubClasser(this, form, form.Handle);
        }
        #endregion //CreateFormSubClasser

        #region CreateMdiSubClassers
        private void CreateMdiSubClassers(Form form)
        {
            // Create the MdiClient sub classer.
            //
            if (this.mdiClientSubClasser == null)
            {
                // Only the first MdiClient among the form's direct children is subclassed. If none
                // is found, the field stays null and no parent subclasser is created either.
                foreach (Control control in form.Controls)
                {
                    if (control is MdiClient)
                    {
                        this.mdiClientSubClasser = new MdiClientSubClasser(this, control as MdiClient);
                        break;
                    }
                }
            }

            // The MDI parent subclasser is created only alongside a client subclasser, and each is
            // created at most once, so repeated calls add nothing.
            if (this.mdiClientSubClasser != null && this.mdiParentSubClasser == null)
                this.mdiParentSubClasser = new MdiParentSubClasser(this, form);
        }
        #endregion //CreateMdiSubClassers

        #region DeactivateFormSubClasser
        private void DeactivateFormSubClasser()
        {
            DeactivateFormSubClasser(false);
        }

        /// <summary>
        /// Passes the delay flag on to the subclasser, and does nothing when there is no form
        /// subclasser. The formSubClasser field itself is left set.
        /// </summary>
        private void DeactivateFormSubClasser(bool delay)
        {
            FormSubClasser sc = this.formSubClasser as FormSubClasser;

            if (null != sc)
                sc.Deactivate(delay);
        }
        #endregion //DeactivateFormSubClasser

        #region DeactivateMdiSubClassers
        private void DeactivateMdiSubClassers()
        {
            MdiClientSubClasser sc = this.mdiClientSubClasser as MdiClientSubClasser;
            
            if (null != sc)
            {
                // Each field is cleared before its subclasser's Deactivate runs, so code reached
                // during deactivation already sees no subclasser.
                this.mdiClientSubClasser = null;
                sc.Deactivate();
            }

            MdiParentSubClasser sc2 = this.mdiParentSubClasser as MdiParentSubClasser;
            if (null != sc2)
            {
                this.mdiParentSubClasser = null;
                sc2.Deactivate();
            }
        }
        #endregion //DeactivateMdiSubClassers

        #region DisposeToolTipHelper

        private static void DisposeToolTipHelper(ToolTip toolTip)
        {
            // A null tooltip is ignored.
            if (null != toolTip)
                toolTip.Dispose();
        }
        #endregion DisposeToolTipHelper
        #region DockAreaElementFromScreenPoint
        private ControlUIElementBase DockAreaElementFromScreenPoint(Point screenPoint)
        {
            // The window actually under the point is found first, and the tests below combine it
            // with rectangle checks so that an overlapping window is not taken for a toolbar
            // surface.
            IntPtr hwnd = WindowFromPoint(screenPoint);

            // A point over the customize dialog never resolves to a dock area.
            if (null != this.customizeDialog && this.customizeDialog.IsPointOverCustomizer(screenPoint))
                return null;

            // Find the floating window that this point is on.
            //
            if (null != this.FloatingWindows)
            {
                foreach (FloatingToolbarWindowBase floatingWindow in this.FloatingWindows)
                {
                    if (null == floatingWindow || floatingWindow.IsDisposed || floatingWindow.Disposing)
                        continue;

                    IntPtr thHwnd = floatingWindow.Handle;

                    // A floating window is considered only when the window under the point is that
                    // floating window or one of its descendants.
                    if (thHwnd != hwnd && !IsDescendantOf(hwnd, thHwnd))
                        continue;

                    // Check if this point is on the dock area and return the dock area.
                    //
                    Rectangle rect = floatingWindow.DockArea.RectangleToScreen(floatingWindow.DockArea.ControlElement.Rect);

                    // Inside the floating window, its dock area is checked first. A point outside
                    // the dock area but inside the window resolves to the window's own element.
                    if (rect.Contains(screenPoint))
                        return floatingWindow.DockArea.ControlElement;

                    // Check if this point corresponds to the window itself.
                    //
                    rect = floatingWindow.RectangleToScreen(floatingWindow.UIElement.Rect);

                    if (rect.Contains(screenPoint))
                        return floatingWindow.UIElement;
                }
            }

            foreach (PopupControlBase popup in this.PopupControls)
            {
                // Only popups whose sole child is exactly an UltraToolbarsDockArea are tested,
                // since a derived type fails the GetType comparison. They are tested by rectangle
                // alone, with no window-under-point check.
                if (1 == popup.Controls.Count && popup.Controls[0].GetType() == typeof(UltraToolbarsDockArea))
                {
                    UltraToolbarsDockArea da = popup.Controls[0] as UltraToolbarsDockArea;

                    if (null != da && !da.IsDisposed && !da.Disposing)
                    {
                        Rectangle rect = popup.Controls[0].RectangleToScreen(da.ControlElement.Rect);

                        if (rect.Contains(screenPoint))
                            return da.ControlElement;
                    }
                }
            }

            // Find the dock area that this point is on.
            //
            for (int i = 0; i < 4; i++)
            {
                // Each of the four docked areas is tested only while it is not disposed or
                // disposing and its handle has been created.
                if (null != this.dockAreas[i] && !this.dockAreas[i].IsDisposed && !this.dockAreas[i].Disposing && this.dockAreas[i].IsHandleCreated)
                {
                    Rectangle rect = this.dockAreas[i].RectangleToScreen(this.dockAreas[i].ControlElement.Rect);

                    if (rect.Contains(screenPoint))
                    {
                        // Popup windows must be tested before the dock areas. A popup that lies over a dock area
                        // and is a child of it would otherwise resolve to the dock area itself, so the dock area
                        // element would be returned instead of null.
                        foreach (PopupControlBase popup in this.PopupControls)
                        {
                            // Disposed popups are skipped so that their Handle is not read.
                            if (popup.IsDisposed)
                                continue;

                            IntPtr thHwnd = popup.Handle;

                            if (thHwnd == hwnd || IsDescendantOf(hwnd, thHwnd))
                                return null;
                        }

                        // Compare against the dock areas.
                        //
                        if (this.dockAreas[i].Handle == hwnd || IsDescendantOf(hwnd, this.dockAreas[i].Handle))
                            return this.dockAreas[i].ControlElement;
                    }
                }
            }


            // The mini toolbar is tested last and needs both a window-under-point match and a
            // rectangle hit on its dock area.
            if (this.HasMiniToolbar)
            {
                Form form = this.miniToolbar.Window;
                if (form != null && form.IsHandleCreated)
                {
                    if (form.Handle == hwnd || IsDescendantOf(hwnd, form.Handle))
                    {
                        Rectangle rect = this.miniToolbar.DockArea.RectangleToScreen(this.miniToolbar.DockArea.ControlElement.Rect);

                        if (rect.Contains(screenPoint))
                            return this.miniToolbar.DockArea.ControlElement;
                    }
                }
            }
            // No surface matched, whether floating window, popup dock area, docked area or mini
            // toolbar.
            return null;
        }


        #endregion DockAreaElementFromScreenPoint

        #region CreateCustomizeDialog

        private CustomizeDialog CreateCustomizeDialog()
        {
            SecurityPermission uac = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
            UIPermission ui;

            try
            {
                // The extended dialog needs unmanaged-code permission. If that check throws, the
                // method falls back to the standard dialog, which needs only safe top-level window
                // permission.
                ToolbarsManagerUtilities.VerifyPermission(uac);
            }
            catch (Exception)
            {
                // Can't use extended version. Try using the standard version

                ui = new UIPermission(UIPermissionWindow.SafeTopLevelWindows);

                try
                {
                    ToolbarsManagerUtilities.VerifyPermission(ui);
                }
                catch (Exception)
                {
                    // Callers receive null when neither dialog's permission check passes.
                    return null;
                }

                return new CustomizeDialog(this, this.DesignMode);
            }

            return CreateCustomizeDialogEx();
        }


        private CustomizeDialog CreateCustomizeDialogEx()
        {
            return new CustomizeDialogEx(this, this.DesignMode);
        }

        #endregion // CreateCustomizeDialog

        #region CreateDockingAreas

        private void CreateDockingAreas(Control control)
        {
            IDesignerHost host = this.DesignerHost;
            UltraToolbarsDockArea[] da = new UltraToolbarsDockArea[4];

            // Dock area names are built from the container's name plus DOCK_AREA_NAME_SUFFIX, with
            // Left, Right, Top or Bottom appended for each area.
            string dockAreaNameSuffix = "_" + control.Name;
            dockAreaNameSuffix += DOCK_AREA_NAME_SUFFIX;

            // If there are name conflicts when designing then generate a new name.
            //
            if (host != null)
            {
                IContainer container = host.Container;

                ComponentCollection componentCollection = container.Components;

                string oriName = dockAreaNameSuffix;
                int i = 1;

                // At design time the suffix changes until none of the four names is already in the
                // container. With base suffix S the tries are S, then S plus "1_", then S plus
                // "2_", always built from the original suffix, so the first free Left name might
                // be S1_Left.
                while (componentCollection[dockAreaNameSuffix + "Left"] != null
                    || componentCollection[dockAreaNameSuffix + "Right"] != null
                    || componentCollection[dockAreaNameSuffix + "Top"] != null
                    || componentCollection[dockAreaNameSuffix + "Bottom"] != null)
                {
                    dockAreaNameSuffix = oriName + i.ToString() + "_";
                    i++;
                }
            }

            // The dockAreas slots are indexed 0 Top, 1 Bottom, 2 Left and 3 Right, while the new
            // array is filled Left, Right, Top, Bottom. An area is created only when its existing
            // slot is not valid for this control, and otherwise that entry of da stays null.
            if (!this.IsDockAreaValid(this.dockAreas[2], control))
            {
                // With a designer host the area is created through CreateComponent, so it is sited
                // in the container under the chosen name; at run time it is a plain instance.
                // Either way it is then given its docked side and bound to this manager.
                if (host != null)
                {
                    // Pass in the control name.
                    //
                    da[0] = host.CreateComponent(typeof(UltraToolbarsDockArea), dockAreaNameSuffix + "Left") as UltraToolbarsDockArea;
                }
                else
                    da[0] = new UltraToolbarsDockArea();

                da[0].Initialize(DockedPosition.Left);
                da[0].ToolbarsManager = this;
            }

            if (!this.IsDockAreaValid(this.dockAreas[3], control))
            {
                if (host != null)
                    da[1] = host.CreateComponent(typeof(UltraToolbarsDockArea), dockAreaNameSuffix + "Right") as UltraToolbarsDockArea;
                else
                    da[1] = new UltraToolbarsDockArea();

                da[1].Initialize(DockedPosition.Right);
                da[1].ToolbarsManager = this;
            }

            if (!this.IsDockAreaValid(this.dockAreas[0], control))
            {
                if (host != null)
                    da[2] = host.CreateComponent(typeof(UltraToolbarsDockArea), dockAreaNameSuffix + "Top") as UltraToolbarsDockArea;
                else
                    da[2] = new UltraToolbarsDockArea();

                da[2].Initialize(DockedPosition.Top);
                da[2].ToolbarsManager = this;
            }

            if (!this.IsDockAreaValid(this.dockAreas[1], control))
            {
                if (host != null)
                    da[3] = host.CreateComponent(typeof(UltraToolbarsDockArea), dockAreaNameSuffix + "Bottom") as UltraToolbarsDockArea;
                else
                    da[3] = new UltraToolbarsDockArea();

                da[3].Initialize(DockedPosition.Bottom);
                da[3].ToolbarsManager = this;
            }

            // All newly created areas are added to the container in one call, in Left, Right, Top,
            // Bottom order.
            control.Controls.AddRange(da);
        }

        #endregion // CreateDockingAreas

        #region CreateFloatingToolbarWindow

        private static FloatingToolbarWindowBase CreateFloatingToolbarWindow(UltraToolbar toolbar)
        {
            SecurityPermission sp;
            FloatingToolbarWindowBase win;

            // The full floating window is tried under an asserted unmanaged-code permission when
            // asserting is allowed. Any exception, security-related or not, drops to the basic
            // window.
            try
            {
                sp = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);

                if (Utilities.CanAssert)
                    sp.Assert();

                win = CreateFloatingToolbarWindowFull(toolbar);
            }
            catch (Exception)
            {
                // Fallback to the inferior windows if we get any security exceptions.
                //
                win = CreateFloatingToolbarWindowBase(toolbar);
            }

            return win;
        }

        private static FloatingToolbarWindowBase CreateFloatingToolbarWindowFull(UltraToolbar toolbar)
        {
            return new FloatingToolbarWindow(toolbar);
        }

        private static FloatingToolbarWindowBase CreateFloatingToolbarWindowBase(UltraToolbar toolbar)
        {
            FloatingToolbarWindowBase win;

            try
            {
                win = new FloatingToolbarWindowBase(toolbar);
            }
            catch (Exception)
            {
                // If even the basic window cannot be built the result is null, so
                // CreateFloatingToolbarWindow can return null.
                win = null;
            }

            return win;
        }
        #endregion // CreateFloatingToolbarWindow

        #region DefaultableBooleanToBool
        private static bool DefaultableBooleanToBool(DefaultableBoolean defaultableBoolean,
											  bool defaultValue)
		{
			// Default maps to the supplied fallback and False to false. Any other value, such as
			// True, gives true.
			if (DefaultableBoolean.Default == defaultableBoolean)
				return defaultValue;
			else if (DefaultableBoolean.False == defaultableBoolean)
				return false;
			else 
				return true;
		}
        #endregion // DefaultableBooleanToBool

        #region DelayedRefreshGlass
        private void DelayedRefreshGlass()
        {
            if (!this.delayedRefreshGlassRequired)
                return;

            // The flag is cleared only after RefreshGlass returns, so a refresh that throws leaves
            // it set for the next delayed call.
            this.RefreshGlass();

            this.delayedRefreshGlassRequired = false;
        }
        #endregion // DelayedRefreshGlass

        #region DestroyDockingAreas

        private void DestroyDockingAreas()
        {
            IDesignerHost host = this.DesignerHost;
            DesignerTransaction transaction = null;

            // At design time all removals are grouped in one designer transaction, which is
            // committed on success and cancelled if any removal throws. At run time there is no
            // transaction.
            if (host != null)
                transaction = host.CreateTransaction();

            try
            {
                for (int i = 0; i < 4; i++)
                {
                    UltraToolbarsDockArea da = this.dockAreas[i];
                    if (null != da)
                    {
                        if (host != null)
                        {
                            // The manager link is cut before DestroyComponent, so the area no
                            // longer points at this manager while the host removes it.
                            da.ToolbarsManager = null;

                            host.DestroyComponent(da);
                        }
                        else
                        {
                            // Contained controls are dealt with before Dispose, because disposing
                            // a control also disposes the controls still parented to it.
                            da.ReparentContainedControls(false);

                            if (this.dockWithinContainer != null)
                                this.dockWithinContainer.Controls.Remove(da);

                            da.ToolbarsManager = null;

                            da.Dispose();
                        }

                        // The slot is cleared in both paths, so the array no longer refers to the
                        // removed area.
                        this.dockAreas[i] = null;
                    }
                }

                if (null != transaction)
                    transaction.Commit();
            }
            catch
            {
                // Exceptions are swallowed, slots cleared before the failure stay null, and the
                // designer transaction, if any, is cancelled.
                if (null != transaction)
                    transaction.Cancel();
            }
        }
        #endregion // DestroyDockingAreas
    }
}
