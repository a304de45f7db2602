using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Shared;
using System.Drawing.Design;
using Infragistics.Win;
using Infragistics.Win.Design;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Security.Permissions;
using System.Runtime.Serialization.Formatters.Binary;
using System.Reflection;
using System.IO;
using System.Text;
using System.ComponentModel.Design.Serialization;
using Microsoft.Win32;
using Infragistics.Shared.Serialization;
using System.Configuration;
using System.Drawing.Printing;
using Infragistics.Win.UltraWinToolbars.Design;
using System.Runtime.Serialization.Formatters;

namespace Infragistics.Win.UltraWinToolbars
{
	#region UltraToolbarsManager public Class

	/// <summary>
	/// Contains the functionality for displaying a collection of toolbars on a form.
	/// </summary>
	public partial class UltraToolbarsManager : UltraComponentControlManagerBase,
		Infragistics.Shared.IUltraLicensedComponent,
		System.ComponentModel.ISupportInitialize,
		IToolsCollectionOwner,
		System.ComponentModel.IExtenderProvider,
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
        #region Methods

        #region Private Methods

        #region InitializeSystemMenu

        private void InitializeSystemMenu(IntPtr hMenu, Form form, ref SystemMenuTool systemMenu, ref System.Drawing.Image systemMenuImage, ref System.IO.Stream systemMenuImageStream, UltraToolbarBase systemMenuToolbar, SystemMenuSource menuSource)
        {
            if (systemMenuImage != null)
            {
                systemMenuImage.Dispose();
                systemMenuImage = null;
            }

            if (systemMenuImageStream != null)
            {
                systemMenuImageStream.Close();
                systemMenuImageStream = null;
            }

            if (systemMenuToolbar == null)
                return;

            // Get the icon from the form 
            Icon icon = form.Icon;

            if (icon != null)
            {
                // determine the dimensions for the image
                Size dimensions;

                UltraToolbarBase toolbar = systemMenuToolbar;

                if (toolbar != null)
                {
                    dimensions = toolbar.ToolbarType == ToolbarType.TabItemAreaToolbar
                        ? SystemInformation.SmallIconSize
                        : toolbar.UseLargeImagesResolved ? this.ImageSizeLargeResolved : this.ImageSizeSmallResolved;
                }
                else
                    dimensions = this.ImageSizeToolbarResolved;

                // Initialized with a memorystream so that we can resize if need be
                //
                try
                {
                    // first verify that the icon needs to be resized
                    bool iconRpresentationIsOk = true;

                    if (icon.Size != dimensions)
                    {
                        try
                        {
                            // Resize the icon to the requested dimensions
                            //
                            Icon resizedIcon = new Icon(icon, dimensions);

                            if (resizedIcon.Size != icon.Size)
                            {
                                systemMenuImage = resizedIcon.ToBitmap();
                                iconRpresentationIsOk = false;
                            }

                            if (resizedIcon != icon)
                                resizedIcon.Dispose();
                        }
                        catch
                        {
                        }
                    }

                    if (iconRpresentationIsOk)
                    {
                        systemMenuImageStream = new System.IO.MemoryStream();

                        // Write out the icon to the stream
                        //
                        icon.Save(systemMenuImageStream);

                        // reset the stream
                        systemMenuImageStream.Position = 0;

                        try
                        {
                            systemMenuImage = System.Drawing.Image.FromStream(systemMenuImageStream);
                        }
                        catch
                        {
                            // close the stream and set it to null to avoid endless
                            // recusion
                            systemMenuImageStream.Close();
                            systemMenuImageStream = null;

                            System.Drawing.Icon shrinkedIcon = null;
                            if (icon.Size.Width > 16)
                            {
                                try
                                {
                                    shrinkedIcon = new Icon(icon, new Size(16, 16));
                                }
                                catch { }
                            }

                            if (shrinkedIcon != null)
                            {
                                systemMenuImage = shrinkedIcon.ToBitmap();
                                shrinkedIcon.Dispose();
                            }
                            else
                                systemMenuImage = icon.ToBitmap();
                        }
                    }
                }
                catch
                {
                    // do nothing if for some reason the operation failed
                }
            }

            try
            {
                if (systemMenu == null || systemMenu.OwnerInternal != systemMenuToolbar || systemMenu.Handle != hMenu)
                {
                    systemMenu = new SystemMenuTool(systemMenuToolbar, hMenu, menuSource);

                    systemMenu.PopuplateMenu(false);
                }
            }
            finally
            {
                if (systemMenu != null)
                {
                    // use the image if we have one
                    if (systemMenuImage != null)
                        systemMenu.SharedProps.AppearancesSmall.Appearance.Image = systemMenuImage;
                    else
                        systemMenu.SharedProps.AppearancesSmall.Appearance.Image = this.GetCachedBitmap(CachedBitmapIndex.DefaultForm);
                }

                this.DirtyChildElements();
            }
        }

