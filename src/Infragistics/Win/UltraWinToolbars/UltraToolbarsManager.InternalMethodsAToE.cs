#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.Security;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars.Design;
using System.Drawing.Design;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;

using Infragistics.Win.UltraWinForm;

using Infragistics.Win.Notifications;
using System.Configuration;

using static Infragistics.Win.UltraWinToolbars.Ribbon;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinStatusBar;

using System.Runtime.InteropServices;
using System.Resources;
#endregion Using directives

namespace Infragistics.Win.UltraWinToolbars
{
	#region UltraToolbarsManager

    /// <summary>
    /// Manages the toolbars and tools of <see cref="UltraToolbar"/> objects displayed in a form.
	/// </summary>
	public partial class UltraToolbarsManager : UltraComponentControlManagerBase, Infragistics.Shared.IUltraLicensedComponent, System.ComponentModel.ISupportInitialize, IToolsCollectionOwner, System.ComponentModel.IExtenderProvider, IMessageFilter, IImageListProvider, IPopupItemProvider, IToolbarsManager, Infragistics.Shared.Serialization.ICodeDomSerializableEX, Infragistics.Shared.Serialization.ICodeDomSerializable, IValidatorClient, System.Configuration.IPersistComponentSettings, IHandleUserPreferenceChanged, Infragistics.Win.Notifications.INotificationBadgeSettingsOwner
	{
        #region ToolFromPoint

        /// <summary>
        /// Returns the tool object from the specified screen point.
        /// </summary>
        /// <param name="point">Screen point</param>
        /// <returns>The ToolBase object if found.</returns>
        /// <seealso cref="ToolbarBaseFromPoint"/>
        /// <seealso cref="ToolbarFromPoint"/>
        /// <seealso cref="UIElementFromPoint"/>
        /// <seealso cref="DockAreaElementFromScreenPoint"/>
        /// <seealso cref="ControlUIElementBase.ElementFromPoint"/>
        public ToolBase ToolFromPoint(System.Drawing.Point point)
        {
            try
            {
                // Popups are searched only when the point is not over a dock area. They are tested
                // in collection order and the first menu item found wins.
                ControlUIElementBase dockAreaUIElement = this.DockAreaElementFromScreenPoint(point);

                if (dockAreaUIElement != null)
                {
                    Control dockArea = dockAreaUIElement.Control;

                    if (dockArea == null || dockArea.IsDisposed || dockArea.Disposing)
                        return null;

                    Point pointOnControl = dockArea.PointToClient(point);

                    UIElement uiElement = dockAreaUIElement.ElementFromPoint(pointOnControl);
                    object context = uiElement.GetContext(typeof(ToolBase), true);
                    return context as ToolBase;
                }
                else
                {
                    // Popup controls can be shown when the tool is not docked.
                    //
                    foreach (PopupControlBase popupControl in this.PopupControls)
                    {
                        ControlUIElementBase element = popupControl.ControlElement;

                        if (element != null)
                        {
                            Control control = element.Control;

                            if (control != null && !control.IsDisposed && !control.Disposing)
                            {
                                Point pointOnControl = control.PointToClient(point);
                                UIElement uiElement = element.ElementFromPoint(pointOnControl);
                                // The type test is exact, so subclasses of PopupMenuItemUIElement
                                // are not matched. The walk climbs from the deepest element to the
                                // first menu item ancestor.
                                while (uiElement != null && uiElement.GetType() != typeof(PopupMenuItemUIElement))
                                    uiElement = uiElement.Parent;

                                if (uiElement != null && uiElement.GetType() == typeof(PopupMenuItemUIElement))
                                {
                                    return ((PopupMenuItemUIElement)uiElement).MenuItem.Tool;
                                }
                            }
                        }
                    }

                }
            }
            catch
            {
                // Any exception during the lookup yields null instead of propagating to the
                // caller.
                return null;
            }

            return null;
        }

        #endregion // ToolFromPoint

        #region ToolbarFromPoint

        /// <summary>
        /// Returns the Toolbar object for the specified screen point.
        /// </summary>
        /// <param name="point">Screen point</param>
        /// <returns>UltraToolbar object if found.</returns>
        /// <seealso cref="ToolbarBaseFromPoint"/>
        /// <seealso cref="ToolFromPoint"/>
        /// <seealso cref="UIElementFromPoint"/>
        /// <seealso cref="DockAreaElementFromScreenPoint"/>
        /// <seealso cref="ControlUIElementBase.ElementFromPoint"/>
        public UltraToolbar ToolbarFromPoint(System.Drawing.Point point)
        {
            // The base lookup can return a task pane toolbar; the cast turns that into null.
            return this.ToolbarBaseFromPoint(point) as UltraToolbar;
        }

        #endregion // ToolbarFromPoint

        #region ToolbarBaseFromPoint

        /// <summary>
        /// Returns the Toolbar object for the specified screen point.
        /// </summary>
        /// <param name="point">Screen point</param>
        /// <returns>UltraToolbarBase object if found.</returns>
        /// <seealso cref="ToolFromPoint"/>
        /// <seealso cref="ToolbarFromPoint"/>
        /// <seealso cref="UIElementFromPoint"/>
        /// <seealso cref="DockAreaElementFromScreenPoint"/>
        /// <seealso cref="ControlUIElementBase.ElementFromPoint"/>
        public UltraToolbarBase ToolbarBaseFromPoint(System.Drawing.Point point)
        {
            try
            {
                ControlUIElementBase dockAreaUIElement = this.DockAreaElementFromScreenPoint(point);

                if (dockAreaUIElement != null)
                {
                    Control dockArea = dockAreaUIElement.Control;

                    if (dockArea == null || dockArea.IsDisposed || dockArea.Disposing)
                        return null;

                    Point pointOnControl = dockArea.PointToClient(point);

                    UIElement uiElement = dockAreaUIElement.ElementFromPoint(pointOnControl);

                    UltraToolbarBase toolbar = null;
                    // The nearest toolbar ancestor of the hit element wins.
                    while (uiElement != null)
                    {
                        if (uiElement is ToolbarUIElement)
                            toolbar = ((ToolbarUIElement)uiElement).ToolbarInternal;
                        else if (uiElement is TaskPaneToolbarUIElement)
                            toolbar = ((TaskPaneToolbarUIElement)uiElement).Toolbar;

                        if (toolbar != null)
                            break;

                        uiElement = uiElement.Parent;
                    }

                    // A toolbar hosted inside a task pane toolbar reports the owning task pane
                    // toolbar instead of itself.
                    if (toolbar != null && toolbar.OwningTaskPaneToolbar != null)
                        return toolbar.OwningTaskPaneToolbar;

                    return toolbar;
                }

            }
            catch
            {
                return null;
            }

            // Unlike UIElementFromPoint, this never searches popups, so points outside every dock
            // area return null.
            return null;
        }

