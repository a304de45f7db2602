/*
 * Event handlers and helpers that keep the form manager in step with its hosted form, with MDI
 * parent and child forms, and with the Visual Studio designer services. Form and designer events
 * update cached state such as cachedFormWindowState, cachedMdiChildWindowState, dockAreas and
 * mdiParentInvalidateFlags. They then dirty elements, invalidate non-client areas or resynchronize
 * the border style. Several handlers save a flag (isMergingMdiChild, forceStandardDisplayStyle,
 * preventSettingRoundedFormRegion, isInMdiChildActivate), set it for one call and restore it in a
 * finally block so nested calls see the previous value. Color scheme, theme and user preference
 * handlers first marshal themselves onto the form's thread with Invoke. The last method resolves
 * caption button appearances phase by phase from app-style roles, style settings and defaults.
 */
namespace Infragistics.Win.UltraWinForm {
    public partial class UltraFormManager : Infragistics.Win.UltraComponentControlManagerBase, Infragistics.Shared.IUltraLicensedComponent, System.ComponentModel.ISupportInitialize, Infragistics.Win.UltraWinToolbars.IToolbarsManager, IHandleUserPreferenceChanged {
        // Force the service to sync selection. We do this at the end to ensure that both the
        // change to the form and the change to the dock areas is synced to the designer.
        private void InvalidateOverlayControl() {
            // Only needed in design-mode.
            if (!this.IsDesignMode) return;
            // The try/finally makes the reselection of the form below run even if looking up the
            // selection UI service throws. Failures inside the reflective SyncSelection call are
            // swallowed by the inner catch.
            try {
                // The type is resolved by its assembly-qualified name with the non-throwing
                // Type.GetType overload, so an unavailable design assembly yields null and the
                // sync step is skipped.
                System.Type type = System.Type.GetType("System.Windows.Forms.Design.ISelectionUIService, System.Design");
                if (null != type) {
                    object selectionService = this.GetService(type);
                    if (null != selectionService) {
                        try {
                            // SyncSelection takes no parameters, which is why it is invoked with
                            // an empty argument array.
                            System.Reflection.MethodInfo mi = type.GetMethod("SyncSelection");
                            if (null != mi)
                                mi.Invoke(selectionService, new object[0]);
                        } catch (System.Exception) {
                        }
                    }
                }
            } finally {
                // Removing the form from the selection and then adding it back makes the selection
                // service raise its change notifications, so the designer re-reads the form and
                // its dock areas. If the form was the primary selection, a Click selection is
                // applied last to make it primary again.
                System.ComponentModel.Design.ISelectionService selectionService = this.GetService(typeof(System.ComponentModel.Design.ISelectionService)) as System.ComponentModel.Design.ISelectionService;
                if (selectionService != null) {
                    bool isSelected = selectionService.GetComponentSelected(this.Form);
                    // Nothing happens when the form is not selected, so an unrelated selection is
                    // left alone.
                    if (isSelected) {
                        System.Collections.ICollection sel = new System.Windows.Forms.Control[] { this.Form };
                        bool isPrimarySelected = selectionService.PrimarySelection == this.Form;
                        selectionService.SetSelectedComponents(sel, System.ComponentModel.Design.SelectionTypes.Remove);
                        selectionService.SetSelectedComponents(sel, System.ComponentModel.Design.SelectionTypes.Add);
                        if (isPrimarySelected)
                            selectionService.SetSelectedComponents(sel, System.ComponentModel.Design.SelectionTypes.Click);
                    }
                }
            }
        }
        /// <summary>
        /// Returns false for a null dock area, one owned by another manager, or a disposed one.
        /// Otherwise it reparents the area into parent when parent's Controls lacks it, then
        /// returns true, so a true result also means the area now sits in parent. Parent must be
        /// non-null once the first three checks pass.
        /// </summary>
        private bool IsDockAreaValid(UltraFormDockArea dockArea, System.Windows.Forms.Control parent) {
            if (null == dockArea)
                return false;

            if (!object.ReferenceEquals(dockArea.FormManager, this))
                return false;

            if (dockArea.IsDisposed)
                return false;

            if (!parent.Controls.Contains(dockArea))
                dockArea.Parent = parent;

            return true;
        }
        /// <summary>
        /// Treats the rectangle as full screen when its overlap with the screen it mostly occupies
        /// is as tall as that screen; width is not compared. Example: screen bounds 0,0,1920,1080
        /// and client rect 0,-8,1936,1096 intersect in a rectangle 1080 high, so the result is
        /// true; a rect 0,100,1920,900 gives 900 and false.
        /// </summary>
        private static bool IsFullScreen(System.Drawing.Rectangle clientRect) {
            System.Windows.Forms.Screen screen = Utilities.ScreenFromRectangle(clientRect);
            System.Drawing.Rectangle screenIntersection = System.Drawing.Rectangle.Intersect(screen.Bounds, clientRect);

            return screenIntersection.Height == screen.Bounds.Height;
        }
        /// <summary>
        /// Calls BeginUpdate/EndUpdate only when no update is already in progress, so a caller's
        /// outer update is not ended early. isMergingMdiChild is restored to its prior value rather
        /// than to false, so nested merges keep the flag set. The style merge is skipped when
        /// neither this manager nor the child has style settings.
        /// </summary>
        private void MergeMdiChild(UltraFormManager childFormManager) {
            bool plus = this.IsUpdating;
            if (!plus)
                this.BeginUpdate();

            bool childMergedTemp = this.isMergingMdiChild;
            this.isMergingMdiChild = true;

            try {
                if (this.HasFormStyleSettings || childFormManager.HasFormStyleSettings)
                    this.FormStyleSettings.MergeMdiChild();
            } finally {
                this.isMergingMdiChild = childMergedTemp;

                if (!plus)
                    this.EndUpdate();
            }
        }
        /// <summary>
        /// Raises OnComponentChanging with a null member, marking the whole object as about to
        /// change. Outside a designer, where no change service exists, it does nothing.
        /// </summary>
        private void NotifyDesignEnvironmentOfComponentChanging(object changingValue) {
            System.ComponentModel.Design.IComponentChangeService changeService = this.GetService(typeof(System.ComponentModel.Design.IComponentChangeService)) as System.ComponentModel.Design.IComponentChangeService;
            if (null != changeService)
                changeService.OnComponentChanging(changingValue, null);
        }
        /// <summary>
        /// Counterpart of the changing notification above: a null member and null old and new
        /// values report a change to the whole object, and nothing happens without a change
        /// service.
        /// </summary>
        private void NotifyDesignEnvironmentOfComponentChanged(object changedValue) {
            System.ComponentModel.Design.IComponentChangeService changeService = this.GetService(typeof(System.ComponentModel.Design.IComponentChangeService)) as System.ComponentModel.Design.IComponentChangeService;
            if (null != changeService)
                changeService.OnComponentChanged(changedValue, null, null, null);
        }
        /// <summary>
        /// Rechecks the MDI child window state on every resize of the active child.
        /// </summary>
        private void OnActiveMdiChildResize(object sender, System.EventArgs e) {
            // If for instance the child was restored from maximized state we could get a
            // resize notification before we get any notification from the mdi client.
            this.CheckMdiChildWindowState();
        }
        /// <summary>
        /// Decides from cachedMdiChildWindowState, the state recorded while the child was open,
        /// rather than from the closed form.
        /// </summary>
        private void OnActiveMdiChildClosed(object sender, System.EventArgs e) {
            // If the active mdi child got closed and the form is still maximized
            // notify the style settings.
            //
            if (null != this.formStyleSettings && System.Windows.Forms.FormWindowState.Maximized == this.cachedMdiChildWindowState) {
                this.formStyleSettings.OnMdiChildMaximizedStateChanged();
            }
        }
        /// <summary>
        /// Clears the active MDI child manager once that child is disposed, so no reference to the
        /// disposed form is kept.
        /// </summary>
        private void OnActiveMdiChildDisposed(object sender, System.EventArgs e) {
            this.InternalSetActiveMdiChildManager(null, true);
        }
        private void OnActiveMdiChildTextChanged(object sender, System.EventArgs e) {
            // If the active mdi child is maximized its caption is shown by the parent,
            // so refresh the caption.
            //
            if (null != this.formStyleSettings && System.Windows.Forms.FormWindowState.Maximized == this.cachedMdiChildWindowState) {
                this.formStyleSettings.OnFormCaptionChanged();
            }
        }
        /// <summary>
        /// Only a status bar component added to a form triggers the refresh. BeginInvoke runs it
        /// after the current designer operation returns to the message loop, and it needs a window
        /// handle, so nothing is queued before the handle exists.
        /// </summary>
        private void OnComponentAdded(object sender, System.ComponentModel.Design.ComponentEventArgs e) {
            if (e.Component is IStatusBar && null != this.form) {
                // Refresh the PreferredViewStyle of the other
                // components on the form.
                if (this.form.IsHandleCreated)
                    this.form.BeginInvoke(new System.Windows.Forms.MethodInvoker(this.RefreshPreferredViewStyleOnSiblingComponents));
            }
        }
        /// <summary>
        /// A null Member means the whole form changed, which is handled like a change to Text and
        /// refreshes the caption.
        /// </summary>
        private void OnComponentChanged(object sender, System.ComponentModel.Design.ComponentChangedEventArgs e) {
            // Only do this if the component is the form.
            // 
            if (e.Component == this.Form && null != this.Form) {
                if (null == e.Member || "Text" == e.Member.Name) {
                    if (null != this.formStyleSettings) {
                        this.formStyleSettings.OnFormCaptionChanged();
                    }
                }
            }
        }
        /// <summary>
        /// Acts only on changes to this manager through a property descriptor whose ComponentType
        /// is neither UltraFormManager, a subclass of it, nor one of its base types. For example, a
        /// property declared on UltraFormManager itself or on System.ComponentModel.Component is
        /// ignored, while a property described for an unrelated component type leads to
        /// NotifyDesignEnvironmentOfChange.
        /// </summary>
        private void OnComponentChanging(object sender, System.ComponentModel.Design.ComponentChangingEventArgs e) {
            System.ComponentModel.PropertyDescriptor propertyDescriptor = e.Member as System.ComponentModel.PropertyDescriptor;

            // Ignore this notification if it's for the UltraFormManager setting its own properties.
            // 
            if (e.Component == this && null != propertyDescriptor
                && !typeof(UltraFormManager).IsAssignableFrom(propertyDescriptor.ComponentType)
                && !propertyDescriptor.ComponentType.IsAssignableFrom(typeof(UltraFormManager))) {
                this.NotifyDesignEnvironmentOfChange();
            }
        }
        /// <summary>
        /// Teardown when this manager is deleted in the designer. Designer and form events are
        /// unhooked first, so the steps below do not re-enter the handlers in this file.
        /// </summary>
        private void OnComponentRemoving(object sender, System.ComponentModel.Design.ComponentEventArgs e) {
            if (e.Component == this) {
                this.UnhookDesignerEvents();
                this.UnhookFormEvents();

                // Reflection reads the undo engine's Enabled property and treats a disabled engine
                // as an undo transaction in progress. Any failure while probing leaves
                // isUndoTransaction false, so the dock areas are destroyed.
                bool isUndoTransaction = false;
                try {
                    System.Type undoEngineType = System.Type.GetType("System.ComponentModel.Design.UndoEngine, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", false);
                    if (null != undoEngineType) {
                        object undoEngine = this.GetService(undoEngineType);
                        if (null != undoEngine) {
                            System.Reflection.PropertyInfo piEnabled = undoEngineType.GetProperty("Enabled");
                            
                            if (null != piEnabled && (!(bool)piEnabled.GetValue(undoEngine, null))) {
                                isUndoTransaction = true;
                            }
                        }
                    }
                } catch (System.Exception) {
                }
                
                // While the undo engine is busy only unhook the dock areas instead of
                // destroying them, since they may be added back moments later.
                if (isUndoTransaction)
                {
                    this.UnhookDockAreas();
                }
                else
                    this.DestroyDockingAreas();

                // The form is unregistered before its border is restored and before the form
                // reference is dropped.
                this.UnregisterForm();

                // For a rounded form whose handle is still alive, forceStandardDisplayStyle is set
                // for one SynchronizeFormBorderStyle call so the form gets its standard border
                // back. The finally restores the previous flag even if synchronization throws.
                if (this.IsFormRounded && null != this.Form && this.Form.IsHandleCreated && !this.Form.Disposing && null != this.Form) {
                    bool temp = this.forceStandardDisplayStyle;
                    this.forceStandardDisplayStyle = true;

                    try {
                        this.SynchronizeFormBorderStyle(false);
                    } finally {
                        this.forceStandardDisplayStyle = temp;
                    }
                }

                // The form reference is cleared last because the steps above still read this.Form.
                this.form = null;
            }
        }
        /// <summary>
        /// Keeps the dock area site names tied to the form name. Each name is "_" + form name +
        /// DOCK_AREA_NAME_SUFFIX + the area's Dock value. For example, a form renamed "MainForm"
        /// with a Top area gets "_MainForm" + suffix + "Top". The loop expects all four entries of
        /// dockAreas to exist and be sited.
        /// </summary>
        private void OnComponentRename(object sender, System.ComponentModel.Design.ComponentRenameEventArgs e) {
            // We only care about the form.
            if (e.Component == this.form) {
                if ( null == this.dockAreas )
                    return;

                for (int i = 0; 4 > i; i++) {
                    string name = string.Format("_{0}{1}{2}", this.form.Name, UltraFormManager.DOCK_AREA_NAME_SUFFIX, this.dockAreas[i].Dock.ToString());
                    this.dockAreas[i].Site.Name = name;
                }
            }
        }
        /// <summary>
        /// Activation changes the look of the caption, so the non-client area is invalidated to
        /// repaint it.
        /// </summary>
        private void OnFormActivated(object sender, System.EventArgs e) {
            // Make sure the nonclient area gets redrawn.
            this.InvalidateNonClientAreas();
        }
        /// <summary>
        /// The handler notifies the style settings only when the cached state differs from the
        /// current one, so repeated resizes within one window state raise a single
        /// OnFormWindowStateChanged.
        /// </summary>
        private void OnFormSizeChanged(object sender, System.EventArgs e) {
            // The form size changed event is called after the form has been
            // resized but before its WindowState has been updated. We need to 
            // track this better so let's cache the windowstate ourselves.
            //
            System.Windows.Forms.Form f = sender as System.Windows.Forms.Form;
            if (null != f) {
                if (this.cachedFormWindowState != f.WindowState) {
                    // Set the cached windowstate to the new value.
                    this.cachedFormWindowState = f.WindowState;

                    // Notify the form style settings instance to call the
                    // appropriate callbacks based on the new value.
                    if (null != this.formStyleSettings)
                        this.formStyleSettings.OnFormWindowStateChanged();
                }
            }
        }
        /// <summary>
        /// Serves two roles. For the tracked non-managed active MDI child it clears that tracking
        /// and stops. For a managed MDI child it asks the parent's manager to restore its menus.
        /// </summary>
        private void OnFormClosed(object sender, System.EventArgs e) {
            if (sender == this.nonManagedActiveMdiChildForm) {
                this.SetNonManagedActiveMdiChildForm(null);
                return;
            }
            // If the mdi child form is closed, restore the menus.
            // 
            if (null != this.MdiParentManagerInternal) {
                this.MdiParentManagerInternal.RestoreMenus();
            }

        }
        /// <summary>
        /// Deactivation also changes the caption look, so the non-client area is repainted as on
        /// activation.
        /// </summary>
        private void OnFormDeactivate(object sender, System.EventArgs e) {
            this.InvalidateNonClientAreas();
        }
        /// <summary>
        /// preventSettingRoundedFormRegion is held true during the border sync so the rounded
        /// region is not applied from this path; the previous value is restored even if the sync
        /// throws. Caches and sibling view styles are then refreshed, and the toolbar border style
        /// is synced last.
        /// </summary>
        private void OnFormHandleCreated(object sender, System.EventArgs e) {
            bool temp = this.preventSettingRoundedFormRegion;
            this.preventSettingRoundedFormRegion = true;

            try {
                this.SynchronizeFormBorderStyle(true);
            } finally {
                this.preventSettingRoundedFormRegion = temp;
            }
            // Refresh the preferred theme in case the caption area preferred style was being determined
            // by the caption area element.
            // 
            this.FormStyleSettings.ResetCachedResolvedStyle();

            // Refresh the PreferredViewStyle of the other
            // components on the form.
            this.RefreshPreferredViewStyleOnSiblingComponents();

            this.SynchronizeToolbarFormBorderStyle();
        }
        /// <summary>
        /// One-shot handler: it unsubscribes itself, so only the first handle creation after
        /// OnFormParentChanged attached it leads to a border sync.
        /// </summary>
        private void OnFormHandleCreatedAfterParentChange(object sender, System.EventArgs e) {
            System.Windows.Forms.Form form = sender as System.Windows.Forms.Form;
            if (null != form)
                form.HandleCreated -= new System.EventHandler(this.OnFormHandleCreatedAfterParentChange);

            this.SynchronizeFormBorderStyle(false);
        }
        /// <summary>
        /// A layout of the non-managed active MDI child only rechecks its window state. For a
        /// managed child, the parent rechecks state when this is its active child and no new child
        /// is initializing. It restores menus when this child is the one initializing.
        /// </summary>
        private void OnFormLayout(object sender, System.Windows.Forms.LayoutEventArgs e) {
            if (sender == this.nonManagedActiveMdiChildForm) {
                this.CheckMdiChildWindowState();
                return;
            }

            if (null != this.mdiParentManager) {
                if (null == this.mdiParentManager.NewMdiChildInitializing && object.ReferenceEquals(this.mdiParentManager.ActiveMdiChildManager, this))
                    this.mdiParentManager.CheckMdiChildWindowState();
                else if (object.ReferenceEquals(this.mdiParentManager.NewMdiChildInitializing, this)) {
                    // At this point a new mdi child is being initialized so we should perform the merges.
                    //
                    this.mdiParentManager.RestoreMenus();
                }
            }
        }
        /// <summary>
        /// Graphics caching is bracketed around the whole load, and EndGraphicsCaching and
        /// formLoadProcessingDone = true run in the finally even if a step throws. Later code can
        /// rely on formLoadProcessingDone once the first load has finished.
        /// </summary>
        private void OnFormLoad(object sender, System.EventArgs e) {
            try {
                // Start caching the graphics for the duration of load.
                //
                DrawUtility.BeginGraphicsCaching();

                System.Windows.Forms.Form f = sender as System.Windows.Forms.Form;
                // For a Form sender, the border style is applied only after sibling components
                // have their PreferredViewStyle, as the steps below show.
                if (sender is System.Windows.Forms.Form) {
                    this.UnhookEndInitForm();

                    // Refresh the preferred theme in case the caption area preferred style was being determined
                    // by the caption area element.
                    // 
                    this.FormStyleSettings.ResetCachedResolvedStyle();

                    // Refresh the PreferredViewStyle of the other
                    // components on the form.
                    this.RefreshPreferredViewStyleOnSiblingComponents();

                    // Apply the styling after we have set the PreferredViewStyle on the sibling
                    // components.
                    // 
                    this.SynchronizeFormBorderStyle(true);
                } else if (sender is System.Windows.Forms.UserControl) {
                    // A UserControl host gets only its end-init hook removed; the form-only steps
                    // above are skipped.
                    this.UnhookEndInitUserControl();
                }

                // The MDI client subclasser check runs only when the sender was a Form. Otherwise
                // f falls back to the managed form.
                if (null == f) {
                    f = this.Form;
                } else {
                    this.CheckIfMdiClientSubclasserNeeded(f);
                }

                // Form events are hooked only after the load-time end-init hooks have been removed
                // above.
                this.HookFormEvents();

                // Dirty all elements.
                // 
                this.DirtyAllElements();

                // Clear the cached paint.
                // 
                for (int i = 0; i < 4; i++) {
                    // The four fixed dock positions are visited. Slots that hold no area are
                    // skipped, but dockAreas itself must exist.
                    UltraFormDockArea dockArea = this.dockAreas[i];
                    if (null != dockArea) {
                        dockArea.CachePaint();
                    }
                }

                // Glass is refreshed after elements are dirtied and dock area paints are cached,
                // so it sees the final layout.
                this.RefreshGlass();
            } finally {
                // End the graphics caching.
                //
                DrawUtility.EndGraphicsCaching();

                this.formLoadProcessingDone = true;
            }
        }
        private void OnFormMdiChildActivated(object sender, System.EventArgs e) {
            // We don't need to do anything if Form is null.
            // 
            if (null == this.form)
                return;

            // Temporarily suspend parent form's layout and restore it after
            // child form has settled down.
            //
            System.Windows.Forms.Control parentForm = this.form;
            // Layout of the MDI parent is suspended while the child settles and resumed with a
            // forced layout only after the finally block has run.
            parentForm.SuspendLayout();
            this.isInMdiChildActivate = true;

            
            try {
                this.CorrectMaximizedMdiChildSize(this.form);

                // The three-argument overload clears the active child manager while
                // isInMdiChildActivate is set.
                this.InternalSetActiveMdiChildManager(null, true, true);

                // If the previus mdi child form was full screen then restore its window state
                // before changing the mdi child style settings.
                if (System.Windows.Forms.FormWindowState.Maximized == this.cachedMdiChildWindowState) {
                    // Resetting the cached state to Normal before CheckMdiChildWindowState makes
                    // that check start from a non-maximized baseline rather than the previous
                    // child's maximized state.
                    this.cachedMdiChildWindowState = System.Windows.Forms.FormWindowState.Normal;
                    this.CheckMdiChildWindowState();
                }
            }
            finally {
                // Clearing the flag before ProcessPendingInvalidation lets invalidations collected
                // during activation be flushed in one redraw.
                this.isInMdiChildActivate = false;

                // Process pending invalidation.
                // 
                this.ProcessPendingInvalidation();
            }

            // ResumeLayout(true) performs the layout that was suppressed while the child was
            // activated.
            parentForm.ResumeLayout(true);
        }
        private void OnFormPaddingChanged(object sender, System.EventArgs e) {
            // In the Standard and Default display styles the form keeps any padding it is given;
            // other styles clear it.
            if (Infragistics.Win.UltraWinToolbars.FormDisplayStyle.Standard == this.CurrentFormDisplayStyle ||
                Infragistics.Win.UltraWinToolbars.FormDisplayStyle.Default == this.CurrentFormDisplayStyle)
                return;

            if (null == this.Form)
                return;

            // Setting Padding raises PaddingChanged again. That second call finds the padding
            // already Empty and sets Empty once more.
            this.Form.Padding = System.Windows.Forms.Padding.Empty;
        }
        private void OnFormParentChanged(object sender, System.EventArgs e) {
            System.Windows.Forms.Form f = sender as System.Windows.Forms.Form;
            if (null != f) {
				try
				{
					// The UIPermission for all windows is asserted, where Utilities.CanAssert
					// allows it, for the window and parent access below. The catch swallows any
					// failure here, so the finally still runs.
					System.Security.Permissions.UIPermission permission = new System.Security.Permissions.UIPermission(System.Security.Permissions.UIPermissionWindow.AllWindows);
					if (Infragistics.Win.Utilities.CanAssert)
						permission.Assert();

					// When MdiParentManager is set in code, we'll handle the reparenting but we
					// don't want to listen to this event and handle it.
					if ( null == this.mdiParentManager )
					{
						// The handler runs only when no MDI parent manager was assigned in code.
						// It hooks the MDI parent form's events, which may be null, and tells that
						// parent's manager about the new child once the child sits in an MdiClient
						// that has a handle.
						System.Windows.Forms.Form mdiParentForm = f.MdiParent;
						this.HookMdiParentEvents(mdiParentForm);

						if ( f.Parent is System.Windows.Forms.MdiClient && f.Parent.IsHandleCreated && null != mdiParentForm ) 
						{
							// Only a parent form that has its own manager receives the
							// initializing notification, together with the MdiClient handle.
							UltraFormManager mdiParentFormMgr = UltraFormManager.FromForm( mdiParentForm );
							if (null != mdiParentFormMgr)
								mdiParentFormMgr.OnNewMdiChildInitializing(this, f.Parent.Handle);
						}
					}
				}
				catch
				{
				}
				finally 
				{
					// Only do this if we haven't hooked the endinit and we'd be using 
					// the form/usercontrol loads instead.
					if (null == this.hookedEndInitForm)
					{
						// We'll sync the border style when the handle is
						// created (if we don't have a handle yet).
						//
						if (f.IsHandleCreated)
							this.SynchronizeFormBorderStyle(false);
						else
							f.HandleCreated += new System.EventHandler(this.OnFormHandleCreatedAfterParentChange);
					}
				}
			}
        }
        /// <summary>
        /// The form region is updated before glass is refreshed on each resize.
        /// </summary>
        private void OnFormResize(object sender, System.EventArgs e) {
            this.UpdateFormRegion();

            this.RefreshGlass();
        }
        /// <summary>
        /// Any change of the form's text refreshes the caption, whether or not the form is an MDI
        /// child.
        /// </summary>
        private void OnFormTextChanged(object sender, System.EventArgs e) {
            if (null != this.formStyleSettings) {
                this.formStyleSettings.OnFormCaptionChanged();
            }
        }
        /// <summary>
        /// Design-time setup for a manager dropped onto a form that is already loaded. It exits
        /// when a form is already attached, when the component is not yet sited, or while the
        /// designer host is still loading.
        /// </summary>
        private void OnManagerAddedAfterLoad() {
            if (null != this.form)
                return;

            // Postpone the logic in this method till after the component has been sited.
            // 
            if (null == this.Site)
                return;

            // The first Form among the container's components is taken as the target. Without one,
            // nothing is attached.
            System.Windows.Forms.Form form = null;

            System.ComponentModel.Design.IDesignerHost host = this.DesignerHost;
            if (null != host && !host.Loading) {
                for (int i = 0; i < host.Container.Components.Count; i++) {
                    form = host.Container.Components[i] as System.Windows.Forms.Form;
                    if (null != form)
                        break;
                }

                if (null == form) {
                    return;
                }

                // A form may have only one manager. If it already has a toolbars manager or a form
                // manager, the user sees a message and this component is destroyed again.
                bool hasManager = false;

                if (null != UltraFormManager.GetIToolbarsManagerFromForm(form))
                    hasManager = true;
                else if (UltraFormManager.FromForm(form) != null)
                    hasManager = true;

                if (hasManager) {
                    Infragistics.Win.UltraMessageBox.UltraMessageBoxManager.Show(Infragistics.Shared.SR.GetString("UltraFormManager_Cannot_Be_Added"));
                    host.DestroyComponent(this);
                    return;
                }

                // The changing and changed notifications for the form's Controls property surround
                // the creation of dock areas and form setup, so the designer records the new
                // controls. The whole change is grouped in one transaction that is committed at
                // the end.
                System.ComponentModel.Design.DesignerTransaction tempTransaction = host.CreateTransaction();
                System.ComponentModel.MemberDescriptor member = System.ComponentModel.TypeDescriptor.GetProperties(form)["Controls"];
                System.ComponentModel.Design.IComponentChangeService componentChangeService = host.GetService(typeof(System.ComponentModel.Design.IComponentChangeService)) as System.ComponentModel.Design.IComponentChangeService;
                if (null != componentChangeService && null != member) {
                    componentChangeService.OnComponentChanging(form, member);
                }

                try {
                    this.CheckForFillControl(form);

                    if (this.ShouldCreateDockingAreas)
                        this.CreateDockingAreas(form);

                    this.InitializeForm(form);

                    this.SynchronizeFormBorderStyle(false);
                } finally {
                    if (null != componentChangeService && null != member) {
                        componentChangeService.OnComponentChanged(form, member, null, null);
                    }
                }

                if (null != tempTransaction)
                    tempTransaction.Commit();
            }
        }
        /// <summary>
        /// Stops tracking a maximized MDI child once it is disposed.
        /// </summary>
        private void OnMaximizedMdiChildFormDisposed(object sender, System.EventArgs e) {
            this.RemoveMaximizedMdiChildForm(sender as System.Windows.Forms.Form);
        }
        /// <summary>
        /// Tracking of the non-managed active MDI child is cleared when that child closes.
        /// </summary>
        private void OnMdiChildFormClosed(object sender, System.EventArgs e) {
            if (sender == this.nonManagedActiveMdiChildForm) {
                this.SetNonManagedActiveMdiChildForm(null);
            }
        }
        /// <summary>
        /// Non-client areas are invalidated in every display style except Standard.
        /// </summary>
        private void OnMdiParentFormActivationChanged(object sender, System.EventArgs e) {
            if (this.currentFormDisplayStyle != Infragistics.Win.UltraWinToolbars.FormDisplayStyle.Standard) {
                // Make sure the nonclient area gets redrawn.
                this.InvalidateNonClientAreas();
            }

            // If we are listening to the mdi parent form's events, the mdi parent
            // uses UFM and no need to dirty the caption element.
            // 
            if ( null != this.MdiParentManagerInternal )
                return;

            // The caption is dirtied only for an MDI child whose parent form has no manager of its
            // own, which is how the child learns of the parent's activation.
            System.Windows.Forms.Form form = this.Form;
            if (null == form || null == form.MdiParent)
                return;

            if (this.HasFormStyleSettings)
                this.FormStyleSettings.DirtyUltraFormCaptionAreaElement();
        }
        /// <summary>
        /// Records the initializing child and turns redraw off. VerifyRedrawOn is queued with
        /// BeginInvoke so redraw is switched back on after the messages already queued for the
        /// child's setup are processed.
        /// </summary>
        private void OnNewMdiChildInitializing(UltraFormManager childManager, System.IntPtr mdiClientHandle) {
            this.newMdiChildInitializing = childManager;
            
            // stop WM_SETREDRAW messages during the initialization of the new mdichild
            // form.
            //
            this.SetRedraw(false);

            // The MDI client subclasser is created on demand here in case the parent was loaded
            // before any child appeared.
            if (null == this.mdiClientSubClasser)
                this.CheckIfMdiClientSubclasserNeeded( this.Form );
            
            if (this.form != null && this.form.IsDisposed == false && this.form.Disposing == false) {
                // Force creation of the handle.
                // 
                if (false == this.form.IsHandleCreated) {
					// Reading Handle forces the window to be created so BeginInvoke below has a
					// handle to post to. GC.KeepAlive only consumes the value.
					System.GC.KeepAlive( this.form.Handle );
                }

                // Turn setredraw back on later.
                //
                this.form.BeginInvoke(new System.Windows.Forms.MethodInvoker(this.VerifyRedrawOn));
            }
        }
        /// <summary>
        /// On a foreign thread this handler re-invokes itself on the form's thread, where
        /// InvokeRequired is false, and returns. A failed Invoke is swallowed. Elements are dirtied
        /// only for the styles that draw with the Office 2007 scheme.
        /// </summary>
        private void OnOffice2007ColorSchemeChanged(object sender, System.EventArgs e) {

            // If on the form's UI Thread, just go ahead and make the changes
            // 
            System.Windows.Forms.Control control = this.Form;

            // If the component is being destroyed, the form may have already been destroyed.
            //
            if( control != null && control.InvokeRequired )
            {
                try
                {
                    control.Invoke( new System.EventHandler(this.OnOffice2007ColorSchemeChanged) );
                }
                catch
                {
                    //The Form's window handle may have not yet been created.
                }
                return;
            }

            // Only dirty the ui elements if the ui style is set to office2007 or windows vista.
            // 
            if ( Infragistics.Win.UltraWinForm.UltraFormStyle.Office2007 == this.StyleResolved 
                || Infragistics.Win.UltraWinForm.UltraFormStyle.WindowsVista == this.StyleResolved ) {
                DirtyAllElements();
            }
        }
        /// <summary>
        /// Same marshalling pattern as the Office 2007 handler. Only the Office2010 resolved style
        /// reacts.
        /// </summary>
        private void OnOffice2010ColorSchemeChanged(object sender, System.EventArgs e) {

            // If on the form's UI Thread, just go ahead and make the changes
            // 
            System.Windows.Forms.Control control = this.Form;

            // If the component is being destroyed, the form may have already been destroyed.
            //
            if( control != null && control.InvokeRequired )
            {
                try
                {
                    control.Invoke( new System.EventHandler(this.OnOffice2010ColorSchemeChanged) );
                }
                catch
                {
                    //The Form's window handle may have not yet been created.
                }
                return;
            }

            // Only dirty the ui elements if the ui style is set to office2010.
            // 
            if ( Infragistics.Win.UltraWinForm.UltraFormStyle.Office2010 == this.StyleResolved)
            {
                DirtyAllElements();
            }
        }
        /// <summary>
        /// Same marshalling pattern again. Only the Office2013 resolved style dirties its elements.
        /// </summary>
        private void OnOffice2013ColorSchemeChanged(object sender, System.EventArgs e) {
            // If on the form's UI Thread, just go ahead and make the changes
            // 
            System.Windows.Forms.Control control = this.Form;

            // If the component is being destroyed, the form may have already been destroyed.
            //
            if( control != null && control.InvokeRequired )
            {
                try
                {
                    control.Invoke( new System.EventHandler(this.OnOffice2013ColorSchemeChanged) );
                }
                catch
                {
                    //The Form's window handle may have not yet been created.
                }
                return;
            }

            // Only dirty the ui elements if the ui style is set to office2013.
            // 
            if ( Infragistics.Win.UltraWinForm.UltraFormStyle.Office2013 == this.StyleResolved)
            {
                DirtyAllElements();
            }
        }
        /// <summary>
        /// After marshalling to the form's thread, the handle is recreated only at run time, when
        /// glass is supported, the display style renders a custom glass area, and the form is not
        /// an MDI child.
        /// </summary>
        private void OnThemeChanged(object sender, System.EventArgs e) {
            // If on the form's UI Thread, just go ahead and make the changes
            // 
            if (null != this.Form && this.Form.InvokeRequired) {
                try {
                    this.Form.Invoke(new System.EventHandler(this.OnThemeChanged));
                } catch {
                    //The Form's window handle may have not yet been created.
                }
                return;
            }

            if (!this.DesignMode && this.FormStyleSettings.IsGlassSupportedResolved && FormManagerUtilities.ShouldFormManagerRenderCustomGlassArea(this.CurrentFormDisplayStyle)) {
                System.Windows.Forms.Form theForm = this.form;
                if (theForm != null && !theForm.IsMdiChild) {
                    // for the top level form we can recreate the handle
                    // NOTE: this should only be done for the top level form
                    UltraFormManager.ForceRecreateHandle(theForm);
                }
            }
        }
        /// <summary>
        /// Only Window-category changes are handled. On a foreign thread the same handler is
        /// invoked on the form's thread with the original sender and arguments.
        /// </summary>
        private void OnUserPreferenceChanged(object sender, Microsoft.Win32.UserPreferenceChangedEventArgs e) {
            if (Microsoft.Win32.UserPreferenceCategory.Window != e.Category)
                return;

            // If on the form's UI Thread, just go ahead and make the changes
            // 
            if (null != this.Form) {
                if (this.Form.InvokeRequired) {
                    try {
                        Microsoft.Win32.UserPreferenceChangedEventHandler temp = new Microsoft.Win32.UserPreferenceChangedEventHandler(this.OnUserPreferenceChanged);
                        this.Form.Invoke(temp, new object[] { sender, e });
                    } catch {
                        //The Form's window handle may have not yet been created.
                    }
                    return;
                }

                // On the form's thread the cached menu font is cleared and the metrics are dirtied
                // with the UserPreferenceChanged flag before all elements are dirtied and the
                // toolbar border is resynced.
                this.menuFont = null;

                // Dirty the metrics if the focal point resulting metrics or caption area logical
                // metric were being taken from the desktop.
                // 
                if (null != this.formStyleSettings) {
                    this.formStyleSettings.Metrics.Dirty(FormStyleSettings.UltraFormMetricsFlags.UserPreferenceChanged);
                }
            } else {
                // Without a form, the current system menu font is cached and nothing is dirtied.
                this.menuFont = System.Windows.Forms.SystemInformation.MenuFont;
                return;
            }

            this.DirtyAllElements();

            this.SynchronizeToolbarFormBorderStyle();
        }
        /// <summary>
        /// Flushes invalidations of the MDI parent that were deferred. It does nothing while no
        /// flags are pending or while PreventMdiParentPaintProcessing is set.
        /// </summary>
        private void ProcessPendingInvalidation() {
            if (WmPaintEvents.None != this.mdiParentInvalidateFlags && false == this.PreventMdiParentPaintProcessing) {
                WmPaintEvents invalidateFlags = this.mdiParentInvalidateFlags;
                // The pending flags are cleared before the redraw is attempted. They are used up
                // even when no subclasser or form exists or the call throws a SecurityException.
                this.mdiParentInvalidateFlags = WmPaintEvents.None;

                if (null != this.mdiClientSubClasser && null != this.Form) {
                    try {
                        System.IntPtr mdiParentHandle = this.MdiParentHandle;

                        if (System.IntPtr.Zero != mdiParentHandle) {
                            // Translates the pending paint events into RedrawWindow flags:
                            // RDW_INVALIDATE is always set, RDW_FRAME is added for WM_NCPAINT and
                            // RDW_ERASE for WM_ERASEBKGND. For example, pending WM_NCPAINT |
                            // WM_ERASEBKGND gives RDW_INVALIDATE | RDW_FRAME | RDW_ERASE.
                            uint flags = NativeWindowMethods.RDW_INVALIDATE;
                            if ((WmPaintEvents.WM_NCPAINT & invalidateFlags) == WmPaintEvents.WM_NCPAINT)
                                flags |= NativeWindowMethods.RDW_FRAME;
                            if ((WmPaintEvents.WM_ERASEBKGND & invalidateFlags) == WmPaintEvents.WM_ERASEBKGND)
                                flags |= NativeWindowMethods.RDW_ERASE;

                            NativeWindowMethods.RedrawWindowApi(mdiParentHandle, System.IntPtr.Zero, System.IntPtr.Zero, flags);
                        }
                    } catch (System.Security.SecurityException) {
                    }
                }
            }
        }
        /// <summary>
        /// Registers the form as a docking area parent with DockingAreaManager, and does nothing
        /// while no form is attached.
        /// </summary>
        private void RegisterForm() {
            if (null != this.form) {
                Infragistics.Win.UltraWinDock.DockingAreaManager.RegisterDockingAreaParent(this.form);
            }
        }
        /// <summary>
        /// Does nothing when no glass was extended, for a zero handle, or in design mode. Zero
        /// margins passed to DwmExtendFrameIntoClientArea retract the glass, after which the flag
        /// and the cached extension height of -1 are reset together.
        /// </summary>
        internal void RemoveGlass(System.IntPtr handle) {
            if (false == this.haveExtendedGlass || handle == System.IntPtr.Zero || this.DesignMode)
                return;

            NativeWindowMethods.MARGINS margins = new NativeWindowMethods.MARGINS(0, 0, 0, 0);

            NativeWindowMethods.DwmExtendFrameIntoClientAreaApi(handle, ref margins);
            this.haveExtendedGlass = false;
            this.lastGlassExtensionHeight = -1;
        }
        /// <summary>
        /// Safe for a null form or an empty tracking list. The Disposed handler is removed so the
        /// form no longer calls back into this manager.
        /// </summary>
        private void RemoveMaximizedMdiChildForm(System.Windows.Forms.Form form) {
            if (null == form || null == this.maximizedMdiChildren)
                return;

            // Remove the event handler
            form.Disposed -= new System.EventHandler(this.OnMaximizedMdiChildFormDisposed);

            // Remove the item from the cached list of maximized mdi children
            this.maximizedMdiChildren.Remove(form);
        }
        /// <summary>
        /// Turns redraw back on for the dock container.
        /// </summary>
        private void ResetDockContainerRedrawState() {
            this.SetRedraw(true);
        }
        /// <summary>
        /// Resolves a caption button appearance for one phase by merging sources in a set order,
        /// with earlier sources consulted first. The sources are the button's app-style role, the
        /// form style settings (the maximized MDI child set or the regular set, then the defaults
        /// set), and ResolveCaptionButtonAppearancePhaseDefaults.
        /// </summary>
        private void ResolveCaptionButtonAppearancePhase(ref UltraFormManager.ResolveAppearancePhaseInfo phaseInfo, ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps) {
            // The role's resolution order decides whether app-style settings are applied before
            // the control's own settings, after them, and whether control settings are used at
            // all.
            Infragistics.Win.AppStyling.ResolutionOrderInfo roleResolutionOrder = this.ComponentRole.GetResolutionOrderInfo();
            Infragistics.Win.AppStyling.UIRole uiRole = phaseInfo.UIRole;

            AppearanceResolutionPhase phase = phaseInfo.Phase;
            switch (phase) {
                // The Initial and Final phases use only the defaults helper.
                case AppearanceResolutionPhase.Initial:
                    this.ResolveCaptionButtonAppearancePhaseDefaults(
                        ref phaseInfo,
                        ref appearance, ref requestedProps);
                    return;
                case AppearanceResolutionPhase.HotTrack:
                    {
                        // The HotTrack phase follows this order: style-before role, then control
                        // settings, then style-after role, each in the HotTracked state, and
                        // finally defaults.
                        if (roleResolutionOrder.UseStyleBefore)
                            uiRole.ResolveAppearance(ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.HotTracked);

                        if (roleResolutionOrder.UseControlInfo && this.HasFormStyleSettings) {
                            // A maximized MDI child uses its own caption button appearance set
                            // instead of the regular one. The default set is consulted in both
                            // cases.
                            if (phaseInfo.IsMaximizedMdiChild) {
                                if (this.FormStyleSettings.HasMaximizedMdiChildFormCaptionButtonsAppearances)
                                    this.FormStyleSettings.MaximizedMdiChildFormCaptionButtonsAppearances.ResolveCaptionButtonAppearance(phaseInfo.MenuId, AppearanceResolutionPhase.HotTrack, ref appearance, ref requestedProps);
                            } else {
                                if (this.FormStyleSettings.HasCaptionButtonsAppearances)
                                    this.FormStyleSettings.CaptionButtonsAppearances.ResolveCaptionButtonAppearance(phaseInfo.MenuId, AppearanceResolutionPhase.HotTrack, ref appearance, ref requestedProps);
                            }
                            if (this.FormStyleSettings.HasDefaultCaptionButtonsAppearances)
                                this.FormStyleSettings.DefaultCaptionButtonsAppearances.ResolveCaptionButtonAppearance(phaseInfo.MenuId, AppearanceResolutionPhase.HotTrack, ref appearance, ref requestedProps);
                        }

                        if (roleResolutionOrder.UseStyleAfter)
                            uiRole.ResolveAppearance(ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.HotTracked);

                        this.ResolveCaptionButtonAppearancePhaseDefaults(
                            ref phaseInfo,
                            ref appearance, ref requestedProps);

                        return;
                    }
                case AppearanceResolutionPhase.Pressed:
                    {
                        // The Pressed phase follows the same order as HotTrack, with the Pressed
                        // role state.
                        if (roleResolutionOrder.UseStyleBefore)
                            uiRole.ResolveAppearance(ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Pressed);

                        if (roleResolutionOrder.UseControlInfo && this.HasFormStyleSettings) {
                            if (phaseInfo.IsMaximizedMdiChild) {
                                if (this.FormStyleSettings.HasMaximizedMdiChildFormCaptionButtonsAppearances)
                                    this.FormStyleSettings.MaximizedMdiChildFormCaptionButtonsAppearances.ResolveCaptionButtonAppearance(phaseInfo.MenuId, AppearanceResolutionPhase.Pressed, ref appearance, ref requestedProps);
                            } else {
                                if (this.FormStyleSettings.HasCaptionButtonsAppearances)
                                    this.FormStyleSettings.CaptionButtonsAppearances.ResolveCaptionButtonAppearance(phaseInfo.MenuId, AppearanceResolutionPhase.Pressed, ref appearance, ref requestedProps);
                            }
                            if (this.FormStyleSettings.HasDefaultCaptionButtonsAppearances)
                                this.FormStyleSettings.DefaultCaptionButtonsAppearances.ResolveCaptionButtonAppearance(phaseInfo.MenuId, AppearanceResolutionPhase.Pressed, ref appearance, ref requestedProps);
                        }

                        if (roleResolutionOrder.UseStyleAfter)
                            uiRole.ResolveAppearance(ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Pressed);

                        this.ResolveCaptionButtonAppearancePhaseDefaults(
                            ref phaseInfo,
                            ref appearance, ref requestedProps);

                        return;
                    }
                case AppearanceResolutionPhase.Tool:
                    {
                        // In the Tool phase the Active role state is resolved first when the
                        // button draws as active, and only when the role is used before or after.
                        // The defaults helper then runs before the Normal-state role and the
                        // control settings, unlike the HotTrack and Pressed phases.
                        if (phaseInfo.DrawAsActive &&
                            (roleResolutionOrder.UseStyleBefore || roleResolutionOrder.UseStyleAfter))
                            uiRole.ResolveAppearance(ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Active);

                        ResolveCaptionButtonAppearancePhaseDefaults(
                            ref phaseInfo, ref appearance, ref requestedProps);

                        if (roleResolutionOrder.UseStyleBefore)
                            uiRole.ResolveAppearance(ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal);

                        if (roleResolutionOrder.UseControlInfo && this.HasFormStyleSettings) {
                            if (phaseInfo.IsMaximizedMdiChild) {
                                if (this.FormStyleSettings.HasMaximizedMdiChildFormCaptionButtonsAppearances)
                                    this.FormStyleSettings.MaximizedMdiChildFormCaptionButtonsAppearances.ResolveCaptionButtonAppearance(phaseInfo.MenuId, AppearanceResolutionPhase.Tool, ref appearance, ref requestedProps);
                            } else {
                                if (this.FormStyleSettings.HasCaptionButtonsAppearances)
                                    this.FormStyleSettings.CaptionButtonsAppearances.ResolveCaptionButtonAppearance(phaseInfo.MenuId, AppearanceResolutionPhase.Tool, ref appearance, ref requestedProps);
                            }
                            if (this.FormStyleSettings.HasDefaultCaptionButtonsAppearances)
                                this.FormStyleSettings.DefaultCaptionButtonsAppearances.ResolveCaptionButtonAppearance(phaseInfo.MenuId, AppearanceResolutionPhase.Tool, ref appearance, ref requestedProps);
                        }

                        if (roleResolutionOrder.UseStyleAfter)
                            uiRole.ResolveAppearance(ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal);

                        break;
                    }
                case AppearanceResolutionPhase.ToolOwner:
                    {
                        // In the ToolOwner phase the button role's Normal state and the defaults
                        // are resolved before the owner role is consulted.
                        if (roleResolutionOrder.UseStyleAfter)
                            uiRole.ResolveAppearance(ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal);

                        this.ResolveCaptionButtonAppearancePhaseDefaults(
                            ref phaseInfo,
                            ref appearance, ref requestedProps);

                        // Don't allow the owner appearance to override the following properties.
                        //
                        Infragistics.Win.AppearancePropFlags backgroundForceFlags =
                            requestedProps & (Infragistics.Win.AppearancePropFlags.BackColor
                                              | Infragistics.Win.AppearancePropFlags.ImageBackgroundOrigin
                                              | Infragistics.Win.AppearancePropFlags.ImageBackgroundStyle
                                              | Infragistics.Win.AppearancePropFlags.ImageBackground
                                              | Infragistics.Win.AppearancePropFlags.ImageBackgroundAlpha
                                              | Infragistics.Win.AppearancePropFlags.BackColorAlpha
                                              | Infragistics.Win.AppearancePropFlags.BackColorDisabled
                                              | Infragistics.Win.AppearancePropFlags.BackColor2
                                              | Infragistics.Win.AppearancePropFlags.BackColorDisabled2
                                              | Infragistics.Win.AppearancePropFlags.BackGradientStyle
                                              | Infragistics.Win.AppearancePropFlags.BackHatchStyle
                                              | Infragistics.Win.AppearancePropFlags.BackGradientAlignment
                                              | Infragistics.Win.AppearancePropFlags.ImageBackgroundStretchMargins
                                              | Infragistics.Win.AppearancePropFlags.ImageBackgroundDisabled);
                        // Removing these flags from requestedProps keeps the owner role from
                        // supplying background properties. For example, a request for BackColor |
                        // ForeColor exposes only ForeColor to the owner role, and BackColor is
                        // OR'ed back afterwards so later phases still request it.
                        requestedProps &= ~backgroundForceFlags;

                        // The owner role is resolved for both the before and the after positions
                        // when it exists.
                        if (roleResolutionOrder.UseStyleBefore && null != phaseInfo.OwnerUIRole)
                            phaseInfo.OwnerUIRole.ResolveAppearance(ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal);

                        if (roleResolutionOrder.UseStyleAfter && null != phaseInfo.OwnerUIRole)
                            phaseInfo.OwnerUIRole.ResolveAppearance(ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal);

                        // Restore the background flags that were previously set.
                        requestedProps |= backgroundForceFlags;

                        break;
                    }
                case AppearanceResolutionPhase.Final:
                    // The Final phase only applies the defaults helper.
                    this.ResolveCaptionButtonAppearancePhaseDefaults(
                        ref phaseInfo,
                        ref appearance, ref requestedProps);
                    break;
            }
        }
    }
}
