namespace Infragistics.Win.UltraWinToolbars
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using Infragistics.Shared;
	using Infragistics.Win.UltraWinMaskedEdit;
	using System.Windows.Forms;


	#region UltraToolbarsManager Class
    
    ///<summary>
    /// Provides all the toolbar functionality for an application that has a <see cref="System.Windows.Forms.Form"/>.
    ///</summary>
	public partial class UltraToolbarsManager : UltraComponentControlManagerBase, Infragistics.Shared.IUltraLicensedComponent, ISupportInitialize, IToolsCollectionOwner, IExtenderProvider, IMessageFilter, IImageListProvider, IPopupItemProvider, IToolbarsManager, Infragistics.Shared.Serialization.ICodeDomSerializableEX, Infragistics.Shared.Serialization.ICodeDomSerializable, IValidatorClient, System.Configuration.IPersistComponentSettings, IHandleUserPreferenceChanged, Infragistics.Win.Notifications.INotificationBadgeSettingsOwner
	{
		#region Methods

		#region UltraToolbarsManager Specific Methods
		
		#region Private/Internal/Protected Methods

		#region MergeMdiChildMenuTools

		/// <summary>
		/// Merges child menus in two passes. First, popup menus already in MergedTools take the
		/// tools of their underlying popup. Then each visible root popup menu is bound to the
		/// matching popup of the active MDI child manager. If a root popup has no match,
		/// MergeMdiChildTools(null) is called on it.
		/// </summary>
		private void MergeMdiChildMenuTools( )
		{
			// First merge the underlying popup menu tools into the merged popup menu tools.
			//
			foreach ( ToolBase parentTool in this.MergedTools )
			{
				PopupMenuTool parentPopupMenuTool = parentTool as PopupMenuTool;

				if ( parentPopupMenuTool != null )
				{
					PopupMenuTool underlyingPopupMenuTool = parentPopupMenuTool.UnderlyingTool as PopupMenuTool;

					if ( underlyingPopupMenuTool != null )
						parentPopupMenuTool.Tools.MergeMdiChildTools( underlyingPopupMenuTool.Tools );
				}
			}		
			
			// Now iterate over each of the root tool's of this toolbars manager and resolve their underlying tool based
			// on the active mdi child manager.
			//
			foreach ( ToolBase parentTool in this.Tools )
			{
				PopupMenuTool parentPopupMenuTool = parentTool as PopupMenuTool;

				// Root popups hidden by an earlier MDI merge are skipped entirely and keep their
				// current merge state.
				if ( parentPopupMenuTool != null && ! parentPopupMenuTool.IsHiddenByMdiMerge )
				{
					PopupMenuTool mdiPopupMenuTool = parentPopupMenuTool.UnderlyingTool as PopupMenuTool;

					// A popup menu tool that is its own underlying tool has nothing merged into it.
					//
					if ( mdiPopupMenuTool == parentPopupMenuTool )
						mdiPopupMenuTool = null;

					// The child manager is searched only when the popup has no underlying tool of
					// its own and a child manager is active.
					if ( null == mdiPopupMenuTool && null != this.ActiveMdiChildManager )
					{
						// The lookup key is the lowercase interned key plus the tool type ID, so
						// only a merged tool of the same type and key matches.
						PopupMenuTool mergedPopupMenuTool = this.MergedTools[ ((Infragistics.Shared.IKeyedSubObjectEx)parentTool).KeyLowercaseInterned, ToolTypeID.GetToolTypeIDFromType( parentTool.GetType( ) ) ] as PopupMenuTool;

						// If there is no visible merged popup menu tool of the same key then get the
						// corresponding tool from the ActiveMdiChildManager.
						//
						if ( null == mergedPopupMenuTool || mergedPopupMenuTool.IsHiddenByMdiMerge )
						{
							int mdiToolIndex = this.ActiveMdiChildManager.Tools.IndexOf( parentPopupMenuTool.Key );

							if ( mdiToolIndex >= 0 )
								mdiPopupMenuTool = this.ActiveMdiChildManager.Tools[ mdiToolIndex ] as PopupMenuTool;
						}
					}

					if ( null != mdiPopupMenuTool )
					{
						MenuMergeType mergeType = ResolveMergeType( parentPopupMenuTool, mdiPopupMenuTool );
						// Only MergeItems and Replace bind the child popup. For any other merge
						// type the parent popup is left as it is in this pass, and it is not
						// cleared either.
						if ( MenuMergeType.MergeItems == mergeType || MenuMergeType.Replace == mergeType )
						{
							parentPopupMenuTool.InternalSetUnderlyingTool( mdiPopupMenuTool );

							// Merge/replace the child's popup menu tools into the parent popup menu tools
							// of the same key. 
							//
							parentPopupMenuTool.Tools.MergeMdiChildTools( mdiPopupMenuTool.Tools );
						}
					}
					else
						parentPopupMenuTool.Tools.MergeMdiChildTools( null );
				}
			}
		}

		#endregion // MergeMdiChildMenuTools

		#region NotifyDesignEnvironmentOfComponentChanging/Changed

		/// <summary>
		/// Does nothing when there is no IComponentChangeService. A null member argument reports a
		/// change of the whole component rather than of one property.
		/// </summary>
		private void NotifyDesignEnvironmentOfComponentChanging( object changingValue )
		{
			System.ComponentModel.Design.IComponentChangeService changeSvc 
				= this.GetService(typeof(System.ComponentModel.Design.IComponentChangeService)) as System.ComponentModel.Design.IComponentChangeService;

			if ( null != changeSvc )
				changeSvc.OnComponentChanging( changingValue, null );
		}

		private void NotifyDesignEnvironmentOfComponentChanged( object changedValue )
		{
			System.ComponentModel.Design.IComponentChangeService changeSvc 
				= this.GetService(typeof(System.ComponentModel.Design.IComponentChangeService)) as System.ComponentModel.Design.IComponentChangeService;

			if ( null != changeSvc )
				changeSvc.OnComponentChanged( changedValue, null, null, null );
		}

		#endregion // NotifyDesignEnvironmentOfComponentChanging/Changed

		#region NotifyToolbarDragStart/End

		/// <summary>
		/// The flag is true while the start notice is still owed, so the start is sent at most once
		/// per drag. The flag is cleared only after the notice succeeds. If the notice throws, the
		/// drag is ended through OnDragToolbarEnd.
		/// </summary>
		private void NotifyToolbarDragStart( )
		{
			if ( ! this.waitingToSendToolbarDragStart )
				return;

			try
			{
				if ( this.Customizing && this.CustomizeDialog != null )
					this.CustomizeDialog.DragItemStart( DragItemType.Toolbar );

				this.HideToolTip( false );

				this.waitingToSendToolbarDragStart = false;
			}
			catch
			{
				this.OnDragToolbarEnd( );
			}
		}

		/// <summary>
		/// Does nothing if no start notice was sent. Setting the flag back to true lets the next
		/// drag send its start again.
		/// </summary>
		private void NotifyToolbarDragEnd( )
		{		
			if ( this.waitingToSendToolbarDragStart )
				return;

			this.waitingToSendToolbarDragStart = true;

			if ( this.Customizing && this.CustomizeDialog != null )
				this.CustomizeDialog.DragItemEnd( DragItemType.Toolbar );
		}

		#endregion // NotifyToolbarDragStart/End

		#region NotifyFloatingWindowsOfToolbarFadeTimerChange

		private void NotifyFloatingWindowsOfToolbarFadeTimerChange( )
		{
			if ( null != this.floatingWindows )
			{
				foreach ( FloatingToolbarWindowBase floatingWindow in this.floatingWindows )
					floatingWindow.OnFloatingToolbarFadeTimer( );
			}
		}

		#endregion // NotifyFloatingWindowsOfToolbarFadeTimerChange

		#region NotifyCustomizeModeChange

		internal void NotifyCustomizeModeChange( )
		{
			this.NotifyToolsOfCustomizeModeChange( );

			if ( this.HasRibbon )
			{
				if ( this.customizing )
					this.Ribbon.OnCustomizeModeBegin( );
				else
					this.Ribbon.OnCustomizeModeEnd( );
			}
		}

		/// <summary>
		/// Both the root tools and the merged tools are notified, together with every instance of
		/// each tool.
		/// </summary>
		private void NotifyToolsOfCustomizeModeChange( )
		{
			this.NotifyToolsOfCustomizeModeChangeHelper( this.Tools );
				
			if ( null != this.mergedTools )
				this.NotifyToolsOfCustomizeModeChangeHelper( this.mergedTools );
		}

		private void NotifyToolsOfCustomizeModeChangeHelper( ToolsCollectionBase tools )
		{
			foreach ( ToolBase tool in tools )
			{
				if ( this.Customizing )
					tool.OnCustomizeModeBegin( );
				else
					tool.OnCustomizeModeEnd( );

				foreach ( ToolBase toolInstance in tool.SharedProps.ToolInstances )
				{
					if ( this.Customizing )
						toolInstance.OnCustomizeModeBegin( );
					else
						toolInstance.OnCustomizeModeEnd( );
				}
			}
		}

		#endregion // NotifyCustomizeModeChange
		
		#region OnActivationChanged

		private void OnActivationChanged( object sender, DropDownManager.ActivationChangedEventArgs e )
		{
			// Guards against reentry while this handler is running. The flag is cleared in
			// finally, even on an exception.
			if ( this.inOnActivationChanged )
				return;

			this.inOnActivationChanged = true;

			try
			{
				if ( DropDownManager.ActivationChangeType.ActivateApp == e.Type
					&& this.Customizing )
				{
					Design.IToolbarCustomizer customizer = this.customizeDialog;
				}
			}
			finally
			{
				this.inOnActivationChanged = false;
			}
		}

		#endregion // OnActivationChanged

		#region OnActiveMdiChildResize

		private void OnActiveMdiChildResize( object sender, EventArgs e )
		{
			this.CheckMdiChildWindowState( );
		}

		#endregion // OnActiveMdiChildResize
		
		#region OnActiveMdiChildClosed

		private void OnActiveMdiChildClosed( object sender, System.EventArgs e )
		{
			// The ribbon is told only when the closing child was cached as maximized.
			if ( null != this.ribbon && this.cachedMdiChildWindowState == System.Windows.Forms.FormWindowState.Maximized )
				this.ribbon.OnMdiChildMaximizedStateChanged( );
		}
		
		#endregion // OnActiveMdiChildClosed

		#region OnActiveMdiChildDisposed

		private void OnActiveMdiChildDisposed( object sender, System.EventArgs e )
		{
			// A disposed child must no longer be used as the active MDI child manager.
			this.InternalSetActiveMdiChildManager( null, true );
		}
		
		#endregion // OnActiveMdiChildDisposed

		#region OnActiveMdiChildTextChanged

		private void OnActiveMdiChildTextChanged( object sender, System.EventArgs e )
		{
			if ( null != this.ribbon && this.cachedMdiChildWindowState == System.Windows.Forms.FormWindowState.Maximized )
				this.ribbon.OnFormCaptionChanged( );
		}
		
		#endregion // OnActiveMdiChildTextChanged		

		// Take care of refreshing the preferred view style on status bars when components
		// are added in the design environment.
		// 
		#region Component Change Service Handlers

		#region OnComponentAdded

		private void OnComponentAdded( object sender, System.ComponentModel.Design.ComponentEventArgs e )
		{
			// BeginInvoke needs a created handle. It defers the refresh until the add notification
			// has returned.
			if ( e.Component is IStatusBar 
				&& null != this.dockWithinContainer && this.dockWithinContainer.IsHandleCreated )
			{
				this.dockWithinContainer.BeginInvoke( new MethodInvoker( this.RefreshPreferredViewStyleOnSiblingComponents ) );
			}
		}

		#endregion // OnComponentAdded

		#region OnComponentChanged

		private void OnComponentChanged( object sender, System.ComponentModel.Design.ComponentChangedEventArgs e )
		{
			if ( e.Component == this.DockWithinContainer && null != this.DockWithinContainer )
			{
				// A null member means the change was not narrowed to one property, so the caption
				// is treated as possibly changed.
				if ( null != this.ribbon && ( null == e.Member || e.Member.Name == "Text" ) )
					this.ribbon.OnFormCaptionChanged( );
			}
			else if ( e.Component is ToolBase && ! ((ToolBase)e.Component).IsRootTool )
			{
				// A change to a non-root tool is reported as a change of the tool's owner.
				this.NotifyDesignEnvironmentOfComponentChanged( ((ToolBase)e.Component).Owner );
			}
			else if ( e.Component is ValueList )
			{
				foreach ( ToolBase tool in this.Tools )
				{
					ComboBoxTool comboTool = tool as ComboBoxTool;
					// Only the first root combo tool using this value list is handled. The owners
					// of all its instances are notified, and then the search stops.
					if ( comboTool != null && comboTool.ValueList == (ValueList)e.Component )
					{
						foreach ( ToolBase toolInstance in comboTool.SharedProps.ToolInstances )
							this.NotifyDesignEnvironmentOfComponentChanged( toolInstance.Owner );

						break;
					}
				}
			}
		}

		#endregion // OnComponentChanged

		#region OnComponentChanging

		private void OnComponentChanging( object sender, System.ComponentModel.Design.ComponentChangingEventArgs e )
		{
			// If our property has changed then notify the design environment and
			// mark the control dirty.
			//
			PropertyDescriptor prop = e.Member as PropertyDescriptor;
			// This marks the manager changed only for its own properties whose descriptor belongs
			// to a type that is neither a base nor a derived type of UltraToolbarsManager.
			if ( e.Component == this && prop != null
				&& !typeof( UltraToolbarsManager ).IsAssignableFrom( prop.ComponentType ) && !prop.ComponentType.IsAssignableFrom( typeof( UltraToolbarsManager ) ) )
			{
				this.NotifyDesignEnvironmentOfChange( );
			}
			else if ( e.Component != this )
			{
				if ( e.Component is ToolBase )
				{
					ToolBase tool = (ToolBase)e.Component;

					// A root tool counts as a change to this manager. A non-root tool is reported
					// through its owner.
					if ( this.Tools.Contains( tool ) )
					{
						this.NotifyDesignEnvironmentOfChange( );
					}
					else if ( ! tool.IsRootTool)
					{
						this.NotifyDesignEnvironmentOfComponentChanging( tool.Owner );
					}
				}
				else if ( e.Component is ValueList )
				{
					foreach ( ToolBase tool in this.Tools )
					{
						ComboBoxTool comboTool = tool as ComboBoxTool;
						if ( comboTool != null && comboTool.ValueList == (ValueList)e.Component )
						{
							foreach ( ToolBase toolInstance in comboTool.SharedProps.ToolInstances )
								this.NotifyDesignEnvironmentOfComponentChanging( toolInstance.Owner );

							break;
						}
					}
				}
			}
		}

		#endregion // OnComponentChanging

		#region OnComponentRemoving

		private void OnComponentRemoving( object sender, System.ComponentModel.Design.ComponentEventArgs e )
		{
			if ( e.Component == this )
			{
				// Designer and form events are unhooked before the dock areas are torn down, so
				// that teardown does not call back into these handlers.
				this.UnhookDesignerEvents( );
				this.UnhookFormEvents( );

				bool undoEngineDisabled = false;
				try
				{
					// If the underlying design host has a disabled undo engine then don't destroy
					// the docks and dock areas, only unhook them.
					//
					Type undoEngineType = Type.GetType( "System.ComponentModel.Design.UndoEngine, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", false );
					// The type is resolved by name without throwing, so a missing design assembly
					// gives null. Any failure in the reflection probe leaves undoEngineDisabled
					// false, and the docks are then destroyed.
					if ( undoEngineType != null )
					{
						object undoEngine = this.GetService( undoEngineType );
						if ( undoEngine != null )
						{
							System.Reflection.PropertyInfo enabledProp = undoEngineType.GetProperty( "Enabled" );
							if ( enabledProp != null && ! (bool)enabledProp.GetValue( undoEngine, null ) )
								undoEngineDisabled = true;
						}
					}
				}
				catch ( Exception )
				{
				}

				// With the undo engine disabled, the dock areas are only unhooked, not destroyed.
				if ( undoEngineDisabled )
					this.UnhookDockAreas( );
				else
					this.DestroyDockingAreas( );

				// Unregister the Docks/dock area from the current dock within container.
				//
				this.UnregisterDockWithinContainer( );
                   
				// If the form is rounded, then we need to sync it's border style.
				//
				if ( this.IsFormRounded && null != this.DockWithinContainer 
					&& this.DockWithinContainer.IsHandleCreated && ! this.DockWithinContainer.Disposing
					&& this.DockWithinContainer is Form )
				{
					// When the toolbar manager is being removed, we want to show the 
					// standard border, not the versioned one.
					bool previousForceStandardDisplayStyle = this.forceStandardDisplayStyle;

					// The previous flag value is restored in finally, even if the border sync
					// throws.
					try
					{
						this.forceStandardDisplayStyle = true;

						this.SynchronizeFormBorderStyle( false );
					}
					finally
					{
						this.forceStandardDisplayStyle = previousForceStandardDisplayStyle;
					}
				}

				// This is cleared last, because the border sync above still reads
				// DockWithinContainer.
				this.dockWithinContainer = null;
			}
		}

		#endregion // OnComponentRemoving

		#region OnComponentRename

		private void OnComponentRename( object sender, System.ComponentModel.Design.ComponentRenameEventArgs e )
		{
			// If the dock within container is renamed, rename the dock areas too.
			//
			if ( e.Component == this.dockWithinContainer )
			{
				if ( null == this.dockAreas )
					return;

				// There are exactly four dock areas, one per side. Each is named "_" + container
				// name + DOCK_AREA_NAME_SUFFIX + dock side. For example, with a container named
				// Form1 and Dock Top, the name is "_Form1", then the suffix, then "Top".
				for ( int i = 0; i < 4; i++ )
				{
					string newName = String.Format( "_{0}{1}{2}", this.dockWithinContainer.Name, UltraToolbarsManager.DOCK_AREA_NAME_SUFFIX, this.dockAreas[i].Dock.ToString( ) );
					this.dockAreas[i].Site.Name = newName;	
				}
			}
		}
		#endregion // OnComponentRename

		#endregion // Component Change Service Handlers

		#region OnContainerSizeChanged

		private void OnContainerSizeChanged( object sender, EventArgs e )
		{
			// Close the autohide popup if the containing form's size changes.
			//
			if ( this.HasRibbon && this.Ribbon.IsAutoHidePopupOpen )
				this.Ribbon.AutoHideMenuAgent.CloseDropDown( false );
		}

		#endregion // OnContainerSizeChanged

		#region OnContextMenuPopup

		/// <summary>
		/// The ContextMenuUltra key is resolved from the source control, then from its ancestors.
		/// If there is no source control, the key is found from the registration whose menu is this
		/// strip. That registration may belong to a NotifyIcon instead of a control.
		/// </summary>
		private void OnContextMenuPopup( object sender, System.ComponentModel.CancelEventArgs e )
		{
			System.Windows.Forms.ContextMenuStrip menuStrip = sender as System.Windows.Forms.ContextMenuStrip;
			if ( null == menuStrip )
				return;

			System.Windows.Forms.NotifyIcon notifyIcon = null;

			// First try to retrieve the source control of the context menu.
			//
			System.Windows.Forms.Control sourceControl = ToolbarsManagerUtilities.GetContextMenuSourceControl( menuStrip );
			
			// If we got a source control, check if it has the ContextMenuUltra applied on top of it.
			//
			string key = null;
			if ( null != sourceControl )
			{
				key = this.GetContextMenuUltra( sourceControl );

				// If not then traverse the up the chain of parent controls till we find the one with the
				// ContextMenuUltra applied to it.
				//
				if ( null == key )
				{
					for ( Control parent = ToolbarsManagerUtilities.GetParent( sourceControl );
						null != parent; parent = ToolbarsManagerUtilities.GetParent( parent ) )
					{
						key = this.GetContextMenuUltra( parent );
						if ( null != key )
							break;
					}
				}
			}
			else if ( null != this.contextMenuUltras )
			{
				// If there is no source control then find a context menu with the matching
				// menu instance.
				//
				foreach ( DictionaryEntry entry in this.contextMenuUltras )
				{
					ContextMenuUltraData data = entry.Value as ContextMenuUltraData;
					if ( null != data && data.Menu == menuStrip )
					{
						key = data.Key;
						sourceControl = entry.Key as System.Windows.Forms.Control;
						// A registration key is either a Control or a NotifyIcon. A control match
						// stops here, and otherwise the key is tried as a tray icon.
						if ( null != sourceControl )
							break;

						notifyIcon = entry.Key as System.Windows.Forms.NotifyIcon;
						break;
					}
				}
			}
			
			// Without a key, the standard menu behavior is left untouched.
			if ( null == key )
				return;

			// Any open toolbar popups are closed before the new one is shown.
			this.PopupManager.CloseAllPopups( false, true );

			try
			{
				if ( null != notifyIcon )
				{
					this.ShowPopupForNotifyIcon( key, System.Windows.Forms.Control.MousePosition );
				}
				else
				{
					bool collapsed;
					Point popupLocation;

					// When the menu was opened with Shift+F10, the popup is centered on the
					// control's client area in screen coordinates and is never collapsed. For
					// example, a rect of Left 100, Right 300, Top 50, Bottom 150 gives (200, 100).
					if ( this.contextMenuShiftF10KeyPending )
					{
						collapsed = false;
						Rectangle rect = sourceControl.RectangleToScreen( sourceControl.ClientRectangle );
						popupLocation = new Point( ( rect.Left + rect.Right ) / 2, ( rect.Top + rect.Bottom ) / 2 );
					}
					else
					{
						// With the mouse, the popup is collapsed only when MiniToolbar.AutoShow
						// includes the OnContextMenuClick flag.
						collapsed = 0 != ( MiniToolbarAutoShow.OnContextMenuClick
							& this.MiniToolbar.AutoShow );
						popupLocation = System.Windows.Forms.Control.MousePosition;
					}

					// Piggyback on the shift+f10 key.
					//
					if ( this.contextMenuShiftF10KeyPending )
						this.EnterHotkeyMode( );

					this.ShowPopup( key, popupLocation, sourceControl, collapsed );
				}
			}
			catch
			{
			}
		}

		#endregion // OnContextMenuPopup
		
		#region OnDesignerHost_Activated

		private void OnDesignerHost_Activated( object sender, EventArgs e )
		{
			if ( !this.HideToolbarsResolved )
				this.ShowFloatingWindows( true );
		}

		#endregion // OnDesignerHost_Activated

		#region OnDesignerHost_Deactivated

		private void OnDesignerHost_Deactivated( object sender, EventArgs e )
		{
			this.ShowFloatingWindows( false );
		}

		#endregion // OnDesignerHost_Deactivated
		
		#region OnDesignerHost_LoadComplete
		
		private void OnDesignerHost_LoadComplete( object sender, EventArgs e )
		{
			// The handler unsubscribes itself, so controls are synced only once per load.
			if ( sender is System.ComponentModel.Design.IDesignerHost )
				((System.ComponentModel.Design.IDesignerHost)sender).LoadComplete -= new EventHandler( this.OnDesignerHost_LoadComplete );

			// Sync controls for all the controls after load completes.
			//
			foreach ( ToolBase tool in this.Tools )
				tool.SyncControlAfterLoad( );
		}

		#endregion // OnDesignerHost_LoadComplete
		
		#region OnDisplaySettingsChanging

		private static void OnDisplaySettingsChanging( object obj, EventArgs ea )
		{
			// Reset the cached value so that it gets evaluated again.
			// 
			menuAccessKeysUnderlinedCache = null;
		}
	
		#endregion // OnDisplaySettingsChanging
		
		#region OnDockWithinContainerResized

		internal void OnDockWithinContainerResized( object sender, EventArgs e )
		{
			// Resize notices are ignored while initializing.
			if ( ! this.initializing && null != this.ribbon && null != this.dockWithinContainer )
				this.ribbon.OnDockWithinContainerResized( this.dockWithinContainer.Size );
		}

		#endregion // OnDockWithinContainerResized

		#region OnEditor_AfterEnterEditMode

		private void OnEditor_AfterEnterEditMode( object sender, System.EventArgs e )
		{
			this.editorWantedLastKeyDown = false;

			EmbeddableEditorBase editor = sender as EmbeddableEditorBase;

			if ( null == editor )
				return;

			if ( ! editor.IsInEditMode )
				return;

			// If the editor can't take the focus itself, focus the control hosting the element being edited.
			//
			if ( ! editor.CanFocus )
			{
				UIElement element = editor.ElementBeingEdited;

				if ( null != element )
				{
					try
					{
						// Controls whose type has the same public key go through the toolbar
						// helpers. For a dock area on the backstage, that means focusing without
						// scrolling it into view. Other controls get a plain activate and focus.
						// Exceptions from focusing are ignored.
						if ( Infragistics.Shared.DisposableObject.HasSamePublicKey( element.Control.GetType( ) ) )
						{
							Form form = FindFormHelper( element.Control );
							if ( null != form )
								ToolbarsManagerUtilities.ActivateForm( form );

							UltraToolbarsDockArea dockArea = element.Control as UltraToolbarsDockArea;
							if ( null != dockArea && dockArea.IsParentedOnBackStage )
								Utilities.FocusControlWithoutScrollingIntoView( dockArea );
							else
								ToolbarsManagerUtilities.FocusControl( element.Control );
						}
						else
						{
							element.Control.FindForm( ).Activate( );
							element.Control.Focus( );
						}
					}
					catch ( Exception )
					{
					}
				}

				// Focusing the control may have exited the edit mode.
				//
				if ( ! editor.IsInEditMode )
					return;
			}

			ToolBase tool = editor.ElementBeingEdited.GetContext( typeof( ToolBase ) ) as ToolBase;

			if ( null == tool )
				return;

			FontNameEditor fontNameEditor = editor as FontNameEditor;
			FontListTool fontListTool = tool as FontListTool;

			if ( null != fontListTool && null != fontNameEditor )
				fontNameEditor.MRUList = fontListTool.MruItems.All;

			// Capture goes to the owning ribbon group if there is one, otherwise to the owning
			// toolbar.
			if ( tool.OwnerIsRibbonGroup )
				this.ToolOwnerWithCapture = tool.OwningRibbonGroup;
			else if ( null != tool.OwningToolbarInternal )
				this.ToolOwnerWithCapture = tool.OwningToolbarInternal;

			this.InternalSetActiveTool( tool, true, true );

			// Activating the tool may end edit mode, so the tool is recorded as being edited only
			// if edit mode is still active.
			if ( editor.IsInEditMode )
				this.InternalSetToolBeingEdited( tool );

			this.FireEvent( ToolbarEventIds.AfterToolEnterEditMode, 
				new AfterToolEnterEditModeEventArgs( tool ) );
		}

		#endregion // OnEditor_AfterEnterEditMode
		
		#region OnEditor_AfterCloseup

		private void OnEditor_AfterCloseup( object sender, System.EventArgs e )
		{
			EmbeddableEditorBase editor = sender as EmbeddableEditorBase;

			if ( null == editor )
			{
				DropDownManager.CloseDropDown( null );
				return;
			}

			if ( editor.ElementBeingEdited == null )
				return;

			ToolBase tool = editor.ElementBeingEdited.GetContext( typeof( ToolBase ) ) as ToolBase;

			if ( null == tool )
				return;
            
			this.FireEvent( ToolbarEventIds.AfterToolCloseup, 
				new ToolDropdownEventArgs( tool, null ) );			
		}
		#endregion // OnEditor_AfterCloseup

		#region OnEditor_AfterDropdown

		private void OnEditor_AfterDropdown( object sender, System.EventArgs e )
		{
			EmbeddableEditorBase editor = sender as EmbeddableEditorBase;

			if ( null == editor )
				return;

			ToolBase tool = editor.ElementBeingEdited.GetContext( typeof( ToolBase ) ) as ToolBase;

			if ( null == tool )
				return;
            
			this.FireEvent( ToolbarEventIds.AfterToolDropdown, 
				new ToolDropdownEventArgs( tool, null ) );
		}
		#endregion // OnEditor_AfterDropdown
	
		#region OnEditor_AfterExitEditMode

		private void OnEditor_AfterExitEditMode( object sender, System.EventArgs e )
		{			
			// Reset the editor wanted last key down flag. This is to prevent exiting
			// and entering edit mode repeatedly when you press the space key repeatedly
			// very quickly or just hold it down.
			//
			this.editorWantedLastKeyDown = false;
			this.editorOriginalValue = null;

			EmbeddableEditorBase editor = sender as EmbeddableEditorBase;

			// Unhook from the editor after edit mode is exited unless it's one of the
			// shared tool editors.
			// 
			if ( null != editor && ! this.IsSharedToolEditor( editor ) )
				this.UnhookEditorEvents( editor );

			ToolBase tool = this.ToolBeingEdited;
			if ( null != tool )
			{
				this.PerformExitEditModeTasks( );

				// The editor may already have re-entered edit mode, in which case the tool stays
				// recorded as being edited.
				if ( editor == null || ! editor.IsInEditMode )
					this.InternalSetToolBeingEdited( null );

				UIElement toolUIElement = tool.UIElement;

				// Focus is moved only when no popup is open and capture may be released. Otherwise
				// only the tool's child elements are dirtied.
				if ( null != tool && null == this.CurrentPopupControl
					&& this.AllowToolbarCaptureRelease )
				{
					// Set focus out of this control only if the tool was focused.
					//
					if ( toolUIElement != null && toolUIElement.Control.Focused
						&& null != this.DockWithinContainer && this.DockWithinContainer.IsHandleCreated )
					{
						// Restore the focus to the control that was active before entering edit mode.
						// 
						Control control = null != this.activeControlBeforeEditMode && this.activeControlBeforeEditMode.IsAlive 
							? this.activeControlBeforeEditMode.Target as Control : null;

						if ( null != control && control.CanSelect )
						{
							control.Select( );
						}
						else
						{
							// If the control is an mdi parent, then select the next control of the active
							// mdi child because the SelectNextControl does not work on the mdi parent.
							// 
							Form frm = this.DockWithinContainer as Form;
							// A SecurityException from SelectNextControl is ignored.
							try
							{
								if ( null != frm && frm.IsMdiContainer && null != frm.ActiveMdiChild )
									frm.ActiveMdiChild.SelectNextControl( null, true, true, true, true );
								else
									this.DockWithinContainer.SelectNextControl( null, true, true, true, true );
							}
							catch ( System.Security.SecurityException )
							{
							}
						}
					}
				}
				else if ( toolUIElement != null )
				{
					// Handles are not re-created while the element is drawing.
					toolUIElement.DirtyChildElements( toolUIElement.IsDrawing ? false : toolUIElement.Control.IsHandleCreated );
				}

				// If the last active taskpane tool is active then invalidate it.
				// Otherwise verify the active taskpane toolbar. 
				//
				if ( this.IsTaskPaneToolbarActive( this.LastActiveTaskPane ) )
					this.InvalidateActiveTaskPaneToolbar( );
				else
					this.VerifyActiveTaskPaneToolbar( );

				if ( null != tool )
					this.FireEvent( ToolbarEventIds.AfterToolExitEditMode, new AfterToolExitEditModeEventArgs( tool ) );
			}
		}
		#endregion // OnEditor_AfterExitEditMode	
		
		#region OnEditor_BeforeDropDown

		private void OnEditor_BeforeDropDown( object sender, CancelEventArgs e )
		{
			EmbeddableEditorBase editor = sender as EmbeddableEditorBase;
            
			if ( null == editor )
				return;

			ToolBase tool = editor.ElementBeingEdited.GetContext( typeof( ToolBase ) ) as ToolBase;

			if ( null == tool )
				return;
            
			BeforeToolDropdownEventArgs beforeToolDropdownEventArgs = new BeforeToolDropdownEventArgs( tool, null );
			
			this.FireEvent( ToolbarEventIds.BeforeToolDropdown, beforeToolDropdownEventArgs );
			
			// A handler's cancel also cancels the editor's drop-down.
			e.Cancel = beforeToolDropdownEventArgs.Cancel;
		}
		#endregion // OnEditor_BeforeDropDown
	
		#region OnEditor_BeforeEnterEditMode

		private void OnEditor_BeforeEnterEditMode( object sender, System.ComponentModel.CancelEventArgs e )
		{
			EmbeddableEditorBase editor = sender as EmbeddableEditorBase;

			if ( null == editor )
				return;

			ToolBase tool = editor.ElementBeingEdited.GetContext( typeof( ToolBase ) ) as ToolBase;

			// if there isn't a tool dont bother with code.
			//
			if ( null == tool )
				return;
 
			// Finish the exit edit mode tasks of the tool that is currently being edited.
			//
			if ( null != this.toolBeingEdited )
				this.PerformExitEditModeTasks();

            // Remember the active control so that the focus can be restored to it when
            // the edit mode is exited.
            // 
            Control ccAcontrol = this.ActiveControlOfActiveForm;
            if ( null == ccAcontrol )
            {
                bool ignored;
                ccAcontrol = Infragistics.Win.WPFInteropUtilities.GetActiveWinFormsControl( out ignored );
            }

            // Focus should return to the control that hosts the embedded text box, not to the text
            // box itself.
            if ( null != ccAcontrol && ccAcontrol is EmbeddableTextBox )
                ccAcontrol = ToolbarsManagerUtilities.GetParent( ccAcontrol );

            this.activeControlBeforeEditMode = new System.WeakReference( ccAcontrol );

			this.editorOriginalValue = null;

			// A forced exit request is remembered only for the current edit session.
			this.isForceExitRequested = false;

			if ( tool != this.ActiveTool )
			{
				try
				{
					// Invalidate the popup as well if any. This will cause it to deactivate.
					// 
					if ( tool != null && null != tool.OwningMenuInternal && null != tool.OwningMenuInternal.MenuAgent
						&& null != tool.OwningMenuInternal.MenuAgent.PopupControl )
					{
						tool.OwningMenuInternal.MenuAgent.PopupControl.Invalidate( );
					}

					this.ActiveTool = tool;
				}
				catch
				{
				}
			}

			// Entry is cancelled whenever the tool could not be made the active tool, including
			// when setting it threw.
			e.Cancel = ! ( tool == this.ActiveTool );


			if ( !e.Cancel )
			{
				BeforeToolEnterEditModeEventArgs beforeToolEnterEditModeEventArgs = new BeforeToolEnterEditModeEventArgs( tool );
			
				this.FireEvent( ToolbarEventIds.BeforeToolEnterEditMode, beforeToolEnterEditModeEventArgs );
			
				e.Cancel = beforeToolEnterEditModeEventArgs.Cancel;
			}

			// Store the original value.
			//
			if ( !e.Cancel )
			{
				// The click count and original value are recorded only when entry goes ahead. The
				// original value is what RestoreOriginalValue puts back later.
				tool.IncrementClickCount( );
				this.editorOriginalValue = tool.EditValue;
			}
		}
		#endregion // OnEditor_BeforeEnterEditMode

		#region OnEditor_BeforeExitEditMode

		private void OnEditor_BeforeExitEditMode( object sender, BeforeExitEditModeEventArgs e )
		{
			// Edit mode may be exited within the before exit edit mode of the tool which will
			// in turn cause the before exit edit mode to be fired again. In that case only
			// remember whether the exit is being forced.
			// 
			if (this.isInBeforeExitEditMode)
			{
				if (e.IsForcingExit)
					this.isForceExitRequested = true;

				return;
			}

			// The flag is cleared in finally, so a throwing handler cannot block later exits.
			try
			{
				this.isInBeforeExitEditMode = true;
				this.OnEditor_BeforeExitEditModeHelper(sender, e);
			}
			finally
			{
				this.isInBeforeExitEditMode = false;
			}
		}

		private void OnEditor_BeforeExitEditModeHelper( object sender, BeforeExitEditModeEventArgs e )
		{
			EmbeddableEditorBase editor = sender as EmbeddableEditorBase;

			if ( null == editor )
				return;

			ToolBase tool = editor.ElementBeingEdited.GetContext( typeof( ToolBase ) ) as ToolBase;

			if ( null == tool )
				return;

			// Make sure masked edit sections are up to date and the masked edit's value has been updated.
			// 
			if ( editor is EditorWithMask )
			{
				EditorWithMask editorWithMask = (EditorWithMask)editor;
				// Each section is validated before the value is read, so Value reflects the
				// current section text.
				for ( int i = 0; i < editorWithMask.EditInfo.Sections.Count; i++ )
				{
					EditSectionBase section = editorWithMask.EditInfo.Sections[i] as EditSectionBase;

					if ( null != section )
						section.ValidateSection( true );
				}
			}

			// Update the tool's EditValue before the event is fired.
			//
			if ( editor.IsValid )
				tool.EditValue = editor.Value;

			BeforeToolExitEditModeEventArgs beforeToolExitEditModeEventArgs = 
				new BeforeToolExitEditModeEventArgs( tool, e.IsForcingExit, ! e.ApplyChanges );
			
			this.FireEvent( ToolbarEventIds.BeforeToolExitEditMode, beforeToolExitEditModeEventArgs );
			
			e.Cancel = beforeToolExitEditModeEventArgs.Cancel;

			// Restoring the original value skips validation and the error event.
			if ( beforeToolExitEditModeEventArgs.RestoreOriginalValue )
			{
				tool.EditValue = this.editorOriginalValue;
			}
			else if ( ! e.Cancel )
			{
				string validateErrMsg			   = null;
				System.Exception validateException = null;

				// first validate the values in the editor.

				bool isValid = editor.IsValidValue( out validateErrMsg );

				// When the editor gives no message, reading Value may throw. The thrown exception
				// and its message are passed to ToolEditError.
				if ( !isValid && (null == validateErrMsg || 0 == validateErrMsg.Length) )
				{
					try
					{
						object testValue = editor.Value;
					}	
					catch(System.Exception ex)
					{
						validateException = ex;
						validateErrMsg = ex.Message;
					}
				}
								
				// A nullable combo that requires selecting from the list is valid
				// without a selected item.
				//
				ComboBoxTool ct = tool.UnderlyingTool as ComboBoxTool;

				if ( ct != null &&
					ct.SelectedIndex < 0 && editor.ElementBeingEdited != null && this.EmbeddableEditorOwner.IsNullable( editor.ElementBeingEdited.OwnerContext ) && this.EmbeddableEditorOwner.MustSelectFromList( editor.ElementBeingEdited.OwnerContext ) )
				{
					isValid = true;
				}

				if ( !isValid )
				{
					validateErrMsg = SR.GetString( "ToolEditErrorInvalidValue", validateErrMsg );

					ToolEditErrorEventArgs toolEditErrorEventArgs = 
						new ToolEditErrorEventArgs( tool, e.IsForcingExit, validateException
						, validateErrMsg, !e.ApplyChanges );

					this.OnToolEditError( toolEditErrorEventArgs );

					if ( toolEditErrorEventArgs.RestoreOriginalValue )
					{
						tool.EditValue = this.editorOriginalValue;
					}

					// Staying in edit mode is done by cancelling the exit.
					if ( toolEditErrorEventArgs.StayInEditMode )
					{
						e.Cancel = true;
					}

					if ( toolEditErrorEventArgs.ShowErrorMessage )
					{
						// Flag that a message box is being shown while it is open.
						// 
						bool oldIsShowingMessageBox = this.isShowingMessageBox;
						this.isShowingMessageBox = true;
						try
						{
							UltraMessageBox.UltraMessageBoxManager.Show(toolEditErrorEventArgs.ErrorText,
								SR.GetString( "ToolEditErrorMessageTitle" ), MessageBoxButtons.OK, MessageBoxIcon.Information );
						}
						finally
						{
							this.isShowingMessageBox = oldIsShowingMessageBox;
						}
					}
				}
				
				// If a forced exit was requested in the meantime, don't cancel.
				// 
				if ( this.isForceExitRequested )
				{
					this.isForceExitRequested = false;

					e.Cancel = false;
				}
			}
		}

		#endregion // OnEditor_BeforeExitEditMode

		#endregion // Private/Internal/Protected Methods

		#endregion // UltraToolbarsManager Specific Methods

		#endregion // Methods
	}

	#endregion   // UltraToolbarsManager Class
}