        #endregion // ToolbarBaseFromPoint

        #region UIElementFromPoint

        /// <summary>
        /// Returns the UIElement object for the specified screen point.
        /// </summary>
        /// <param name="point">Screen point</param>
        /// <returns>UIElement if found.</returns>
        /// <seealso cref="ToolbarBaseFromPoint"/>
        /// <seealso cref="ToolbarFromPoint"/>
        /// <seealso cref="ToolFromPoint"/>
        /// <seealso cref="DockAreaElementFromScreenPoint"/>
        /// <seealso cref="ControlUIElementBase.ElementFromPoint"/>
        public UIElement UIElementFromPoint(System.Drawing.Point point)
        {
            try
            {
                ControlUIElementBase dockAreaUIElement = this.DockAreaElementFromScreenPoint(point);

                // Over a live dock area, its element is returned even when it is null and popups
                // are not consulted. A disposed dock area falls through to the popup search.
                if (dockAreaUIElement != null)
                {
                    Control dockArea = dockAreaUIElement.Control;

                    if (dockArea != null && !dockArea.IsDisposed && !dockArea.Disposing)
                    {
                        Point pointOnControl = dockArea.PointToClient(point);

                        UIElement uiElement = dockAreaUIElement.ElementFromPoint(pointOnControl);

                        return uiElement;
                    }
                }

                int popUpControlsCount = this.PopupControls.Count;

                // Popups are tested from the highest index down, so where popups overlap, the
                // later one in the collection wins.
                for (int i = popUpControlsCount - 1; i >= 0; i--)
                {
                    PopupControlBase popup = this.PopupControls[i];

                    if (popup == null)
                        continue;

                    ControlUIElementBase element = popup.ControlElement;

                    if (element == null)
                        continue;

                    Control popUpControl = element.Control;

                    if (popUpControl == null || popUpControl.IsDisposed || popUpControl.Disposing)
                        continue;

                    // The element's Rect is in client coordinates and is mapped to screen
                    // coordinates so it can be compared with the screen point.
                    Rectangle r = popUpControl.RectangleToScreen(element.Rect);

                    if (r.Contains(point))
                    {
                        Point pointOnControl = popUpControl.PointToClient(point);

                        UIElement uiElement = element.ElementFromPoint(pointOnControl);

                        return uiElement;
                    }

                }
            }
            catch
            {
                return null;
            }

            return null;
        }

        #endregion // UIElementFromPoint

        #region UnRegisterCustomToolType

        /// <summary>
        /// This method can be called to unregister a custom tool type.
        /// </summary>
        /// <param name="toolID">ID of tool type to remove from the list of supported tool types.</param>
        /// <returns>True if the tool type is unregistered.
        /// False if the tool type cannot be found or could not be removed.</returns>
        public static bool UnRegisterCustomToolType(Guid toolID)
        {
            // If the list of registered tool type IDs does not contain the specified tool type ID
            // exit. There is no tool type to unregister.
            //
            if (!ToolTypes.Contains(toolID)) return false;

            try
            {
                // Lock the list of registered tool types, and remove the tool type ID from the list.
                //
                Monitor.Enter(ToolTypes);
                try
                {
                    ToolTypes.Remove(toolID);
                }
                finally
                {
                    // The lock is released in the finally block even if Remove throws.
                    Monitor.Exit(ToolTypes);
                }
            }
            catch (Exception)
            {
                // NullReferenceException might get thrown at the end of the app
                //
                if (ToolbarsManagerUtilities.IsNullOrEmpty(System.Windows.Forms.Application.ExecutablePath))
                    throw;

                // This is reached only when ExecutablePath is non-empty. With a null or empty path
                // the exception is rethrown above instead of returning false.
                return false;
            }

            return true;
        }

        #endregion UnRegisterCustomToolType

        #region ActivateFormInternal
        internal void ActivateFormInternal()
        {
            if (this.IsDesignMode)
                return;

            // call the ActivateForm method
            //
            this.ActivateForm();
        }
        #endregion ActivateFormInternal

        #region ActivateNextControl

        /// <summary>
        /// Passing true for up moves focus backward. Navigation stops only at tab stops, enters
        /// nested containers and wraps around the ends.
        /// </summary>
        internal bool ActivateNextControl(bool up)
        {
            bool ret = false;
            Control	control = this.DockWithinContainer;

            Form form = control as Form;

            try
            {
                // In an MDI container with an active child, navigation runs inside that child
                // rather than inside the container.
                if (form != null && form.IsMdiContainer && form.ActiveMdiChild != null)
                {
                    ret = form.ActiveMdiChild.SelectNextControl( null, !up, true, true, true );
                }
                else
                {
                    ret = control.SelectNextControl( null, !up, true, true, true );
                }
            }
            catch (System.Security.SecurityException)
            {
                // ignore any security exceptions
                //
            }

            // The result is false when a SecurityException was swallowed.
            return ret;
        }
        #endregion	//ActivateNextControl

		#region AddToolbarToDockArea

		internal void AddToolbarToDockArea( UltraToolbar toolbar )
		{
			this.AddToolbarToDockArea( toolbar, false );
		}

