/*
 * Internal helpers for the toolbars manager that switch it into and out of customize mode and
 * hotkey mode, force tools out of edit mode, locate the hosting form, container or a named
 * control, and forward keyboard events to the embedded editor of the tool being edited. The
 * customize pair shares the customizeDialog, customizing and dockAreas state. It relies on
 * EnterCustomizeMode and ExitCustomizeMode being called as a matched pair with the same dialog, so
 * that begin and end notifications reach the same dock areas and the event handlers added on entry
 * are removed on exit. The key forwarding methods share the editorWantedLastKeyDown flag, so a
 * KeyUp is forwarded only after the matching KeyDown was. The remaining methods choose a cached
 * bitmap index from the resolved toolbar style, the Office 2007 color scheme, high-contrast mode
 * and the button state, and return GetCachedBitmap for that index.
 */
namespace Infragistics.Win.UltraWinToolbars
{
    using System;
	using System.ComponentModel;	
    using System.Diagnostics.CodeAnalysis;
	using System.ComponentModel.Design.Serialization;	
    using System.Configuration;
	using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Security.Permissions;
    using System.Windows.Forms;
	using Infragistics.Win.Notifications;
	using Infragistics.Win.UltraWinToolbars.Design;
	using Infragistics.Shared;
	using Infragistics.Shared.Serialization;
	using Infragistics.Win;

    #region UltraToolbarsManager Class

    /// <summary>
	/// Component that provides toolbar and menu functionality for Windows Forms applications.
    /// </summary>
	[LicenseProvider(typeof(UltraLicenseProvider))]
	[ProductLicense("UltraToolbarsManager")]
	[ToolboxBitmap(typeof(UltraToolbarsManager), "ToolboxBitmaps.CLR2.UltraToolbarsManager.png")]
    [ToolboxItemFilter("System.Windows.Forms", ToolboxItemFilterType.Allow)]    
    [Designer("Infragistics.Win.UltraWinToolbars.Design.UltraToolbarsManagerDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb")]
    [DefaultProperty("DockWithinContainer")]
    [DefaultEvent("ToolClick")]
    
