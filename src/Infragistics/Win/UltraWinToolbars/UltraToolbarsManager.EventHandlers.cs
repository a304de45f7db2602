using CultureInfo = System.Globalization.CultureInfo;
namespace Infragistics.Win.UltraWinToolbars
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.ComponentModel.Design.Serialization;
    using System.Windows.Forms;
    using System.Reflection;
    using Infragistics.Shared;
    using System.Drawing.Design;
    using System.Drawing;
    using System.Security;
    using System.Security.Permissions;
    using Infragistics.Win.Printing;
    using Infragistics.Win.UltraWinTabs;

    /// <summary>
    /// An extender provider control that can be used host menus, toolbars, status bars and tools
    /// </summary>
    public partial class UltraToolbarsManager : UltraComponentControlManagerBase,
											IUltraLicensedComponent, 
											System.ComponentModel.ISupportInitialize,
                                            IToolsCollectionOwner,
                                            IExtenderProvider,
                                            IMessageFilter,
                                            IImageListProvider,
											IPopupItemProvider,
											IToolbarsManager,
											Infragistics.Shared.Serialization.ICodeDomSerializableEX,
											IValidatorClient,
											System.Configuration.IPersistComponentSettings,
											IHandleUserPreferenceChanged,
											Infragistics.Win.Notifications.INotificationBadgeSettingsOwner
	{
		#region Private Methods

		#region OnEditor_KeyDown

		/// <summary>
		/// The ToolKeyDown event fires first. If a handler marks it handled, the editor's listener
		/// is not called and Escape and Return get no special handling.
		/// </summary>
		private void OnEditor_KeyDown( object sender, KeyEventArgs e )
		{
			EmbeddableEditorBase	editor				= sender as EmbeddableEditorBase;
			ToolBase				toolBeingEdited		= editor != null && editor.ElementBeingEdited != null ? editor.ElementBeingEdited.GetContext(typeof(ToolBase)) as ToolBase : null;
																														
			ToolKeyEventArgs toolKeyEventArgs = new ToolKeyEventArgs(this.ActiveTool, e.KeyData);

			this.FireEvent(ToolbarEventIds.ToolKeyDown, toolKeyEventArgs);
			if (toolKeyEventArgs.Handled)
			{
				e.Handled = true;
				return;
			}
			
			// If the editor implements IEmbeddableTextBoxListener then 
			// forward the call to the editor
			IEmbeddableTextBoxListener listener = editor as IEmbeddableTextBoxListener;

			// The key reaches the listener before the Escape and Return handling below. That
			// handling runs whatever the listener did with e.Handled.
			if ( listener != null )
			{
				listener.OnKeyDown( e );
			}

			if ( e.KeyCode == Keys.Escape )
			{
				if ( editor == null )
					return;

				// Escape cancels an edit only when the editor is in edit mode, has no open
				// dropdown and does not treat the key as an input key. Otherwise the key is left
				// to the editor.
				if ( !editor.IsInEditMode || 
					  editor.IsDroppedDown ||
					  editor.IsInputKey( e.KeyData ) )
					return;

				// When the editor belongs to the tool being edited, the edit is ended through the
				// tool. Otherwise it is ended on the editor alone.
				if ( toolBeingEdited != null && editor == toolBeingEdited.Editor )
					toolBeingEdited.ExitEditMode( false, false );
				else
					editor.ExitEditMode( false, false );

				e.Handled = true;
			}

			if ( e.KeyCode == Keys.Return )
			{
				if ( editor == null )
					return;

				// Return with no tool context does nothing and leaves e.Handled unchanged.
				if ( toolBeingEdited == null )
					return;

				// Bump the click count here since we are firing the click event
				// as a result of the Enter key in the editor and we should emulate
				// the mouseup/click being done on the control itself.
				toolBeingEdited.IncrementClickCount();

				toolBeingEdited.OnToolClick();

				e.Handled = true;

				// After the click, popups are closed only for tools on a menu or the application
				// menu area, and never for tools on the backstage.
				if (toolBeingEdited.OwnerIsMenuInternal || toolBeingEdited.OwnerIsApplicationMenuArea) 
				{
					if ( ! toolBeingEdited.IsOnBackStage )
						this.PopupManager.CloseAllPopups(true);
				}
			}

		}

		#endregion OnEditor_KeyDown

		#region OnEditor_KeyPress

		private void OnEditor_KeyPress( object sender, KeyPressEventArgs e )
		{
			ToolKeyPressEventArgs toolKeyPressEventArgs = new ToolKeyPressEventArgs(this.ActiveTool, e.KeyChar);

			this.FireEvent(ToolbarEventIds.ToolKeyPress, toolKeyPressEventArgs);

			// A replacement character from the handler is copied back before the Handled check, so
			// it applies even when the key press is marked handled.
			if (toolKeyPressEventArgs.KeyChar != e.KeyChar)
				e.KeyChar = toolKeyPressEventArgs.KeyChar;

			if (toolKeyPressEventArgs.Handled)
			{
				e.Handled = true;
				return;
			}
		}

		#endregion OnEditor_KeyPress

		#region OnEditor_KeyUp

		private void OnEditor_KeyUp( object sender, KeyEventArgs e )
		{
			ToolKeyEventArgs toolKeyEventArgs = new ToolKeyEventArgs(this.ActiveTool, e.KeyData);

			this.FireEvent(ToolbarEventIds.ToolKeyUp, toolKeyEventArgs);
			if (toolKeyEventArgs.Handled)
			{
				e.Handled = true;
				return;
			}
		}

		#endregion OnEditor_KeyUp

		#region OnEditor_SelectionChanged

		private void OnEditor_SelectionChanged(object sender, EventArgs e)
		{
			EmbeddableEditorBase editor = sender as EmbeddableEditorBase;

			if (editor == null)
				return;

			if (editor.ElementBeingEdited == null)
				return;

			ToolBase tool = editor.ElementBeingEdited.GetContext(typeof(ToolBase)) as ToolBase;

			if (tool == null)
				return;

			tool.OnSelectionChanged();
		}

		#endregion // OnEditor_SelectionChanged

		#region OnEditor_ValueChanged

		private void OnEditor_ValueChanged(object sender, EventArgs e)
		{
			EmbeddableEditorBase editor = sender as EmbeddableEditorBase;

			if (editor == null)
				return;

			if (editor.ElementBeingEdited == null)
				return;

			ToolBase tool = editor.ElementBeingEdited.GetContext(typeof(ToolBase)) as ToolBase;

			if (tool == null)
				return;

			tool.OnValueChanged();
		}

		#endregion // OnEditor_ValueChanged

		#region OnFloatingWindowClosed

		private void OnFloatingWindowClosed(object sender, System.EventArgs e)
		{
			FloatingToolbarWindowBase window = sender as FloatingToolbarWindowBase;

			// We need to remove it otherwise we'll not recreate the
			// floating window if the app tries to open the toolbar again.
            this.FloatingWindows.Remove(window);
            
            // Removal happens even when the sender is not a floating window, and only a floating
            // window is unhooked.
            if ( null != window )
				window.Closed -= new EventHandler(this.OnFloatingWindowClosed);
		}

		#endregion OnFloatingWindowClosed

		#region OnFloatingWindowDisposed

		private void OnFloatingWindowDisposed(object sender, System.EventArgs e)
		{
			FloatingToolbarWindowBase window = sender as FloatingToolbarWindowBase;

			//If the Floating window was disposed by the client then
			//make sure it's removed from the collection as well
			this.FloatingWindows.Remove(window);
			
			if ( null != window )
				window.Disposed -= new EventHandler(this.OnFloatingWindowDisposed);
		}

		#endregion OnFloatingWindowDisposed

		#region OnFormActivated

		private void OnFormActivated(object sender, EventArgs e)
		{
			this.ForceExitEditMode(true);

			// if not an mdiParentManager, then show our floating windows,
			// otherwise let the mdiParentManager do it.
			if (this.mdiParentManager == null )			
				this.ShowFloatingWindows(this.Visible);

			this.VerifyActiveTaskPaneToolbar();
			this.InvalidateActiveTaskPaneToolbar();

			this.InvalidateNonClientAreas();
		}

		#endregion OnFormActivated

		#region OnFormLocationChanged

		/// <summary>
		/// While the message filter is active, or a parent MDI manager exists, popups are closed
		/// elsewhere and not here.
		/// </summary>
		private void OnFormLocationChanged(object sender, EventArgs e)
		{
			// when the message filter is active this is handled there
			if ( !messageFilterActive && this.mdiParentManager == null )
				this.PopupManager.CloseAllPopups( );
		}

		#endregion OnFormLocationChanged

		#region OnFormSizeChanged

		private void OnFormSizeChanged(object sender, System.EventArgs e)
		{
			// when the message filter is active this is handled there
			if ( !messageFilterActive && this.mdiParentManager == null )
				this.PopupManager.CloseAllPopups( );

			Form form = sender as Form;

            // The cached window state makes this block run once per state change, not on every
            // resize.
            if ( null != form
                && this.cachedFormWindowState != form.WindowState )
            {
                this.cachedFormWindowState = form.WindowState;

				if (this.ribbon != null)
					this.ribbon.OnFormWindowStateChanged();

				// If we're minimized then we need to ensure the floating windows aren't visible.
				if (!form.Visible || form.WindowState == FormWindowState.Minimized)
					this.ShowFloatingWindows(false);
				else
				{
					if (this.IsFormActiveInternal)
						this.ShowFloatingWindows(true);
				}
			}
        }

		#endregion OnFormSizeChanged

		#region OnFormClosed

		private void OnFormClosed(object sender, System.EventArgs e)
		{
			// A non-managed active MDI child that closes is only cleared. None of the closing
			// steps for this manager's own form run.
			if (sender == this.nonManagedActiveMdiChildForm)
			{
				this.SetNonManagedActiveMdiChildForm(null);
				return;
			}

			if (this.MdiParentManagerInternal != null)
			{
				this.MdiParentManagerInternal.RestoreMenus();
			}

			this.ForceExitEditMode();

			this.ShowFloatingWindows(false);

			// process if a control like the DockingArea is not derived from Form
			if ( ! (sender is Form) )
				this.OnFormDisposedHelper( );
		}

		#endregion OnFormClosed

		#region OnFormDeactivate

		private void OnFormDeactivate(object sender, System.EventArgs e)
		{
			if (this.AreKeyTipsShown && !this.activatingFormInReparent)
				this.Ribbon.KeyTipManager.HideKeyTips();

			this.InvalidateActiveTaskPaneToolbar();

			this.CheckActiveForm();

			//	If the form is deactivated, close any tooltips that we
			//	may be currently displaying on behalf of toolbars/tools
			this.HideToolTip( true );

		  this.InvalidateNonClientAreas();

		}

		#endregion OnFormDeactivate

		#region OnFormDisposed

		private void OnFormDisposed(object sender, System.EventArgs e)
		{
			this.OnFormDisposedHelper();
		}

		#endregion OnFormDisposed

		#region OnFormDisposedHelper

		private void OnFormDisposedHelper()
		{
			this.DestroyFloatingWindows();
		}

		#endregion OnFormDisposedHelper

		#region OnFormHandleCreated

		/// <summary>
		/// The flag's earlier value is saved and put back in finally, so a nested caller's setting
		/// survives even if the sync throws.
		/// </summary>
		private void OnFormHandleCreated(object sender, EventArgs e)
		{
            bool preventRoundedFormRegionState = this.preventSettingRoundedFormRegion;

            this.preventSettingRoundedFormRegion = true;

			// We need to prevent setting the region when we do initial setup.
			try
			{
				this.SynchronizeFormBorderStyle(true);
			}
			finally
			{
				this.preventSettingRoundedFormRegion = preventRoundedFormRegionState;
			}

            this.ResetCachedResolvedStyle();

            this.RefreshPreferredViewStyleOnSiblingComponents();

            this.SynchronizeToolbarFormBorderStyle( );
		}

		#endregion OnFormHandleCreated

		#region OnFormHandleCreatedAfterParentChange

		/// <summary>
		/// This is a one-shot handler. It unhooks itself so later handle recreations do not sync
		/// the border style again.
		/// </summary>
		private void OnFormHandleCreatedAfterParentChange(object sender, EventArgs e)
		{
            Form form = sender as Form;
            if (null != form)
                form.HandleCreated -= new EventHandler(OnFormHandleCreatedAfterParentChange);

            this.SynchronizeFormBorderStyle(false);
        }
		#endregion

		#region OnFormLayout

		private void OnFormLayout(object sender, LayoutEventArgs e)
		{
			if (sender == this.nonManagedActiveMdiChildForm)
			{
				this.CheckMdiChildWindowState();
			}					
			else if (this.mdiParentManager != null)
			{
				// Menus are checked for the active merged child only while no new child is
				// initializing. The initializing child's layout restores the parent's menus.
				if (this.mdiParentManager.NewMdiChildInitializing == null && 
					this.mdiParentManager.ActiveMdiChildManager == this)
				{
					this.mdiParentManager.CheckMdiChildWindowState();
				}
				else if (mdiParentManager.NewMdiChildInitializing == this)
				{
					mdiParentManager.RestoreMenus();
				}
			}
		}

		#endregion OnFormLayout

		#region OnFormLoad

		/// <summary>
		/// Graphics caching is started here and always ended in finally. formLoadProcessingDone is
		/// set even when the method returns early for a merged MDI child.
		/// </summary>
		private void OnFormLoad(object sender, System.EventArgs e)
		{
			try
			{
				DrawUtility.BeginGraphicsCaching();

				Form form = sender as Form;

				if ( sender is Form )
				{
					this.UnhookEndInitForm();

					this.ResetCachedResolvedStyle();

                    this.RefreshPreferredViewStyleOnSiblingComponents();

					// keep track of initial FormDisplayStyle to use later
					this.initialFormDisplayStyle = this.FormDisplayStyleResolved;
					this.SynchronizeFormBorderStyle(true);
				}
				else if ( sender is UserControl )
				{
					this.UnhookEndInitUserControl();
				}

				// If the sender was not derived from Form then find the
				// form for this context
				if ( form == null )
					form = this.FindForm( );
				else
					this.CheckIfMdiClientSubclasserNeeded(form);

				this.HookFormEvents();

				if ( form != null && this.MdiMergeable && form == this.dockWithinContainer )
				{
					// shouldRevertAssert is set only after the permission object has been created,
					// so RevertAssert is not called if that throws.
					bool        shouldRevertAssert	= false;

					try	
					{
						UIPermission uiPermission = new UIPermission( UIPermissionWindow.AllWindows );

						if ( Utilities.CanAssert )
							uiPermission.Assert();

						shouldRevertAssert = true;
					
						Form mdiParent = form.MdiParent;

						if ( mdiParent != null )
						{
							UltraToolbarsManager mdiParentManager = UltraToolbarsManager.FromForm( mdiParent );

							if ( mdiParentManager != null && 
								mdiParentManager.MdiMergeable )
							{
								// the parent's manager takes over from here
								this.hasBeenMergedAtLeastOnce = true;
								// This return skips dock area setup, the message filter and glass
								// refresh for this manager. The finally block still ends graphics
								// caching and marks load processing as done.
								return;
							}
						}
					}
					catch(Exception) 
					{
					}
					finally
					{
						if ( shouldRevertAssert )
							CodeAccessPermission.RevertAssert();
					}
				}

				this.InitializeDockAreaToolbars();

				// Dirty all elements since this also dirties the caption elements
				this.DirtyAllElements();

				// Add a message filter so we can check for mouse movements
				this.AddMessageFilter();

				// Use BeginInvoke to defer this action until after the modal dialog is
				// created. Otherwise it won't disable the floating toolbars
				if ( form != null && form.Modal &&
					this.floatingWindows != null && 
					this.floatingWindows.Count > 0 )
					dockWithinContainer.BeginInvoke(new MethodInvoker(this.ToggleFloatingWindowEnabledSettings));

				// There are four dock areas, one per edge. Any slot may be null.
				for(int i = 0; i < 4; i++)
				{
					UltraToolbarsDockArea dockArea = this.dockAreas[ i ];
					if ( null != dockArea)
						dockArea.CachePaint();
				}

				this.RefreshGlass();
			}
			finally
			{
				DrawUtility.EndGraphicsCaching();

				this.formLoadProcessingDone = true;
			}
		}

		#endregion OnFormLoad

		#region OnFormMdiChildActivated

		/// <summary>
		/// isInMdiChildActivate is cleared in finally, and any invalidation held back during
		/// activation is then processed.
		/// </summary>
		private void OnFormMdiChildActivated(object sender, System.EventArgs e)
		{
			Form form = this.dockWithinContainer as Form;

			if ( form == null )
				return;

            Control formAsControl = this.dockWithinContainer;
            formAsControl.SuspendLayout();

			// set the flag which is used in the FormLayout
			// handler to ignore the floating toolbar repositioning.
			this.isInMdiChildActivate = true;

			try
			{
                this.CorrectMaximizedMdiChildSize( this.dockWithinContainer as Form );

                this.InternalSetActiveMdiChildManager( null, true, true );

				if ( this.cachedMdiChildWindowState == FormWindowState.Maximized )
				{
					this.cachedMdiChildWindowState = FormWindowState.Normal;
					this.CheckMdiChildWindowState( );
				}
			}
			finally
			{
				this.isInMdiChildActivate = false;
                this.ProcessPendingInvalidation();
            }

            formAsControl.ResumeLayout(true);
        }

		#endregion OnFormMdiChildActivated

		#region OnFormMenuStart

		private void OnFormMenuStart(object sender, EventArgs e)
		{
			this.ForceExitEditMode();
		}

		#endregion OnFormMenuStart

		#region OnFormMove

		private void OnFormMove(object sender, EventArgs e)
		{
			this.ForceExitEditMode();
		}

		#endregion OnFormMove

		#region OnFormPaddingChanged

		private void OnFormPaddingChanged(object sender, EventArgs e)
		{
			// With Standard or Default display style the form keeps its padding. Any other style
			// forces the padding to zero.
			if (this.CurrentFormDisplayStyle == FormDisplayStyle.Standard ||
				this.CurrentFormDisplayStyle == FormDisplayStyle.Default)
				return;

			Control dockWithinContainer = this.DockWithinContainer;

			if (dockWithinContainer == null)
				return;

			dockWithinContainer.Padding = Padding.Empty;
		}

		#endregion //OnFormPaddingChanged
		
		#region OnFormPaint

		private void OnFormPaint(object sender, PaintEventArgs pe)
		{
			this.EvaluateToolbarVisibility();
		}

		#endregion OnFormPaint

		#region OnFormParentChanged

		private void OnFormParentChanged(object sender, EventArgs e)
		{
			if ( !(this.dockWithinContainer is Form) )
				return;

			Form form = sender as Form;

			if ( form != null )
			{
				try
				{
					UIPermission uiPermission = new UIPermission( UIPermissionWindow.AllWindows );

					if ( Utilities.CanAssert )
						uiPermission.Assert();

					// A merged child whose form lost its MDI parent is detached from the parent
					// manager and goes back to standalone.
					if ( mdiParentManager != null )
					{
						// an existing manager's container form has changed its parent
						// so we need to compensate for that.
						if ( this.MdiMergeable && form.MdiParent == null )
						{
							this.InternalSetMdiParentManager(null);
							
							// Reset to Standalone manager since we are no longer mdi merged
							this.ResetToStandaloneManager();
						}
					}
					else
					{
						Form mdiParent = form.MdiParent;

						if ( this.MdiMergeable && 
							this.hookedMdiParent != null &&
							mdiParent == null )
						{
							// Reset to Standalone manager since we are no longer mdi merged
							this.ResetToStandaloneManager();
						}

						// unhook from prior form if we are hooked up.
						this.HookMdiParentEvents(mdiParent);

						if ( form.Parent is MdiClient && form.Parent.IsHandleCreated && mdiParent != null )
						{
							UltraToolbarsManager parentManager = UltraToolbarsManager.FromForm(mdiParent);

							if ( parentManager != null )
							{
								if ( this.MdiMergeable && parentManager.MdiMergeable )
								{
									this.mdiParentManager		= parentManager;
									this.hasMdiParentManagerBeenSet = true;
								}

								// The parent manager is told about the new child even when merging
								// is off on either side.
								parentManager.OnNewMdiChildInitializing(this, form.Parent.Handle);
							}
						}
					}
				}
				catch( Exception ) //  Fail silently
				{
				}
				finally
				{
                    // We shouldn't try and synch the form borderstyle if the form hasn't been loaded
                    if (null == this.hookedEndInitForm)
                    {
						if (form.IsHandleCreated)
							this.SynchronizeFormBorderStyle(false);					
						else
							form.HandleCreated += new EventHandler(this.OnFormHandleCreatedAfterParentChange );
                    }
				}
			}
		}

		#endregion OnFormParentChanged

		#region OnFormResize

		private void OnFormResize(object sender, System.EventArgs e)
		{
			this.ForceExitEditMode();

			// Make sure the form region for rounded form border styles
			// is updated
			this.UpdateFormRegion();

			this.RefreshGlass();
		}
  
		#endregion OnFormResize

        #region OnFormTextChanged

		private void OnFormTextChanged(object sender, System.EventArgs e)
		{
			// Notify the ribbon that the caption may have changed
			if (this.ribbon != null)
				this.ribbon.OnFormCaptionChanged();
		}

		#endregion // OnFormTextChanged

		#region OnFloatingToolbarFadeTimer

		private void OnFloatingToolbarFadeTimer(object sender, EventArgs e)
		{
			this.CheckFloatingToolbarFadeTimerState();

			this.NotifyFloatingWindowsOfToolbarFadeTimerChange();
		}

		#endregion //OnFloatingToolbarFadeTimer

		#region OnManagerAddedAfterLoadCallback

		/// <summary>
		/// Both flags are cleared before any early return, so they are reset even when no container
		/// is attached. The rest only runs at design time (a Site is needed), while the designer
		/// host is not loading and no DockWithinContainer is set yet.
		/// </summary>
		private void OnManagerAddedAfterLoad()
		{
			this.onManagerAddedAfterLoadCallPending = false;

			this.dockAreaToolbarsInitialized = true;

			// If the DockWithinContainer is assigned or if there is no site, we don't need to do this.
			if ( null != this.dockWithinContainer )
				return;

			if ( null == this.Site )
				return;

			Control container = null;

			IDesignerHost host = this.Site.GetService( typeof( IDesignerHost ) ) as IDesignerHost;
			if ( null != host && !host.Loading )
			{
				// Hook up to changes in the active designer
				host.Activated += new EventHandler(this.OnDesignerHost_Activated);
				host.Deactivated += new EventHandler(this.OnDesignerHost_Deactivated);

				//make sure the first one is a container control
				for ( int i = 0; i < host.Container.Components.Count; i++ )
				{
					container = host.Container.Components[i] as Control;
					if ( null != container && container is ContainerControl )
						break;
				}

				if (null == container || !(container is ContainerControl))
					return;

				// The user is asked to resolve the container when the form is hosted
				// by a form manager or the container already has a toolbars manager.
				bool resolveContainer = false;

				if (null != Infragistics.Win.UltraWinForm.UltraFormManager.GetIToolbarsManagerFromForm(container as Form) )
					resolveContainer = true;

				if (!resolveContainer && null != UltraToolbarsManager.FromContainer(container))
					resolveContainer = true;

				// A second manager on the same container, or one provided through the form
				// manager, makes the user pick a container. The registry value defaults to false,
				// so the dialog is shown unless it was turned off.
				if (resolveContainer)
				{
					// Look through the registry to determine if the user
					// doesn't want to see this dialog ever again.
					bool suppressResolutionMessage = false;
					bool shouldRevertAssert = false;

					try
					{
						string desiredPermission = Microsoft.Win32.Registry.CurrentUser.Name;

						System.Security.Permissions.RegistryPermission registryPermission =
							new System.Security.Permissions.RegistryPermission(
							System.Security.Permissions.RegistryPermissionAccess.AllAccess,
							desiredPermission);

						// Only call Assert if we are running in a fully trusted state 
						if (Utilities.CanAssert)
							registryPermission.Assert();

						shouldRevertAssert = true;

						Microsoft.Win32.RegistryKey registryKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(REG_KEY);
						if (null != registryKey)
							suppressResolutionMessage = Convert.ToBoolean(registryKey.GetValue("SuppressDockWithinContainerResolutionDialog", false));
					}
					catch {}
					finally
					{
						if (shouldRevertAssert)
							CodeAccessPermission.RevertAssert();
					}

					if (suppressResolutionMessage)
					{
						return;
					}

					ResolveDockWithinContainerDialog dialog = new ResolveDockWithinContainerDialog(this);
					dialog.ShowDialog();
					if ( null != dialog.SelectedDockWithinContainer )
					{
						container = dialog.SelectedDockWithinContainer;
						dialog.Close();
					}
					else
					{
						this.DestroyDockingAreas();

						dialog.Close();
						return;
					}
				}

				{
					// call the designer transaction functions so that the DesignerSerializationManager
					// can persist the changes in the host control
					//
					DesignerTransaction transaction			= host.CreateTransaction();
					MemberDescriptor	membershipChanged	= TypeDescriptor.GetProperties(container)["Controls"];
					IComponentChangeService	changeService	= host.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
					// OnComponentChanging must come before the Controls collection is changed, and
					// OnComponentChanged runs in finally so the two calls always pair up. The
					// transaction is committed only when no exception escaped.
					if (null != changeService && null != membershipChanged)
						changeService.OnComponentChanging(container, membershipChanged);

					try
					{
						CheckForFillControl(container);

						if (this.ShouldCreateDockingAreas)
						{
							this.CreateDockingAreas(container);
						}

						this.InitializeDockWithinContainer(container);

						this.InitializeDockAreaToolbars();
						this.SynchronizeFormBorderStyle(false);
						
						// We must notify that DockWithinContainer property has changed, otherwise
						// the settings won't be serialized.
						this.NotifyPropChange(PropertyIds.DockWithinContainer);	
					}
					finally
					{
						if ( null != changeService && null != membershipChanged)
							changeService.OnComponentChanged(container, membershipChanged, null, null);
					}

					if (transaction != null)
						transaction.Commit();
				}
			}
		}

		#endregion OnManagerAddedAfterLoadCallback

        #region OnMaximizedMdiChildFormDisposed

		private void OnMaximizedMdiChildFormDisposed(object sender, EventArgs e)
		{
			this.RemoveMaximizedMdiChildForm(sender as Form);
		}

		#endregion // OnMaximizedMdiChildFormDisposed

		#region OnModalFormLoad

		/// <summary>
		/// When the handle exists, enabled state is reset through BeginInvoke. Otherwise a one-shot
		/// HandleCreated hook does it. Disposed is hooked too, so both hooks are removed if the
		/// form dies before a handle appears.
		/// </summary>
		private void OnModalFormLoad(object sender, EventArgs e)
		{
			Form form = sender as Form;

			if ( !form.Modal || form.IsDisposed || form.Disposing )
				return;

			if ( form.IsHandleCreated )
				form.BeginInvoke( new MethodInvoker( this.ResetFloatingWindowsEnabledState ) );
			else
			{
				form.HandleCreated += new EventHandler( this.OnModalFormHandleCreated );

				form.Disposed += new EventHandler( this.OnModalFormDisposed );
			}
		}

		#endregion // OnModalFormLoad 

		#region OnModalFormHandleCreated

		private void OnModalFormHandleCreated( object sender, EventArgs e )
		{
			Form form				= sender as Form;
			form.HandleCreated		-= new EventHandler( this.OnModalFormHandleCreated );
			form.Disposed			-= new EventHandler( this.OnModalFormDisposed );
			form.BeginInvoke( new MethodInvoker( this.ResetFloatingWindowsEnabledState ) );
		}

		#endregion // OnModalFormHandleCreated 

		#region OnModalFormDisposed

		private void OnModalFormDisposed( object sender, EventArgs e )
		{
			Form form				= sender as Form;
			form.HandleCreated		-= new EventHandler( this.OnModalFormHandleCreated );
			form.Disposed			-= new EventHandler( this.OnModalFormDisposed );
		}

		#endregion // OnModalFormDisposed 

		#region OnMouseHookMessageRecieved

		/// <summary>
		/// This handles mouse hook messages while toolbars are being customized. It returns as soon
		/// as the customizer is disabled or missing, or a drag, resize or ribbon tab drag is in
		/// progress.
		/// </summary>
		private void OnMouseHookMessageReceived(object sender, UltraToolbarsManager.MouseHookEventArgs e)
		{
			// The in-place customizer only handles HC_ACTION hook codes.
			if ( this.CustomizeDialog is Infragistics.Win.UltraWinToolbars.Design.InPlaceCustomizerBase &&
				 e.HookCode != Infragistics.Win.NativeWindowMethods.HC_ACTION )
				return;

			// There's no need to go thru so much code if the customizer dialog
			// is no longer enabled.
			if ( null != this.customizeDialog && ! this.customizeDialog.IsEnabled )
				return;

            // If we're customizing, we need to hijack any cursors over the
            // form so the application window's cursor is not shown at all.
            if ( null != this.customizeDialog && !this.DesignMode )
            {
                Form formOwningDialog = this.FindForm();
                // Messages aimed at the owning form's own window are swallowed and the arrow
                // cursor is forced, but only at run time.
                if ( null != formOwningDialog && !this.DesignMode && formOwningDialog.Handle == e.Hwnd )
                {
                    e.EatMessage = true;                
                    System.Windows.Forms.Cursor.Current = Cursors.Arrow;
                }
            }

            // If we are dragging a tool, toolbar or resizing a tool, don't bother handling this message.
			if ( null != this.toolBeingDragged || null != this.toolBeingResized  || 
					null != this.toolbarBeingDragged || null == this.customizeDialog )
                return;
            
            if ( null != this.ribbon && this.Ribbon.TabManager.IsDragging ) 
                return;
			
            MouseAction mouseAction = GetMouseActionFromMouseMessage(e);

            ControlUIElementBase controlElement = this.DockAreaElementFromScreenPoint(e.Point);

			IntPtr handle = WindowFromPoint(e.Point);

			MouseButtons button = GetMouseButtonFromMouseMessage(e.MessageId);

            if (MouseAction.MouseDown == mouseAction)
            {
                // A mouse down over the customizer's popup menu is left to that menu. Any other
                // mouse down first closes the tool context menus.
                if ( this.CustomizeDialog.IsPointOverPopupMenu( e.Point ) )
                    return;

                this.CustomizeDialog.CloseToolContextMenus();
            }

			if ( null != this.customizeDialog )
			{                
				if (this.customizeDialog.IsCustomizeDialogHandle(handle) || 
					this.customizeDialog.IsPointOverCustomizer(e.Point) )
				{
					return;
				}

                if ( this.customizeDialog.IsPointInCurrentOpenSubForm(e.Point) )
                    return;
			}

            // forward to the dockarea for moves
			if ( mouseAction == MouseAction.MouseMove && null == this.ToolBeingDragged && null == this.ToolBeingResized && null != controlElement )
			{
                // Make sure the control hasn't been disposed
                Control controlElementControl = controlElement.Control;

                if ( controlElementControl==null || controlElementControl.IsDisposed || controlElementControl.Disposing )
					return;

                UIElement element = controlElement.ElementFromPoint( controlElementControl.PointToClient(e.Point) );

                Point elementPoint = controlElementControl.PointToClient(e.Point);

				// When it is the grab handle then change the capture to the dialog
				// but don't invoke the tool's tracking code
				if ( element is GrabHandleUIElement && button == MouseButtons.Left )
				{
					this.SetCustomizeDialogCapture( true );

					System.Windows.Forms.Cursor.Current = element.Cursor;
					return;
				}

				// Find a ToolBase on some parent so we can check the resizability
				// of the point over that.
				ToolBase tool = null;
				// This walks up from the hit element, stopping at controlElement. The nearest
				// element with a ToolBase context decides whether the point can resize the tool.
				for( ; element != controlElement; element = element.Parent )
				{
					tool = element.GetContext(typeof(ToolBase), false) as ToolBase;
					if (tool != null)
						break;
				}

				if(  tool != null &&
					 this.CustomizingTool( tool ) &&
					 tool.CanSetToolWidth &&
					 element.PointInAdjustableArea( elementPoint ) )
				{
					this.SetCustomizeDialogCapture( true );

					System.Windows.Forms.Cursor.Current = this.GetAppropriateResizeCursor( element, elementPoint );
					return;
				}

                // Release the capture if we grabbed it.
                if ( this.CustomizeDialogHasCapture &&
                     (System.Windows.Forms.Control.MouseButtons & MouseButtons.Left) != MouseButtons.Left )
                    this.SetCustomizeDialogCapture(false);
			}

            // If we're in customize mode, check for a click over the toolbars so we can update the 
            // current toolbar in the dialogs.
            if ( null != controlElement && this.Customizing )
            {
                // use a while loop to break out of the block
			    //
			    while ( null != this.CustomizeDialog )
			    {
				    // Make sure the control hasn't been disposed
				    Control controlElementControl = controlElement.Control;

				    if ( controlElementControl == null || controlElementControl.IsDisposed || controlElementControl.Disposing )
					    break;
                            						
				    // Get the element under the cursor
				    UIElement element = controlElement.ElementFromPoint( controlElementControl.PointToClient(e.Point) );

				    while ( null != element )
				    {
					    if ( element is ToolbarUIElement )
					    {
						    switch ( mouseAction )
						    {
							    case MouseAction.MouseDown:
							    {
                                    UltraToolbarBase toolbar = ((ToolbarUIElement)element).ToolbarInternal;

                                    // Clicking a toolbar hosted inside a task pane selects the
                                    // owning task pane toolbar in the customizer. The bumped tools
                                    // toolbar is never reported.
                                    if (null != toolbar && null != toolbar.OwningTaskPaneToolbar)
                                        toolbar = toolbar.OwningTaskPaneToolbar;

                                    if ( null != toolbar && !toolbar.IsBumpedToolsToolbar )
                                        this.CustomizeDialog.OnToolbarClicked(toolbar);
	                                break;
							    }
							    case MouseAction.MouseDoubleClick:
							    {
								    ((ToolbarUIElement)element).ProcessDoubleClick();
								    break;
							    }
						    }

						    break;
					    }
					    else if ( element is FloatingToolbarCaptionAreaUIElement )
					    {
						    switch ( mouseAction )
						    {
							    case MouseAction.MouseDown:
							    {
								    this.CustomizeDialog.OnToolbarClicked(((FloatingToolbarWindow)controlElementControl).Toolbar);
								    break;
							    }
							    case MouseAction.MouseDoubleClick:
							    {
                                    if ( button != MouseButtons.Left )
                                        break;

								    ((FloatingToolbarCaptionAreaUIElement)element).ProcessDoubleClick();
								    break;
							    }
						    }

						    break;
					    }

                        // Since clicking over a task pane not currently open will auto-open
                        // it, we should have the Customizer see that as a click on the task pane.
                        //
                        else if ( element is TaskPaneToolbarUIElement )
                        {
					        switch ( mouseAction )
					        {
						        case MouseAction.MouseDown:
						        {
                                    this.CustomizeDialog.OnToolbarClicked(((TaskPaneToolbarUIElement)element).Toolbar);
							        break;
						        }
						        case MouseAction.MouseDoubleClick:
						        {
							        ((TaskPaneToolbarUIElement)element).ToolbarElement.ProcessDoubleClick();
							        break;
						        }
					        }

						    break;
                        }
						else if (element is RibbonTabItemUIElement && this.CanCustomizerAffectRibbon)
						{
							if ( mouseAction == MouseAction.MouseDown )
								this.CustomizeDialog.OnTabClicked(((RibbonTabItemUIElement)element).TabItem as RibbonTab);

							break;
						}
						else if (element is RibbonGroupUIElement && this.CanCustomizerAffectRibbon)
						{
							if ( mouseAction == MouseAction.MouseDown )
                                this.CustomizeDialog.OnRibbonGroupClicked(((RibbonGroupUIElement)element).Group);

							break;
						}
						else if (element is RibbonGroupButtonUIElement && this.CanCustomizerAffectRibbon)
						{
							if ( mouseAction == MouseAction.MouseDown )
                                this.CustomizeDialog.OnRibbonGroupClicked(((RibbonGroupButtonUIElement)element).Group);

							break;
						}
						else if (element is ContextualTabGroupCaptionUIElement && this.CanCustomizerAffectRibbon)
						{
							if ( mouseAction == MouseAction.MouseDown )
								this.CustomizeDialog.OnContextualTabGroupClicked(((ContextualTabGroupCaptionUIElement)element).TabGroup);

							break;
						}
                        else if (element is ApplicationMenuButtonUIElementBase && this.CanCustomizerAffectRibbon)
                        {
                            if ( mouseAction == MouseAction.MouseDown )
                                this.CustomizeDialog.OnApplicationMenuButtonClicked();

                            break;
                        }

				        element = element.Parent;
			
			        } // while ( null != element )
			        break;
			    }
            }

			// don't bother doing a mousedown if we are a InPlaceCustomizer
			// unless we are over a resizable element
			if ( this.CustomizeDialog is Infragistics.Win.UltraWinToolbars.Design.InPlaceCustomizerBase )
			{
				bool isPointAdjustable = false;

				if ( controlElement != null && 
					controlElement.Control != null &&
					controlElement.Control.IsHandleCreated )
				{
					Point point							= controlElement.Control.PointToClient(e.Point);

					UIElement element = controlElement.ElementFromPoint( point ); 

					while ( null != element )
					{
						ToolBase tool = element.GetContext(typeof(ToolBase), false) as ToolBase;
						if ( null != tool )
							break;

						element = element.Parent;
					}

					isPointAdjustable	= null != element && element.PointInAdjustableArea( point );
				}
					
				if ( !isPointAdjustable )
				{
					return;
				}
			}
            
			if ( mouseAction == MouseAction.MouseDown )
			{
				// We need to process the Mouse Down so we call the customize dialog's
				// directly passing in the container that was hit and the point relative
				// to that control.
				if ( null != controlElement )
				{
					Point windowsPoint = controlElement.Control.PointToClient( e.Point );

					// The mouse down is replayed in client coordinates of the hit control, with a
					// click count of 1 and a wheel delta of 0.
					this.ProcessToolbarMouseDownWhileCustomizing( controlElement, new MouseEventArgs( button, 1, windowsPoint.X, windowsPoint.Y, 0 ) );
				}
			}
		}

		#endregion OnMouseHookMessageReceived

        #region OnMdiChildFormClosed

		private void OnMdiChildFormClosed(object sender, System.EventArgs e)
		{
			if (sender == this.nonManagedActiveMdiChildForm)
			{
				this.SetNonManagedActiveMdiChildForm(null);
			}
		}

		#endregion OnMdiChildFormClosed

		#region OnMdiParentFormActivationChanged

		private void OnMdiParentFormActivationChanged(object sender, EventArgs e)
		{
			if (this.currentFormDisplayStyle != FormDisplayStyle.Standard)
				this.InvalidateNonClientAreas();

			// Don't do anything if we have a merged manager.
			//
			if (null != this.MdiParentManagerInternal)
				return;

			// Nothing is done while a tool is leaving edit mode, except during its before-exit
			// stage.
			if (this.IsToolExitingEditMode && !this.IsInBeforeExitEditMode)
				return;

			// Cache the return value here so we don't call FindForm more than once
			Form formFromFindForm = this.FindForm();

			if (null == formFromFindForm || null == formFromFindForm.MdiParent)
				return;

			if ( this.HasRibbon )
				this.Ribbon.DirtyRibbonCaptionElement();

			if (this.IsFormActiveInternal)
				this.ShowFloatingWindows(this.Visible);
			else
				this.CheckActiveForm();
		}

		#endregion // OnMdiParentFormActivationChanged

		#region OnNewMdiChildInitializing

		/// <summary>
		/// Redraw is turned off while a new MDI child's toolbars are merged, and VerifyRedrawOn is
		/// queued with BeginInvoke so it runs after the current message is done. BeginInvoke needs
		/// a window handle, so the handle is forced into being first.
		/// </summary>
		private void OnNewMdiChildInitializing(UltraToolbarsManager childManager, System.IntPtr mdiClientHandle)
		{
			this.newMdiChildInitializing = childManager;

            this.SetRedraw( false );
            
            if ( null == this.mdiClientSubClasser )
				this.CheckIfMdiClientSubclasserNeeded( this.FindForm() );

            if (null != this.dockWithinContainer &&
                 !this.dockWithinContainer.IsDisposed &&
                 ! this.dockWithinContainer.Disposing )
            {
                // Accessing the handle forces its creation.
                if (!this.dockWithinContainer.IsHandleCreated)
                {
                    System.IntPtr handle = this.dockWithinContainer.Handle;
                }

                this.dockWithinContainer.BeginInvoke(new MethodInvoker(this.VerifyRedrawOn));
            }
		}

		#endregion OnNewMdiChildInitializing

        #region OnOffice2007ColorSchemeChanged

		private void OnOffice2007ColorSchemeChanged(object sender, EventArgs e)
		{
			Control control = this.DockWithinContainer;

			// Calls from another thread are sent back to the container's thread through the same
			// handler. Failures of that Invoke are ignored.
			if (null != control && control.InvokeRequired)
			{
				try
				{
					control.Invoke(new EventHandler(this.OnOffice2007ColorSchemeChanged));
				}
				catch 
				{
				}

				return;
			}

			ToolbarStyle resolvedStyle = this.StyleResolved;
			// For Office2007 and WindowsVista styles the 2003 menu expand button is disposed and
			// all elements are dirtied.
			if ( resolvedStyle == ToolbarStyle.Office2007 || resolvedStyle == ToolbarStyle.WindowsVista )
			{
				if (this.menuExpandButton2003 != null)
				{
					this.menuExpandButton2003.Dispose();
					this.menuExpandButton2003 = null;
				}

				this.DirtyAllElements();
			}
		}

		#endregion // OnOffice2007ColorSchemeChanged

		#endregion Private Methods
    }
}