        /// <summary>
        /// Used internalled to add a toolbar to its dock area and optionally restore the old position.
        /// </summary>
        /// <param name="toolbar">The toolbar.</param>
        /// <param name="restoreOldPosition">If true, the toolbar will be put back into its original position.</param>
		internal void AddToolbarToDockArea( UltraToolbar toolbar, bool restoreOldPosition )
		{
			// At design time, before a container is assigned, no toolbar is ever added. Any
			// existing dock areas are destroyed unless the designer host is still loading.
			if ( this.DesignMode && this.dockWithinContainer == null )
			{
				// The call is still pending until the DockWithinContainer is actually set.
				//
				if ( this.onManagerAddedAfterLoadCallPending )
					return;

				// The four docked positions occupy indexes 0 to 3 of dockAreas; floating toolbars
				// are never stored there.
				if ( this.dockAreas[0] != null ||
					this.dockAreas[1] != null ||
					this.dockAreas[2] != null ||
					this.dockAreas[3] != null )
				{
					// When a parent form is resized in the Form Designer, toolbars disappear.
					// 
					// If we are not loading at design-time just destroy 
					// the docking areas.
					//
					IDesignerHost host = GetService(typeof(IDesignerHost)) as IDesignerHost;

					// If docking areas are destroyed when loading at design-time, the visible toolbars 
					// disappear when the parent form is resized.
					//
					if (host == null || !host.Loading)
						this.DestroyDockingAreas();
				}
				
				return;
			}

            // JDN 9/18/05 - Floating Toolbars
			if ( toolbar.DockedPosition == DockedPosition.Floating )
			{
				// Don't reset the InternalRow and InternalCol settings, since
				// that's where we want to restore it to if it is docked.
				//

                // We want to clear the DockedPosition property when a toolbar is moved 
                // to the UltraDockManager.
                //
                if (this.dockWithinContainer is UltraDockManager)
			    	toolbar.ResetToolDockedSettings(false);
                else
                    toolbar.ResetToolDockedSettings(true);

				// During a drag, the existing drag window is reused: the toolbar's contained
				// controls are moved into its dock area and the window is shown without
				// activation.
				if ( IsToolbarBeingDragged( toolbar ) && this.floatingWindowBeingDragged != null )
				{
					floatingWindowBeingDragged.DockArea.ReparentContainedControls( toolbar, true );

					if ( toolbar is UltraTaskPaneToolbar )
					{
						floatingWindowBeingDragged.DockArea.DirtyChildElements( );
						floatingWindowBeingDragged.DockArea.PerformLayout( );
					}

					floatingWindowBeingDragged.ShowNoActivate( );
				}
				else
				{
					// If a floating window already hosts this toolbar, nothing more happens here.
					FloatingToolbarWindowBase window = this.GetFloatingWindow( toolbar );
						
					if ( window == null )
					{
						window = CreateFloatingToolbarWindow( toolbar );

						if ( window != null )
						{
							// The close and dispose handlers are attached before the window is
							// tracked, so its removal is always observed.
							window.Closed += new EventHandler(this.OnFloatingWindowClosed);
							window.Disposed += new EventHandler( OnFloatingWindowDisposed );
							this.FloatingWindows.Add( window );

							window.DockArea.AddToolbar( toolbar, 0, 0 );

							// Remembering the new window as the drag window makes later calls
							// during the same drag take the reuse branch above.
							if ( IsToolbarBeingDragged( toolbar ) )  
								this.floatingWindowBeingDragged = window;

							// JDN 9/18/05 - Floating Toolbars
							// Call ShowNoActivate rather than Show since we want matching menus to pop up and we do not want
							// to change window activation.
							window.ShowNoActivate( );
						}
					}
				}

                // No need to invalidate toolbar unless it's a regular toolbar
                if ( toolbar is ApplicationMenuFooterToolbar == false )
				    toolbar.NotifyPropChange( PropertyIds.DockedPosition );
			}
			else
			if ( this.dockAreaToolbarsInitialized &&
					this.dockAreas[ (int)toolbar.DockedPosition ] != null && !this.initializing )
			{
				// A docked toolbar is placed only after the dock area toolbars are initialized,
				// the area exists and initialization has finished. Otherwise nothing is added
				// here.
				RowCol rowCol = dockAreas[ (int)toolbar.DockedPosition ].AddToolbar( toolbar, restoreOldPosition );

				toolbar.RemoveRelativeHiddenToolbarReferencesFromOtherToolbars( this.Toolbars );
	
				// Set the docked row and column to the row and column the toolbar was 
				// placed in by the dock area.
				//
				toolbar.InternalSetDockedRow( rowCol.Row );
				// The row and column the dock area actually chose are written back, so the
				// toolbar's docked settings match its real placement.
				toolbar.InternalSetDockedColumn( rowCol.Col );

				// Reparent the toolbar's task group pager control
				// to the current dock area's client area. This is 
				// necessary in case this is the first toolbar added
				// to the dock area.
				//
				if ( toolbar is UltraTaskPaneToolbar && this.IsToolbarBeingDragged( toolbar ) )
				{
					this.dockAreas[ (int)toolbar.DockedPosition ].ReparentContainedControls( toolbar, true );
					this.dockAreas[ (int)toolbar.DockedPosition ].DirtyChildElements( );
				}
			}
            // ApplicationMenuFooterToolbars don't have a dock position so we don't
            // want to use its default, which will be Top.
            else if (toolbar is ApplicationMenuFooterToolbar)
            {
                // A footer toolbar is only recorded as the current one; it is never placed in a
                // dock area here.
                this.currentApplicationMenuFooterToolbar = (ApplicationMenuFooterToolbar)(UltraToolbarBase)toolbar;
            }
		}
		#endregion	//AddToolbarToDockArea

		#region BumpToolLayoutVersion

		internal void BumpToolLayoutVersion()
		{
			this.toolLayoutVersion++;
		}
		#endregion	//BumpToolLayoutVersion

		#region BumpToolMetricsVersion