	[ProvideProperty("ContextMenuUltra", typeof(System.ComponentModel.Component))]
	[PropertyTab(typeof(SelectedObjectPropertyTab), PropertyTabScope.Component)]
	[LocalizedDescription("LD_UltraToolbarsManager")]
    [DesignerSerializer(
        "Infragistics.Win.UltraWinToolbars.UltraToolbarsManagerCodeDomSerializer, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",             
        "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
	public partial class UltraToolbarsManager : UltraComponentControlManagerBase, IUltraLicensedComponent, ISupportInitialize,
        IToolsCollectionOwner, IExtenderProvider, IMessageFilter, IImageListProvider, IPopupItemProvider, IToolbarsManager,
		ICodeDomSerializableEX, ICodeDomSerializable, IValidatorClient, IPersistComponentSettings, IHandleUserPreferenceChanged,
		INotificationBadgeSettingsOwner
	{		
		// Puts the manager into customize mode for the given dialog. It marks the manager as
		// customizing, tells every docked dock area and selected floating dock areas that
		// customizing has begun, re-lays out the container, clears capture and the active tool,
		// and subscribes to drop-down activation and mouse hook events. Only after all of that
		// does it hand control to the dialog through OnEnterCustomizeMode.
		internal void EnterCustomizeMode( IToolbarCustomizer dlg )
		{
			// Both fields are set before RefreshStatusBar, the dock area callbacks and
			// NotifyCustomizeModeChange run, so each of those calls already sees the manager in
			// customize mode.
			this.customizeDialog = dlg;
			this.customizing = true;
			
			// Refresh the status bar tools.
			//
			this.RefreshStatusBar( );

			// Suspend layout of the dock area cotainer.
			//
			this.DockWithinContainer.SuspendLayout( );

			// Call OnBeginCustoimizing on all the docked dock areas.
			//
			for ( int i = 0; i < 4; i++ )
			{
				// The dock areas array holds four slots, and any slot may be null when no dock
				// area exists on that side, so each entry is null-checked.
				if ( null != this.dockAreas[i] )
					this.dockAreas[i].OnBeginCustomizing( );
			}
			
			// Call OnBeginCustoimizing on floating dock areas that are parents of 
			// the floating windows that show tool placeholders.
			//
			foreach ( FloatingToolbarWindowBase window in this.FloatingWindows )
			{
				// Only floating windows for which the dialog wants a new-tool placeholder get the
				// begin notification. ExitCustomizeMode repeats the same test, so begin and end
				// calls pair up only if the dialog answers the same way both times.
				if ( dlg.ShouldDisplayNewToolPlaceHolder( window.Toolbar ) )
					window.DockArea.OnBeginCustomizing( );
			}

			// Unsuspend layout of the dock area container.
			//
			this.DockWithinContainer.ResumeLayout( true );
			// ResumeLayout(true) re-enables layout on the container, and the explicit
			// PerformLayout then forces a pass so the dock areas resize for their customizing
			// state right away.
			this.DockWithinContainer.PerformLayout( );
			
			// Notify the related elemens that the customize mode has changed.
			//
			this.NotifyCustomizeModeChange( );

			// Clear the capture.
			//
			this.toolOwnerWithCapture = null;

			// Clear any active tools.
			//
			this.InternalSetActiveTool( null, true, true );

			// Hook the application hook.
			//
			DropDownManager.ActivationChanged += new DropDownManager.ActivationChangedEventHandler(this.OnActivationChanged);
			// These handlers are removed with -= in ExitCustomizeMode. A fresh delegate for the
			// same target and method compares equal, so that removal works, but each Enter must be
			// matched by exactly one Exit or the handlers stay subscribed.
			MouseHook += new MouseHookEventHandler( this.OnMouseHookMessageReceived );

			// Call the OnBeginCustomizing method on the customize dialog.
			// 
			dlg.OnEnterCustomizeMode( this );
		}

		// Returns false only when there is an active tool that is in edit mode and its
		// ExitEditMode(false, false) call refuses to leave. It returns true when there is no
		// active tool, when the tool is not editing, or when the exit succeeds.
		internal bool ExitEditMode( )
		{
			ToolBase editTool = this.ActiveTool;
			if ( null != editTool 
				&& editTool.IsToolInEditMode 
				&& ! editTool.ExitEditMode( false, false ) )
				return false;

			return true;
		}

		// Reverses EnterCustomizeMode. It unhooks the events, releases the dialog's capture,
		// clears the customize state, sends the end notifications to the same sets of dock areas,
		// closes open submenus, dirties the elements, refreshes the status bar and finally calls
		// the dialog's OnExitCustomizeMode.
		internal void ExitCustomizeMode( IToolbarCustomizer dlg )
		{
			// The dialog being exited stays recorded for the whole teardown and is cleared in the
			// finally block, so it is reset even if a notification or layout step throws.
			this.customizeDialogBeingExited = dlg;
			try
			{
				// Unhook the application hook.
				//		
				DropDownManager.ActivationChanged -= new DropDownManager.ActivationChangedEventHandler(this.OnActivationChanged);
				MouseHook -= new MouseHookEventHandler( this.OnMouseHookMessageReceived );
            

				// Release capture from the customizedialog if it has captured
				// it.
				//
				if ( this.customizeDialogHasCapture )
					this.SetCustomizeDialogCapture( false );
				
				// Clear the customize mode flags.
				// 
				this.customizing = false;
				// The customize flags and references are cleared before the dock areas and
				// elements are notified, so those callbacks see the manager already out of
				// customize mode.
				this.toolBeingCustomized = null;
				this.menuItemBeingCustomized = null;
				this.customizeDialog = null;
			

				// Suspend layout of the dock area cotainer.
				//
				if ( this.DockWithinContainer != null )
					this.DockWithinContainer.SuspendLayout( );

				// Call OnEndCustoimizing on all the docked dock areas.
				//
				for ( int i = 0; i < 4; i++ )
				{
					if ( null != this.dockAreas[i] )
						this.dockAreas[i].OnEndCustomizing( );
				}
			
				// Call OnEndCustoimizing on floating dock areas that are parents of 
				// the floating windows that show tool placeholders.
				//
				foreach ( FloatingToolbarWindowBase window in this.FloatingWindows )
				{
					if ( dlg.ShouldDisplayNewToolPlaceHolder( window.Toolbar ) )
						window.DockArea.OnEndCustomizing( );
				}

				// Unsuspend layout of the dock area container.
				//
				if ( this.DockWithinContainer != null )
				{
					this.DockWithinContainer.ResumeLayout( true );		
					this.DockWithinContainer.PerformLayout( );
				}
			
				// Notify the related elemens that the customize mode has changed.
				//
				this.NotifyCustomizeModeChange( );

				// Close any opened popups.
				//
				this.CloseAllOpenToolbarSubmenus();


				// In design mode, an open 2010-style application menu is also closed, in addition
				// to the toolbar submenus closed just above.
				if (this.IsDesignMode && this.ribbon.HasApplicationMenu2010)
				{
					ApplicationMenu2010 appMenu = this.ribbon.ApplicationMenu2010;
					if (appMenu.IsOpen)
						appMenu.CloseDropDown();
				}

				// Unmark all the elements.
				//
				this.DirtyChildElements( );

				// Restore the status of the status bar tools.
				//
				this.RefreshStatusBar( );
					
				// Call the OnEndCustomizing method on the customize dialog.
				// 
				dlg.OnExitCustomizeMode( );
			}
			finally
			{
				// Cleared whether or not the steps above completed, so a failed exit does not
				// leave a stale dialog reference behind.
				this.customizeDialogBeingExited = null;
			}
		}

		// Leaves hotkey mode and also releases capture and clears the active tool.
		internal void ExitHotkeyMode( )
		{
			this.ExitHotkeyMode( true );
		}

		private void ExitHotkeyMode( bool clearActiveTool )
		{
			// This is a no-op when hotkey mode is not active, so repeated calls have no effect.
			if ( ! this.isInHotkeyMode )
				return;

			this.isInHotkeyMode = false;

			// When clearActiveTool is false, capture and the active tool are kept, and only the
			// active tool refresh and the element invalidation below run.
			if ( clearActiveTool )
			{
				// Release capture.
				//
				this.ToolOwnerWithCapture = null;

				// Clear the active tool.
				//
				if ( null != this.activeTool )
					this.InternalSetActiveTool( null, false, false );
			}

			// Refresh the active tool.
			// 
			this.RefreshActiveTool( );

			// Unmark all the elements.
			//
			this.DirtyAllElements( );
		}

		// Looks for the container that hosts the dock-within container, in this order. First the
		// Form found by FindForm; then null if there is no dock-within container; then the
		// dock-within container itself if it is a ContainerControl; and finally the nearest
		// ContainerControl ancestor, skipping SplitContainer and ToolStripContainer. Any exception
		// during the parent walk yields null.
		internal System.Windows.Forms.ContainerControl FindContainer()
		{
			Form parentForm = this.FindForm();
			if (parentForm != null)
				return parentForm;

			if (this.dockWithinContainer == null)
				return null;

			// If the dockWithinContainer is a container control then return that.
			//
			if ( this.dockWithinContainer is ContainerControl )
				return this.dockWithinContainer as ContainerControl;

			// In design mode the method returns null unless at least one component in the designer
			// host's container is a ContainerControl. The component found here only gates the
			// search and is not itself returned.
			if (this.IsDesignMode)
			{
				ContainerControl firstWrappingContainer = null;
				System.ComponentModel.Design.IDesignerHost designerHost = this.DesignerHost;

				for (int i = 0;i < designerHost.Container.Components.Count; ++i)
				{
					firstWrappingContainer = designerHost.Container.Components[i] as ContainerControl;
					if (firstWrappingContainer != null)
					{
						break;
					}
				}

				if (null == firstWrappingContainer)
					return null;
			}

			try
			{
				// The UI permission for all windows is asserted only when Utilities.CanAssert is
				// true. Otherwise the parent walk runs under the caller's own permissions, and any
				// exception it raises is swallowed.
				UIPermission ps = new UIPermission( UIPermissionWindow.AllWindows );
				if ( Utilities.CanAssert )
					ps.Assert( );

				// The walk starts at the parent because the dock-within container itself was
				// already tested above.
				Control c = this.dockWithinContainer.Parent;
				for ( ; null != c; c = c.Parent )
				{
					// Skip SplitContainer and ToolStripContainer because we don't want to return
					// those containers when looking the container. Instead we want to return form
					// that contains the split containers or the ultra docking manager.
					//
					if ( c is ContainerControl && 
						! ( c is System.Windows.Forms.SplitContainer ) && 
						! ( c is ToolStripContainer ) )
						return c as ContainerControl;
				}
			}
			catch ( Exception )
			{
			}

			return null;
		}

		internal Form FindForm()
		{
			return FindFormHelper( this.dockWithinContainer );
		}

		// Returns null for a null control and the control itself when it is a Form. Otherwise it
		// returns Control.FindForm, called under the same conditional permission assert, and
		// yields null if that call throws.
		internal static Form FindFormHelper( Control controlOnForm )
		{			
			if ( null == controlOnForm )
				return null;

			if ( controlOnForm is Form )
				return controlOnForm as Form;

			try
			{
				UIPermission ps = new UIPermission( UIPermissionWindow.AllWindows );
				if ( Utilities.CanAssert )
					ps.Assert( );

				return controlOnForm.FindForm( );
			}
			catch ( Exception )
			{
				return null;
			}
		}

		internal void ForceExitEditMode( )
		{
			this.ForceExitEditMode( false );
		}

		// Forces the active tool's editor out of edit mode, committing through ExitEditMode(true,
		// false). When onlyIfFormIsInActive is true, an editor on the active form is left alone.
		// When there is no active tool, the same rule is applied to editing tools on the
		// bumped-tools toolbar of an open quick customize tool on the toolbar that has capture.
		internal void ForceExitEditMode( bool onlyIfFormIsInActive )
		{
			if (null != this.activeTool)
			{
				// The exit is skipped only when the caller asked to restrict it to inactive forms
				// and the editor sits on the active form; with the default false argument, any
				// editor in edit mode is exited.
				if (null != this.activeTool.Editor
                    && this.activeTool.Editor.IsInEditMode
                    && !(onlyIfFormIsInActive && this.IsEditorOnActiveForm(this.activeTool.Editor)))
					this.activeTool.ExitEditMode(true, false);
			}
			else
			{
				// Check the toolbar for a widgetTool that has an open panel
				// and see if the widget tool has an active editor tool
				//
				if (null != this.ToolbarWithCapture)
				{
					// This branch runs only with no active tool, so editors on the quick customize
					// drop-down are reached through the capturing toolbar rather than through
					// activeTool.
					QuickCustomizeTool quickCustomizeTool = this.ToolbarWithCapture.QuickCustomizeTool as QuickCustomizeTool;
					if (quickCustomizeTool != null && quickCustomizeTool.IsOpen)
					{
						QuickCustomizeAgentBase agentBase = quickCustomizeTool.MenuAgent as QuickCustomizeAgentBase;

						if (agentBase != null && null != agentBase.BumpedToolsToolbar)
						{
							foreach(ToolBase tool in agentBase.BumpedToolsToolbar.Tools)
							{
								if (tool.Editor != null && tool.Editor.IsInEditMode)
								{
									if (!onlyIfFormIsInActive || !this.IsEditorOnActiveForm(tool.Editor))
										tool.ExitEditMode(true, false);
								}
							}
						}
					}
				}
			}
		}

		// Forwards a KeyDown to the tool being edited. This happens only when its editor is in
		// edit mode, does not itself have focus, and the event is still unhandled. The flag is
		// reset first so that ForwardKeyUpToEditor forwards the following KeyUp only when this
		// KeyDown actually went to the editor owner.
		internal void ForwardKeyDownToEditor( KeyEventArgs e )
		{
			// if we are going to forward it, the set 
			// the editor flag otherwise clear the flag
			//
			this.editorWantedLastKeyDown = false;

			if ( this.ToolBeingEdited != null &&
				 this.ToolBeingEdited.Editor != null &&
				 this.ToolBeingEdited.Editor.IsInEditMode &&
				 !this.ToolBeingEdited.Editor.Focused &&
				 !e.Handled )
			{
				EmbeddableEditorBase editor = this.ToolBeingEdited.Editor;

                // The manager's own editor KeyDown handling runs first. If it marks the event
                // handled, nothing is raised on the editor owner and the flag stays false, so the
                // matching KeyUp will not be forwarded.
                OnEditor_KeyDown(editor, e);
                if (e.Handled)
                {
                    return;
                }

                // Check the editor first and set the handled flag if if wants it
                // so it doesn't get processed by the Xceed controls
                //
                if (editor.IsInputKey(e.KeyData))
				{
					this.editorWantedLastKeyDown = true;

					this.editorOwner.RaiseKeyDown( e );

					e.Handled = true;
				}
			}
		}

		// Uses the same conditions as ForwardKeyDownToEditor but has no input-key test. Any key
		// press that the manager's own KeyPress handling leaves unhandled is raised on the editor
		// owner and then marked handled.
		internal void ForwardKeyPressToEditor( KeyPressEventArgs e )
		{
			// Check the editor first and set the handled flag if if wants it
			// so it doesn't get processed by the Xceed controls
			//
			if ( this.ToolBeingEdited != null &&
				 this.ToolBeingEdited.Editor != null &&
				 this.ToolBeingEdited.Editor.IsInEditMode &&
				 !this.ToolBeingEdited.Editor.Focused &&
				 !e.Handled )
			{
                OnEditor_KeyPress(this.ToolBeingEdited.Editor, e);
                if (e.Handled)
                {
                    return;
                }

                this.editorOwner.RaiseKeyPress( e );

				e.Handled = true;
			}
		}

		// A KeyUp is forwarded only when the preceding KeyDown was. The flag is cleared afterwards
		// even if the editor conditions no longer hold, so each forwarded KeyDown yields at most
		// one forwarded KeyUp.
		internal void ForwardKeyUpToEditor( KeyEventArgs e )
		{
			// only forward if we sent the editor a KeyDown
			//
			if ( this.editorWantedLastKeyDown )
			{
				if ( this.ToolBeingEdited != null &&
					 this.ToolBeingEdited.Editor != null &&
					 this.ToolBeingEdited.Editor.IsInEditMode &&
					 !this.ToolBeingEdited.Editor.Focused &&
					 !e.Handled )
				{
                    OnEditor_KeyUp(this.ToolBeingEdited.Editor, e);
                    if (!e.Handled)
                    {
                        this.editorOwner.RaiseKeyUp( e );

                        e.Handled = true;
                    }
				}

				this.editorWantedLastKeyDown = false;
			}
		}

		internal Image GetDialogBoxLauncherGlyph( )
		{
			return this.GetCachedBitmap( CachedBitmapIndex.RibbonGroupDialogBoxLauncher );
		}
		
		// Left and Right edges get the east-west cursor. Every other value returned by
		// ElementEdgeContainingPoint, including any value that is neither Left nor Right, gets the
		// north-south cursor.
		internal Cursor GetAppropriateResizeCursor( UIElement element, Point point )
		{
			// Find out what edge the pt lies inside of.
			//
            ToolResizeEdges resizeEdge = ElementEdgeContainingPoint(element, point);

			if ( resizeEdge == ToolResizeEdges.Left || resizeEdge == ToolResizeEdges.Right )
				return CustomizeToolResizeCursorEW;
			else
				return CustomizeToolResizeCursorNS;
		}

		// Returns the cached image for Full, TabsOnly or AutoHide, and null for any other display
		// mode.
		internal Image GetRibbonDisplayOptionsItemImage(RibbonDisplayMode mode)
		{
			switch ( mode )
			{
				case RibbonDisplayMode.Full:
					return this.GetCachedBitmap( CachedBitmapIndex.RibbonDisplayOptionsFull );
				case RibbonDisplayMode.TabsOnly:
					return this.GetCachedBitmap( CachedBitmapIndex.RibbonDisplayOptionsTabsOnly );
				case RibbonDisplayMode.AutoHide:
					return this.GetCachedBitmap( CachedBitmapIndex.RibbonDisplayOptionsAutoHide );
				default:
					break;
			}

			return null;
		}

		internal Image GetCaptionButtonImage( SystemButtonId button, bool isMdiChild )
		{
			return this.GetCaptionButtonImage( button, isMdiChild, false );
		}

		// Picks the caption button image. MDI child buttons in the ribbon tab item toolbar use
		// dedicated images, except in the 2010 and 2013 styles. Otherwise, in high-contrast mode
		// the plain image is used; otherwise the image follows the style, and for Office 2007 also
		// the color scheme, with isMdiChild choosing between the child image and the MDI-parent
		// caption image. For example, a Maximize button for an MDI child in the ribbon toolbar
		// under Office 2007 Blue has no case in the first switch, so it yields
		// MaximizeWindow2007Blue.
		internal Image GetCaptionButtonImage( SystemButtonId button, bool isMdiChild, bool isInRibbonTabItemToolbar )
		{
			// MDI child caption buttons in the ribbon tab item toolbar use dedicated images
			// except for the 2010 and 2013 styles.
			//
			if ( isMdiChild && isInRibbonTabItemToolbar 
				&& Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2010 != this.StyleResolved
				&& Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2013 != this.StyleResolved )
			{
				switch( button )
				{
					case SystemButtonId.Minimize:
						return this.GetCachedBitmap( CachedBitmapIndex.MdiCaptionMinimizeRibbon );
					case SystemButtonId.Close:
						return this.GetCachedBitmap( CachedBitmapIndex.MdiCaptionCloseRibbon );
					case SystemButtonId.Restore:
						return this.GetCachedBitmap( CachedBitmapIndex.MdiCaptionRestoreRibbon );
				}
			}

			// An Office 2007 color scheme other than Blue, Black or Silver breaks out of the inner
			// switch to the plain image, and styles other than 2007, 2010 and 2013 also get the
			// plain image. Buttons without a case here return null.
			switch ( button )
			{
				case SystemButtonId.Minimize:
					if ( ! Utilities.IsHighContrast )
					{
						switch ( this.StyleResolved )
						{
							case Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2007:
								switch ( Office2007ColorTable.ColorSchemeResolved )
								{
									case Office2007ColorScheme.Blue:
										return this.GetCachedBitmap( isMdiChild ? CachedBitmapIndex.MinimizeWindow2007Blue : CachedBitmapIndex.MdiParentCaptionMinimizeWindow2007Blue );
									case Office2007ColorScheme.Black:
										return this.GetCachedBitmap( isMdiChild ? CachedBitmapIndex.MinimizeWindow2007Black : CachedBitmapIndex.MdiParentCaptionMinimizeWindow2007Black );
									case Office2007ColorScheme.Silver:
										return this.GetCachedBitmap( isMdiChild ? CachedBitmapIndex.MinimizeWindow2007Silver : CachedBitmapIndex.MdiParentCaptionMinimizeWindow2007Silver );
								}
								break;

							case Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2010:
								return this.GetCachedBitmap( CachedBitmapIndex.MinimizeWindow2010 );

							case Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2013:
								return this.GetCachedBitmap( CachedBitmapIndex.MinimizeWindow2013 );
						}
					}

					return this.GetCachedBitmap( CachedBitmapIndex.MinimizeWindow );

				case SystemButtonId.Maximize:
					if ( ! Utilities.IsHighContrast )
					{
						switch ( this.StyleResolved )
						{
							case Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2007:
								switch ( Office2007ColorTable.ColorSchemeResolved )
								{
									case Office2007ColorScheme.Blue:
										return this.GetCachedBitmap( isMdiChild ? CachedBitmapIndex.MaximizeWindow2007Blue : CachedBitmapIndex.MdiParentCaptionMaximizeWindow2007Blue );
									case Office2007ColorScheme.Black:
										return this.GetCachedBitmap( isMdiChild ? CachedBitmapIndex.MaximizeWindow2007Black : CachedBitmapIndex.MdiParentCaptionMaximizeWindow2007Black );
									case Office2007ColorScheme.Silver:
										return this.GetCachedBitmap( isMdiChild ? CachedBitmapIndex.MaximizeWindow2007Silver : CachedBitmapIndex.MdiParentCaptionMaximizeWindow2007Silver );
								}
								break;

							case Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2010:
								return this.GetCachedBitmap( CachedBitmapIndex.MaximizeWindow2010 );

							case Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2013:
								return this.GetCachedBitmap( CachedBitmapIndex.MaximizeWindow2013 );
						}
					}

					return this.GetCachedBitmap( CachedBitmapIndex.MaximizeWindow );

				case SystemButtonId.Close:
					if ( ! Utilities.IsHighContrast )
					{
						switch ( this.StyleResolved )
						{
							case Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2007:
								switch ( Office2007ColorTable.ColorSchemeResolved )
								{
									case Office2007ColorScheme.Blue:
										return this.GetCachedBitmap( isMdiChild ? CachedBitmapIndex.CloseWindow2007Blue : CachedBitmapIndex.MdiParentCaptionCloseWindow2007Blue );
									case Office2007ColorScheme.Black:
										return this.GetCachedBitmap( isMdiChild ? CachedBitmapIndex.CloseWindow2007Black : CachedBitmapIndex.MdiParentCaptionCloseWindow2007Black );
									case Office2007ColorScheme.Silver:
										return this.GetCachedBitmap( isMdiChild ? CachedBitmapIndex.CloseWindow2007Silver : CachedBitmapIndex.MdiParentCaptionCloseWindow2007Silver );
								}
								break;

							case Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2010:
								return this.GetCachedBitmap( CachedBitmapIndex.CloseWindow2010 );

							case Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2013:
								return this.GetCachedBitmap( CachedBitmapIndex.CloseWindow2013 );
						}
					}

					return this.GetCachedBitmap( CachedBitmapIndex.CloseWindow );

				case SystemButtonId.Restore:
					if ( ! Utilities.IsHighContrast )
					{
						switch ( this.StyleResolved )
						{
							case Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2007:
								switch ( Office2007ColorTable.ColorSchemeResolved )
								{
									case Office2007ColorScheme.Blue:
										return this.GetCachedBitmap( isMdiChild ? CachedBitmapIndex.RestoreWindow2007Blue : CachedBitmapIndex.MdiParentCaptionRestoreWindow2007Blue );
									case Office2007ColorScheme.Black:
										return this.GetCachedBitmap( isMdiChild ? CachedBitmapIndex.RestoreWindow2007Black : CachedBitmapIndex.MdiParentCaptionRestoreWindow2007Black );
									case Office2007ColorScheme.Silver:
										return this.GetCachedBitmap( isMdiChild ? CachedBitmapIndex.RestoreWindow2007Silver : CachedBitmapIndex.MdiParentCaptionRestoreWindow2007Silver );
								}
								break;

							case Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2010:
								return this.GetCachedBitmap( CachedBitmapIndex.RestoreWindow2010 );

							case Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2013:
								return this.GetCachedBitmap( CachedBitmapIndex.RestoreWindow2013 );
						}
					}

					return this.GetCachedBitmap( CachedBitmapIndex.RestoreWindow );
				
				
				// The context help and ribbon display option images ignore isMdiChild; under
				// Office 2007 they depend only on the color scheme.
				case SystemButtonId.ContextHelp:
					if ( ! Utilities.IsHighContrast )
					{
						switch ( this.StyleResolved )
						{
							case Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2007:
								switch ( Office2007ColorTable.ColorSchemeResolved )
								{
									case Office2007ColorScheme.Blue:
										return this.GetCachedBitmap( CachedBitmapIndex.ContextHelp2007Blue );
									case Office2007ColorScheme.Black:
										return this.GetCachedBitmap( CachedBitmapIndex.ContextHelp2007Black );
									case Office2007ColorScheme.Silver:
										return this.GetCachedBitmap( CachedBitmapIndex.ContextHelp2007Silver );
								}
								break;

							case Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2010:
								return this.GetCachedBitmap( CachedBitmapIndex.ContextHelp2010 );

							case Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2013:
								return this.GetCachedBitmap( CachedBitmapIndex.ContextHelp2013 );
						}
					}

					return this.GetCachedBitmap( CachedBitmapIndex.ContextHelp );

				case SystemButtonId.RibbonDisplayOptions:
					if ( !Utilities.IsHighContrast )
					{
						switch ( this.StyleResolved )
						{
							case Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2007:
								switch ( Office2007ColorTable.ColorSchemeResolved )
								{
									case Office2007ColorScheme.Blue:
										return this.GetCachedBitmap(CachedBitmapIndex.RibbonDisplayOptions2007Blue);
									case Office2007ColorScheme.Black:
										return this.GetCachedBitmap(CachedBitmapIndex.RibbonDisplayOptions2007Black);
									case Office2007ColorScheme.Silver:
										return this.GetCachedBitmap(CachedBitmapIndex.RibbonDisplayOptions2007Silver);
								}
								break;

							case Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2010:
								return this.GetCachedBitmap( CachedBitmapIndex.RibbonDisplayOptions2010 );

							case Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2013:
								return this.GetCachedBitmap( CachedBitmapIndex.RibbonDisplayOptions2013 );
						}
					}

					return this.GetCachedBitmap(CachedBitmapIndex.RibbonDisplayOptions);
			}

			return null;
		}

		// Images on toolbars follow the orientation: a vertical toolbar gets a down chevron and a
		// horizontal one a right chevron. When the chevron is not used on a toolbar, it always
		// points down. For example, a vertical toolbar with large images gets ChevronDownLarge.
		// The initial ChevronRightSmall is overwritten on every path.
		internal Image GetChevronBitmap( bool forUseOnToolbar, bool toolBarIsVertical, bool useLargeToolbarImages )
		{
			CachedBitmapIndex index = CachedBitmapIndex.ChevronRightSmall;

			if ( forUseOnToolbar )
			{
				if ( toolBarIsVertical )
				{
					if ( useLargeToolbarImages )
						index = CachedBitmapIndex.ChevronDownLarge;
					else
						index = CachedBitmapIndex.ChevronDownSmall;
				}
				else
				{
					if ( useLargeToolbarImages )
						index = CachedBitmapIndex.ChevronRightLarge;
					else
						index = CachedBitmapIndex.ChevronRightSmall;				
				}			
			}
			else
			{
				if ( useLargeToolbarImages )
					index = CachedBitmapIndex.ChevronDownLarge;
				else
					index = CachedBitmapIndex.ChevronDownSmall;
			}

			return this.GetCachedBitmap( index );
		}

		// Returns the first control container tool whose Control is the given control. When a
		// tool's contained control is not shared, each of its instances is also checked, because
		// each instance can host its own control. A null control returns null immediately.
		internal ToolBase GetControlContainerTool( Control containedControl )
		{
			if ( containedControl == null )
				return null;

			// Loop through the non shared tool instances too and
			// return those too.
			//
			foreach ( ToolBase tool in this.Tools )
			{
				if ( tool.IsControlContainer )
				{
					if ( tool.Control == containedControl )
						return tool;

					if ( ! tool.IsContainedControlShared )
					{
						foreach ( ToolBase t in tool.SharedProps.ToolInstances )
						{
							if ( t.Control == containedControl )
								return t;
						}
					}
				}
			}

			return null;
		}

		// Searches depth-first, in pre-order, from the container returned by FindContainer. A
		// parent is matched by ToolbarsManagerUtilities.GetName before its children, and the first
		// match wins. When there is no container, the result is null.
		internal System.Windows.Forms.Control GetControlFromName( string name )
		{
            System.Windows.Forms.Control parent = this.FindContainer();
			if ( parent == null )
				return null;			

			return this.GetControlFromNameHelper( name, parent );
		}

        // CA1502 suggests reducing complexity by breaking into smaller methods, but this is a helper method that is called recursively, so
        // we don't want to do that. Suppress the message
        [SuppressMessage( "Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity" )]
        private System.Windows.Forms.Control GetControlFromNameHelper( string name, System.Windows.Forms.Control parentControl )
		{
            if (name == ToolbarsManagerUtilities.GetName(parentControl))
				return parentControl;

            foreach ( System.Windows.Forms.Control control in parentControl.Controls )
			{
                System.Windows.Forms.Control tempControl = this.GetControlFromNameHelper( name, control );
				if ( tempControl != null )
					return tempControl;
			}

			return null;
		}

		// Returns the manager's own four-slot array rather than a copy. Callers see null slots,
		// and any change they make to the array changes the manager's state.
		internal UltraToolbarsDockArea[] GetDockAreas( )
		{
			return this.dockAreas;
		}


		// ScenicRibbon always gets its single image and the 2010 and 2013 styles get null. Other
		// styles check pressed before hot-tracked, and the normal image depends on the color
		// scheme: Silver shares the Black image and an unknown scheme yields null.
		internal Image GetApplicationMenuButtonImage( bool isHotTracked, bool isPressed )
		{
			switch ( this.StyleResolved )
			{
				case ToolbarStyle.ScenicRibbon:
					return this.GetCachedBitmap( CachedBitmapIndex.ScenicApplicationMenu );

				case ToolbarStyle.Office2010:
				case ToolbarStyle.Office2013:
					return null;
			}

			CachedBitmapIndex index;

			if ( isPressed )
				index = CachedBitmapIndex.ApplicationMenuPressed;
			else if ( isHotTracked )
				index = CachedBitmapIndex.ApplicationMenuHotTrack;
			else
			{
				switch ( Office2007ColorTable.ColorSchemeResolved )
				{
					case Office2007ColorScheme.Blue:
						index = CachedBitmapIndex.ApplicationMenuNormalBlue;
						break;
					case Office2007ColorScheme.Black:
					case Office2007ColorScheme.Silver:
						index = CachedBitmapIndex.ApplicationMenuNormalBlack;
						break;
					default:
						return null;
				}
			}

            return this.GetCachedBitmap( index );
		}


		// Prefers the requested image list but falls back to the other one when the requested list
		// is null or has no images. For example, asking for large images while the large list is
		// empty returns the small list. The fallback list may itself be null or empty.
		internal ImageList GetImageList( bool largeImages )
		{
			ImageList usingList;
			ImageList otherList;

			if ( largeImages )
			{
				usingList = this.ImageListLargeResolved;
				otherList = this.ImageListSmallResolved;
			}
			else
			{
				usingList = this.ImageListSmallResolved;
				otherList = this.ImageListLargeResolved;
			}

			if ( null != usingList && usingList.Images.Count > 0 )
				return usingList;

			return otherList;
		}

		// For each button type, disabled takes precedence over hot-tracked, and hot-tracked over
		// pressed. An enabled button that is both hot-tracked and pressed therefore gets the
		// hot-tracked image, and an unknown button type gets null.
		internal Image GetNavigationButtonImage(NavigationToolbarButtonType buttonType, bool isHotTracked, bool isPressed, bool isEnabled)
		{
			switch ( buttonType )
			{
				case NavigationToolbarButtonType.Back:

					if ( ! isEnabled )
						return this.GetCachedBitmap( CachedBitmapIndex.NavigationToolbarBackDisabled );
					else
					{
						if ( isHotTracked )
							return this.GetCachedBitmap( CachedBitmapIndex.NavigationToolbarBackHotTracked );
						else
						{
							if ( isPressed )
								return this.GetCachedBitmap( CachedBitmapIndex.NavigationToolbarBackPressed );
							else
								return this.GetCachedBitmap( CachedBitmapIndex.NavigationToolbarBack );
						}
					}

				case NavigationToolbarButtonType.Forward:

					if ( ! isEnabled )
						return this.GetCachedBitmap( CachedBitmapIndex.NavigationToolbarForwardDisabled );
					else
					{
						if ( isHotTracked )
							return this.GetCachedBitmap( CachedBitmapIndex.NavigationToolbarForwardHotTracked );
						else
						{
							if ( isPressed )
								return this.GetCachedBitmap( CachedBitmapIndex.NavigationToolbarForwardPressed );
							else
								return this.GetCachedBitmap( CachedBitmapIndex.NavigationToolbarForward );
						}
					}				
				
				case NavigationToolbarButtonType.RecentHistory:

					if ( ! isEnabled )
						return this.GetCachedBitmap( CachedBitmapIndex.NavigationToolbarRecentHistoryDisabled );
					else
					{
						if ( isHotTracked )
							return this.GetCachedBitmap( CachedBitmapIndex.NavigationToolbarRecentHistoryHotTracked );
						else
						{
							if ( isPressed )
								return this.GetCachedBitmap( CachedBitmapIndex.NavigationToolbarRecentHistoryPressed );
							else
								return this.GetCachedBitmap( CachedBitmapIndex.NavigationToolbarRecentHistoryEnabled );
						}
					}				
			}

			return null;
		}

		internal	Image	GetNewRibbonTabImage()
		{
			return this.GetCachedBitmap(CachedBitmapIndex.NewRibbonTab);
		}

		// Maps a root tool to the matching tool on the MDI parent manager. It first looks in the
		// parent's Tools collection, accepting an entry only if its UnderlyingToolRaw is the given
		// tool. Failing that, it looks in MergedTools, accepting an entry only if its
		// UnderlyingTool is the given tool. With no MDI parent manager, or no accepted match, the
		// given tool is returned unchanged.
		internal ToolBase GetParentRootTool( ToolBase rootTool )
		{
			UltraToolbarsManager mdiParentManager = this.MdiParentManagerInternal;
			if ( null == mdiParentManager )
				return rootTool;

			ToolBase rootToolOnParent = rootTool;

			ToolBase result = null;

			// First search in the non-shared Tools collection.
			//
			if ( mdiParentManager.Tools.Exists( rootToolOnParent.Key ) )
			{
				result = mdiParentManager.Tools[rootToolOnParent.Key];
				// A key match alone is not enough, because a different tool can share the key;
				// only a tool whose underlying tool is the given tool is accepted.
				if ( result.UnderlyingToolRaw != rootToolOnParent )
					result = null;
			}

			// If tool wasn't found in the non-shared tools collection then get the
			// one off the mdiparentmanager.
			//
			if ( null == result && mdiParentManager.MergedTools.Exists( rootToolOnParent.Key ) )
			{
				result = mdiParentManager.MergedTools[rootToolOnParent.Key];
				if ( result.UnderlyingTool != rootToolOnParent )
					result = null;
			}

			// If it's still null the bail out.
			//
			if ( null == result )
				return rootToolOnParent;

			return result;
		}
	}
	#endregion // UltraToolbarsManager Class
} // namespace Infragistics.Win.UltraWinToolbars