        #endregion InitializeSystemMenu

        #region InitUserPreferenceChanged

        private void InitUserPreferenceChanged()
        {
            this.userPreferenceChangedTracker = new UserPreferenceChangedTracker(this);
        }

        #endregion InitUserPreferenceChanged

        #region InternalSetActiveMdiChildManager

        /// <summary>
        /// This is used by the sample app when synchronizing the UltraToolbarsManager with the UltraInheritancePicker.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void InternalSetActiveMdiChildManager(UltraToolbarsManager newActiveMdiChildManager, bool calledFromMdiChildActivate)
        {
            this.InternalSetActiveMdiChildManager(newActiveMdiChildManager, calledFromMdiChildActivate, false);
        }

        private void InternalSetActiveMdiChildManager(UltraToolbarsManager newActiveMdiChildManager, bool calledFromMdiChildActivate, bool remergeIfUnchanged)
        {
            UltraToolbarsManager origActiveChildManager = this.activeMdiChildManager;
            bool needToDirty = false;
            bool origHasBeenMergedAtLeastOnce = hasBeenMergedAtLeastOnce;
            hasBeenMergedAtLeastOnce = true;

            Form form = this.FindForm();

            // If this is an mdi container, get the active mdi child before firing
            // the mdi child activation event.
            //
            Form nonManagedActiveMdiChildForm = null;
            if (null != form && form.IsMdiContainer)
            {
                nonManagedActiveMdiChildForm = form.ActiveMdiChild;

                // Handle the case of the MDI parent manager being set before the
                // form is loaded.
                if (!this.formLoadProcessingDone)
                    this.OnFormLoad(form, EventArgs.Empty);
            }

            bool oldLoading = this.isActiveMdiChildManagerChanging;

            try
            {
                this.isActiveMdiChildManagerChanging = true;

                this.ForceExitEditMode();

                this.PopupManager.CloseAllPopups();

                // We need to deactivate the tool before switching mdi children.
                //
                this.InternalSetActiveTool(null, false, true);

                // Release the tool owner with capture.
                //
                this.toolOwnerWithCapture = null;

                Form mdiChild;

                // Unmerge the existing mdi
                if (null != this.activeMdiChildManager)
                {
                        if (!calledFromMdiChildActivate || this.mdiMergeable)
                        {
                            this.DisconnectMergedTools();

                            mdiChild = activeMdiChildManager.FindForm();
                            if (null != mdiChild)
                                mdiChild.ResumeLayout(true);

                            // The MDI child manager has to keep the reference 
                            // to the MDI parent manager unless this one is the parent.
                            if (activeMdiChildManager.MdiParentManagerInternal == this)
                                activeMdiChildManager.InternalSetMdiParentManager(null);

                            // Show the floating toolbars of the previous child.
                            //
                            if (!this.MdiMergeable || !activeMdiChildManager.MdiMergeable)
                            {
                                activeMdiChildManager.ShowFloatingWindows(form == null || !form.IsMdiContainer);
                            }

                            if (null != activeMdiChildManager.DockWithinContainer)
                                activeMdiChildManager.DirtyAllElements();

                            activeMdiChildManager = null;

                            needToDirty = true;
                        }
                }

                // Set the active mdi child whether we are setting the child and not just
                // unmerging.
                if (!calledFromMdiChildActivate)
                {
                    this.activeMdiChildManager = newActiveMdiChildManager;
                }
                else if (nonManagedActiveMdiChildForm != null)
                {
                    if (this.MdiMergeable)
                    {
                        // Need to force a call to GetFromForm so we can
                        // hook up a new active MDI child
                        //
                        this.activeMdiChildManager = UltraToolbarsManager.FromForm(nonManagedActiveMdiChildForm);

                        if (null != this.activeMdiChildManager && !this.activeMdiChildManager.MdiMergeable)
                            this.activeMdiChildManager = null;
                    }
                }
                else
                {
                    // Make sure we call this internal method to ensure the editor 
                    // instance is released.
                    // 
                    this.SetNonManagedActiveMdiChildForm(null);
					
					// The menus we keep track of should be reset.
					this.RestoreMenus();

					UltraToolbarBase toolbar = this.SystemMenuToolbar;

					if (null != toolbar && null != toolbar.UIElement)
						toolbar.UIElement.DirtyChildElements(true);

                    return;
                }

                if (null == this.activeMdiChildManager)
                {
                    // Make sure we call this method to ensure the editor instance is released properly
                    this.SetNonManagedActiveMdiChildForm(nonManagedActiveMdiChildForm);

                    // If we are an mdi child and have no manager
					// just make sure our window state is correct in the dock area
					CheckMdiChildWindowState();

                    return;
                }
                else
                {
                    if (calledFromMdiChildActivate && !activeMdiChildManager.MdiMergeable)
                        SetNonManagedActiveMdiChildForm(nonManagedActiveMdiChildForm);
                    else
                        HookActiveMdiChildEvents(nonManagedActiveMdiChildForm);

                    // If the manager is unchanged, only check the window state.
                    // 
                    if (this.activeMdiChildManager == origActiveChildManager && !remergeIfUnchanged)
                    {
						CheckMdiChildWindowState();
                        return;
                    }
                    else
                    {
                        // The new mdi child needs to merge with us
                        //
                        this.activeMdiChildManager.InternalSetMdiParentManager(this);
                        this.CheckMdiChildWindowState();

						this.MergeMdiChild(this.activeMdiChildManager);

                        // Show or hide the floating windows of the child.
                        //
                        if (calledFromMdiChildActivate)
                        {
                            if (!this.MdiMergeable || !activeMdiChildManager.MdiMergeable)
                                this.activeMdiChildManager.ShowFloatingWindows(true);
                        }
                        else
                            this.activeMdiChildManager.ShowFloatingWindows(false);

                        this.activeMdiChildManager.DirtyChildElements( false );

						foreach (UltraToolbar toolbar in Toolbars)
						{
							if (toolbar.VisibleResolved && 
								toolbar.DockedPosition == DockedPosition.Floating &&
								this.GetFloatingWindow(toolbar) == null)
							{
								this.AddToolbarToDockArea(toolbar);
							}
						}
                    }
                }
                needToDirty = true;
            }
            finally
            {
                this.isActiveMdiChildManagerChanging = oldLoading;

                if (needToDirty)
                {
                    this.DirtyChildElements();

                    if (null != this.newMdiChildInitializing && null != this.newMdiChildInitializing.DockWithinContainer)
                    {
                        this.newMdiChildInitializing.DockWithinContainer.ResumeLayout(true);

                        // Hold off setting the redraw back to true until after the begin invoke
                        // call completes when a tabbed mdi manager is enabled.
                        //
                        Form containerForm = this.DockWithinContainer as Form;
                        Infragistics.Win.UltraWinTabs.ITabbedMdiManager tabbedMdiManager = null != containerForm
                            ? Infragistics.Win.UltraWinTabs.MdiParentManager.GetTabbedMdiManager(containerForm) : null;
                        if (null != tabbedMdiManager && tabbedMdiManager.Enabled)
                            this.DockWithinContainer.BeginInvoke(new MethodInvoker(this.ResetDockContainerRedrawState));
                        else
                            this.SetRedraw(true);
                    }
                }

                this.newMdiChildInitializing = null;

                if (null == this.activeMdiChildManager && null == origActiveChildManager)
                    this.hasBeenMergedAtLeastOnce = origHasBeenMergedAtLeastOnce;

                // Reinitialize the dock areas of the manager that is no longer
                // the active mdi child manager.
                // 
                if (null != origActiveChildManager && origActiveChildManager != this.ActiveMdiChildManager && false == origActiveChildManager.IsDisposed)
                {
                    bool oldDockInit = origActiveChildManager.isInitializingDockAreasAfterBecommingInactiveMdiChild;

                    try
                    {
                        origActiveChildManager.isInitializingDockAreasAfterBecommingInactiveMdiChild = true;

                        origActiveChildManager.InitializeDockAreaToolbars();
                    }
                    finally
                    {
                        origActiveChildManager.isInitializingDockAreasAfterBecommingInactiveMdiChild = oldDockInit;
                    }
                }
            }
        }
        #endregion // InternalSetActiveMdiChildManager