		internal void BumpToolMetricsVersion()
		{
            this.toolMetricsVersion++;
            // A metrics change always advances the layout version as well, so anything keyed on
            // layout is rebuilt.
            this.toolLayoutVersion++;
		}

		#endregion	//BumpToolMetricsVersion

		#region CalculateDesignerButtonSize

		/// <summary>
		/// The size is measured for text only, with no image, using the resolved designer button
		/// appearance and the top dock area.
		/// </summary>
		private System.Drawing.Size CalculateDesignerButtonSize( string text )
		{
			AppearanceData appData = new AppearanceData( );

			// We would resolve the appearance
			//
			AppearancePropFlags flags = AppearancePropFlags.AllRender;
			ResolveDesignerButtonAppearance( ref appData, ref flags );

			// HotkeyPrefix.None keeps an ampersand from being treated as a mnemonic while the text
			// is measured.
			Size textSize = ImageAndTextUIElement.CalculateTextSize(
				text,
				HotkeyPrefix.None,
				false,
				this.GetValidDockArea( DockedPosition.Top ),
				ref appData,
				false,
				Size.Empty );

			ContentAlignment contentAlign = AppearanceData.ContentAlignmentFromHVAlign( appData.ImageHAlign, appData.ImageVAlign );

			Size size = ImageAndTextUIElement.CalculateButtonImageAndTextSize( 
				Size.Empty,
				textSize,
				Size.Empty,
				Size.Empty,
				Size.Empty,
				false,
				UIElementButtonStyle.WindowsXPCommandButton,
				UIElementButtonType.PushButton,
				Border3DSide.All,
				contentAlign );

			return size;
		}

		#endregion	//CalculateDesignerButtonSize

		#region CanControlBeDockWithinContainer

		internal static bool CanControlBeDockWithinContainer( object controlCandidate,
			bool allowNullControl )
		{
			// A null candidate is accepted only when the caller allows it.
			if ( controlCandidate == null )
				return allowNullControl;

			// Forms derive from the Control class.
			if (!(controlCandidate is Control ) )
			{
				return false;
			}

			// Not allowing the DockArea as it retains the focus when you Tab through
			// the controls. In the dock area is set as the DockWithinContainer
			// property, the toolbars will not be displayed.
			//
			if ( controlCandidate is IDockingArea )      
				return false;

			// Added support for auto-detecting toolbars manager control on a mdi parent form that may already
			// be assigned to a toolbars manager.
			// 
			if ( controlCandidate is ManagedContainerControlBase )
				return false;

			if ( ! ( controlCandidate is IContainerControl
				|| controlCandidate is ScrollableControl ) )
			{
				return false;
			}

			// Don't allow assigning a form to an ultra toolbars manager that's already assigned to an
			// Ultra Form Manager.
			// 
			if ( null != UltraFormManager.GetIToolbarsManagerFromForm( controlCandidate as Form ) )
			{
				return false;
			}

			// The control must not be a child of another IContainerControl, since the
			// keyboard navigation to the dockarea would not work.
			// 
			return FromContainer(controlCandidate as Control) == null;
		}

		#endregion	//CanControlBeDockWithinContainer

		#region CheckActiveForm

		// JDN 9/18/05 - Floating Toolbars
		internal void CheckActiveForm( )
		{
			try
			{
                // If the form is not active, reset any active tool or open popups.
				//
				if ( ! this.IsFormActiveInternal && !this.isUnhidingTearawayDropdown && !this.isShowingMessageBox )
				{
					// We must always call ForceExitEditMode.
					//
					this.ForceExitEditMode( );

					// 
					this.PopupManager.CloseAllPopups( false, true );					

					// JDN 9/18/05 - Floating Toolbars
					this.ShowFloatingWindows( false );

					this.ClearRibbonItemWithFocus( );

					this.ToolOwnerWithCapture = null;

					if ( this.activeTool != null )
						this.InternalSetActiveTool( null, false, false );

					this.ExitHotkeyMode( false );
				}
			}

			// fdh 9/5/01
			// The Active property for this class utilizes the Parent property, which will throw
			// if it is called by a class that is in the process of being disposed. The catch
			// statement was included to remedy this problem
			// 
			catch ( System.Exception )
			{
			}
		}
		#endregion	//CheckActiveForm

		#region CheckFloatingToolbarFadeTimerState

		internal void CheckFloatingToolbarFadeTimerState( )
		{
			// Fading runs only at run time, after initialization, on a manager without an MDI
			// parent manager, outside customization, with a delay of at least 1 and the form
			// active. A delay of zero or less therefore disables fading.
			if (	( !this.IsDesignMode ) &&
					( this.Initialized ) && 
					( this.mdiParentManager == null ) &&
                    ( this.Customizing == false ) &&
					( this.floatingToolbarFadeDelay >= 1 ) &&
					( this.IsFormActiveInternal == true ) )
			{
				// Enable fade timer.
				this.FloatingToolbarFadeTimer.Enabled = true;
			}
			else
			{
				// Disable fade timer
				this.FloatingToolbarFadeTimer.Enabled = false;
				
				// Floating windows are notified only when the timer is disabled.
				this.NotifyFloatingWindowsOfToolbarFadeTimerChange( );
			}
		}
		#endregion	//CheckFloatingToolbarFadeTimerState

		#region CloseAllOpenToolbarSubmenus

		// SSP 6/5/02 UWT9
		// Added CloseAllOpenToolbarSubmenus method so we can call that when we want
		// to close all the open toolbar menus in response to command bar getting 
		// deactivated.
		//
		internal void CloseAllOpenToolbarSubmenus( )
		{
			// Each toolbar's submenus are closed first, then any ribbon popups.
			foreach ( UltraToolbar toolbar in this.Toolbars )
			{
				toolbar.CloseOpenSubmenuTools( null );
			}

			// JAS v5.2 9/15/2004 2004 Sprint 2 Pt 6 ribbon RA30
			if ( this.HasRibbon )
				this.Ribbon.CloseAllPopups( );
		}
		#endregion	//CloseAllOpenToolbarSubmenus

