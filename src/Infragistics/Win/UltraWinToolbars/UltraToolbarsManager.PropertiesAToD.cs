#region Using directives

using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.Notifications;
using Infragistics.Win.UltraWinToolbars.Design;
using Infragistics.Win.Pager;
using static Infragistics.Win.UltraWinToolbars.Ribbon;

using SecurityPermissionFlag = System.Security.Permissions.SecurityPermissionFlag;
using System;
using System.ComponentModel;
using System.Configuration;

using System.Windows.Forms;
using System.Collections;
using System.Reflection;
using System.Drawing.Imaging;
using Microsoft.Win32;


#endregion // Using directives

namespace Infragistics.Win.UltraWinToolbars
{
	#region UltraToolbarsManager class

	/// <summary>
	/// Represents a control that contains Ultra WinToolbar elements.
	/// </summary>
	/// <remarks>
	/// <p class="body">Every toolbar must be parented to an UltraToolbarsManager.</p>
	/// </remarks>
	/// <seealso cref="UltraToolbarsDockArea"/>
	/// <seealso cref="ToolBase"/>
	public partial class UltraToolbarsManager :
		UltraComponentControlManagerBase, IUltraLicensedComponent, ISupportInitialize,
		IToolsCollectionOwner, IExtenderProvider,
		IMessageFilter, IImageListProvider, IPopupItemProvider, IToolbarsManager,
		ICodeDomSerializableEX, ICodeDomSerializable, IValidatorClient, IPersistComponentSettings,
		IHandleUserPreferenceChanged, INotificationBadgeSettingsOwner