		#region InvalidateActiveTaskPaneToolbar

		// Invalidates the header toolbar of the last active task pane when this
		// manager has no mdi parent manager.
		//
		private void InvalidateActiveTaskPaneToolbar()
		{
			if (null == this.mdiParentManager && null != lastActiveTaskPane)
				this.InvalidateToolbar(lastActiveTaskPane.HeaderToolbar);
		}

		#endregion //InvalidateActiveTaskPaneToolbar

		#region InvalidateNonClientAreas

		internal void InvalidateNonClientAreas()
		{
			if (currentFormDisplayStyle != FormDisplayStyle.Standard)
			{
				if (this.dockAreas != null)
				{
					for (int i = 0; i < this.dockAreas.Length; i++)
						this.dockAreas[i].InvalidateNonClientAreas();
				}
			}
			else
			{
				// invalidate the ribbon area as needed
				if ( this.HasRibbon )
					this.Ribbon.DirtyRibbonCaptionElement( );
			}
		}

		#endregion // InvalidateNonClientAreas

		#region InvalidateOverlayControl

        private void InvalidateOverlayControl()
        {
            // Overlay control is only available at design time
            if ( ! this.IsDesignMode )
                return;

            try
            {
                Type isSelUISvc = Type.GetType( "System.Windows.Forms.Design.ISelectionUIService, System.Design" );
                if ( isSelUISvc != null )
                {
                    object selUISvc = this.GetService( isSelUISvc );
                    if ( selUISvc != null )
                    {
                        try
                        {
                            MethodInfo m_syncSelection = isSelUISvc.GetMethod( "SyncSelection" );
                            if ( m_syncSelection != null )
                            {
                                m_syncSelection.Invoke( selUISvc, new object[] { } );
                            }
                        }
                        catch { }
                    }

                }

            }
            finally
            {
                // Reselect the container when it is selected
                ISelectionService selSvc = GetService( typeof( ISelectionService ) ) as ISelectionService;

                if ( selSvc != null && selSvc.GetComponentSelected( this.DockWithinContainer ) )
                {
                    object[] comps = new object[] { this.DockWithinContainer };
                    bool isPrimary = selSvc.PrimarySelection == this.DockWithinContainer;
                    selSvc.SetSelectedComponents( comps, SelectionTypes.Remove );
                    selSvc.SetSelectedComponents( comps, SelectionTypes.Add );
                    if ( isPrimary )
                        selSvc.SetSelectedComponents( comps, SelectionTypes.Click );
                }
            }
        }