		#region CloseAllSubmenus

		internal void CloseAllSubmenus( object owner )
		{
			// An owner that is not a popup closes every open toolbar submenu. Otherwise only the
			// submenus under that owner are closed.
			if ( ! OwnerIsPopup( owner ) )
			{
				// Call this only if the owner is not a popup (i.e. owner is a toolbar).
				//
				// ------------------------------------------------------------------------------
				this.CloseAllOpenToolbarSubmenus( );
				// ------------------------------------------------------------------------------
			}
			else
			{
				// close any other popups besides this toolbar's first-opened submenu (if any)
				//
				if ( owner is UltraToolbar )
				{
					((UltraToolbar)owner).CloseOpenSubmenuTools( null );
				}
				else if ( owner is PopupToolBase )
				{
					PopupToolBase popupToolBase = owner as PopupToolBase;
					// Checking IsMenuAgentCreated first means no menu agent is touched when none
					// exists.
					if (popupToolBase.IsMenuAgentCreated == false)
						return;

					popupToolBase.MenuAgent.CloseOpenSubmenuTools( null, false );
				}
					// JAS v5.2 3/22/2005
				else if ( owner is RibbonGroup )
				{
					RibbonGroup ribbonGroup = (RibbonGroup)owner;

					// SSP 4/10/06 - NAS 6.2 Ribbon
					// Added a way to open a combo's drop down on top of the ribbon tab when the form is
					// maximized.
					// 
					// ------------------------------------------------------------
					if ( null != ribbonGroup.Ribbon && ribbonGroup.Ribbon.HasTabMenuAgent
						&& ribbonGroup.Ribbon.TabMenuAgent.IsOpen )
					{
						ribbonGroup.Ribbon.CloseAllOpenSubmenus( );
					}
					else
					// ------------------------------------------------------------
					{
						ribbonGroup.CloseAllOpenSubmenus( null, false );
					}
				}
				else if ( owner is ApplicationMenuAreaBase )
				{
					ApplicationMenuAreaBase menuArea = (ApplicationMenuAreaBase)owner;

					if (menuArea.FileMenu.IsMenuAgentCreated == false)
						return;

					menuArea.FileMenu.MenuAgent.CloseOpenSubmenuTools( null, false );
				}
                else if (owner is ApplicationMenuFooterToolbar)
                {
                    ApplicationMenuFooterToolbar footerToolbar = (ApplicationMenuFooterToolbar)owner;

                    if (footerToolbar.ApplicationMenu.IsMenuAgentCreated)
                    {
                        footerToolbar.ApplicationMenu.MenuAgent.CloseOpenSubmenuTools(null, false);
                    }
                }
			}
		}

		#endregion CloseAllSubmenus

		#region CreateRoundedRegion

		/// <summary>
		/// The caller owns the returned region and must dispose it. When the application menu
		/// button is visible, the top-left corner is cut along the button's circle rather than
		/// rounded.
		/// </summary>
		internal static System.Drawing.Region CreateRoundedRegion( Rectangle rect, Corners corners, bool fileMenuButtonVisible )
		{
			Region region;

			// With only the top-left corner requested, the plain rectangle is used, because the
			// ellipse intersection below does all the rounding.
			if ( fileMenuButtonVisible && corners == Corners.TopLeft )
			{
				region = new Region( rect );
			}
			else
			{
				region =  DrawUtility.CreateBorderRegion(rect, UIElementBorderStyle.Rounded4Thick, corners);
			}

			if ( fileMenuButtonVisible && ( corners & Corners.TopLeft ) == Corners.TopLeft )
			{
				Size appButtonSize = RibbonMetrics.ApplicationMenuButtonSize;
				int diameter = appButtonSize.Width;
				// Worked example: a button width of 40 gives an offset of 16. Outside the first 16
				// pixels right and down, the two shifted rectangles cover everything, so only the
				// corner inside that square is trimmed to the circle.
				int offset = (diameter / 2) - 4;
				
				GraphicsPath gp = new GraphicsPath( );

				try
				{
					gp.AddEllipse( rect.Left, rect.Top, diameter, diameter );

					Region ellipseRegion = new Region( gp );

					try
					{
						ellipseRegion.Union(	new Rectangle( rect.Left + offset, rect.Top, rect.Width, rect.Height ) );
						ellipseRegion.Union(	new Rectangle( rect.Left, rect.Top + offset, rect.Width, rect.Height ) );

						// The intersection keeps the rectangle's area except the part of the
						// top-left corner that lies outside the button circle.
						region.Intersect( ellipseRegion );

					}
					finally
					{
						if ( ellipseRegion != null )
						{
							ellipseRegion.Dispose( );
						}
					}
				}
				finally
				{
					if ( gp != null )
					{
						gp.Dispose( );
					}
				}
			}

			return region;
		}

		#endregion	//CreateRoundedRegion

        // JAS v9.1 5/29/08 - Toolbar pager control integration
        #region CreateToolbarPagerControl
        internal Infragistics.Win.Pager.UltraPagerContentControl CreateToolbarPagerControl(UltraTaskPaneToolbar toolbar)
        {
            // A null or disposed toolbar never gets a pager control.
            if (toolbar == null || toolbar.Disposed) return null;

            Infragistics.Win.Pager.UltraPagerContentControl control = this.GetToolbarPagerControl(toolbar);

            // One pager control is kept per toolbar. OnPagerControlCreated runs only on first
            // creation; later calls return the cached control.
            if (control == null)
            {
                control = new Infragistics.Win.Pager.UltraPagerContentControl();
                    
                this.ToolbarPagerControlList.Add(toolbar, control);

                toolbar.OnPagerControlCreated(control); 
            }

            return control;
        }
        #endregion // CreateToolbarPagerControl

		#region CustomizingTool

		internal bool CustomizingTool( ToolBase tool )
		{
			// This is true only while customizing and when the tool equals the tool being
			// customized.
			return Customizing && ToolBeingCustomized != null && ToolBeingCustomized.Equals( tool );
		}
		#endregion	//CustomizingTool