	{
		#region Base Overrides

		#region Dispose

		/// <summary>
		/// Releases resources prior to garbage collection.
		/// </summary>
		/// <param name="disposing">True if called from Dispose(); false otherwise.</param>
		protected override void Dispose(bool disposing)
		{
			// Cleanup order matters. Settings are saved while the state is still intact, popups
			// close before tools are torn down, and isDisposing is set before the tools are told
			// the manager is going away.
			if (disposing)
			{
				// First save the component settings if necessary
				if (this.saveSettings)
					this.SaveComponentSettings();

				// first close any open menus
				PopupManager.CloseAllPopups();

				// This must be set before the tool callbacks below, so they can see the manager is
				// being torn down.
				this.isDisposing = true;

				// Let the tools clean up before the manager goes away.
				// 
				if ( null != this.tools && this.tools.Count > 0 )
				{
					foreach ( ToolBase tool in this.tools)
					{
						tool.OnToolbarManagerDisposing( );

						// Each shared instance of a tool is notified too, not only the tool held
						// in the collection.
						foreach ( ToolBase instance in tool.SharedProps.ToolInstances )
							instance.OnToolbarManagerDisposing( );
					}
				}

				if (this.quickToolCustomizer != null)
				{
					this.quickToolCustomizer.Dispose();
					// Fields are nulled after disposal, so a repeated Dispose skips objects
					// already released.
					this.quickToolCustomizer = null;
				}

				if ( null != this.glowManager )
				{
					this.glowManager.Dispose( );
					this.glowManager = null;
				}

				// Dispose of the PopupCloseupManager
				this.DropdownCloseupManager.Dispose();

				// Dispose of the fading timer
				if (this.floatingToolbarFadeTimer != null)
				{
					// The timer is stopped and unwired before it is disposed, so no Tick reaches a
					// disposed manager.
					this.floatingToolbarFadeTimer.Enabled = false;
					this.floatingToolbarFadeTimer.Tick -= new EventHandler(this.OnFloatingToolbarFadeTimer);
					this.floatingToolbarFadeTimer.Dispose();
					this.floatingToolbarFadeTimer = null;
				}

				// Clear the active mdi child form before the form is disposed so the
				// ribbon is not left in a state it can't recover from.
				this.SetNonManagedActiveMdiChildForm(null);

				// Remove the message filter
				//
				this.RemoveMessageFilter();

				// Deactivate the various subclassers
				//
				try
				{
					// Any exception while removing the subclassers is swallowed, so the rest of
					// the cleanup still runs.
					System.Security.Permissions.SecurityPermission sp = new System.Security.Permissions.SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
					if ( Utilities.CanAssert )
						sp.Assert();

					this.DeactivateMdiSubClassers();
					this.DeactivateFormSubClasser(true);

					System.Security.CodeAccessPermission.RevertAssert();
				}
				catch (System.Exception)
				{
				}

				try
				{
					// Failures here are ignored for the same reason, so disposal continues.
					this.DisposeUserPrefChanged();
				}
				catch { }

				if ( null != this.contextMenuUltras )
				{
					foreach ( DictionaryEntry de in this.contextMenuUltras )
					{
						ContextMenuUltraData data = de.Value as ContextMenuUltraData;
						if ( null != data && null != data.Menu )
						{
							// The Opening handler is unhooked before each menu is disposed.
							// Entries that are not ContextMenuUltraData, or that have no menu, are
							// skipped.
							data.Menu.Opening -= new System.ComponentModel.CancelEventHandler( this.OnContextMenuPopup );
							data.Menu.Dispose( );
						}
					}

					this.contextMenuUltras.Clear( );
					this.contextMenuUltras = null;
				}

				// We need to dispose of the toolbarListMenuAgent so it can unhook from
				// the menus collection events. If we do not then we still have a hook
				// to the tbarmanager which keeps the form (just closed) from being garbage
				// collected.
				//
				if (this.toolbarListMenuAgent != null)
				{
					this.toolbarListMenuAgent.Dispose();
					this.toolbarListMenuAgent = null;
				}

				// Clearing the bitmap cache also clears its hooks.
				this.ClearBitmapCache( true );

				if ( null != this.textEditor )
				{
					// Each editor is unhooked before it is disposed, so its events no longer reach
					// this manager.
					this.UnhookEditorEvents( this.textEditor );
					this.textEditor.Dispose( );
					this.textEditor = null;
				}

				if ( null != this.editorWithCombo )
				{
					this.UnhookEditorEvents( this.editorWithCombo );
					this.editorWithCombo.Dispose( );
					this.editorWithCombo = null;
				}

				if ( null != this.fontEditor )
				{
					this.UnhookEditorEvents( this.fontEditor );
					this.fontEditor.Dispose( );
					this.fontEditor = null;
				}

				if ( null != this.toolTip )
				{
					this.toolTip.Dispose( );
					this.toolTip = null;
				}

				// Make sure the tooltip timer doesn't fire after we've been disposed off by
				// disabling it and unwiring its tick event.
				// 
				if ( null != this.toolTipDisplayModeDelayTimer )
				{
					this.toolTipDisplayModeDelayTimer.Enabled = false;
					this.toolTipDisplayModeDelayTimer.Tick -= new EventHandler( this.ToolTipDisplayModeDelayTimerExpired );
					this.toolTipDisplayModeDelayTimer.Dispose();
					this.toolTipDisplayModeDelayTimer = null;
				}

				this.UnhookFormEvents( );
				this.UnhookDesignerEvents( );
				this.UnhookEndInitForm( );
				this.UnhookEndInitUserControl( );

				// Clear the reference to our DockWithinContainer
				// 
				if ( null != this.dockWithinContainer )
				{
					this.UnregisterDockWithinContainer();
					this.dockWithinContainer = null;
				}

				// Close any floating windows
				this.DestroyFloatingWindows();

				// Destroy any toobarpager controls we have created
				this.DestroyToolbarPagerControls();

				// Dispose of any manager created cursors
				if (this.customizeToolCopyCursor != null)
				{
					this.customizeToolCopyCursor.Dispose();
					this.customizeToolCopyCursor = null;
				}
				if (this.customizeToolMoveCursor != null)
				{
					this.customizeToolMoveCursor.Dispose();
					this.customizeToolMoveCursor = null;
				}
				if (this.customizeToolNoDropCursor != null)
				{
					this.customizeToolNoDropCursor.Dispose();
					this.customizeToolNoDropCursor = null;
				}
				if (this.customizeToolResizeCursorEW != null)
				{
					this.customizeToolResizeCursorEW.Dispose();
					this.customizeToolResizeCursorEW = null;
				}
				if (this.customizeToolResizeCursorNS != null)
				{
					this.customizeToolResizeCursorNS.Dispose();
					this.customizeToolResizeCursorNS = null;
				}

				if (this.systemMenuImage != null)
				{
					this.systemMenuImage.Dispose();
					this.systemMenuImage = null;
				}

				if (this.systemMenuImageStream != null)
				{
					this.systemMenuImageStream.Close();
					this.systemMenuImageStream = null;
				}

				// We need to unhook from the IDesignerHost event
				// that allows us to post-process the generated code
				//
				if (this.designerHostTransactionCloseHooked)
				{
					System.ComponentModel.Design.IDesignerHost designer = this.DesignerHost;
					if (designer != null)
					{
						designer.TransactionClosing -= new System.ComponentModel.Design.DesignerTransactionCloseEventHandler(this.OnDesignerHostTransactionClosing);
						designer.TransactionClosed -= new System.ComponentModel.Design.DesignerTransactionCloseEventHandler(this.OnDesignerHostTransactionClose);
					}
				}

				// We must unsubscribe from all static events
				XPThemes.ThemeChanged -= new EventHandler(this.OnThemeChanged);
				Office2007ColorSchemeChangedNotifier.ColorSchemeChanged -= new EventHandler(this.OnOffice2007ColorSchemeChanged);
				WindowsVistaColorTable.ColorSchemeChanged -= new EventHandler(this.OnOffice2007ColorSchemeChanged);

				if ( null != this.menuExpandButton2003 )
				{
					this.menuExpandButton2003.Dispose( );
					this.menuExpandButton2003 = null;
				}

				// ActiveMdiChildManager's setter throws when this manager is MDI mergeable, so
				// detaching that way is only tried when it is not. A merged child is released
				// through its parent link instead.
				if ( this.IsMdiMerged && ! this.MdiMergeable )
				{
					if ( null != this.ActiveMdiChildManager )
						this.ActiveMdiChildManager = null;
					else if ( null != this.MdiParentManagerInternal )
						this.MdiParentManagerInternal = null;
				}

				this.ClearTopLeftCornerRegionCache( );

				if ( null != this.tabbedMdiManager )
				{
					this.tabbedMdiManager.EnabledChanging -= new EventHandler(OnTabbedMdiManagerEnabledChanging);
					this.tabbedMdiManager.EnabledChanged -= new EventHandler(OnTabbedMdiManagerEnabledChanged);
					this.tabbedMdiManager = null;
				}

				if (this.captionSystemMenuImage != null)
				{
					this.captionSystemMenuImage.Dispose();
					this.captionSystemMenuImage = null;
				}

				if (this.captionSystemMenuStream != null)
				{
					this.captionSystemMenuStream.Close();
					this.captionSystemMenuStream = null;
				}

				if (this.restorePointStream != null)
				{
					// The stream is both closed and disposed.
					this.restorePointStream.Close();
					this.restorePointStream.Dispose();
					this.restorePointStream = null;
				}

				// Unhook from this event
				if (this.ribbon != null)
					this.ribbon.Metrics.UnhookUserPreferenceChanged();

				// This is set only after all owned resources have been released.
				this.isDisposed = true;

				// Take it out the applicationTracker list
				// just in case the finalizer may not get called
				//
				this.RemoveHook();
			}
			else
				this.RemoveHook();

			// The Disposed event is raised after the base cleanup, and only when Dispose was
			// called explicitly.
			base.Dispose(disposing);

			if (disposing)
			{
				EventHandler handler = (EventHandler)this.Events[UltraToolbarsManager.EVENT_DISPOSED];
				if (handler != null)
					handler(this, EventArgs.Empty);
			}
		}

		#endregion // Dispose

		#region EndUpdate

		/// <summary>
		/// Ends an update cycle which was started by BeginUpdate and optionally invalidates the control
		/// </summary>
		/// <param name="invalidate">True to invalidate the control.</param>
		public override void EndUpdate(bool invalidate)
		{
			// The base update ends first. Then the ribbon metrics and child elements are dirtied,
			// and each dock area gets the same invalidate flag.
			base.EndUpdate(invalidate);

			if (invalidate)
			{
				// We need to dirty all the metrics on the ribbon.
				if (this.ribbon != null)
					this.ribbon.DirtyAllMetrics();

				this.DirtyChildElements();
			}

			// Empty dock-area slots are skipped.
			if (dockAreas != null)
			{
				foreach (UltraToolbarsDockArea da in dockAreas)
				{
					if (da != null)
						da.EndUpdate(invalidate);
				}
			}
		}

		#endregion //EndUpdate

		#region InvalidateControls

		/// <summary>
		/// Causes an invalidation of the caching control(s) this manager.
		/// </summary>
		/// <remarks>
		/// <p class="body">This is only applicable for managers that cache their image e.g. UltraToolbarsManager.</p>
		/// </remarks>
		protected override void InvalidateControls()
		{
            // Nothing is invalidated until a dock-within container is registered.
            if (this.dockWithinContainer == null)
                return;

			int i;

			// There are always only 4 dock areas.
			for (i = 0; i < 4; i++)
			{
				if (this.dockAreas[i] != null)
					this.dockAreas[i].Invalidate();
			}

			// Invalidate any floating windows
			if (this.floatingWindows != null)
			{
				foreach (FloatingToolbarWindowBase floatingWindow in this.floatingWindows)
				{
					// Each floating window's own dock area is repainted, not only the four docked
					// ones.
					floatingWindow.DockArea.Invalidate();
				}
			}

			if (this.toolbarPagerControlsList != null)
			{
				foreach (Infragistics.Win.Pager.UltraPagerContentControl pager in this.toolbarPagerControlsList.Values)
				{
					pager.Invalidate();
				}
			}
        }

		#endregion // InvalidateControls

        #endregion // Base Overrides

		#region UIElement Events

		#region OnMouseEnterElement

		/// <summary>
		/// Fired when the mouse enters the area occupied by an element.
		/// </summary>
		/// <param name="e">EventArgs with information about the element.</param>
		protected override void OnMouseEnterElement(UIElementEventArgs e)
		{
			// Protect against reentrancy
			//
			if (EventManager.CanFireEvent(ToolbarEventIds.MouseEnterElement))
			{
				// The in-progress count guards against reentrancy. It is decremented on both the
				// normal path and the exception path, so a throwing handler cannot block the event
				// for good.
				EventManager.IncrementInProgress(ToolbarEventIds.MouseEnterElement);

				try
				{
					base.OnMouseEnterElement(e);
				}
				catch (System.Exception)
				{
					EventManager.DecrementInProgress(ToolbarEventIds.MouseEnterElement);
					throw;
				}

				EventManager.DecrementInProgress(ToolbarEventIds.MouseEnterElement);
			}
		}

		#endregion // OnMouseEnterElement

		#region OnMouseLeaveElement

		/// <summary>
		/// Fired when the mouse leaves the area occupied by an element.
		/// </summary>
		/// <param name="e">EventArgs with information about the element.</param>
		protected override void OnMouseLeaveElement(UIElementEventArgs e)
		{
			// Same reentrancy guard as OnMouseEnterElement, keyed on the leave event.
			if (EventManager.CanFireEvent(ToolbarEventIds.MouseLeaveElement))
			{
				EventManager.IncrementInProgress(ToolbarEventIds.MouseLeaveElement);

				try
				{
					base.OnMouseLeaveElement(e);
				}
				catch (System.Exception)
				{
					EventManager.DecrementInProgress(ToolbarEventIds.MouseLeaveElement);
					throw;
				}

				EventManager.DecrementInProgress(ToolbarEventIds.MouseLeaveElement);
			}
		}

		#endregion // OnMouseLeaveElement

		#endregion // UIElement Events

        #region Events
		#region OnPropertyChanged

		/// <summary>
		/// Called when a property has been changed.
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnPropertyChanged(Infragistics.Win.PropertyChangedEventArgs e)
		{
			// Only changes raised by this manager are processed here. Changes from sub-objects
			// skip straight to the design-mode check and the base call.
			if (e.ChangeInfo.Source == this)
			{
				if (this.ribbon != null)
					this.ribbon.ProcessManagerPropertyChange(e.ChangeInfo);

				if (e.ChangeInfo.PropId is PropertyIds)
				{
					// The counter wraps to 1 instead of overflowing. For example, at int.MaxValue
					// - 2 it becomes int.MaxValue - 1, and the next change sets it to 1. The wrap
					// itself never yields 0.
					if (this.settingsSequence < int.MaxValue - 1)
						this.settingsSequence++;
					else
						this.settingsSequence = 1;

					switch ((PropertyIds)e.ChangeInfo.PropId)
					{
						case PropertyIds.BorderStyle:
						case PropertyIds.Appearance:
						case PropertyIds.Style:
						case PropertyIds.ImageSize:
						case PropertyIds.ImageTransparentColor:
						case PropertyIds.InterlockToolbarsWithSameOwner:
						case PropertyIds.Enabled:
						case PropertyIds.SharpBorderStyle:
						case PropertyIds.GrabHandleStyle:
						case PropertyIds.UseLargeImagesOnToolbar:
							StyleUtils.DirtyCachedPropertyVals(this);
							// Appearance-type changes leave edit mode before the elements are
							// rebuilt, and refresh sibling components' preferred view style.
							this.ForceExitEditMode();
							this.DirtyChildElements();
							this.RefreshPreferredViewStyleOnSiblingComponents();
							break;

						case PropertyIds.ToolbarSettings:
							StyleUtils.DirtyCachedPropertyVals(this);
							this.ForceExitEditMode();
							this.DirtyChildElements();
							this.RefreshPreferredViewStyleOnSiblingComponents();
							break;

						case PropertyIds.AlwaysShowMenusExpanded:
							StyleUtils.DirtyCachedPropertyVals(this);
							break;

                        case PropertyIds.DockAreaAppearance:
                            StyleUtils.DirtyCachedPropertyVals(this);
                            this.ForceExitEditMode();
                            this.DirtyChildElements();
                            this.RefreshPreferredViewStyleOnSiblingComponents();
                            break;

						case PropertyIds.DockAreaVerticalAppearance:
							StyleUtils.DirtyCachedPropertyVals(this);
							this.ForceExitEditMode();
							this.DirtyChildElements();
							this.RefreshPreferredViewStyleOnSiblingComponents();
							break;

						case PropertyIds.ShowQuickCustomizeButton:
						case PropertyIds.MenuSettings:
						case PropertyIds.CollapsedToolbarTitles:
						case PropertyIds.DisplayCollapsedToolbarTitles:
							this.DirtyChildElements();
							break;

						case PropertyIds.UIElement:
						case PropertyIds.SelectedTab:
						case PropertyIds.Renderer:
							// No Op
							break;

						case PropertyIds.Office2007UICompatibility:
							// Skipped while initializing, so the full ribbon re-layout only runs
							// once settings are loaded.
							if (!this.Initializing)
							{
								this.ResetCachedResolvedStyle();

								// We want everything to be dirtied because the offset
								// needs to move down and toolbars/tabless/doc tabs can
								// move depending on the setting
								this.Ribbon.Metrics.Dirty(RibbonMetricsFlags.AllMetrics);

								this.ForceExitEditMode();
								this.PopupManager.CloseAllPopups();
								this.DirtyChildElements();
								this.SynchronizeFormBorderStyle(false);

								this.RefreshPreferredViewStyleOnSiblingComponents();
							}
							break;

						case PropertyIds.CustomizeTouchActivation:
						case PropertyIds.TouchModeSupport:
						case PropertyIds.TouchModePopupDelay:
							// All three touch settings go through the same touch-mode refresh.
							this.OnTouchModeChanged( );
							break;
					}
				}
                else if (e.ChangeInfo.PropId is UltraControlPropIds)
                {
                    // Every UltraControlPropIds change dirties the child elements. Only the theme
                    // settings also resync the form border.
                    this.DirtyChildElements();

                    switch ((UltraControlPropIds)e.ChangeInfo.PropId)
                    {
                        case UltraControlPropIds.UseOsThemes:
                        case UltraControlPropIds.SupportThemes:
                            this.SynchronizeToolbarFormBorderStyle();
                            break;
                    }
                }
			}

			// Look at the trigger info in design mode
			// to see what event caused our property to change
			//
			if (this.IsDesignMode)
			{
				// In design mode, a change triggered by SelectedTab or ActiveContentTool returns
				// before base.OnPropertyChanged, so it does not propagate any further.
				PropChangeInfo changes = e.ChangeInfo.FindTrigger(null);

				if (changes.PropId is PropertyIds)
				{
					switch ((PropertyIds)changes.PropId)
					{
						case PropertyIds.SelectedTab:
						case PropertyIds.ActiveContentTool:
							// If we are in design mode then these properties
							// are only set to handle event processing
							//
							return;
					}
				}
			}

            base.OnPropertyChanged(e);
		}

		#endregion // OnPropertyChanged
        #endregion // Events

        #region Site

        /// <summary>
        /// Gets/Sets the ISite for the component. 
        /// </summary>
        public override System.ComponentModel.ISite Site
        {
            get
            {
                return base.Site;
            }
            set
            {
				// We need to unhook the designer and the dock-within-control 
				// for environments that like to resuse component instances
				//
                if (value == null)
				{
					this.UnhookDesignerEvents();
					this.UnregisterDockWithinContainer();
				}

                    base.Site = value;

                if (value != null && value.DesignMode)
                {
                    System.ComponentModel.Design.IDesignerHost designerHost = value.GetService(typeof(System.ComponentModel.Design.IDesignerHost)) as System.ComponentModel.Design.IDesignerHost;

                    // The manager was only added after the designer finished loading. The
                    // follow-up is posted with BeginInvoke on the first container component, so it
                    // runs after the current designer operation returns.
                    if (null != designerHost && !designerHost.Loading &&
                        null != designerHost.Container && designerHost.Container.Components.Count > 0)
                    {
                        ContainerControl control = designerHost.Container.Components[0] as ContainerControl;

                        if (null != control)
                        {
                            // The pending flag is set before the call is posted, so it is already
                            // true when the callback runs.
                            this.onManagerAddedAfterLoadCallPending = true;
                            control.BeginInvoke(new MethodInvoker(this.OnManagerAddedAfterLoad));
                        }
                    }
                }
            }
        }

        #endregion //Site

        #region Visible

        /// <summary>
        /// Indicates whether the <see cref="IUIElementObject"/> is visible.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_MouseHookEventArgs_P_Visible")]
        public override bool Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                // The form border is only resynced on a real change in visibility.
                if (value != base.Visible)
                {
                    base.Visible = value;
                    this.SynchronizeFormBorderStyle(false);
                }
            }
        }

        #endregion

        #region ActiveMdiChildManager

        /// <summary>
		/// Returns/Sets the manager of the active MDI child form.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property is used for MDI forms whose managers are not MDI mergeable.</para>
		/// </remarks>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public UltraToolbarsManager ActiveMdiChildManager
		{
			get { return this.activeMdiChildManager; }
			set
			{
				// Self-assignment and any mergeable manager on either side are rejected before any
				// state changes.
				if ( value == this )
					throw new InvalidOperationException( SR.GetString("LE_V2_Exception_119") );

				// Not allowed to set ActiveMdiChildManager if either manager is mdi mergeable.
				if ( this.mdiMergeable )
					throw new InvalidOperationException( SR.GetString("LE_V2_Exception_118") );
				
				if ( null != value && value.MdiMergeable )
					throw new InvalidOperationException( SR.GetString("LE_V2_Exception_118") );

				// So we don't get any flickering, turn off the redraw
				this.SetRedraw( false );

				try
				{
					UltraToolbarsManager oldValue = this.activeMdiChildManager;

					// Cache whether the new manager's ribbon was visible before the change
					//
					bool oldResolvedWillFormHaveSpaceToShowRibbon =
						value != null && value.HasRibbon ? value.Ribbon.VisibleResolved : false;

					this.InternalSetActiveMdiChildManager( value, false );

					// This is only true if value was non-null with a visible ribbon before the
					// switch. The ribbon was hidden by the change, so the form border and all four
					// dock area sizes must be recomputed.
					if ( oldResolvedWillFormHaveSpaceToShowRibbon && ! value.Ribbon.VisibleResolved )
					{
						value.SynchronizeFormBorderStyle( false );

						for ( int i = 0; i < 4; i++ )
						{
							UltraToolbarsDockArea dockArea = value.dockAreas[ i ];

							if ( null != dockArea )
								dockArea.RefreshDockAreaSize( );
						}
					}

					// The old child is only detached if it still points at this manager as its
					// parent. That way a link it already moved to another parent is left alone.
					if ( null != oldValue )
					{
						// Detach the previous child manager from this manager.
						if ( oldValue.MdiParentManagerInternal == this )
							oldValue.InternalSetMdiParentManager( null );

						oldValue.DirtyAllElements( );
					}
				}
				finally
				{
					this.SetRedraw( true );
				}
			}
		}

		#endregion //ActiveMdiManager 

		#region ActiveTool

		/// <summary>
		/// Gets/Sets the currently active tool which will be subject to the menu navigation keys (alt, left, right, up, down, etc).
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public ToolBase ActiveTool
		{
			get 
			{ 
				// While a gesture is in progress there is no active tool.
				if ( this.GestureInProgress )
					return null;

				// A merged child keeps its own active tool while that tool's control belongs to
				// this manager. Otherwise the parent's active tool is reported.
				if ( null != this.activeTool && 
					null != this.MdiParentManagerInternal && 
					this.activeTool.ToolbarsManagerInControl == this )
					return this.activeTool;

				if ( null != this.MdiParentManagerInternal && this.IsMdiMerged )
					return this.MdiParentManagerInternal.ActiveTool;

				return this.activeTool; 
			}
			set
			{
				// A merged child forwards the assignment to its parent, so only one active tool
				// exists across merged managers.
				if ( null != this.MdiParentManagerInternal && this.IsMdiMerged )
				{
					this.MdiParentManagerInternal.ActiveTool = value;
					return;
				}

				if ( this.activeTool != value )
				{
					if ( null != value )
					{
						if ( null != value.AttachedParentTool && 
                            null != value.AttachedParentTool.ToolbarsManager && 
                            value.AttachedParentTool.ToolbarsManager == this )
						{
							// An attached tool is activated through its parent, by recursing with
							// the parent tool. This only happens when that parent belongs to this
							// manager.
							this.ActiveTool = value.AttachedParentTool;
							return;
						}

						// Checked after the attached-parent redirect, so tools from another
						// manager, root tools and tools without a UI element are rejected.
						if ( value.ToolbarsManager != this )
							throw new ArgumentException(  SR.GetString("LE_V2_Exception_96") );

						// Root tools and tools without instance props cannot be activated.
						//
						if ( value.IsRootTool || null == value.InstanceProps )
							throw new ArgumentException( SR.GetString("LE_V2_Exception_114") );

						if ( null == value.UIElement )
							throw new ArgumentException(SR.GetString("LE_V2_Exception_50"));
						
						// Any captured owner other than the new tool's ribbon group or toolbar is
						// dropped, so capture never outlives a switch to another owner.
						if ( value.OwnerIsRibbonGroup )
						{
							if ( value.OwningRibbonGroup != this.toolOwnerWithCapture )
								this.toolOwnerWithCapture = null;
						}
						else if ( value.OwningToolbarInternal != this.toolOwnerWithCapture )
							this.toolOwnerWithCapture = null;
					}

					// The second argument is true only when a tool is being activated, not when
					// clearing.
					this.InternalSetActiveTool( value, value != null, true );
				}
			}
		}

		#endregion // ActiveTool

		#region AlwaysShowFullMenus
		
			#region Obsolete

		/// <summary>
		/// Obsolete. Use the AlwaysShowMenusExpanded property instead.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("The property has been deprecated. Use the AlwaysShowMenusExpanded property instead", false)]
		public bool AlwaysShowFullMenus
		{
			get
			{
				// Default reads as false here. The setter only ever stores True or False.
				return this.alwaysShowMenusExpanded == DefaultableBoolean.True;
			}
			set
			{
				if (value)
					this.AlwaysShowMenusExpanded = DefaultableBoolean.True;
				else
					this.AlwaysShowMenusExpanded = DefaultableBoolean.False;
			}
		}

		/// <summary>
		/// Windows Forms design time serialization support that determines if the property should be serialized.
		/// </summary>
		/// <returns>True if the value of the property is not equal to its default value.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("The property has been deprecated. Use the AlwaysShowMenusExpanded property instead", false)]
		protected bool ShouldSerializeAlwaysShowFullMenus()
		{
			return this.ShouldSerializeAlwaysShowMenusExpanded();
		}

		/// <summary>
		/// Resets the AlwaysShowFullMenus to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("The property has been deprecated. Use the AlwaysShowMenusExpanded property instead", false)]
		public void ResetAlwaysShowFullMenus()
		{
			this.ResetAlwaysShowMenusExpanded();
		}
			#endregion //Obsolete
		
		#endregion //AlwaysShowMenus

		#region AlwaysShowMenusExpanded

		/// <summary>
		/// Returns/Sets whether toolbars/menubars always show their menus expanded.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Used to set whether toolbars/menubars always show their menus expanded.  If set 
		/// to true then menus are always shown in their expanded state, otherwise menus start out 
		/// in collapsed state showing only the most frequently used items.
		/// </p>
		/// </remarks>
		[LocalizedDescription("LD_UltraToolbarsManager_P_AlwaysShowMenusExpanded")]
		[LocalizedCategory("LC_Behavior")]
		public DefaultableBoolean AlwaysShowMenusExpanded
		{
			get
			{
				return this.alwaysShowMenusExpanded;
			}
			set
			{
				if ( value != this.alwaysShowMenusExpanded )
				{
					this.alwaysShowMenusExpanded = value;
					this.NotifyPropChange( PropertyIds.AlwaysShowMenusExpanded );
				}
			}
		}

		/// <summary>
		/// Windows Forms design time serialization support that determines if the property should be serialized.
		/// </summary>
		/// <returns>True if the value of the property is not equal to its default value.</returns>
		protected bool ShouldSerializeAlwaysShowMenusExpanded()
		{
			return DefaultableBoolean.Default != this.alwaysShowMenusExpanded;
		}

		/// <summary>
		/// Resets the AlwaysShowMenusExpanded to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAlwaysShowMenusExpanded()
		{
			this.AlwaysShowMenusExpanded = DefaultableBoolean.Default;
		}

		/// <summary>
		/// Returns the resolved behavior for AlwaysShowMenusExpanded based on the current settings.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool AlwaysShowMenusExpandedResolved
		{
			get
			{
				object val;
				// Default resolves to False. The cached value is dropped whenever
				// AlwaysShowMenusExpanded changes, through DirtyCachedPropertyVals in
				// OnPropertyChanged.
				if ( false == StyleUtils.GetCachedPropertyVal( this, StyleUtils.CustomProperty.AlwaysShowMenusExpanded, out val ) )
				{
					val = StyleUtils.CachePropertyValue(this, StyleUtils.CustomProperty.AlwaysShowMenusExpanded, 
						this.alwaysShowMenusExpanded, 
						DefaultableBoolean.Default,
						DefaultableBoolean.False );
				}

				return (DefaultableBoolean)val == DefaultableBoolean.True;
			}
		}

		#endregion //AlwaysShowMenusExpanded

        #region Appearance

        /// <summary>
        /// Returns or sets the default appearance for the toolbars
        /// </summary>
		/// <seealso cref="AppearancesCollection"/>
		/// <seealso cref="Appearances"/>
		/// <seealso cref="Infragistics.Win.AppearanceBase"/>
		/// <seealso cref="Infragistics.Win.Appearance"/>
		/// <seealso cref="Infragistics.Win.AppearanceHolder"/>
        /// <seealso cref="DockAreaAppearance"/>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraToolbarsManager_P_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public AppearanceBase Appearance 
		{
			get
			{
				// The holder is created lazily and hooked once.
				if ( null == this.appearanceHolder )
				{
					this.appearanceHolder = new AppearanceHolder();
					this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

                // We need to do this everytime the appearance is returned, rather than just when
                // it's created -- namely to cover the cases when the AppearanceHolder was alreay created
                // and we de-serialize it.
                //
                ToolbarsManagerUtilities.SetAppearanceHolderCollection(this.appearanceHolder, this);

				return this.appearanceHolder.Appearance;
			}
			
			set
			{
				// Assigning the same appearance that is already set does nothing and raises no
				// notification.
				if ( null == this.appearanceHolder || !this.appearanceHolder.HasAppearance || value != this.appearanceHolder.Appearance )
				{
					if ( null == this.appearanceHolder )
					{
						this.appearanceHolder = new AppearanceHolder();
						this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					ToolbarsManagerUtilities.SetAppearanceHolderCollection(this.appearanceHolder, this);

					this.appearanceHolder.Appearance = value;
					NotifyPropChange( PropertyIds.Appearance );
				}
			}
		}

        /// <summary>
        /// Indicates whether the Appearance property is set or not.
        /// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool HasAppearance
		{
			get
			{ 
				if ( null != this.appearanceHolder )
					return this.appearanceHolder.HasAppearance;
				else
					return false;
			}
		}

		/// <summary>
		/// Only serialized when an appearance is set and the holder reports content.
		/// </summary>
		protected bool ShouldSerializeAppearance()
		{
			if ( this.HasAppearance )
				return this.appearanceHolder.ShouldSerialize();
			else
				return false;
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAppearance()
		{
			// The notification is raised only if something was set to reset.
			if ( this.HasAppearance )
			{
				this.appearanceHolder.Reset();
				NotifyPropChange( PropertyIds.Appearance );
			}
		}

		#endregion //Appearance

		#region AppearancesCollection

		#region Appearances

		/// <summary>
		/// Returns a reference to the collection of appearance objects which may be referenced by name
		/// </summary>
		/// <seealso cref="AppearancesCollection"/>
		/// <seealso cref="Appearances"/>
		/// <seealso cref="Infragistics.Win.AppearanceBase"/>
		/// <seealso cref="UltraToolbar.Appearances"/>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraToolbarsManager_P_Appearances")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AppearancesCollection Appearances 
		{
			get
			{
				if ( null == this.appearances )
				{
					this.appearances = new AppearancesCollection( this );
					// Hook up event to monitor changes to collection
					// so we can dirty the manager
					//
					this.appearances.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				return this.appearances;
			}
			set
			{
				// The old collection is unhooked before it is replaced, so clearing it cannot
				// dirty the manager. No property change is raised for the swap itself.
				if ( value != this.appearances )
				{
					// remove hook event so we don't get notified
					// about the previous collection being cleared
					//
					if (null != this.appearances )
					{
						this.appearances.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					}

					this.appearances = value;

					if ( null != this.appearances )
					{
						// Hook up event to monitor changes to collection
						//
						this.appearances.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}
					
				}
			}
		}

		/// <summary>
		/// Windows Forms design time serialization support that determines if the property should be serialized.
		/// </summary>
		/// <returns>True if the value of the property is not equal to its default value.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeAppearances()
		{
			// An empty collection is treated as default and not serialized.
			if ( null != this.appearances && this.appearances.Count > 0 )
                return true;
            
			return false;
		}

		/// <summary>
		/// Resets the Appearances to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void ResetAppearances()
		{
			// The collection is dropped, not cleared. The next read of Appearances creates a new
			// empty one.
			if ( null != this.appearances )
			{
                this.appearances.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                this.appearances = null;
			}
		}
        #endregion //Appearances

		#endregion //AppearancesCollection

		#region AutoGenerateKeyTips

		/// <summary>
		/// Indicates whether key tips for item navigation are automatically generated
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The default value is <i>true</i>.
		/// </para>
		/// </remarks>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraToolbarsManager_P_AutoGenerateKeyTips")]
		public bool AutoGenerateKeyTips
		{
			get
			{
				return this.autoGenerateKeyTips;

			}
			set
			{
				if ( this.autoGenerateKeyTips != value )
				{
					this.autoGenerateKeyTips = value;
					this.NotifyPropChange( PropertyIds.AutoGenerateKeyTips );
				}
			}
		}

        /// <summary>
		/// Windows Forms design time serialization support that determines if the property should be serialized.
        /// </summary>
		/// <returns>True if the value of the property is not equal to its default value.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeAutoGenerateKeyTips()
		{
			// True is the default, so the property is only serialized when it is false.
			return !this.autoGenerateKeyTips;
		}

        /// <summary>
		/// Resets the AutoGenerateKeyTips to its default value.
        /// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetAutoGenerateKeyTips()
		{
			this.AutoGenerateKeyTips = true;
		}

		/// <summary>
		/// Resolved auto-generation of key tips.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool AutoGenerateKeyTipsResolved
		{
			get 
			{ 
				// If the EnforceOffice2007Resolution is true, a more general property that controls all
				// optional features, then we need to return true.
				// 
				if ( this.EnforceOffice2007Resolution )
					return true;

				return this.AutoGenerateKeyTips;
			}
		}

        #endregion //AutoGenerateKeyTips

        #region DesignerFlags

#pragma warning disable 1591
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
		public int DesignerFlags 
		{
			get { return this.designerFlags; }
			set { this.designerFlags = value; }
		}
#pragma warning restore 1591
        
		#endregion //DesignerFlags
        
		#region DockAreaAppearance

		/// <summary>
		/// Returns or sets an AppearanceBase that defines the default appearance settings for the ( <see cref="UltraToolbarsDockArea"/> )
		/// </summary>
		/// <seealso cref="AppearancesCollection"/>
		/// <seealso cref="Appearances"/>
		/// <seealso cref="Appearance"/>
		/// <seealso cref="Infragistics.Win.AppearanceBase"/>
		/// <seealso cref="Infragistics.Win.Appearance"/>
		/// <seealso cref="Infragistics.Win.AppearanceHolder"/>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraToolbarsManager_P_DockAreaAppearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public AppearanceBase DockAreaAppearance
		{
			get
			{
				// Same lazy creation and rehooking as Appearance, but for the dock area holder.
				if ( this.dockAreaAppearanceHolder == null )
				{
					this.dockAreaAppearanceHolder = new AppearanceHolder();
					this.dockAreaAppearanceHolder.SubObjectPropChanged	+= this.SubObjectPropChangeHandler;
				}

                // We need to do this everytime the appearance is returned, rather than just when
                // it's created -- namely to cover the cases when the AppearanceHolder was alreay created
                // and we de-serialize it.
                //
                ToolbarsManagerUtilities.SetAppearanceHolderCollection(this.dockAreaAppearanceHolder, this);

				return this.dockAreaAppearanceHolder.Appearance;
			}

			set
			{
				// Reassigning the current dock area appearance is ignored.
				if ( this.dockAreaAppearanceHolder == null ||
					!this.dockAreaAppearanceHolder.HasAppearance ||
					value != this.dockAreaAppearanceHolder.Appearance)
				{
					if ( this.dockAreaAppearanceHolder == null )
					{
						this.dockAreaAppearanceHolder = new AppearanceHolder();
                        this.dockAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

                    ToolbarsManagerUtilities.SetAppearanceHolderCollection(this.dockAreaAppearanceHolder, this);

					this.dockAreaAppearanceHolder.Appearance = value;
					// DockAreaAppearance dirties cached values, exits edit mode and refreshes the
					// child elements, as handled in OnPropertyChanged.
					NotifyPropChange( PropertyIds.DockAreaAppearance );
				}
			}
		}
		#endregion //DockAreaAppearance
	}

	#endregion // UltraToolbarsManager class
}