		#endregion //InvalidateOverlayControl

		#region InvalidateToolbar

		internal void InvalidateToolbar(UltraToolbar toolbar)
		{
			if (toolbar == null)
				return;

			UltraToolbar toolbarToInvalidate = toolbar.OwningTaskPaneToolbar != null 
				? toolbar.OwningTaskPaneToolbar
				: toolbar;

			UltraToolbarsDockArea dock = this.GetToolbarDockArea(toolbarToInvalidate);

			if (dock == null || !dock.Visible || !dock.IsHandleCreated)
				return;

			UIElement uiElement = ((IUltraControlElement)dock).MainUIElement;

			if (uiElement == null)
				return;

			// find the element associated with this toolbar
			uiElement = uiElement.GetDescendant(toolbar.UIElementType, toolbar);

			if (uiElement != null)
				uiElement.Invalidate(false);
		}

		#endregion //InvalidateToolbar

		#region IsDescendantOf

        private static bool IsDescendantOf(IntPtr potentialDescendant, IntPtr potentialAncestor)
        {
            try
            {
                UIPermission permission = new UIPermission(System.Security.Permissions.UIPermissionWindow.AllWindows);
                if ( Utilities.CanAssert )
                    permission.Assert();

                Control potentialDescendantControl = Control.FromHandle(potentialDescendant);
                Control potentialAncestorControl = Control.FromHandle(potentialAncestor);

                if (potentialDescendantControl == null || potentialAncestorControl == null)
                    return false;
                if ( potentialDescendantControl.InvokeRequired  || potentialAncestorControl.InvokeRequired )
                    return false;

                Control parent = potentialDescendantControl.Parent;

                while (parent != null && parent.Handle != potentialAncestor)
                    parent = parent.Parent;

                if (parent != null)
                    return parent.Handle == potentialAncestor;

                return false;
            }
            catch (System.Security.SecurityException)
            {
                return false;
            }
        }

		#endregion //IsDescendantOf
		
        #region IsDockAreaValid

		/// <summary>
		/// Determines whether a dock area is valid for a given control.
		/// </summary>
		/// <param name="dockArea"></param>
		/// <param name="parent"></param>
		/// <returns></returns>
		private bool IsDockAreaValid(UltraToolbarsDockArea dockArea, System.Windows.Forms.Control parent)
		{
			// If the dock area is null, it's definitely not valid
			if (dockArea == null)
				return false;

			// If the dock area isn't the dock area for this manager, then it shouldn't
			// be parented to us
			if (dockArea.ToolbarsManager != this)
				return false;

			// Dispose may have been called...
			//
			if (dockArea.IsDisposed)
				return false;

			// If the dock area is not parented to the control, reparent it
			if (!parent.Controls.Contains(dockArea))
				dockArea.Parent = parent;

			// No other conditions, dock area is valid
			return true;
		}


		#endregion //IsDockAreaValid
	
	    #region IsEditorOnActiveForm

		/// <summary>
		/// Determines whether the editor is associated with this manager's form when
		/// it is the form is the active form.
		/// </summary>
		/// <param name="editor">Editor being checked</param>
		/// <returns>True if the editor is associated with the form the manager manages and that form is active.</returns>
		private bool IsEditorOnActiveForm(EmbeddableEditorBase editor)
		{
			// First make sure the form holding us is active
			if (!this.IsFormActiveInternal) 
				return false;

			// Now make sure the editor is in edit mode
			if (!editor.IsInEditMode)
				return false;

			EmbeddableUIElementBase elementBeingEdited = editor.ElementBeingEdited;
			System.Windows.Forms.Control parent = elementBeingEdited != null ? elementBeingEdited.Control : null;
			
			if (parent == null)
				return false;

			// The editor is in edit mode, so ask whether the control it lives on
			// is related to the active form.
			return Infragistics.Win.Utilities.IsActiveFormRelated( parent );
		}