		#region DarkenColor

		internal static Color DarkenColor( Color color )
		{
			return DarkenColor( color, 5 );

		}

		internal static Color DarkenColor( Color color, int amount )
		{
			// Each channel is clamped at 0 and alpha is kept. For example, (255, 120, 3, 200)
			// darkened by 5 becomes (255, 115, 0, 195).
			return Color.FromArgb( color.A, Math.Max( color.R - amount, 0 ), Math.Max( color.G - amount, 0 ), Math.Max( color.B - amount, 0 ) );
		}

		#endregion	//DarkenColor

		#region DirtyAllElements

		internal void DirtyAllElements( )
		{
			// Reset the cached resolved styles.
			// 
			this.ResetCachedResolvedStyle( );

			this.DirtyChildElements( );
		}
		#endregion	//DirtyAllElements

		#region DisplayToolTip

		internal bool DisplayToolTip( ToolBase tool )
		{
			// SSP 3/22/06 - NAS 6.2 Ribbon
			// 
			PopupControlBase popupControl = this.CurrentPopupControl;
			
			// Backstage tools pass this check when the current popup is the backstage menu agent,
			// even though that agent does not contain them.
			if ( null != popupControl && null != popupControl.MenuAgent
				&& ! popupControl.MenuAgent.ContainsTool( tool )
				&& ( popupControl.MenuAgent != this.Ribbon.ApplicationMenu2010.BackStageMenuAgent || ! tool.IsOnBackStage ) )
			{
				// A tool that is not in the current popup only displays its tooltip when it is on a
				// mini toolbar and the popup tool is not itself owned by a mini toolbar.
				// 
				if ( ! ( tool.Owner is MiniToolbar ) || null == popupControl.MenuAgent.PopupTool
					|| popupControl.MenuAgent.PopupTool.UltimateOwner is MiniToolbar )
				{
					return false;
				}
			}

			string toolTipText = tool.ToolTipTextResolved;
			string toolTipTitle = tool.ToolTipTitleResolved;
			string toolTipTextFormatted = tool.ToolTipTextFormattedResolved;
			string shortCutString = tool.SharedProps.ShortcutString;
			// Label tools never show a shortcut in their tooltip.
			bool suppressShortcuts = tool is LabelTool;


			// JAS v5.2 3/15/2005
			
			Rectangle exclusionRect = Rectangle.Empty;

			Point point = Cursor.Position;
			point = new Point( point.X, point.Y );
			// By default the tooltip sits 20 pixels below the cursor.
			point.Offset( 0, 20 );

			// Allow the ribbon tool to offset more.
			//
			if ( tool.OwnerIsRibbonGroup || tool.OwnerIsRibbonTabItemToolbarInternal  )
			{
				UIElement element = tool.UIElement; 
				if ( element != null )
				{
					// Changed the order of ribbon group and application-menu layout management. Previously
					// we would get RibbonGroupUIElement first in which case we wouldn't get to reposition
					// the tooltip when the tool is displayed in the application-menu.
					// 
					UIElement areaElement       = element.GetAncestor( typeof(RibbonAreaUIElement) );
					if (null == areaElement)
						areaElement = element.GetAncestor(typeof(RibbonTabPageUIElement));
					if ( null == areaElement )
						areaElement = element.GetAncestor( typeof(RibbonGroupUIElement) );

					Control Control = element.Control;
					if ( Control != null )
					{
						if ( areaElement != null )
						{
							exclusionRect = Control.RectangleToScreen( areaElement.Rect );

							// The tooltip is placed 5 pixels below the ribbon area, aligned with
							// the tool's left edge. The area itself becomes the exclusion
							// rectangle.
							point = Control.PointToScreen( new Point( element.Rect.Left,
								areaElement.Rect.Bottom + 5 ) );
						}
						else
						{
							// When no ribbon area is found, the tooltip goes at the tool's
							// top-left corner with no exclusion rectangle.
							point = Control.PointToScreen( element.Rect.Location );
						}
					}
				}
			}

			return this.DisplayToolTipHelper( toolTipText, toolTipTitle, toolTipTextFormatted, shortCutString, suppressShortcuts, exclusionRect, point );
		}

		internal bool DisplayToolTip( string toolTipText )
		{
			// Only this string overload checks ShowToolTipsResolved; the tool overload does not
			// check it here.
			if ( !this.ShowToolTipsResolved )
				return false;

			return this.DisplayToolTipHelper( toolTipText, null, null, null, false );
		}

		internal bool DisplayToolTipHelper( string toolTipText, string toolTipTitle, string toolTipTextFormatted, string shortCutString, bool suppressShortcuts )
		{
			Rectangle nil = Rectangle.Empty;
			Point point = Cursor.Position;
			// Tooltips shown from a plain string sit 20 pixels below the cursor with no exclusion
			// rectangle.
			point.Offset( 0, 20 );

			return this.DisplayToolTipHelper( toolTipText, toolTipTitle, toolTipTextFormatted, shortCutString, suppressShortcuts, nil, point );
		}

