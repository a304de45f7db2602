/*
 * Private helpers of the toolbars manager that handle customize-drag cursors, keyboard routing
 * (eating key messages, running shortcuts, toggling first-item focus) and the visibility and
 * enabled state of dock areas and floating toolbar windows. They also stop the tooltip
 * display-mode timer, pass toolbar-drag capture between dock areas, and detach the handlers this
 * manager attached to MDI children, MDI parents, designer services, editors, forms and a hosting
 * WPF window. The shared state is the four-slot dockAreas array, the floatingWindows collection,
 * dockWithinContainer and the hooked* fields, which most unhook methods set to null once they have
 * detached. The window region of the hosting form is recomputed through UpdateFormRegion, which
 * guards UpdateFormRegionImpl with the updatingFormRegion flag.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Configuration;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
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
		#region Private/Internal Methods

		#region SetToolDragCursor

		/// <summary>
		/// Picks the cursor for a tool being dragged during customization, checking in order: the
		/// tool itself (move), a no-drop zone or no tool under the drag point (no drop), Control
		/// held (copy where allowed), and otherwise move.
		/// </summary>
		private void SetToolDragCursor( Point point )
		{
			if ( null == this.toolBeingDragged )
				return;

			if ( this.ToolDragPointInfo.IsOverToolBeingDragged )
			{
				Cursor.Current = this.CustomizeToolMoveCursor;
				return;
			}

			if ( this.ToolDragPointInfo.IsOverNoDropZone || null == this.ToolDragPointInfo.VToolUnderDragPoint )
			{
				Cursor.Current = this.CustomizeToolNoDropCursor;
				return;
			}

			// Holding down the Control key copies the tool where that is allowed.
			//
			if ( ( Control.ModifierKeys & Keys.Control ) == Keys.Control )
			{
				// Copying is allowed only for a root tool, a tool whose resolved setting allows
				// several instances, or one whose shared props hold no instances yet. For any
				// other tool the Control key is ignored and the move cursor below is shown.
				if ( this.toolBeingDragged.IsRootTool ||
					this.toolBeingDragged.AllowMultipleInstancesResolved ||
					this.toolBeingDragged.SharedProps.ToolInstances.Count <= 0 )
				{
					Cursor.Current = this.CustomizeToolCopyCursor;
					return;
				}
			}

			Cursor.Current = this.CustomizeToolMoveCursor;
		}

		#endregion // SetToolDragCursor

		#region ShouldKeyMessageBeEaten

		/// <summary>
		/// Returns true when a popup is open and a key message should be consumed by the toolbars
		/// manager. Returns false when no popup is open, or when a hosted control or an editing
		/// editor owns the keyboard.
		/// </summary>
		private bool ShouldKeyMessageBeEaten( )
		{
			if ( null == this.CurrentPopupControl )
				return false;

			// The popup control container tool is looked for in the active tool first, then in the
			// current popup's container agent, then in the backstage menu list. Each later source
			// is used only when the earlier ones gave nothing.
			PopupControlContainerToolBase popupControlTool = this.ActiveTool as PopupControlContainerToolBase;

			if ( null == popupControlTool )
			{
				PopupControlContainerAgent containerAgent = this.CurrentPopupControl.MenuAgent as PopupControlContainerAgent;
				if ( null != containerAgent )
					popupControlTool = containerAgent.PopupControlTool;
			}

			if ( null == popupControlTool )
			{
				BackStageMenuAgent backStageAgent = this.CurrentPopupControl.MenuAgent as BackStageMenuAgent;
				if ( null != backStageAgent )
				{
					BackStageManager backStageManager = backStageAgent.ApplicationMenu2010.BackStageManager;
					// Only the last entry of the backstage menu info list is examined, and only
					// when that list exists and is non-empty.
					if ( backStageManager.HasMenuInfoList && backStageManager.MenuInfoList.Count > 0 )
						popupControlTool = backStageManager.MenuInfoList[ backStageManager.MenuInfoList.Count - 1 ].Tool as PopupControlContainerToolBase;
				}
			}

			// Let the keys through to a hosted control that has the focus.
			//
			if ( null != popupControlTool && popupControlTool.IsOpen )
			{
				// The focus test uses the open tool's own menu agent, not the agent of the current
				// popup control.
				PopupControlContainerAgent openAgent = popupControlTool.MenuAgent as PopupControlContainerAgent;
				if ( ToolbarsManagerUtilities.ContainsFocus( openAgent ) )
					return false;
			}

			// An editor in edit mode keeps its keystrokes, so typing into an editor tool on a
			// popup is not swallowed.
			if ( null != this.ActiveTool && null != this.ActiveTool.Editor && this.ActiveTool.Editor.IsInEditMode )
				return false;

			if ( null != this.ActiveTool )
			{
				// UnderlyingTool is checked so that an instance standing in for a
				// ControlContainerTool still lets keys reach its focused control.
				ControlContainerTool controlContainerTool = this.ActiveTool.UnderlyingTool as ControlContainerTool;
				if ( null != controlContainerTool && ToolbarsManagerUtilities.ContainsFocus( controlContainerTool ) )
					return false;
			}

			// Reached only when a popup is open and nothing found above holds the focus.
			return true;
		}

		#endregion // ShouldKeyMessageBeEaten

		#region ShouldMdiParentPopupTool

		/// <summary>
		/// True only for a root popup tool while an MDI parent toolbars manager is present.
		/// </summary>
		private bool ShouldMdiParentPopupTool( PopupToolBase popupTool )
		{
			return popupTool.IsRootTool && null != this.MdiParentManagerInternal;
		}

		#endregion // ShouldMdiParentPopupTool

		/// <summary>
		/// Shows or hides every floating toolbar window. A request to show can be turned into a
		/// hide when an MDI parent manager exists, or, outside design mode, when the form is
		/// minimized, inactive or not visible.
		/// </summary>
		private void ShowFloatingWindows( bool show )
		{
            // Re-entry guard. It is set only while showing, so a nested call made while hiding is
            // not blocked.
            if (showingFloatingWindows)
                return;

            bool showAsModal = false;

            if (show)
            {
                // A manager with an MDI parent manager never shows its own floating windows, even
                // at design time.
                if (this.mdiParentManager != null)
                {
                    //Don't show the floating window if it has a mdi parent toolbars manager
                    show = false;
                }
                else if (!this.DesignMode)
                {			
                    // Example: a form that is not minimized but is inactive gives show = false, so
                    // the windows are hidden rather than left over another application.
                    if (this.FormWindowState != FormWindowState.Minimized)
                    {
                        show = this.IsFormActiveInternal;
                    }
                    else
                        show = false;

                    Form form = this.FindForm();

                    if (form != null)
                    {
                        if (show)
                            show = form.Visible;

                        // Modal is read even when show is already false, but it only matters for
                        // the show loop below.
                        showAsModal = form.Modal;
                    }
                }
			}

            showingFloatingWindows = show;
            try
            {
                if (this.floatingWindows != null)
                {
                    foreach (FloatingToolbarWindowBase floatingWindow in this.floatingWindows)
                    {
                        if (show)
                        {
                            // If the being dragged floating window is visible in the middle of drag
                            // operation the ShowNoActivate() below will kick it back to being top most
                            // and just draggin it out would cause it to jump to the top wierdly.
                            //
                            if (this.floatingWindowBeingDragged != floatingWindow)
                            {
                                // A hidden window shown over a modal form first gets its Enabled
                                // property toggled false and then true, the same toggle
                                // ToggleFloatingWindowEnabledSettings does.
                                if (!floatingWindow.Visible && showAsModal)
                                {
                                    floatingWindow.Enabled = false;
                                    floatingWindow.Enabled = true;
                                }

                                floatingWindow.ShowNoActivate();
                            }
                        }
                        else
                        {
                            // Pending and open submenus are cancelled and closed before hiding, so
                            // no dropdown stays open from a toolbar that is no longer visible.
                            floatingWindow.Toolbar.CancelPendingSubmenuDropDowns();

                            // Make sure all popups are closed.
                            floatingWindow.Toolbar.CloseOpenSubmenuTools(null); 

                            floatingWindow.Visible = false;
                        }
                    }
                }
            }
            finally
            {
                // Runs even if showing or hiding throws, so the guard is cleared and the fade
                // timer state is re-evaluated against the new visibility.
                this.showingFloatingWindows = false;

                this.CheckFloatingToolbarFadeTimerState(); 
            }
		}

		/// <summary>
		/// Syncs the dockareas' and owned floating toolbar windows' enabled state
		/// with this toolbars manager's enabled state.
		/// </summary>
		private void SyncAssociatedObjectsEnabledState()
		{
			// Sync the isEnabled flag
			this.isEnabled = this.Enabled;

			// If the dockWithinContainer is null then it hasn't
			// been initialized yet.
			//
			if ( this.dockWithinContainer == null )
				return;

			// Suspend any layout changes on the container 
			//while the dockareas and floating toolbars' enabled state get sync'd.
			//
			this.dockWithinContainer.SuspendLayout();

			// Set the dock area enabled flag
			//
			try
			{
				// The four slots of dockAreas are visited; empty slots are skipped.
				for (int i = 0; i < 4; i++)
					if (this.dockAreas[i] != null)
						this.dockAreas[i].Enabled = this.Enabled;

				// All elements are dirtied inside the try, so layout is resumed even if this
				// throws.
				this.DirtyAllElements();
			}
			finally
			{
				// Resume layout.
				//
				this.dockWithinContainer.ResumeLayout( true  );
			}

			// Sync the enabled flag for the owned floating windows.
			if ( null != this.floatingWindows )
			{
				foreach ( FloatingToolbarWindowBase floatingWindow in this.floatingWindows )
				{
					// Floating windows are not inside the layout suspension; they are updated
					// after the container's layout has resumed.
					floatingWindow.Enabled = this.Enabled;
				}
			}
        }

        /// <summary>
        /// Executes when the Visible property changes
        /// </summary>
        internal void SyncAssociatedObjectsVisibleState()
        {
            // If the dockWithinContainer is null then it hasn't
            // been initialized yet.
            //
            if (this.dockWithinContainer == null)
                return;

            // Suspend any layout changes on the container 
            //while the dockareas and floating toolbars' visibility get sync'd.
            //
            this.dockWithinContainer.SuspendLayout();

            // Set the dock area visible flag
            //
            try
            {
                // Same four-slot walk as the enabled sync, copying Visible instead of Enabled.
                for (int i = 0; i < 4; i++)
                    if (this.dockAreas[i] != null)
                        this.dockAreas[i].Visible = this.Visible;
            }
            finally
            {
                // Resume layout.
                //
                this.dockWithinContainer.ResumeLayout(true);
            }

            // Floating windows go through ShowFloatingWindows, so a visible manager still shows
            // them only when the form state allows it.
            this.ShowFloatingWindows( this.Visible );
        }

		#region ToggleFirstMenuItemFocus

		/// <summary>
		/// Toggles keyboard browsing of the first menu item, as the ALT key does. Returns true when
		/// the ribbon or a toolbar tool took the toggle, and false when a non-ribbon popup is open
		/// or no tool is found.
		/// </summary>
		private bool ToggleFirstMenuItemFocus( )
		{
            // A popup other than the ribbon menu blocks the toggle; with no popup, or with the
            // ribbon menu open, processing continues.
            if (null != this.CurrentPopupControl 
				&& !( this.CurrentPopupControl is RibbonMenuControl ) )
			{
				return false;
			}

            // Activate the ribbon first in this case so that global tools participate.
            if (this.HasRibbon && this.Ribbon.VisibleResolved)
            {
                // A visible ribbon takes priority over toolbars, and the method reports the key as
                // handled whatever the ribbon does with it.
                this.Ribbon.ToggleItemWithFocus();
                return true;
            }

			UltraToolbar ultraToolbarForMenuFocus;

			ToolBase tool = this.GetToolbarToolToActivate( out ultraToolbarForMenuFocus );

			// In Office, ALT key toggles browsing of the first button on the toolbar.
			// Browsing essentially means putting the first button on the toolbar into
			// an active state.
			//
			if ( null != tool )
			{
				// Pressing again while the found tool is already active turns browsing off:
				// capture is released and the active tool is cleared.
				if ( tool == this.ActiveTool )
				{
					this.ToolOwnerWithCapture = null;

					this.InternalSetActiveTool( null, false, false );
				}
				else
				{
					//This flag is being set to false as we don't need to autodropdown 
					//popup ultratoolbar tools. The popped up toolbars should never
					//autodropdown
					//
					ultraToolbarForMenuFocus.AutoDropDownMode = false;

					// The toolbar receives capture before the tool is activated, so keyboard
					// navigation is routed through that toolbar.
					this.ToolOwnerWithCapture = ultraToolbarForMenuFocus;

					this.InternalSetActiveTool( tool, true, false );
				}

				return true;
			}

            // No popup blocked the toggle, there is no visible ribbon and no toolbar tool is
            // available.
            return false;
		}

		#endregion // ToggleFirstMenuItemFocus

        #region ToggleFloatingWindowEnabledSettings

        private void ToggleFloatingWindowEnabledSettings()
        {
            // Toggle the enabled property of the floating windows, so that the next time they
            // get shown they are removed and re-added to the filter list in the right order.
            if (this.floatingWindows != null &&
                this.floatingWindows.Count > 0)
            {
                foreach (FloatingToolbarWindowBase floatingToolbarWindowBase in this.floatingWindows)
                {
                    // Each window ends up enabled, even one that was disabled before this call.
                    floatingToolbarWindowBase.Enabled = false;
                    floatingToolbarWindowBase.Enabled = true;
                }
            }
        }

        #endregion //ToggleFloatingWindowEnabledSettings

		#region ToolTipDisplayModeDelayTimerExpired

		/// <summary>
		/// Tick handler for the tooltip display-mode delay timer; it acts as a one-shot because it
		/// disables the timer on the first tick.
		/// </summary>
		private void ToolTipDisplayModeDelayTimerExpired( object source, EventArgs e )
		{
			// A tick arriving after the timer was disabled elsewhere is ignored.
			if ( ! this.ToolTipDisplayModeDelayTimer.Enabled )
				return;

			this.ToolTipDisplayModeDelayTimer.Enabled = false;

			// If the mouse is still over a tool that wants a tooltip, immediate mode is kept even
			// though the timer is now stopped.
			ToolBase toolUnderMouse = this.ToolFromPoint( Control.MousePosition );
			if ( null != toolUnderMouse && toolUnderMouse.ShouldDisplayToolTip )
				return;

			// Leaving immediate mode means the next tooltip waits for the normal delay again.
			this.immediateToolTipDisplayMode = false;
			this.HideToolTip( true );
		}

		#endregion // ToolTipDisplayModeDelayTimerExpired

        #region TransferToolbarDragMouseCapture

        /// <summary>
        /// Offers the toolbar-drag capture held by the dock area under the mouse to the other dock
        /// areas. This happens only when that dock area actually has the mouse captured and a
        /// toolbar is being dragged.
        /// </summary>
        private void TransferToolbarDragMouseCapture(UltraToolbarsDockArea dockAreaUnderMouse)
        {
            if (null == dockAreaUnderMouse || !dockAreaUnderMouse.Capture )
                return;

            if ( null == this.ToolbarBeingDragged )
                return;

            UltraToolbarsDockAreaUIElement dockAreaElementUnderMouse = dockAreaUnderMouse.ControlElement as UltraToolbarsDockAreaUIElement;

            // TransferToolbarDragCapture is called once for each other dock area that has a
            // control element; the element under the mouse itself is skipped.
            UltraToolbarsDockArea[] dockAreas = this.GetDockAreas();

            for (int i = 0; i < dockAreas.Length; ++i)
            {
                UltraToolbarsDockArea dock = dockAreas[i];

                if ( null != dock && null != dock.ControlElement &&
                    dock.ControlElement != dockAreaElementUnderMouse
                    )
                {
                    dockAreaElementUnderMouse.TransferToolbarDragCapture(
						dock.ControlElement as UltraToolbarsDockAreaUIElement );

                }
			}
		}
		#endregion // TransferToolbarDragMouseCapture

		#region TryProcessShortcut
		/// <summary>
		/// Runs the tool bound to a shortcut and returns true when it does. Returns false when the
		/// form is inactive, no tool has the shortcut, a transient popup is open or the event is
		/// cancelled.
		/// </summary>
		private bool TryProcessShortcut( int keyCode, Keys modifierKeys )
		{
			if ( this.IsFormActiveInternal )
			{
				// Lookup order is system menu tools, then this manager's tools, then merged tools;
				// the first match wins, so a system menu shortcut hides the same key on a regular
				// tool.
				ToolBase tool = null;

				SystemMenuTool systemMenuTool = this.SystemMenu;
				if ( null != systemMenuTool )
					tool = systemMenuTool.Tools.GetToolWithShortcut( keyCode, modifierKeys );

				if ( null == tool )
					tool = this.Tools.GetToolWithShortcut( keyCode, modifierKeys );

				if ( null == tool && null != this.mergedTools )
					tool = this.mergedTools.GetToolWithShortcut( keyCode, modifierKeys );

				if ( null != tool )
				{
					// We shouldn't process the shortcuts of tools that are on popups since the popup
					// is supposed to be transient, except for the ribbon menu and the backstage view.
					//
					if ( 0 == this.PopupControls.Count ||
						this.CurrentPopupControl is RibbonMenuControl ||
						this.CurrentPopupControl is BackStageViewControl )
					{
						// Handlers can cancel BeforeShortcutKeyProcessed, in which case the key is
						// reported as not processed.
						BeforeShortcutKeyProcessedEventArgs e = new BeforeShortcutKeyProcessedEventArgs( tool );
						this.FireEvent( ToolbarEventIds.BeforeShortcutKeyProcessed, e );
						if ( ! e.Cancel )
						{
							// Hide any selected ribbon tools so when the shortcut key is pressed, the ribbon
							// tools with keyboard focus don't get invoked.
							//
							if ( this.HasRibbon && this.Ribbon.VisibleResolved )
								this.Ribbon.ClearItemWithFocus();

							// Ribbon focus is cleared before the tool runs, as the comment above
							// explains.
							tool.OnShortcutKeyPressed( );
							return true;
						}
					}
				}
			}

			return false;
		}
		#endregion // TryProcessShortcut


        #region Unhook~ Methods

		#region UnhookActiveMdiChildEvents

		/// <summary>
		/// Detaches the four active MDI child handlers and forgets the child; a second call does
		/// nothing. Fresh delegates remove the originals because .NET delegates compare equal by
		/// target and method.
		/// </summary>
		private void UnhookActiveMdiChildEvents( )
		{
			if ( null == this.hookedActiveMdiChild )
				return;

			this.hookedActiveMdiChild.Resize -= new EventHandler( this.OnActiveMdiChildResize );
			this.hookedActiveMdiChild.Disposed -= new EventHandler( this.OnActiveMdiChildDisposed );
			this.hookedActiveMdiChild.Closed -= new EventHandler( this.OnActiveMdiChildClosed );
			this.hookedActiveMdiChild.TextChanged -= new EventHandler( this.OnActiveMdiChildTextChanged );
			this.hookedActiveMdiChild = null;
		}
		#endregion // UnhookActiveMdiChildEvents

        #region UnhookDesignerEvents

        /// <summary>
        /// Detaches the component change service handlers. This does nothing unless the hooked flag
        /// is set.
        /// </summary>
        private void UnhookComponentChangeService()
        {
            if (!this.hookedIntoComponentChangeService)
                return;

            IComponentChangeService changeService = this.GetService(typeof(IComponentChangeService)) as IComponentChangeService;

            if (changeService != null)
            {
                // The flag is cleared only when the service is found, so a call without the
                // service leaves it set for a later attempt.
                hookedIntoComponentChangeService = false;

                changeService.ComponentRemoving -= new ComponentEventHandler(this.OnComponentRemoving);
                changeService.ComponentRename -= new ComponentRenameEventHandler(this.OnComponentRename);
                changeService.ComponentAdded -= new ComponentEventHandler(this.OnComponentAdded);
                changeService.ComponentChanged -= new ComponentChangedEventHandler(this.OnComponentChanged);
                changeService.ComponentChanging -= new ComponentChangingEventHandler(this.OnComponentChanging);
            }
        }

        /// <summary>
        /// Component change handlers are removed first, then the designer host's Activated,
        /// Deactivated and LoadComplete handlers.
        /// </summary>
        private void UnhookDesignerEvents()
        {
            // Make sure we remove the eventhandlers subscribed to the components
            UnhookComponentChangeService();
			UnhookDesignerHost();
        }

        /// <summary>
        /// No flag is kept here; the handlers are removed whenever a designer host is available.
        /// </summary>
        private void UnhookDesignerHost()
        {
            if (this.DesignerHost != null)
            {
                DesignerHost.Activated -= new EventHandler(this.OnDesignerHost_Activated);
                DesignerHost.Deactivated -= new EventHandler(this.OnDesignerHost_Deactivated);
				DesignerHost.LoadComplete -= new EventHandler(this.OnDesignerHost_LoadComplete);
            }
        }

		#endregion // UnhookDesignerEvents

		#region UnhookDockAreas
		/// <summary>
		/// Breaks the link in both directions: each dock area forgets this manager and its slot in
		/// dockAreas is emptied.
		/// </summary>
		private void UnhookDockAreas( )
		{
			for ( int i = 0; i < 4; i++ )
			{
				UltraToolbarsDockArea dockArea = this.dockAreas[ i ];
				if ( null != dockArea )
				{
					dockArea.ToolbarsManager = null;
					this.dockAreas[ i ] = null;
				}
			}
		}
		#endregion // UnhookDockAreas

		#region UnhookEditorEvents

		/// <summary>
		/// Detaches this manager's edit-mode, key and value handlers from an editor.
		/// </summary>
		internal void UnhookEditorEvents( EmbeddableEditorBase editor )
		{
			editor.AfterEnterEditMode -= new EventHandler(this.OnEditor_AfterEnterEditMode);
			editor.AfterExitEditMode -= new EventHandler(this.OnEditor_AfterExitEditMode);
			editor.BeforeEnterEditMode -= new CancelEventHandler(this.OnEditor_BeforeEnterEditMode);
			editor.KeyDown -= new KeyEventHandler(this.OnEditor_KeyDown);
			editor.KeyPress -= new KeyPressEventHandler(this.OnEditor_KeyPress);
			editor.KeyUp -= new KeyEventHandler(this.OnEditor_KeyUp);
			editor.ValueChanged -= new EventHandler(this.OnEditor_ValueChanged);
			editor.BeforeExitEditMode -= new BeforeExitEditModeEventHandler(this.OnEditor_BeforeExitEditMode);

			// The four drop-down events are detached only when the editor reports
			// SupportsDropDown.
			if (editor.SupportsDropDown)
			{
				editor.BeforeDropDown -= new CancelEventHandler(this.OnEditor_BeforeDropDown);
				editor.AfterDropDown -= new EventHandler(this.OnEditor_AfterDropdown);
				editor.AfterCloseUp -= new EventHandler(this.OnEditor_AfterCloseup);
				editor.SelectionChanged -= new EventHandler(this.OnEditor_SelectionChanged);
			}
		}
		#endregion // UnhookEditorEvents

		#region UnhookFormEvents

		/// <summary>
		/// Detaches everything hooked on the form or container and clears hookedContainerControl.
		/// </summary>
		private void UnhookFormEvents( )
		{
			// Remove the ParentChanged event handler from the form.
			//
			if ( null != this.onParentChangedForm )
			{
				this.onParentChangedForm.ParentChanged -= new EventHandler(this.OnFormParentChanged);
				this.onParentChangedForm = null;
			}

			ContainerControl oldContainerControl;

            // The container is copied to a local before the MDI parent unhook runs; the field
            // itself is cleared only at the end.
            oldContainerControl = hookedContainerControl;

			this.UnhookMdiParentEvents( );

			// dockWithinContainer's Resize handler is removed separately, because that container
			// need not be the hooked container control.
			if ( null != this.dockWithinContainer )
                dockWithinContainer.Resize -= new EventHandler(this.OnDockWithinContainerResized);

			if (null != oldContainerControl)
			{
				oldContainerControl.Layout -= new LayoutEventHandler(this.OnFormLayout);
				oldContainerControl.Move -= new EventHandler(this.OnFormMove);
				oldContainerControl.Resize -= new EventHandler(this.OnFormResize);
				oldContainerControl.Paint -= new PaintEventHandler(this.OnFormPaint);
				oldContainerControl.ParentChanged -= new EventHandler(this.OnFormParentChanged);
				oldContainerControl.PaddingChanged -= new EventHandler(this.OnFormPaddingChanged);
				oldContainerControl.SizeChanged -= new EventHandler(this.OnContainerSizeChanged);
			}

			Form oldForm = oldContainerControl as Form;
			if (null != oldForm)
			{
				oldForm.Activated -= new EventHandler(this.OnFormActivated);
				oldForm.Closed -= new EventHandler(this.OnFormClosed);
				oldForm.Deactivate -= new EventHandler(this.OnFormDeactivate);
				oldForm.MdiChildActivate -= new EventHandler(this.OnFormMdiChildActivated);
				oldForm.MenuStart -= new EventHandler(this.OnFormMenuStart);
				oldForm.SizeChanged -= new EventHandler(this.OnFormSizeChanged);
				oldForm.LocationChanged -= new EventHandler(this.OnFormLocationChanged);
				oldForm.Disposed -= new EventHandler(this.OnFormDisposed);
				oldForm.Load -= new EventHandler(this.OnModalFormLoad);
				oldForm.TextChanged -= new EventHandler(this.OnFormTextChanged);
				// The cached window state is reset to Normal, so a later hook does not start from
				// the old form's state.
				this.cachedFormWindowState = FormWindowState.Normal;
			}
			else
			{
				// The container may be hosted in a WPF window, whose events were hooked via reflection.
				//
				object wpfWindow = WPFInteropUtilities.GetWpfWindow(oldContainerControl);
				if (null != wpfWindow)
				{
					// The WPF handlers are found by name as non-public instance methods taking
					// (object, EventArgs), so these names and signatures must match the hooked
					// methods.
					BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
					Type[] handlerParameterTypes = new Type[] { typeof(object), typeof(EventArgs) };

					WPFInteropUtilities.RemoveEventHanderViaReflection(wpfWindow, "Activated", this, "OnFormActivated", flags, handlerParameterTypes, new ParameterModifier[0]);
					WPFInteropUtilities.RemoveEventHanderViaReflection(wpfWindow, "Closed", this, "OnFormClosed", flags, handlerParameterTypes, new ParameterModifier[0]);
					WPFInteropUtilities.RemoveEventHanderViaReflection(wpfWindow, "Deactivated", this, "OnFormDeactivate", flags, handlerParameterTypes, new ParameterModifier[0]);
					WPFInteropUtilities.RemoveEventHanderViaReflection(wpfWindow, "Loaded", this, "OnFormLoad", flags, handlerParameterTypes, new ParameterModifier[0]);
					WPFInteropUtilities.RemoveEventHanderViaReflection(wpfWindow, "LocationChanged", this, "OnFormLocationChanged", flags, handlerParameterTypes, new ParameterModifier[0]);
					WPFInteropUtilities.RemoveEventHanderViaReflection(wpfWindow, "SizeChanged", this, "OnFormSizeChanged", flags, handlerParameterTypes, new ParameterModifier[0]);
				}
			}

			// Cleared on both the Form and non-Form paths.
			this.hookedContainerControl = null;
		}
		#endregion // UnhookFormEvents

        #region UnhookEndInitForm

        /// <summary>
        /// Detaches the Load, HandleCreated and MdiChildActivate handlers from the form hooked for
        /// end of initialization. The MDI parent is unhooked in the same step, which covers a form
        /// disposed before HandleCreated.
        /// </summary>
        private void UnhookEndInitForm()
        {
            if (null != this.hookedEndInitForm)
            {
                this.hookedEndInitForm.Load -= new EventHandler(this.OnFormLoad);
                this.hookedEndInitForm.HandleCreated -= new EventHandler(this.OnFormHandleCreated);
                this.hookedEndInitForm.MdiChildActivate -= new EventHandler(this.OnFormMdiChildActivated);
                this.hookedEndInitForm = null;

                // If the form gets disposed before HandleCreated event occurs, then unhook the MdiParent form
                // events.
                //
                this.UnhookMdiParentEvents();
            }
        }

        /// <summary>
        /// The handlers are removed only when a user control is hooked, but the field is cleared
        /// either way.
        /// </summary>
        private void UnhookEndInitUserControl()
        {
            if (null != this.hookedUserControl)
            {
                this.hookedUserControl.Load -= new EventHandler(this.OnFormLoad);
                this.hookedUserControl.HandleCreated -= new EventHandler(this.OnFormHandleCreated);
            }

            hookedUserControl = null;
        }
        #endregion // UnhookEndInitForm

		#region UnhookMdiParentEvents

		/// <summary>
		/// One handler serves MdiChildActivate, Activated and Deactivate of the MDI parent, so all
		/// three are removed together.
		/// </summary>
		private void UnhookMdiParentEvents( )
		{
			if ( null == this.hookedMdiParent )
				return;

			this.hookedMdiParent.MdiChildActivate -= new EventHandler( this.OnMdiParentFormActivationChanged );
			this.hookedMdiParent.Activated -= new EventHandler( this.OnMdiParentFormActivationChanged );
			this.hookedMdiParent.Deactivate -= new EventHandler( this.OnMdiParentFormActivationChanged );
            this.hookedMdiParent = null;
		}
		#endregion // UnhookMdiParentEvents

		#endregion // Unhook~ Methods

		#region UnregisterDockWithinContainer

		/// <summary>
		/// Releases the docking helpers registered for the container.
		/// </summary>
		private void UnregisterDockWithinContainer( )
		{
			if ( null != this.dockWithinContainer )
			{
				// Unregister the container so the docking helpers created in it get released.
				// 
				try
				{
					// Any exception from unregistering is caught and discarded, so teardown goes
					// on.
					Infragistics.Win.UltraWinDock.DockingAreaManager.UnregisterDockingAreaParent( this.dockWithinContainer );
				}
				catch
				{
				}
			}
		}

		#endregion // UnregisterDockWithinContainer

        /// <summary>
        /// Recomputes the form's window region unless rounded regions are suppressed.
        /// </summary>
        internal void UpdateFormRegion()
        {
            if (this.preventSettingRoundedFormRegion)
                return;

            // The previous flag value is restored in finally rather than reset to false, so a
            // nested call does not clear the flag of an outer call.
            bool oldUpdatingFormRegion = this.updatingFormRegion;
            try
            {
                this.updatingFormRegion = true;
                this.UpdateFormRegionImpl();
            }
            finally
            {
                this.updatingFormRegion = oldUpdatingFormRegion;
            }
        }

        /// <summary>
        /// Sets or clears the hosting form's Region to match the display style and window state;
        /// containers that are not a Form are skipped.
        /// </summary>
        private void UpdateFormRegionImpl()
        {
            Form form = this.dockWithinContainer as Form;
            if (null == form)
                return;

            // No region is needed for the standard display style, a minimized form, a maximized
            // non-top-level form (such as an MDI child) or a form with a glass area.
            bool noRegionToSet = this.currentFormDisplayStyle == FormDisplayStyle.Standard ||
                form.WindowState == FormWindowState.Minimized ||
                (
                    form.WindowState == FormWindowState.Maximized &&
                    !form.TopLevel
                ) ||
                this.HasGlassArea;

            ToolbarFormBorderStyle toolbarFormBorderStyle = this.CurrentToolbarFormBorderStyle;

            // The NonThemed border style goes on to get a rectangular region even where no region
            // is needed. Otherwise an existing region is removed and the form keeps its default
            // shape.
            if (noRegionToSet && toolbarFormBorderStyle != ToolbarFormBorderStyle.NonThemed)
            {
                if (this.regionSet)
                {
                    this.regionSet = false;
                    form.Region = null;
                }

                return;
            }

            Size formSize = form.Size;
            // Rounded corners are used except for tabbed MDI children, the Office2013 style and
            // the NonThemed border style, which take the rectangular branch below.
            if (!this.IsTabbedMdiChild && this.StyleResolved != ToolbarStyle.Office2013 && toolbarFormBorderStyle != ToolbarFormBorderStyle.NonThemed)
            {
                Rectangle rect = new Rectangle(0, 0, formSize.Width, formSize.Height);

                Region region = null;

                if (form.WindowState == FormWindowState.Maximized)
                {
                    // Example: an 800x600 maximized form with a border width of 4 gets the
                    // rectangle (4, 4, 792, 592), which clips the border.
                    int borderWidth = this.RoundedFormBorderWidth;
                    rect.Inflate(-borderWidth, -borderWidth);

                    region = new Region(rect);
                }
                else if (this.CurrentFormDisplayStyle == FormDisplayStyle.StandardWithRibbon)
                {
                    // With a ribbon on a standard form only the top corners are rounded; otherwise
                    // all four are.
                    region = CreateRoundedRegion(rect, Corners.Top, false);
                }
				else
				{
					region = CreateRoundedRegion(rect, Corners.All, false);
				}

                // On a SecurityException the region is not applied and regionSet keeps its
                // previous value.
                try
                {
                    form.Region = region;
                    this.regionSet = true;
                }
                catch (System.Security.SecurityException)
                {
                }
            }
            else
            {
                // The same maximized inset as above applies, but any other state gets the full
                // form rectangle with square corners.
                Rectangle rect = new Rectangle(Point.Empty, formSize);

                Region region = null;
                if (form.WindowState == FormWindowState.Maximized)
                {
                    int borderWidth = this.RoundedFormBorderWidth;
                    rect.Inflate(-borderWidth, -borderWidth);

                    region = new Region(rect);
                }
                else
                {
                    region = new Region(rect);
                }

                try
                {
                    form.Region = region;
                    this.regionSet = true;
                }
                catch (System.Security.SecurityException)
                {
                }
            }
        }

		#region UpdateMdiParentInvalidationFlags
		/// <summary>
		/// Flags are OR-ed in and build up across calls; nothing here clears them.
		/// </summary>
		private void UpdateMdiParentInvalidationFlags( WmPaintEvents paintEvent )
		{
			this.mdiParentInvalidateFlags |= paintEvent;
		}
		#endregion // UpdateMdiParentInvalidationFlags

		#endregion // Private/Internal Methods
	}
}