		#endregion //IsEditorOnActiveForm
	
	    #region IsFullScreen

		private static bool IsFullScreen(Rectangle clientRect)
		{
			Screen screen = Utilities.ScreenFromRectangle(clientRect);

			Rectangle rect = Rectangle.Intersect(screen.Bounds, clientRect);

			return rect.Height == screen.Bounds.Height;
		}

		#endregion //IsFullScreen

		#region LoadFromBinaryHelper

		private void LoadFromBinaryHelper( System.IO.Stream stream )
		{
			// create a new formatter object
			BinaryFormatter formatter = new BinaryFormatter();

			formatter.AssemblyFormat = FormatterAssemblyStyle.Simple;

			// set a flag indicating that we are deserializing a binary
			// file. This can be used in our streamer classes (via the
			// context object) to control different behavior between
			// serializing/deserializing binary and XML files.
			//
			UsingBinaryFormat = true;

			// now call the shared helper method to process the stream
			// passing in our binary formatter object
			//
			this.LoadHelper( stream, formatter );
		}

		#endregion //LoadFromBinaryHelper	
    
        #region LoadHelper

        private void LoadHelper(System.IO.Stream stream, System.Runtime.Serialization.IFormatter formatter)
        {
            UltraToolbarsStreamer toolbarsStreamer = null;

            // Suspend layout on the DockWithinContainer before loading and then resume
            // layout after to avoid flickering and repetitive size change notifications.
            // 
            Control dockWithinContainer = this.dockWithinContainer;
            if ( null != dockWithinContainer )
                dockWithinContainer.SuspendLayout( );

            bool designerChangeNotificationsEnabled = ((IUltraComponent)this).DesignerChangeNotificationsEnabled;
            ((IUltraComponent)this).DesignerChangeNotificationsEnabled = false;

            try
            {
                loading = true;

                if ( null != dockWithinContainer )
                    this.ReparentContainedControls( false );

                // remove any open popups
                this.PopupManager.CloseAllPopups();
                this.CloseAllOpenToolbarSubmenus();

                LeftButtonDownOnMenuItem = false;

                formatter.Binder = new Serialization.Binder();

                try
                {
                    // deserialize the stream into a streamer object
                    toolbarsStreamer = formatter.Deserialize(stream) as UltraToolbarsStreamer;
                }
                catch (Exception e)
                {
                    // Tell the user that the deserialization failed.
                    //
                    throw new ApplicationException(SR.GetString("LE_V2_Exception_108"), e);
                }

                this.cachedToolsVersion = -1;

                // Keep track of when the load occurs.
                //
                this.loadVersion++;

                if (toolbarsStreamer != null)			// we have successfully created the streamer
                {
					if (this.captionSystemMenu != null)
					{
						this.captionSystemMenu.Dispose();
						this.captionSystemMenu = null;
					}

					if (this.systemMenu != null)
					{
						this.systemMenu.Dispose();
						this.systemMenu = null;
					}

					foreach(UltraToolbar toolbar in toolbars)
						this.RemoveToolbarFromDockArea(toolbar);

					this.InitializeFrom(toolbarsStreamer);
                }

                // If the manager is being initialized, defer hooking up the deserialized 
                // objects until the manager and the deserialized objects are initialized. 
                // 
                if (this.Initializing)
                {
                    this.deserializedObjectsNeedToBeHookedUp = true;
                }
                else
                {
                    this.deserializedObjectsNeedToBeHookedUp = false;
                    this.HookupDeserializedObjects();
                }
				
				this.DelayedRefreshGlass();

                // Set the lastHideToolbarsSetting variable before calling the
                // EvaluateToolbarVisibility.
                // 
                lastHideToolbarsSetting = !this.HideToolbarsResolved;

                this.EvaluateToolbarVisibility();

                this.ResetCachedResolvedStyle();

                if (deserializedObjectsNeedToBeHookedUp == false)
                    this.SynchronizeFormBorderStyle(false);

                UltraToolbarsDockArea[] dockAreas = this.dockAreas;

                foreach (UltraToolbarsDockArea dockArea in dockAreas)
                {
                    if (dockArea != null)
                        dockArea.RecreateControlElement();
                }

                this.DirtyChildElements();
            }
            finally
            {
                this.loading = false;

                // ensure the ribbon UIElement gets re-sized
                if (this.HasRibbon)
                    this.ribbon.RefreshDockAreaSize();

                // ensure the dock area UIElements get re-sized
                UltraToolbarsDockArea[] dockAreas = this.dockAreas;

                foreach (UltraToolbarsDockArea dockArea in dockAreas)
                {
                    if (dockArea != null)
                        dockArea.RefreshDockAreaSize();
                }

                if (dockWithinContainer != null)
                {
                    try
                    {
                        this.ReparentContainedControls( true );
                    }
                    catch
                    {
                    }
                    
                    dockWithinContainer.ResumeLayout( true );
                }

                if (customizing)
                    this.NotifyCustomizeModeChange();

                ((IUltraComponent)this).DesignerChangeNotificationsEnabled = designerChangeNotificationsEnabled;

                this.NotifyDesignEnvironmentOfChange();

                // Let listeners know that the load has completed.
                //
                this.FireEvent( ToolbarEventIds.LoadHelperComplete, EventArgs.Empty );
            }
        }