		internal bool DisplayToolTipHelper( string toolTipText, string toolTipTitle, string toolTipTextFormatted, string shortCutString, bool suppressShortcuts, Rectangle exclusionRect, Point point )
		{
			// SSP 11/22/05
			// Don't display tooltips while in design mode.
			//
			if ( this.IsDesignMode )
				return false;

            if (this.IsDisposed)
                return false;

            // Tooltips are not displayed while gestures are in progress.
            //
            if (this.GestureInProgress)
                return false;

			// While in edit mode the only tools we add to the toolbars are editor dropdowns 
			// and while they are being hot tracked we must not show the tooltips.
			//
			if ( this.ToolBeingEdited != null && ! this.CanHotTrackWhileInEditMode )
				return false;
			
			if ( this.ToolTipDisplayStyle == ToolTipDisplayStyle.None )
				return false;

			bool isFormatted = false;
			// Formatted text replaces plain text only with the Default display style and only when
			// it is non-empty.
			if ( this.ToolTipDisplayStyle == ToolTipDisplayStyle.Default
				&& toolTipTextFormatted != null && toolTipTextFormatted.Length > 0)
			{
				isFormatted = true;
				toolTipText = toolTipTextFormatted;
			}

			// Nothing is shown when both the text and the title are empty.
			if ( ( toolTipText == null || toolTipText.Length == 0 ) &&
				( toolTipTitle == null || toolTipTitle.Length == 0 ) )
			{
				return false;
			}

			// A pending display-mode delay is stopped because a tooltip is being shown now.
			if ( this.toolTipDisplayModeDelayTimer != null )
				this.toolTipDisplayModeDelayTimer.Enabled = false;

			bool indicatorsVisible = ( toolTipTitle != null && toolTipTitle.Length > 0 );
			bool addShortcuts = ( this.ShowShortcutsInToolTips && shortCutString != null && shortCutString.Length > 0 && ! suppressShortcuts );
			if ( addShortcuts )
			{
				// The shortcut goes into the title when there is a title or the text is formatted;
				// otherwise it is appended to the text, as in "Save (Ctrl+S)".
				if ( isFormatted || indicatorsVisible )
					toolTipTitle = string.Format( "{0} ({1})", toolTipTitle, shortCutString );
				else
					toolTipText = string.Format( "{0} ({1})", toolTipText, shortCutString );
			}

			this.InitializeToolTip( toolTipText, toolTipTitle, isFormatted );

			// SSP 1/27/06
			// Pass in the exclusion rect.
			// 
			if ( exclusionRect.IsEmpty )
				this.ToolTip.Show( point, 0, true, true, true, Rectangle.Empty, false, false, this.RightAlignedMenusResolved );
			else
				this.ToolTip.Show( point, 0, true, true, true, exclusionRect, false, true );

			return true;
		}

		internal void InitializeToolTip( string toolTipText, string toolTipTitle, bool isFormatted )
		{
			//set the right margin to enable lts, which screws us up
			if ( ! isFormatted )
			{
				string actualToolTipText = toolTipText.Trim( );
				
				// Text that is a single word after trimming, with no trailing space, gets a right
				// margin of 1. Text with several words gets 5 under ClearType and 0 otherwise.
				// Formatted text always gets 0.
				if ( actualToolTipText.IndexOf( " " ) < 0 && ! toolTipText.EndsWith( " " ) )
					this.ToolTip.RightMargin = 1;
				else if ( IsClearTypeEnabled( ) )
					this.ToolTip.RightMargin = 5;
				else
					this.ToolTip.RightMargin = 0;
			}
			else
				this.ToolTip.RightMargin = 0;

			// Styles not listed fall back to the standard display style with a raised border.
			switch ( this.StyleResolved )
			{
				case ToolbarStyle.Default:
				case ToolbarStyle.Office2000:
				case ToolbarStyle.Office2003:
				case ToolbarStyle.VisualStudio2005:
				case ToolbarStyle.OfficeXP:
                    this.ToolTip.DisplayStyle = Win.ToolTipDisplayStyle.Standard;
					this.ToolTip.BorderStyle = UIElementBorderStyle.Raised;
					break;

				case ToolbarStyle.Office2007:
				case ToolbarStyle.WindowsVista:
				case ToolbarStyle.ScenicRibbon:
				case ToolbarStyle.Office2010:

					// AS 12/3/07
					// Use default border style. "Raised" will cause a border color/glass color
					// but there is no default glass. In Aero it would create a dark border.
					//
					this.ToolTip.DisplayStyle = Win.ToolTipDisplayStyle.Office2007;
					this.ToolTip.BorderStyle = UIElementBorderStyle.Default;
					break;

				case ToolbarStyle.Office2013:
					this.ToolTip.DisplayStyle = Win.ToolTipDisplayStyle.Office2013;
					this.ToolTip.BorderStyle = UIElementBorderStyle.Solid;
					break;

				default:
                    this.ToolTip.DisplayStyle = Win.ToolTipDisplayStyle.Standard;
					this.ToolTip.BorderStyle = UIElementBorderStyle.Raised;
					break;
			}

			this.ToolTip.ToolTipTitle = toolTipTitle;
			this.ToolTip.ToolTipText = toolTipText;
			this.ToolTip.ToolTipTextStyle = isFormatted ? ToolTipTextStyle.Formatted : ToolTipTextStyle.Raw;

			//set our ini and auto pop delays to 0, since it takes a while to update the groups in the ribbon,
			//and they can stand by themselves.
			this.ToolTip.InitialDelay = 0;
			this.ToolTip.AutoPopDelay = 0;
			this.ToolTip.Font = SystemFonts.MenuFont;

			try
			{
				// If finding the owning form fails, the tooltip keeps its previous owner.
				this.ToolTip.Owner = FindFormHelper( this.DockWithinContainer );
			}
			catch
			{
			}
		}

		// ClearType was introduced in WinXP and is available in WinXP only. Since SystemInformation.FontSmoothingType
		// is available in WinXP only, need to wrap it in a try/catch block.
		//
		internal static bool IsClearTypeEnabled( )
		{
			// SystemInformation.FontSmoothingType property is available in WinXP and 
			// it throws NotSupportedException on Win9x and WinNT.
			//
			// --------------------------------------------------------------------------
			try
			{
				// FontSmoothingClearType == 2
				return 2 == SystemInformation.FontSmoothingType;
			}
			catch ( NotSupportedException )
			{
				// If not supported, then return false;
			}

			return false;
			// --------------------------------------------------------------------------
		}

		#endregion	//DisplayToolTip

		#region DockAreaInitialized

		internal void DockAreaInitialized( UltraToolbarsDockArea dockArea )
		{
			// Floating dock areas are not stored; each docked area is kept at the index of its
			// DockedPosition.
			if ( dockArea.DockedPosition != DockedPosition.Floating )
			{
				this.dockAreas[ (int)dockArea.DockedPosition ] = dockArea;

				// Only add toolbars to the dock area if we are not initializing.
                // We will add them all, once all the dock areas have been officially initialized.
                //
                if ( ! this.Initializing )
					this.AddToolbarsToDockArea( dockArea.DockedPosition );
			}
		}

