/*
 * Base for designer-hosted toolbar customizers that stand in for the runtime customize dialog. It
 * reaches the toolbars manager and designer services through the designed component's site. A
 * lazily created Form serves as both the dock-within container and the mouse-capture target, with
 * its mouse events forwarded to the manager. A drag is wrapped in a designer transaction:
 * DragItemStart closes tool context menus, runs the OnAfterCloseToolContextMenusForItemDrag hook,
 * opens the transaction and raises a change notice for the manager, and DragItemEnd commits it.
 * Entering or exiting customize mode also asks the selection UI service, reached by reflection, to
 * resync its overlay.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Reflection;


namespace Infragistics.Win.UltraWinToolbars.Design
{
    internal abstract class InPlaceCustomizerBase : DesignTimeToolbarCustomizerBase
    {
        #region Instance variables

        /// <summary>
        /// Supplies the component being designed; ManagerBeingDesigned and every service lookup go
        /// through it.
        /// </summary>
        private IUltraToolbarsManagerDesigner designer;
        /// <summary>
        /// Null until Container is first read, and reset to null by Dispose.
        /// </summary>
        private Control dockWithinContainer;

        /// <summary>
        /// Open only between DragItemStart and DragItemEnd; null when no designer host was found,
        /// or after commit or cancel.
        /// </summary>
        private DesignerTransaction dragTransaction = null;

        #endregion Instance variables

        #region InPlaceCustomizerBase (constructor)

        protected InPlaceCustomizerBase(IUltraToolbarsManagerDesigner designer)
        {
            this.designer = designer;
        }

        #endregion InPlaceCustomizerBase (constructor)

        #region DragItemStart overridden

        public override void DragItemStart(DragItemType itemType)
        {
            ((IToolbarCustomizer)this).CloseToolContextMenus();
            // The hook runs after the menus close and before the transaction is created, so
            // whatever a derived class does there happens outside the transaction.
            this.OnAfterCloseToolContextMenusForItemDrag();

            // Use the transaction throughout the operation so any component changes are included in the transaction.
            // Raise the ComponentChanged event for the UltraToolbarManager.
            this.dragTransaction = this.GetService(typeof(IDesignerHost)) is IDesignerHost host
                ? host.CreateTransaction("UltraToolbarsManager Drag")
                : null;

            // Raising changing and then changed for the manager with no member marks the whole
            // component as changed while the transaction is open, so the designer records the drag
            // inside it.
            if (this.GetService(typeof(IComponentChangeService)) is IComponentChangeService changeService)
            {
                try
                {
                    changeService.OnComponentChanging(this.ManagerBeingDesigned, null);
                    changeService.OnComponentChanged(this.ManagerBeingDesigned, null, null, null);
                }
                catch
                {
                    // The transaction is cancelled and cleared before the exception is rethrown,
                    // so a later DragItemEnd has nothing to commit.
                    this.dragTransaction.Cancel();
                    this.dragTransaction = null;
                    throw;
                }
            }

            base.DragItemStart(itemType);
        }

        #endregion DragItemStart overridden

        #region DragItemEnd overridden

        /// <summary>
        /// Commits only when DragItemStart opened a transaction. Clearing the field makes a
        /// repeated call do nothing beyond the base.
        /// </summary>
        public override void DragItemEnd(DragItemType itemType)
        {
            // Commit the transaction that was started when the drag began.
            if (this.dragTransaction != null)
            {
                this.dragTransaction.Commit();
                this.dragTransaction = null;
            }

            base.DragItemEnd(itemType);
        }

        #endregion DragItemEnd overridden

        #region IsCustomizeDialogHandle overridden

        public override bool IsCustomizeDialogHandle(IntPtr handle)
        {
            if (this.dockWithinContainer != null)
            {
                // The container's handle counts as part of the customize dialog only once it has
                // been created; reading Handle before that would create the window.
                if (this.dockWithinContainer.IsHandleCreated && this.dockWithinContainer.Handle == handle)
                    return true;
            }

            return base.IsCustomizeDialogHandle(handle);
        }

        #endregion IsCustomizeDialogHandle overridden

        #region Dispose overridden

        public override void Dispose()
        {
            // The container is disposed and nulled before the base cleanup. Container only builds
            // a new one while IsDisposed is false.
            if (this.dockWithinContainer != null)
            {
                this.dockWithinContainer.Dispose();
                this.dockWithinContainer = null;
            }

            base.Dispose();
        }

        #endregion Dispose overridden

        #region Container

        private Control Container
        {
            get
            {
                // The Form is built on first use and its MouseDown, MouseUp and MouseMove are
                // wired to the manager's customize-dialog handlers, because this form takes mouse
                // capture during customization. After disposal, if no form was ever created, this
                // returns null.
                if (this.dockWithinContainer == null && !this.IsDisposed)
                {
                    this.dockWithinContainer = new Form();

                    // Register for the mouse down/up events so the capture can be released.
                    this.dockWithinContainer.MouseDown += new MouseEventHandler(OnDockWithinContainerMouseDown);
                    this.dockWithinContainer.MouseUp += new MouseEventHandler(OnDockWithinContainerMouseUp);
                    this.dockWithinContainer.MouseMove += new MouseEventHandler(OnDockWithinContainerMouseMove);
                }

                return this.dockWithinContainer;
            }
        }

        #endregion Container

        #region Designer

        protected IUltraToolbarsManagerDesigner Designer
        {
            get { return this.designer; }
        }

        #endregion Designer

        #region GetService

        protected object GetService(Type serviceType)
        {
            // Returns null when the designer has no component or the component has no site, so
            // every caller must check the result for null.
            if (this.designer.Component == null)
                return null;

            ISite site = this.designer.Component.Site;
            if (site != null)
                return site.GetService(serviceType);

            return null;
        }

        #endregion GetService

        #region EnterCustomizeMode

        internal void EnterCustomizeMode()
        {
            UltraToolbarsManager manager = this.ManagerBeingDesigned;
            // Registers this instance as the manager's customize dialog, then refreshes the
            // designer's selection overlay.
            manager.EnterCustomizeMode(this);

            this.InvalidateOverlayControl();
        }

        #endregion EnterCustomizeMode

        #region ExitCustomizeMode

        internal void ExitCustomizeMode()
        {
            UltraToolbarsManager manager = this.ManagerBeingDesigned;
            // Exits only when the manager is customizing with this very instance as its dialog, so
            // another customizer's session is left alone. The overlay is refreshed in either case.
            if (manager.Customizing && manager.CustomizeDialog == this)
                manager.ExitCustomizeMode(this);

            this.InvalidateOverlayControl();
        }

        #endregion ExitCustomizeMode

        #region IsEnabled overridden

        public override bool IsEnabled
        {
            get
            {
                // In a case with a tool being dragged while a MiniToolbarDesigner was open, IsEnabled was returning false 
                // and preventing the drag with a ribbon group. We need to return true for this case. When a MiniToolbarDesigner
                // is active the form it is attached to won't be active.
                if (ToolbarsManagerUtilities.ActiveForm is MiniToolbarDesigner)
                    return true;

                // Any other active form reported by ToolbarsManagerUtilities disables
                // customization; with no active form, the base decides.
                if (ToolbarsManagerUtilities.ActiveForm != null)
                    return false;

                return base.IsEnabled;
            }
        }

        #endregion IsEnabled overridden

        #region IsDesignMode overridden

        protected override bool IsDesignMode
        {
            get { return true; }
        }

        #endregion IsDesignMode overridden

        #region ControlToReceiveCapture overridden

        protected override Control ControlToReceiveCapture
        {
            // Capture goes to the same Form that serves as the dock-within container, so its
            // forwarded mouse handlers receive the captured input.
            get { return this.DockWithinContainer; }
        }

        #endregion ControlToReceiveCapture overridden

        #region DockWithinContainer overridden

        protected override Control DockWithinContainer
        {
            get { return this.Container; }
        }

        #endregion DockWithinContainer overridden

        #region ManagerBeingDesigned overridden

        protected internal override UltraToolbarsManager ManagerBeingDesigned
        {
            // Null when the designer's component is not an UltraToolbarsManager.
            get { return designer.Component as UltraToolbarsManager; }
        }

        #endregion ManagerBeingDesigned overridden

        #region ShowDialog overridden

        public override DialogResult ShowDialog(Form form)
        {
            return DesignerUtilities.ShowDialog(this.ManagerBeingDesigned, form, false);
        }

        #endregion ShowDialog overridden

        #region OnAfterCloseToolContextMenusForItemDrag

        /// <summary>
        /// Called by DragItemStart right after tool context menus close and before the drag
        /// transaction opens; empty here.
        /// </summary>
        protected virtual void OnAfterCloseToolContextMenusForItemDrag()
        {
        }

        #endregion OnAfterCloseToolContextMenusForItemDrag

        #region OnDockWithinContainerMouseDown

        private void OnDockWithinContainerMouseDown(object sender, MouseEventArgs e)
        {
            // This handler and the two that follow pass the container's mouse input to the manager
            // as customize-dialog mouse events.
            UltraToolbarsManager manager = this.ManagerBeingDesigned;
            manager.OnCustomizeDialogMouseDown(e);
        }

        #endregion OnDockWithinContainerMouseDown

        #region OnDockWithinContainerMouseUp

        private void OnDockWithinContainerMouseUp(object sender, MouseEventArgs e)
        {
            UltraToolbarsManager manager = this.ManagerBeingDesigned;
            manager.OnCustomizeDialogMouseUp(e);
        }

        #endregion OnDockWithinContainerMouseUp

        #region OnDockWithinContainerMouseMove

        private void OnDockWithinContainerMouseMove(object sender, MouseEventArgs e)
        {
            UltraToolbarsManager manager = this.ManagerBeingDesigned;
            manager.OnCustomizeDialogMouseMove(e);
        }

        #endregion OnDockWithinContainerMouseMove

        #region InvalidateOverlayControl

        private void InvalidateOverlayControl()
        {
            // The selection UI service type is resolved by name from System.Design, and its
            // SyncSelection method is called by reflection. A missing type, service or method
            // simply skips the refresh, and any exception from the call is swallowed.
            Type selSvType = Type.GetType("System.Windows.Forms.Design.ISelectionUIService, System.Design");
            if (selSvType == null)
                return;

            object svObj = this.GetService(selSvType);
            if (svObj == null)
                return;

            try
            {
                MethodInfo syncSelectionMethod = selSvType.GetMethod("SyncSelection");
                if (syncSelectionMethod != null)
                    syncSelectionMethod.Invoke(svObj, new object[0]);
            }
            catch
            {
            }
        }

        #endregion  // InvalidateOverlayControl
    }
}