		#endregion //LoadHelper

		#region MergeMdiChild

		private void MergeMdiChild(UltraToolbarsManager childToolbarsManager)
		{
            bool alreadyUpdating = this.IsUpdating;

            if (!alreadyUpdating)
                this.BeginUpdate();

            bool origIsMergingMdiChild = isMergingMdiChild;
            isMergingMdiChild = true;

            try
            {
                
                #region Merge MDI By Root Tools

                this.MergeMdiChildRootTools(childToolbarsManager);
                #endregion // Merge MDI By Root Tools
                
                #region Merge MDI By Toolbars

                // Merge by toolbar
                //
                this.MergeMdiChildToolbars(childToolbarsManager);
                #endregion // Merge MDI By Toolbars
                
                #region Merge MDI by Toolbar Tools and Menus

                this.MergeMdiChildToolbarTools();
                this.MergeMdiChildMenuTools();
                #endregion // Merge MDI by Toolbar Tools and Menus

                if (this.HasRibbon || childToolbarsManager.HasRibbon)
                    this.Ribbon.MergeMdiChild(childToolbarsManager.Ribbon);

                if (this.HasMiniToolbar || childToolbarsManager.HasMiniToolbar)
                    this.MiniToolbar.MergeMdiChildToolbar(childToolbarsManager.MiniToolbar);

                if (this.HasNavigationToolbar || childToolbarsManager.HasNavigationToolbar)
                    this.NavigationToolbar.MergeMdiChildToolbar(childToolbarsManager.NavigationToolbar);
            }
            finally
            {
                // Restore the old value instead of resetting it to false.
                // 
                isMergingMdiChild = origIsMergingMdiChild;

                if (!alreadyUpdating)
                    this.EndUpdate();
            }

			// Move the floating toolbars
			foreach ( FloatingToolbarWindowBase window in this.FloatingWindows )
			{
				if ( window != null && window.Toolbar != null && window.Toolbar.DockedPosition == DockedPosition.Floating )
					window.SetWindowSize();

				if ( !window.Visible && 
					window.Toolbar.VisibleResolved && 
					window.Toolbar.DockedPosition == DockedPosition.Floating )
					window.ShowNoActivate();
			}

			// Bump the tool layout version
			this.BumpToolLayoutVersion( );
		}

		#endregion //MergeMdiChild	

        #region MergeMdiChildRootTools

        private void MergeMdiChildRootTools(UltraToolbarsManager childToolbarsManager)
        {
            IComparer<ToolBase> comparer = UltraToolbarsManager.ToolListComparer.Instance;

            List<ToolBase> parentTools = this.CachedToolsList;
            List<ToolBase> childTools = childToolbarsManager.CachedToolsList;

            // Clone the merged tool list.
            //
            List<ToolBase> remainingMergedTools = this.MergedTools.CloneIntoList();

            // Sort the merge tool list before proceeding.
            //
            if (remainingMergedTools.Count > 1)
                remainingMergedTools.Sort(comparer);

            #region Prep Before Merge

            // Preprocess all the parent tools before proceeding.
            //
            for (int i = 0; i < parentTools.Count; i++)
                parentTools[i].ResetParentMergeState();

            for (int i = 0; i < remainingMergedTools.Count; i++)
            {
                // Initially mark all the merged tools as 'hidden'. We'll just unmark the ones
                // that are in the child tools.
                //
                remainingMergedTools[i].IsHiddenByMdiMerge = true;
            }

            #endregion // Prep Before Merge

            int parentToolsIndex = 0;
            int remainingMergedToolsIndex = 0;

            foreach (ToolBase childTool in childTools)
            {
                // First find the tool in the parent tools that is greater than or equal
                // to the child.
                //
                for (; parentToolsIndex < parentTools.Count &&
                    comparer.Compare(parentTools[parentToolsIndex], childTool) < 0; parentToolsIndex++)
                { }

                ToolBase parentTool = parentToolsIndex < parentTools.Count ? parentTools[parentToolsIndex] : null;

                bool matched = false;

                if (null != parentTool && comparer.Compare(parentTool, childTool) == 0)
                {
                    // Simply ask the parent tool to merge with the child tool.
                    //
                    MenuMergeType mergeType = ResolveMergeType(parentTool, childTool);

                    parentTool.MergeWithChildRootTool(mergeType, childTool, out matched);

                    // Proceed to the next parent tool.
                    //
                    parentToolsIndex++;
                }
                else
                {
                    // Consider the child tool merge type.
                    //
                    MenuMergeType parentMergeType = childTool.SharedProps.MergeType;
                    switch (parentMergeType)
                    {
                        case MenuMergeType.Default:
                        case MenuMergeType.Add:
                        case MenuMergeType.MergeItems:
                            // Child tool to be added to the parent tools.
                            matched = true;
                            break;

                        case MenuMergeType.Remove:
                            // Don't want to add any tools.
                            break;

                        case MenuMergeType.Replace:
                            matched = true;
                            break;
                    }
                }

                // Skip the new add if the child tool didn't match.
                //
                if (!matched) continue;

                for (; remainingMergedToolsIndex < remainingMergedTools.Count &&
                    comparer.Compare(remainingMergedTools[remainingMergedToolsIndex], childTool) < 0;
                    remainingMergedToolsIndex++)
                { }

                // If the tool already exists in the merged tools list, then use that one.
                //
                ToolBase mergedTool = remainingMergedToolsIndex < remainingMergedTools.Count &&
                    comparer.Compare(remainingMergedTools[remainingMergedToolsIndex], childTool) == 0 ?
                    remainingMergedTools[remainingMergedToolsIndex] :
                    childTool.CreateMergeRootTool(this);

                if (null != mergedTool)
                {
                    mergedTool.InternalSetUnderlyingTool(childTool);

					mergedTool.IsHiddenByMdiMerge = false;
                }
            }
        }