		#endregion	//DockAreaInitialized

		#region DragToolCancelled

		internal void DragToolCancelled( )
		{
			// Cancellation applies only when both a dragged tool and its drag point info exist.
			if ( this.toolBeingDragged != null && this.toolDragPointInfo != null )
			{
				// The cancelled flag is set before OnDragToolEnd so the end handling sees the drag
				// as cancelled.
				this.ToolDragPointInfo.DragCancelled = true;
				this.OnDragToolEnd( );
			}
		}

		#endregion	//DragToolCancelled

		// JDN 9/18/05 - Floating Toolbars
		#region DrawToolDragInsertionPoint

		internal static void DrawToolDragInsertionPoint( bool drawVerticalInsertionPoint, bool drawAtFarEnd, UIElement element, ref UIElementDrawParams drawParams )
		{
			// JDN 9/18/05 - Floating Toolbars
			Rectangle rect          = element.Rect;
			int		  i				= 0;
			Point[]   arrow;
			Point[]   shadow;

			// The marker is a 2-pixel line 3 pixels in from the near edge, with two short bars at
			// each end (spans of 5 and 3 pixels) that form arrowheads. At the far end every point
			// shifts by the width (or height) minus 6; with a width of 20 the line moves from Left
			// + 3 to Left + 17.
			if ( drawVerticalInsertionPoint )
			{
				arrow = new Point[] { new Point (rect.Left + 3, rect.Top), new Point( rect.Left + 3, rect.Bottom) };

				// JDN 9/18/05 - Floating Toolbars
				shadow = new Point[] { 
										 new Point (rect.Left    , rect.Top		),
										 new Point (rect.Left + 5, rect.Top		),
										 new Point (rect.Left + 1, rect.Top + 1 ),
										 new Point (rect.Left + 4, rect.Top + 1 ),
										 new Point (rect.Left    , rect.Bottom - 1 ), 
										 new Point (rect.Left + 5, rect.Bottom - 1 ),
										 new Point (rect.Left + 1, rect.Bottom - 2 ),
										 new Point (rect.Left + 4, rect.Bottom - 2 )
									 };
				
				if ( drawAtFarEnd )
				{
					for ( i = 0; i < 2; i++ )
						arrow[i].Offset( rect.Width - 6, 0 );

					for ( i = 0; i < 8; i++ )
						shadow[i].Offset( rect.Width - 6, 0 );
				}
			}
			else
			{
				arrow = new Point[] { new Point( rect.Left, rect.Top + 3 ), new Point( rect.Right, rect.Top + 3 ) };
				
				// JDN 9/18/05 - Floating Toolbars
				shadow = new Point[] { 
										 new Point (rect.Left    , rect.Top    ),
										 new Point (rect.Left    , rect.Top + 5),
										 new Point (rect.Left + 1, rect.Top + 1),
										 new Point (rect.Left + 1, rect.Top + 4),
										 new Point (rect.Right - 1, rect.Top    ), 
										 new Point (rect.Right - 1, rect.Top + 5),
										 new Point (rect.Right - 2, rect.Top + 1),
										 new Point (rect.Right - 2, rect.Top + 4)
									 };
				
				if ( drawAtFarEnd )
				{
					for ( i = 0; i < 2; i++ )
						arrow[i].Offset( 0, rect.Height - 6 );

					for ( i = 0; i < 8; i++ )
						shadow[i].Offset( 0, rect.Height - 6 );
				}
			}

			Pen arrowBodyPen = Utilities.CreatePen(SystemColors.ControlText, 2.0F);
			drawParams.Graphics.DrawLine( arrowBodyPen, arrow[0], arrow[1] );
			arrowBodyPen.Dispose();

			for ( i = 0; i < 8; i = i + 2 )
			{
				// SystemPens instances are shared by the process and must not be disposed, unlike
				// the pen created for the line above.
				drawParams.Graphics.DrawLine( SystemPens.ControlText, shadow[i], shadow[i + 1] );
			}
		}
		#endregion	//DrawToolDragInsertionPoint

		#region DrawToolSelectionRect

		internal void DrawToolSelectionRect( UIElement element, ref UIElementDrawParams drawParams, ToolBase associatedTool )
		{
			Rectangle rect          = element.Rect;

			// The rectangle shrinks by 1 pixel on each side. No selection rectangle is drawn when
			// an insertion point is shown instead.
			rect.Inflate(-1, -1);

                // MRS 11/26/2008 - Fix for NA 2009 Vol. 1
            if (this.ShouldDisplayInsertionPoint(associatedTool, element))
                return;

			DrawToolSelectionRect( rect, ref drawParams );
		}

		internal void DrawToolSelectionRect( Rectangle rect, ref UIElementDrawParams drawParams )
		{
			// JDN 9/18/05 - Floating Toolbars
			// We don't want to draw this selection rectangle when we are resizing because the
			// white border vanishes.
			if ( this.toolBeingResized == null )
			{
				Pen selectionRectPen = Utilities.CreatePen( SystemColors.ControlText, 2.0F );
				drawParams.Graphics.DrawRectangle( selectionRectPen, rect );
				selectionRectPen.Dispose( );
			}
		}
		#endregion	//DrawToolSelectionRect

        #region EnsureComponentIsSelectedInDesigner

        // 
        internal void EnsureComponentIsSelectedInDesigner( )
        {
            ISelectionService selectionService = this.GetService( typeof( ISelectionService ) ) as ISelectionService;
            if ( null != selectionService )
            {
                // Replacing is skipped when this component is already the primary selection, so
                // any other selected components stay selected.
                if ( selectionService.PrimarySelection == this )
                    return;

                selectionService.SetSelectedComponents( new object[] { this }, SelectionTypes.Replace );
            }
        }

        #endregion // EnsureComponentIsSelectedInDesigner
    }

        #endregion //UltraToolbarsManager
}