        #endregion // MergeMdiChildRootTools

        #region MergeMdiChildToolbars

		/// <summary>
		/// Merge the toolbars that exist in the child manager's toolbars collection
		/// into this manager. This is done in the following way: Step through all 
		/// non-'IsMainMenu' toolbars in the child manager. When a toolbar in the
		/// child manager matches a toolbar in the parent manager, have the parent
		/// manager's toolbar merge with the child's toolbar. If there no corresponding
		/// toolbar exists in the parent, create a new toolbar that exists only for
		/// MDI merging purposes. Hide any MDI merge toolbars that DON'T exist in the
		/// child manager. Finally, the a reference to the child's 'IsMainMenu' toolbar
		/// is kept to display in this manager's main menu.
		/// </summary>
		/// <param name="childToolbarsManager"></param>
		private void MergeMdiChildToolbars(UltraToolbarsManager childToolbarsManager)
		{
            #region Preprocess Toolbars

			// Enumerate all the docked toolbars
			foreach ( UltraToolbar toolbar in this.Toolbars )
				toolbar.OnBeforeMdiMerge();
            #endregion // Preprocess Toolbars
            
            #region Merge Each ChildToolbar

            // Create a new collection to hold any MDI merge only docked toolbars
            // for this manager.
			List<UltraToolbar> newToolbars = new List<UltraToolbar>();

            // Enumerate all the child manager's docked toolbars
			foreach (UltraToolbar childToolbar in childToolbarsManager.Toolbars)
			{

				// examine only the dockable toolbars
				if ( !childToolbar.IsMainMenuBar &&
					 childToolbar.ToolbarType == ToolbarType.Dockable)
				{
					// first try to find a matching toolbar with the same key
					int index = this.Toolbars.IndexOf(childToolbar.Key);

					UltraToolbar parentToolbar = index < 0 ? null : this.Toolbars[index];

					bool taskPaneMisMatch = false,
						 takeOverIsMainMenu = false;

					string otherToolbarKey = null;
					int otherMatchIndex = -1;

					// determine if there is a problem with the 
					// toolstyles not being equal
					if (parentToolbar != null)
					{
						taskPaneMisMatch = parentToolbar.IsTaskPaneToolbar != childToolbar.IsTaskPaneToolbar;

						takeOverIsMainMenu = parentToolbar.IsMainMenuBar;
					}

					if ( taskPaneMisMatch )
					{
						// Create the toolbar key
						otherToolbarKey = "_mdichild.merge.collision.key_" + childToolbar.Key;
						// Now try to find a match for this key
						otherMatchIndex = this.Toolbars.IndexOf(otherToolbarKey);
					}
					else if ( takeOverIsMainMenu )
					{
						// Create the toolbar key
						otherToolbarKey = "_mdichild.toolbar.reserved.key_";
						// Now try to find a match for this key
						otherMatchIndex = this.Toolbars.IndexOf(otherToolbarKey);
					}

					// See if there was already an MDI takeover toolbar created
					if ( 0 <= otherMatchIndex )
					{
						parentToolbar = this.Toolbars[otherMatchIndex];
						parentToolbar.MergeWithChildToolbar(childToolbar);
						continue;
					}



					// If there is a task pane mismatch or we need to take over the 
					// reserved placeholder, create a new toolbar
					if ( parentToolbar == null || takeOverIsMainMenu || taskPaneMisMatch)
					{
                        // This toolbar does not exist in the parent collection, create a new 
                        // MDI merge toolbar from the child toolbar
                        //
                        parentToolbar = (UltraToolbar)childToolbar.Clone();

                        newToolbars.Add(parentToolbar);

                        // mod the toolbar for our needs
                        parentToolbar.IsMdiMergeToolbar = true;
                        parentToolbar.InitialDockPending = true;

						if ( taskPaneMisMatch || takeOverIsMainMenu)
						{
							// Use the other key since
							// we can't use the original key
							//
							parentToolbar.Key = otherToolbarKey;
							
							// Don't bother looking up this key to see if it exists
							// already, since we already did that above, just force
							// in into the collection
							//
							this.Toolbars.InternalAdd(parentToolbar, true);
						}
						else
							this.Toolbars.Add(parentToolbar);
					}

					// merge the child's toolbar with the parent 
					// manager's corresponding toolbar
					parentToolbar.MergeWithChildToolbar( childToolbar );
				}
			}
            #endregion // Merge Each ChildToolbar
            
            #region Make Other Tools Merge-Safe
			// track the main menu toolbar for later hook up
			UltraToolbar mainMenu = childToolbarsManager.MainMenuBar;

			if (mainMenu != null)
			{
				// look for an existing main menu toolbar
				UltraToolbar parentMainMenu = this.MainMenuBar;

				// if there was no parent manager main toolbar
				// then create a temp one
				if (parentMainMenu != null)
				{
					// mark the parent toolbar
					// so we can hide it later if it isn't
					// being used
					parentMainMenu.IsHiddenByMdiMerge = false;

					// initialize its underlying toolbar if it is an 
					// MDI merge toolbar
					//
					if ( parentMainMenu.IsMdiMergeToolbar )
						parentMainMenu.InternalSetUnderlyingToolbar( mainMenu );
				}
				else
				{
					// clone a temp copy of the child toolbar
                    UltraToolbar newMainMenu = mainMenu.Clone() as UltraToolbar;

                    newToolbars.Add(newMainMenu);

					// mod the toolbar for our needs
					newMainMenu.IsMdiMergeToolbar = true;
					
					newMainMenu.Key = "_mdi.mainmenu.reserved.key_";

					this.Toolbars.InternalAdd( newMainMenu, true );

					newMainMenu.MergeWithChildToolbar(mainMenu);
				}
			}
            #endregion // Make Other Tools Merge-Safe
                        
            #region Determine values of IsHiddenByMDIMerge
            // Hide MDI merge toolbar that don't exist in the child manager
            //
            List<UltraToolbar> visibleToolbars = new List<UltraToolbar>();
			List<UltraToolbar> visibleNewToolbars = new List<UltraToolbar>();

            foreach ( UltraToolbar toolbar in this.Toolbars )
            {
                if ( toolbar.IsMdiMergeToolbar )
                {
                    if ( null == toolbar.UnderlyingToolbar ||
                         toolbar.UnderlyingToolbar.ToolbarsManager != this.ActiveMdiChildManager )
                    {
                        toolbar.IsHiddenByMdiMerge = true;
                    }
                    else
                    {
                        toolbar.IsHiddenByMdiMerge = false;

                        if ( toolbar.VisibleResolved )
                        {
                            if ( newToolbars.Contains( toolbar ) )
                                visibleNewToolbars.Add( toolbar );
                            else
                                visibleToolbars.Add( toolbar );
                        }
                    }
                }
            }
            #endregion // Determine values of IsHiddenByMDIMerge
            
            #region Enumerate and Add Merged Toolbars To Dock Area
			// Now add the merged toolbars to their dock areas - we need to do
			// this after all the rearranging is done.
			AddToolbarsToDockArea(visibleToolbars);
			AddToolbarsToDockArea(visibleNewToolbars);
            #endregion // Enumerate and Add Merged Toolbars To Dock Area
        }

        #endregion // MergeMdiChildToolbars

        #region MergeMdiChildToolbarTools

        private void MergeMdiChildToolbarTools()
        {
            // Merge the main menu bar first, then every other toolbar with
            // its underlying toolbar.
			if ( null != this.MainMenuBar )
				this.MainMenuBar.MergeMdiChildToolbar( this.ActiveMdiChildManager.MainMenuBar );

            foreach ( UltraToolbar parentToolbar in this.Toolbars )
            {
                // Skip the main menu toolbar since we already merged it
				if ( ! parentToolbar.IsMainMenuBar )
					parentToolbar.MergeMdiChildToolbar( parentToolbar.UnderlyingToolbar );
            }
        }

        #endregion MergeMdiChildToolbarTools

		#endregion //Private Methods	
    
   #endregion //Methods
	}

	#endregion // UltraToolbarsManager public Class
}
