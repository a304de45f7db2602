namespace Infragistics.Win.UltraWinToolbars
{
    #region Using directives

    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Drawing;

    using System.Configuration;

    using System.Security;
    using System.Security.Permissions;
    using Microsoft.Win32;
    using Infragistics.Shared;

    using Infragistics.Shared.Serialization;
    using System.Drawing.Text;
    using System.Drawing.Design;
    using Infragistics.Win.UltraWinToolbars.Design;
    using Infragistics.Win.Notifications;

    #endregion // Using directives

    #region UltraToolbarsManager Class
    public partial class UltraToolbarsManager : UltraComponentControlManagerBase, IUltraLicensedComponent,
        ISupportInitialize, IToolsCollectionOwner, IExtenderProvider, IMessageFilter, IImageListProvider, IPopupItemProvider, IToolbarsManager,
        Infragistics.Shared.Serialization.ICodeDomSerializableEX, Infragistics.Shared.Serialization.ICodeDomSerializable, IValidatorClient, IPersistComponentSettings,
        IHandleUserPreferenceChanged, INotificationBadgeSettingsOwner
    {
		#region InternalSetActiveTool

        /// <summary>
        /// Activates tool when setOn is true, and deactivates it otherwise; a null tool with setOn
        /// false deactivates whatever is active. Disabled tools, edit mode, drags, open popups and
        /// ribbon focus can each turn the request into a no-op. Before and After events are raised
        /// only for tools that are not special tools.
        /// </summary>
        internal void InternalSetActiveTool(ToolBase tool, bool setOn, bool clearToolBeingEdited, bool clearToolbarWithCaptureIfNecessary )
        {
            // If the tool is disabled, we can't set it active. 
            if (setOn && tool != null && tool.EnabledResolved == false)
                return;

            // This runs before the design-mode return below. Edit mode is therefore left even when
            // no tool will be activated afterwards.
            if ( clearToolBeingEdited &&
                this.toolBeingEdited != null )
            {
                if ( this.toolBeingEdited.Editor != null )
                {
                    bool shouldResetToolWithCapture = false;

                    if( clearToolbarWithCaptureIfNecessary )
                    {
                        // Only clear the tool owner with capture if the tool being deactivated is
                        // owned by the toolbar with capture or the ribbon group with capture. 
                        // 
                        if( this.toolBeingEdited.OwnerIsToolbarInternal 
                            && null != this.ToolbarWithCapture
                            && this.toolBeingEdited.OwningToolbarInternal == this.ToolbarWithCapture )
                        {
                            shouldResetToolWithCapture = true;
                        }
                        else if( this.toolBeingEdited.OwnerIsRibbonGroup
                            && null != this.RibbonGroupWithCapture
                            && this.toolBeingEdited.OwningRibbonGroup == this.RibbonGroupWithCapture )
                        {
                            shouldResetToolWithCapture = true;
                        }
                    }

                    // Capture is released only when the editor really left edit mode and the
                    // tool's toolbar or ribbon group holds the capture. If ExitEditMode returns
                    // false, the tool stays in edit mode and the capture is kept.
                    if ( this.toolBeingEdited.ExitEditMode( false, true ) && shouldResetToolWithCapture )
                        this.ToolOwnerWithCapture = null;
                }
                else
                {
                    if( clearToolbarWithCaptureIfNecessary && null != this.ToolbarWithCapture &&
                        this.toolBeingEdited.OwningToolbarInternal == this.ToolbarWithCapture )
                        this.ToolOwnerWithCapture = null;
                    else if( clearToolbarWithCaptureIfNecessary && null != this.RibbonGroupWithCapture &&
                        this.toolBeingEdited.OwningRibbonGroup == this.RibbonGroupWithCapture )
                        this.ToolOwnerWithCapture = null;

                    this.toolBeingEdited = null;
                }
            }

            if (DesignMode && !this.Customizing)
            {
                return;
            }

            // Only one tool can be in edit mode at a time.
            if ( null != this.toolBeingEdited && this.toolBeingEdited != tool )
            {
                // While another tool is in edit mode, a new tool is never activated. At most it is
                // drawn as active for hot tracking, and only if CanHotTrackWhileInEditMode allows
                // it.
                if ( setOn && this.CanHotTrackWhileInEditMode )
                    this.ToolForcedToDrawAsActive = tool;
                return ;
            }

            // Don't allow activation if the ListMenuAgent is open.
            //
            if (setOn && this.IsToolbarListMenuAgentOpen)
                return;

            // Don't allow activation if a toolbar is being dragged
            //
            if (setOn && this.ToolbarBeingDragged != null)
                return;

            // Don't allow activation if we are in the middle of
            // unhiding a tearaway dropdown.
            //
            if (setOn && this.isUnhidingTearawayDropdown)
                return;

            // Under an open popup, a ribbon-group tool may activate only in these cases: the popup
            // belongs to a tab or auto-hide agent, the tool is in the group shown by a
            // RibbonGroupMenuAgent, or the tool is the popup's own tool.
            if (setOn && null != tool && null != this.CurrentPopupControl && tool.OwnerIsRibbonGroup)
            {
                var menuAgent = this.CurrentPopupControl;
                if (!(menuAgent.MenuAgent is RibbonTabMenuAgent) && !(menuAgent.MenuAgent is RibbonAutoHideMenuAgent))
                {
                    if (menuAgent.MenuAgent is RibbonGroupMenuAgent)
                    {
                        if (tool.OwningRibbonGroup != ((RibbonGroupMenuAgent)menuAgent.MenuAgent).Group)
                            return;
                    }
                    else if (menuAgent.MenuAgent == null || menuAgent.MenuAgent.PopupTool != tool)
                    {
                        return;
                    }
                }
            }

            // If the dropdown of a quick access toolbar is up, try not
            // to allow other toolbars to set their tools active.
            //
            if (setOn && tool != null && this.CurrentPopupControl != null &&
                this.ToolbarWithCapture is QuickAccessToolbar &&
                !(this.CurrentPopupControl is BackStageViewControl) &&
                this.CurrentPopupControl.MenuAgent.PopupTool != tool)
            {
                if ( tool.Owner is QuickAccessToolbar )
                    return;

                if ( tool.OwnerIsToolbarInternal &&
                    tool.OwningToolbarInternal.IsBumpedToolsToolbar &&
                    tool.OwningToolbarInternal.MainRootToolbar is QuickAccessToolbar &&
                    this.CurrentPopupControl.MenuAgent.PopupTool != null && 
                    this.CurrentPopupControl.MenuAgent.PopupTool.Owner == tool.Owner )
					return;
            }

            RibbonItem hotTrackingTool = null;
            if ( null != this.CurrentPopupControl )
            {
                RibbonMenuAgentBase ribbonMenuAgent = this.CurrentPopupControl.MenuAgent as RibbonMenuAgentBase;
                if ( null != ribbonMenuAgent )
                    hotTrackingTool = ribbonMenuAgent.ItemWithFocus;
            }
            else if ( this.HasRibbon )
                hotTrackingTool = this.ribbon.ItemWithFocus;


            // While a ribbon item has focus, a tool cannot be deactivated if that item is a tool.
            // Only the focused tool itself can be activated.
            if ( null != hotTrackingTool )
            {
                if ( !setOn && hotTrackingTool.Context is ToolBase )
                    return;

                ToolBase focusTool = hotTrackingTool.Context as ToolBase;
                if ( setOn && ( null == focusTool || focusTool != tool ) )
                    return;
            }

            // Since we can have the same tool appear on 
            // multiple toolbars, we need to close the 
            // popups on the other toolbars before activating
            // since we may activate a tool with a popup.
            //
            if (setOn && tool != null && tool.OwnerIsToolbarInternal)
            {
                if (null != tool.OwningToolbarInternal.MainRootToolbar &&
                    null != tool.OwningToolbarInternal.MainRootToolbar.QuickCustomizeTool &&
                    tool.OwningToolbarInternal.MainRootToolbar.QuickCustomizeTool.IsOpen)
                {
                    MenuItemBase itemToDeactivate = tool.OwningToolbarInternal.MainRootToolbar.QuickCustomizeTool.MenuAgent.GetMenuItemFromTool(tool);

					tool.OwningToolbarInternal.MainRootToolbar.QuickCustomizeTool.MenuAgent.CloseOpenSubmenuTools(itemToDeactivate, true);
                }

                // the same should be done for the application menu footer
                ApplicationMenuFooterToolbar footerToolbar = tool.OwningToolbarInternal as ApplicationMenuFooterToolbar;
                if (footerToolbar != null)
                {
					footerToolbar.ApplicationMenu.MenuAgent.CloseOpenSubmenuTools(null, true);
                }
            }

            if ( null != this.ToolOwnerWithCapture && setOn )
            {
                Object toolOwner = ( null != tool ) ? tool.UltimateOwner : null;
                if ( null != toolOwner &&
                    toolOwner is UltraToolbar &&
                    ( null != ((UltraToolbar)toolOwner).TearawayToolOwner||
                        null != ((UltraToolbar)toolOwner).RootToolbars ) )
                {
                    // don't do anything
                }
                else if (toolOwner is ApplicationMenuFooterToolbar &&
                    this.ToolOwnerWithCapture is ApplicationMenuArea)
                {
                    // don't do anything
                }
                else if (toolOwner is ApplicationMenuArea &&
                    this.ToolOwnerWithCapture is ApplicationMenuArea &&
                    toolOwner != this.ToolOwnerWithCapture)
                {
                    // don't do anything
                }
                else if ( null == toolOwner || false == tool.IsWithinOwner(this.ToolOwnerWithCapture) )
                {
                    // The tool lies outside the capture owner. With
                    // clearToolbarWithCaptureIfNecessary the capture is released and activation
                    // goes on; otherwise the whole request is dropped and the active tool is
                    // unchanged.
                    if (clearToolbarWithCaptureIfNecessary)
                        this.ToolOwnerWithCapture = null;
                    else
                        return;
                }
            }

            if ( setOn )
            {
                // Activating the tool that is already active returns early, so no events are
                // raised twice.
                if ( this.activeTool == tool )
                    return;

                // We only want to fire the event if the tool is not a special tool (i.e. MenuTool,SeparatorTool, etc.).
                //
                if ( null != tool && ! tool.IsSpecialTool )
                {
                    // BeforeToolActivate can be cancelled. Because the old tool is deactivated
                    // further down, a cancel leaves the previous tool active and raises no events
                    // at all.
                    CancelableToolEventArgs e = new CancelableToolEventArgs(tool);
                    this.FireEvent(ToolbarEventIds.BeforeToolActivate, e);
                    if ( e.Cancel )
                        return;
                }
            }
            else if ( null != tool && this.activeTool != tool )
                return;

            // The old tool is deactivated, and its AfterToolDeactivate is raised, before the new
            // tool is assigned. Handlers therefore still see the old tool in activeTool.
            if ( activeTool != null )
            {
                ToolBase oldActiveTool = activeTool;

                activeTool.OnDeactivate();

                // we don't generally send notifications for special tools
                if ( !oldActiveTool.IsSpecialTool )			                
                    FireEvent( ToolbarEventIds.AfterToolDeactivate, new ToolEventArgs( oldActiveTool ) );
            }

            if (setOn)
            {
            	if (null != tool &&
                	tool.OwnerIsToolbarInternal)
            	{
                	this.DropdownCloseupManager.CancelPendingDropdownRequest();
            	}

            	activeTool = tool;

                if (activeTool != null)
                    activeTool.OnActivate();

                // we don't generally send notifications for special tools
                if ( tool != null && !tool.IsSpecialTool )			                
                    FireEvent( ToolbarEventIds.AfterToolActivate, new ToolEventArgs( tool ) );
                
            }
            else
            {
            	activeTool = null;
            }

            // This also runs when deactivating, so the tool's element is dirtied and its hot image
            // is redrawn as the normal image.
            if (null != tool)
            {
                tool.AttachToUnderlyingTool();

                if (tool.OwnerIsMenuInternal)
                {
                    UIElement uiElement = tool.UIElement;

                    if (uiElement != null)
                        uiElement.DirtyChildElements();
                }
                else if (tool.OwnerIsApplicationMenuArea)
                {
                    tool.DirtyOwnerElements();
                }
                else if (tool.OwnerIsToolbarInternal || tool.OwnerIsRibbonGroup)
                {
                    // dirty the owner's ui element so it changes back from the
                    // hot image to the normal image
                    tool.DirtyOwnerElements();
                }
            }

            // Refresh the status bar.
            //
            this.RefreshStatusBar();

            // See if we need to notify the accessibilty clients that the
            // accessibility focus has changed
            //
            this.NotifyAccessibilityFocusChange();
        }

        #endregion InternalSetActiveTool

        #region InternalSetMdiParentManager

        /// <summary>
        /// A non-null manager sets both merge flags, and nothing here clears them again. Null
        /// detaches every tool and each of its instances, then tells the ribbon.
        /// </summary>
        internal void InternalSetMdiParentManager(UltraToolbarsManager mdiParentManager)
        {
            this.mdiParentManager = mdiParentManager;

            if (this.mdiParentManager != null)
            {
                this.hasMdiParentManagerBeenSet = true;
                // Once a merge has occurred, don't clean
                // out the tools collection.
                //
                this.hasBeenMergedAtLeastOnce = true;
            }
            else
            {
                foreach (ToolBase tool in this.Tools)
                {
                    tool.InternalDetach();

                    foreach (ToolBase instance in tool.SharedProps.ToolInstances)
                        instance.InternalDetach();
                }

                if (this.ribbon != null)
                    this.ribbon.OnMdiParentManagerDetached();
            }
        }

        #endregion InternalSetMdiParentManager	
    
        #region InternalSetToolBeingEdited

        internal void InternalSetToolBeingEdited(ToolBase tool)
        {
            this.toolBeingEdited = tool;
        }

        #endregion InternalSetToolBeingEdited	
    
        #region InternalSetToolWithControlHelper

        /// <summary>
        /// Moves the contained control to where the activated instance is shown. Returns that
        /// instance, or null after the root's control has been taken off any parent. An early
        /// return gives toolWithControl and leaves the control where it is.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal ToolBase InternalSetToolWithControlHelper(ToolBase tool, ToolBase rootTool, UltraToolbarsDockArea dockArea)
        {

            // If the root tool is not a control container, there is nothing to reparent
            if (null == rootTool ||
                null == rootTool.Control ||
                rootTool.IsControlContainer == false)
                return null;

            if (tool != null)
            {
                // The tool and the root must share SharedProps, meaning both are instances of the
                // same tool. Otherwise nothing is reparented and null is returned.
                if (tool.SharedProps != rootTool.SharedProps)
                    return null;
            }

            ToolBase toolWithControl;

            // A shared contained control is looked up through the root tool. Otherwise the
            // activated instance must provide it, and with no tool there is nothing to host.
            if (rootTool.IsContainedControlShared)
                toolWithControl = rootTool.ToolWithContainedControl;
            else if (tool != null)
                toolWithControl = tool.ToolWithContainedControl;
            else
                return null;

            ToolBase activatedTool = tool;

            if (activatedTool != null)
            {
                if (activatedTool is TaskPaneTool || activatedTool.UnderlyingTool is TaskPaneTool)
                {
                    UltraTaskPaneToolbar taskPaneToolbar = activatedTool.OwningToolbar as UltraTaskPaneToolbar;

                    if (taskPaneToolbar != null &&
                        taskPaneToolbar.SelectedTaskPaneTool != null &&
                        activatedTool.IsSameLogicalTool(taskPaneToolbar.SelectedTaskPaneTool))
                    {
                        taskPaneToolbar.ReparentPagerControl(dockArea, true);
                        ReparentControl(activatedTool.Control, taskPaneToolbar.PagerContentControl, rootTool);
                    }
                    else
                    {
                        // A task pane tool that is not the selected one hosts nothing, so its
                        // control is detached at the end.
                        activatedTool = null;
                    }
                }
                else
                {
                    UIElement toolElement = activatedTool.UIElement;

                    if (toolElement == null)
                    {
                        // keep the dock area only while its owning menu is opening
                        if (dockArea == null ||
                            dockArea.OwningMenuAgent == null ||
                            !dockArea.OwningMenuAgent.IsOpening)
                            dockArea = null;
                    }
                    else if (dockArea != null)
                    {
                        // The element belongs to another dock area that does not host popup menu
                        // controls, so the control stays where it is.
                        if (toolElement.Control != dockArea && !dockArea.IsControlContainerHostForPopupMenu)
                            return toolWithControl;
                    }
                    else
                    {
                        dockArea = toolElement.Control as UltraToolbarsDockArea;
                    }

                    if (dockArea == null)
                    {
                        activatedTool = null;
                    }
                    else
                    {
                        Point controlLocation =
                            activatedTool.Control == null
                            ? Point.Empty
                            : activatedTool.Control.Location;

                        if (activatedTool.PopupTool is PopupControlContainerToolBase &&
                            activatedTool.Control != null &&
                            !this.IsDesignMode)
                        {
                            // controls on the back stage are moved out of the visible area
                            if (activatedTool.IsOnBackStage)
                                controlLocation = new Point(-10000, -10000);
                            else
                                controlLocation = Point.Empty;
                        }
                        else if (activatedTool is ControlContainerTool && activatedTool.IsVertical)
                        {
                            // vertical control container tools need to be outside the visible area
                            controlLocation = new Point(-10000, -10000);
                        }

                        ReparentControl(activatedTool.Control, dockArea, rootTool, controlLocation);

                        if (null != toolElement)
                        {
                            // The element is redrawn when the control moves to a different
                            // instance, or when the tool is a ControlContainerTool.
                            if (activatedTool != toolWithControl ||
                                activatedTool is ControlContainerTool)
                                toolElement.DirtyChildElements();
                        }
                    }
                }
            }

            // No instance took the control, so the root's control is removed from any parent.
            if (activatedTool == null)
                ReparentControl(rootTool.Control, null, rootTool);

            return activatedTool;
        }

        #endregion // InternalSetToolWithControlHelper	
    
        #region IsCustomizeOptionEnabled
		
        /// <summary>
        /// Design mode enables every option, and EnforceOffice2007Resolution disables every option.
        /// Otherwise all bits in option must be set: for a combined option of two flags, having
        /// only one of them gives false.
        /// </summary>
        internal bool IsCustomizeOptionEnabled(RuntimeCustomizationOptions option)
        {
            if (this.IsDesignMode)
				return true;

            if (this.EnforceOffice2007Resolution)
                return false;

            return ((this.runtimeCustomizationOptions & option) == option);
        }
	    #endregion //IsCustomizeOptionEnabled	
    
        #region IsDesignMode

        internal bool IsDesignMode
        {
            get { return this.DesignMode; }
        }
        #endregion //IsDesignMode	
    
        #region IsFormActiveInternal

        /// <summary>
        /// Reading this property has a side effect. When the result differs from the last value
        /// read, it is stored and FormActivationChanged is raised from inside the getter.
        /// </summary>
        internal bool IsFormActiveInternal
        {
            get
            {
                bool isFormActive = this.IsFormActive;

                if (this.lastIsFormActive != isFormActive)
                {
                    this.lastIsFormActive = isFormActive;

                    EventHandler evt = (EventHandler)this.Events[UltraToolbarsManager.EVENT_FORMACTIVATIONCHANGED];

                    if (null != evt)
                        evt(this, EventArgs.Empty);
                }

                return isFormActive;
            }
        }
        #endregion //IsFormActiveInternal	
    
        #region IsFormActive

        protected virtual bool IsFormActive
        {
            get
            {
                System.Windows.Forms.Form foundForm = this.FindForm();
                // Without a hosting Form, the WPF window containing dockWithinContainer decides.
                if (foundForm != null)
                    return Utilities.IsFormOrOwnedFormActive(foundForm, this.floatingWindows);
                else
                    return WPFInteropUtilities.IsControlOnActiveWpfWindow(this.dockWithinContainer, true);
                
            }
        }

        /// <summary>
        /// Order of checks: no active form or no form gives false; the form being the active form
        /// gives true; a form whose top level is not the active form gives false. After that the
        /// parent chain is walked.
        /// </summary>
        private static bool IsFormActiveHelper(System.Windows.Forms.Form form)
        {

            try
            {
                UIPermission userInterfacePermission = new UIPermission(
                    UIPermissionWindow.AllWindows);

                if (Utilities.CanAssert)
                    userInterfacePermission.Assert();

                System.Windows.Forms.Form activeForm = ToolbarsManagerUtilities.ActiveForm;

                if (activeForm == null)
                {
                    return false;
                }
                else if (form == null)
                {
                    return false;
                }
                else if (form == activeForm)
                {
                    return true;
                }
                else if (form.TopLevelControl != activeForm)
                {
                    return false;
                }

                // Check up the parent chain to see if we
                // hit the ActiveMdiChild.
                //
                System.Windows.Forms.Form activeMdiChild =
                    activeForm.IsMdiContainer ? activeForm.ActiveMdiChild : null;

                Control currCtrl = form;
                // Reaching the active MDI child, or a control whose parent is the active form,
                // gives true. Meeting any other MDI child first gives false.
                while (currCtrl != null)
                {
                    if (currCtrl == activeMdiChild)
                        return true;

                    if (currCtrl is System.Windows.Forms.Form &&
                        ((System.Windows.Forms.Form)currCtrl).IsMdiChild &&
                        currCtrl != activeMdiChild)
                    {
                        return false;
                    }

                    if (currCtrl.Parent == activeForm)
                        return true;
                    
                    currCtrl = currCtrl.Parent;
                }

                return false;
            }
            catch (Exception)
            {
                // The Assert may throw a SecurityException in some
                // hosting scenarios; treat the form as inactive.

                return false;
            }
        }

        #endregion //IsFormActive	
    
        #region IsNotifyIconOwnerFormActive

        // Returns true if the active form, or one of its owners, is a notify icon owner form.
        internal static bool IsNotifyIconOwnerFormActive
        {
            get
            {
                // Any failure, including one from the Assert, gives false.
                try
                {
                    UIPermission userInterfacePermission = new UIPermission(UIPermissionWindow.AllWindows);

                    if (Utilities.CanAssert)
                        userInterfacePermission.Assert();

                    System.Windows.Forms.Form form = System.Windows.Forms.Form.ActiveForm;

                    // Walks the owner chain from the active form, so an owned form of a notify
                    // icon owner form also counts.
                    while (form != null)
                    {
                        if (form is NotifyIconOwnerForm)
                            return true;

                        form = form.Owner;
                    }
                }
                catch (Exception)
                {
                }

                return false;
            }
        }
        #endregion //IsNotifyIconOwnerFormActive	
    
        #region IsSharedToolEditor

        internal bool IsSharedToolEditor(EmbeddableEditorBase editor)
        {

            if (editor == this.textEditor ||
                editor == this.editorWithCombo ||
                editor == this.fontEditor)
                return true;
            else
                return false;
        }

        #endregion IsSharedToolEditor	
    
        #region IsTaskPaneToolbarActive

        /// <summary>
        /// The task pane counts as active only when all of these hold: it is visible, Enter was
        /// invoked for its content control, nothing is in edit mode, it is the last active task
        /// pane, and its form is active.
        /// </summary>
        internal bool IsTaskPaneToolbarActive(UltraTaskPaneToolbar toolbar)
        {
            if (toolbar == null || !toolbar.VisibleResolved)
                return false;

            if (!toolbar.WasEnterInvokedForContentControl)
                return false;

            if (this.IsInEditMode)
                return false;

            if (toolbar != this.LastActiveTaskPane)
                return false;

            return this.IsToolbarFormActiveHelper(toolbar);
        }
        #endregion IsTaskPaneToolbarActive	
    
        #region IsToolbarBeingDragged
		
        /// <summary>
        /// Returns true if the specified toolbar is being dragged (read-only).
        /// </summary>
        internal bool IsToolbarBeingDragged(UltraToolbarBase toolbar)
        {
            if (this.toolbarBeingDragged != null)
                return this.toolbarBeingDragged == toolbar;

            return false;
        }

        /// <summary>
        /// Returns true if a toolbar is currently being dragged (read-only)
        /// </summary>
        internal bool IsToolbarBeingDragged()
        {
            return (this.toolbarBeingDragged != null);
        }
        #endregion //IsToolbarBeingDragged	
    
        #region IsToolbarFormActiveHelper

        private bool IsToolbarFormActiveHelper(UltraToolbar toolbar)
        {
            // if the toolbar is floating then use its floating window's parent form
            System.Windows.Forms.Control parentCtrl;

            // A floating toolbar is judged by its floating window, and a docked one by
            // dockWithinContainer.
            if (toolbar.DockedPosition == DockedPosition.Floating)
                parentCtrl = this.GetFloatingWindow(toolbar);
            else
                parentCtrl = this.dockWithinContainer;

            return this.IsControlOnActiveForm(parentCtrl);
        }

        #endregion //IsToolbarFormActiveHelper	
    
        #region IsToolExitingEditMode

        internal bool IsToolExitingEditMode
        {
            get { return this.isToolExitingEditMode; }
            set { this.isToolExitingEditMode = value; }
        }
        #endregion //IsToolExitingEditMode

        #region IsTearawayBeingDragged
		
        /// <summary>
        /// Used to determine whether a specified tearaway or dropdown ToolBase is being dragged
        /// </summary>
        internal bool IsTearawayBeingDragged(TearawayToolBase tearaway)
        {
            if (this.tearawayBeingDragged != null)
                return this.tearawayBeingDragged == tearaway;

            return false;
        }
        /// <summary>
        /// Returns true if a tearaway or dropdown, ToolBase is currently being dragged
        /// </summary>
        internal bool IsTearawayBeingDragged()
        {
            return (this.tearawayBeingDragged != null);
        }
        #endregion //IsTearawayBeingDragged	
    
        #region IsToolBeingDragged
		
        /// <summary>
        /// Used to determine whether a ToolBase inside an UltaToolbarBase is being dragged
        /// </summary>
		internal bool IsToolBeingDragged()
		{
            return (this.toolBeingDragged != null);
		}
        
        /// <summary>
        /// Used to determine whether a specified ToolBase inside an UltaToolbarBase is being dragged
        /// </summary>
        internal bool IsToolBeingDragged(ToolBase tool)
		{
            if (this.toolBeingDragged != null)
                return this.toolBeingDragged == tool;

            return false;
        }
        #endregion //IsToolBeingDragged	
    
        #region LightenColor

        internal static Color LightenColor(Color color)
        {

            return UltraToolbarsManager.LightenColor(color, 5);
        }

        /// <summary>
        /// Each channel is raised by amount and capped at 255, and alpha is kept. For example,
        /// (250, 100, 0) with amount 5 gives (255, 105, 5).
        /// </summary>
        internal static Color LightenColor(Color color, int amount)
        {
            return Color.FromArgb(
                                color.A,
                                Math.Min(color.R + amount, 255),
                                Math.Min(color.G + amount, 255),
                                Math.Min(color.B + amount, 255));
        }
        #endregion	//LightenColor

        #region MeasureString

        /// <summary>
        /// Measures the string with common graphics, font, and appearance settings used for UltraWinToolbars controls.
        /// </summary>
        /// <param name="appearance">The <see cref="AppearanceData"/> that dictates the rendering characteristics</param>
        /// <param name="font">The Font object in which to measure the string (unless otherwise rendered by the override.)</param>
        /// <param name="stringToMeasure">The actual string to measure</param>
        /// <returns>The workable size for the rendering the string in the appropriate font</returns>
        internal Size MeasureString(ref AppearanceData appearance, Font font, string stringToMeasure)
        {
            return this.MeasureString(ref appearance, font, stringToMeasure, false, System.Drawing.Text.HotkeyPrefix.Show);
        }

        /// <summary>
        /// Measures the string with common graphics, font, and appearance settings used for UltraWinToolbars controls.
        /// </summary>
        /// <param name="appearance">The <see cref="AppearanceData"/> that dictates the rendering characteristics</param>
        /// <param name="font">The Font object in which to measure the string (unless otherwise rendered by the override.)</param>
        /// <param name="stringToMeasure">The actual string to measure</param>
        /// <param name="isVertical">True if text is rendered vertically.</param>
        /// <param name="hotkeyPrefix">Whether the ampersand character is interpreted as a hotkey prefix.</param>
        /// <returns>The workable size for the rendering the string in the appropriate font</returns>
        internal Size MeasureString(ref AppearanceData appearance, Font font, string stringToMeasure, bool isVertical, HotkeyPrefix hotkeyPrefix)
        {
            return this.MeasureString(ref appearance, font, stringToMeasure, isVertical, hotkeyPrefix, null, null); 
        }

        internal Size MeasureString(ref AppearanceData appearance, Font font, string stringToMeasure, bool isVertical, HotkeyPrefix hotkeyPrefix, ToolBase tool,
            System.Drawing.StringFormat format = null)
        {
            // The cached graphics must be released once measuring is done, as below.
            Graphics graphics = DrawUtility.GetCachedGraphics(this.DockWithinContainer);			
            bool fontCreated = false;
            
            // The font falls back to Control.DefaultFont when there is no container, and to
            // MenuFont otherwise. A font created from the appearance replaces it and is disposed
            // at the end.
            Font localFont = (null != font) 
                ? font 
                : ( null == this.DockWithinContainer ) ? Control.DefaultFont : this.MenuFont;

            Font appearanceFont = appearance.CreateFont( localFont );

            if (appearanceFont != null)
            {
                localFont = appearanceFont;
                fontCreated = true;
            }

            if ( null == format )
                format = new StringFormat();

            format.HotkeyPrefix = hotkeyPrefix;

            // Large ribbon buttons have their text wrapped into 
            // multiple lines. This affects the measurement. 
            bool hasLargeButtonStyle =
                tool != null &&
                tool.IsLargeRibbonTool;

            Size rectSize;
            if (!hasLargeButtonStyle)
            {
                GdiDrawStringFlags localGdiDrawStringFlags = this.GdiDrawStringFlags;

                if (isVertical)
                    localGdiDrawStringFlags |= GdiDrawStringFlags.DirectionVertical;

                rectSize = Size.Ceiling(DrawUtility.MeasureString(
                    graphics,
                    stringToMeasure,
                    localFont,
                    10000,
                    format,
                    localGdiDrawStringFlags));
            }
            else
            {
                PopupToolBase popupTool = tool as PopupToolBase;
                Size globalArrowSize =
                    popupTool == null
                    ? Size.Empty
                    : this.GetArrowBitmap(ArrowUIElement.ArrowOrientation.Down, popupTool.ArrowSize).Size;

                // Large ribbon tools are measured through a new text cache stored on the tool,
                // replacing any earlier one. The arrow size is taken into account only for popup
                // tools.
                tool.LargeRibbonButtonTextInfo = new ToolBase.LargeRibbonButtonTextInfoCache(tool, graphics, localFont, globalArrowSize, this.GdiDrawStringFlags);

                
                rectSize = tool.LargeRibbonButtonTextInfo.TotalTextSize;
            }

            // Ensure that there is enough space to fit the ellipses. 
            // --------------------------------------------------
            rectSize.Width += 3;

            // Worked example: a bold text measured at 40 pixels wide returns 50, that is 40 + 3 +
            // 7; non-bold text returns 43.
            if ( localFont.Bold )
                rectSize.Width += 7;
            // --------------------------------------------------

            DrawUtility.ReleaseCachedGraphics(graphics);

            // The format is always disposed here, including one passed in by the caller. A caller
            // must not use its StringFormat again after this call.
            format.Dispose();

            if (fontCreated)
                localFont.Dispose();

            return rectSize;
        }
        #endregion MeasureString	
    
        #region NotifyAccessibilityFocusChange

        internal void NotifyAccessibilityFocusChange()
        {
            // we don't need to notify these guys if there is no focused
            // accessible object
            if (!this.HasFocusedAccessibleObject())
                return;

            this.NotifyAccessibilityClients(AccessibleEvents.Focus);
        }
        #endregion //NotifyAccessibilityFocusChange	
    
        #region NotifyAccessibilityClients

        internal void NotifyAccessibilityClients(AccessibleEvents eventID)
        {
            if (dockAreas != null)
            {
                for (int i = 0; i < this.dockAreas.Length; i++)
                {
                    UltraToolbarsDockArea dockArea = this.dockAreas[i];

                    // Only dock areas at the top are notified, using their toolbar count.
                    if (dockArea != null && dockArea.DockedPosition == DockedPosition.Top)
                    {
                        dockArea.AccessibilityNotifyClientsInternal(eventID, dockArea.ToolbarCount);
                    }
                }
            }
        }
        #endregion //NotifyAccessibilityClients

        #region OnCustomizeDialogMouseDown

        internal void OnCustomizeDialogMouseDown(MouseEventArgs e)
        {
        }
        #endregion	//OnCustomizeDialogMouseDown

        #region OnCustomizeDialogMouseMove

        internal void OnCustomizeDialogMouseMove(MouseEventArgs e)
        {
            // Only one kind of drag is handled per event, in this order: tool drag, tool resize,
            // toolbar drag.
            if (this.toolBeingDragged != null)
                this.OnDragToolMove();
            else if (this.toolBeingResized != null)
                this.OnResizeToolMove();
            else if (this.toolbarBeingDragged != null)
                this.OnDragToolbarMove();
        }
        #endregion	//OnCustomizeDialogMouseMove

        #region OnCustomizeDialogMouseUp

        internal void OnCustomizeDialogMouseUp(MouseEventArgs e)
        {
            if (this.toolBeingDragged != null)
                this.OnDragToolEnd();
            else if (this.toolBeingResized != null)
                this.OnResizeToolEnd();
            else if (this.toolbarBeingDragged != null)
                this.OnDragToolbarEnd();
        }
        #endregion //OnCustomizeDialogMouseUp	
    
        #region OnDragTearawayBegin

        /// <summary>
        /// Called by a tearaway or dropdown, <see cref="TearawayToolBase"/>, when the user starts dragging it.
        /// </summary>
        internal void OnDragTearawayBegin(TearawayToolBase tearaway, Point tearawayDragOffset, Rectangle tearawayDragThreshholdRect)
        {
            // Saved so that OnDragTearawayEnd can restore the capture owner if the toolbar is not
            // torn off.
            this.holdToolbarWithCapture = this.ToolbarWithCapture;

            this.toolOwnerWithCapture = null;

            // we also need to get out of edit mode if the toolbar itself isn't going to get the 
            // capture (i.e. if the toolbar is owned by the menubar).
            //
            this.InternalSetActiveTool(null, true, true);

            this.tearawayDragOffset = tearawayDragOffset;
            this.tearawayBeingDragged = tearaway;
            this.tearawayCapturePoint = Control.MousePosition;
            this.tearawayDragThreshholdRect = tearawayDragThreshholdRect;
            // The drag stays pending until the cursor leaves tearawayDragThreshholdRect; until
            // then the toolbar is not floated.
            this.tearawayDragIsPending = true;

			// Prevent the tearaway toolbar from automatically closing up when the user
			// clicks on it during the drag operation.
			DropDownManager.SuspendAutoCloseUp();

			// A StartDrag here is paired with an EndDrag in OnDragTearawayEnd, just as
			// SuspendAutoCloseUp is paired with ResumeAutoCloseUp.
			this.FireEvent(ToolbarEventIds.ToolbarModified, new ToolbarModifiedEventArgs(tearaway.TearawayToolbar, ToolbarChangeType.StartDrag));

			// Tell the CustomizeDialog that a tearaway toolbar is being dragged.
            if ( this.Customizing && null != this.CustomizeDialog )
                this.CustomizeDialog.DragItemStart(DragItemType.TearawayToolbar);

            this.HideToolTip(false);
		}
        #endregion //OnDragTearawayBegin	
    
        #region OnDragTearawayMove

        /// <summary>
        /// Called by a tearaway or dropdown <see cref="TearawayToolBase"/> while it is being dragged (MouseMove).
        /// </summary>
        internal void OnDragTearawayMove()
        {
            Point cursorPos = Point.Empty;

            if (this.tearawayBeingDragged == null)
                return;

            Point currentPoint = Control.MousePosition;

            // An unchanged cursor position since the capture point is ignored, so a click without
            // movement never starts a drag.
            if (currentPoint == this.tearawayCapturePoint)
                return;

            // is the drag pending?
            if (this.tearawayDragIsPending)
            {
                // has the threshhold been exceeded?
                if (!this.tearawayDragThreshholdRect.Contains(currentPoint))
                {
                    // drag operation starting
                    this.tearawayDragIsPending = false;

                    // We should hide the tool tip when the drag operation starts.
                    this.HideToolTip();

                    // set the location of the toolbar to match the tearaway location
                    UltraToolbar toolbar = this.tearawayBeingDragged.TearawayToolbar;

					// The toolbar is floated before GetFloatingWindow is used for it just below.
					if(!toolbar.VisibleResolved || toolbar.DockedPosition != DockedPosition.Floating)
						toolbar.SetDockedPosition(DockedPosition.Floating);
				
                    // calc the toolbar position relative to the cursor
                    cursorPos = currentPoint;
                    // The window keeps the grab offset. For example, cursor (300, 200) with offset
                    // (12, 5) places the floating window at (288, 195).
                    cursorPos.Offset(-this.tearawayDragOffset.X, -this.tearawayDragOffset.Y);

                    this.GetFloatingWindow(toolbar).Location = cursorPos;

                    // set it's visibility to yes if needed
                    if (!toolbar.VisibleResolved)
                        toolbar.Visible = true;

                    // also, tell the dropdown to go away - the toolbar is visible now...
                    this.tearawayBeingDragged.MenuAgent.HideDropDown();

                    // Reparent all the contained controls from the 
                    // DockArea to the floating window
                    //
                    UltraToolbarsDockArea area = this.GetToolbarDockArea(toolbar);

                    if (null != area)
                        area.ReparentContainedControls(toolbar, true);
                }

                return;
            }
            else
            {
				// Moving back inside the threshold rectangle puts the toolbar back into its
				// dropdown and re-arms the pending state. The next exit from the rectangle tears
				// it off again.
				if (this.tearawayBeingDragged.OwnerIsMenuInternal ||
					this.tearawayBeingDragged.OwnerIsApplicationMenuArea || this.tearawayBeingDragged.OwnerIsToolbarInternal)
				{
		            // Has the mouse moved inside the threshhold of the original position?
		            // If so, put it back in the dropdown
		            //
		            if ( this.tearawayDragThreshholdRect.Contains( currentPoint ) )
		            {
		                UltraToolbar toolbar = this.tearawayBeingDragged.TearawayToolbar;

		                // Set this member varaible to avoid activation
		                // from messing up the unhide process.
		                //
		                this.isUnhidingTearawayDropdown = true;
		                // While isUnhidingTearawayDropdown is set, InternalSetActiveTool refuses
		                // every activation. The finally block clears it even if unhiding throws,
		                // so later activations are not blocked for good.
		                try
		                {
			            // hide the toolbar - we're in a dropdown again...
			            this.ActivateFormInternal();
		                    toolbar.Visible = false;
		                    this.tearawayBeingDragged.MenuAgent.UnHideDropDown();
		                }
		                finally
		                {
		                    this.isUnhidingTearawayDropdown = false;
		                }

		                this.tearawayDragIsPending = true;

		                return;
		            }
				}
            }

            cursorPos = currentPoint;
            cursorPos.Offset( -this.tearawayDragOffset.X, -this.tearawayDragOffset.Y );

            this.GetFloatingWindow( this.tearawayBeingDragged.TearawayToolbar ).Location = cursorPos;
        }

        #endregion // OnDragTearawayMove

        #region OnDragTearawayEnd

        /// <summary>
        /// Called by a tearaway or dropdown <see cref="TearawayToolBase"/> when it has been dragged and the mouse button has come up.
        /// </summary>
        internal void OnDragTearawayEnd()
        {
            // Expects a tearaway drag in progress: tearawayBeingDragged must be non-null, since it
            // is dereferenced right away.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

			// Now that the drag has ended, let the tearaway/dropdown toolbar close up again when
			// the user clicks it.
			DropDownManager.ResumeAutoCloseUp();

			this.FireEvent(ToolbarEventIds.ToolbarModified, new ToolbarModifiedEventArgs(this.tearawayBeingDragged.TearawayToolbar, ToolbarChangeType.EndDrag));

			// If the dropdown is hidden, the toolbar has been torn off,
			// so shut down any open dropdowns.
            if ( this.tearawayBeingDragged.MenuAgent.IsDropDownHidden )
			{
				this.PopupManager.CloseAllPopups(true);

				this.toolOwnerWithCapture = null;
			}
			else
			{
				// the mouse button up may not have been
				// processed by the pop-up so be sure
				// to re-establish the mouse capture
				// if there is a toolbar with capture.
				//
				this.toolOwnerWithCapture = this.holdToolbarWithCapture;

				if (this.tearawayBeingDragged.MenuAgent.PopupControl != null && this.tearawayBeingDragged.MenuAgent.PopupControl.IsHandleCreated)
					this.tearawayBeingDragged.MenuAgent.PopupControl.Invalidate();
			}

			// Save the dock position and floating state if this belongs to a toolbar.
			//
			if (this.tearawayBeingDragged.OwnerIsToolbarInternal)
				this.tearawayBeingDragged.OwningToolbarInternal.SaveDockedPosition();

			// Cleared only after the steps above, which still read the tearaway.
			this.tearawayBeingDragged = null;

			// Tell the CustomizeDialog that the drag has ended.
			if ( this.Customizing && null != this.CustomizeDialog )
                this.CustomizeDialog.DragItemEnd(DragItemType.TearawayToolbar);
        }
        #endregion //OnDragTearawayEnd	
    
        #region OnDragToolBegin

        /// <summary>
        /// Called by a tool, ToolBase, that is being dragged on a toolbar or the ToolbarsCustomizeDialog.
        /// </summary>
        internal void OnDragToolBegin(ToolBase tool)
        {
            // Tool dragging needs the customize dialog. Without it the call does nothing.
            if (null == this.customizeDialog)
                return;

            // Guards against re-entry while a begin is already running, for example through
            // SetCustomizeDialogCapture or OnDragToolEnd. The flag is reset in the finally block,
            // so an early return or an exception never leaves it set.
            if ( this.inOnDragToolBegin )
                return;

            try
            {
                this.inOnDragToolBegin = true;

                // Capture is taken even when tool is null or sits on a bumped tools toolbar, in
                // which case no drag is recorded.
                this.SetCustomizeDialogCapture(true);

                // Tools on a bumped tools toolbar are kept in sync from the
                // main root toolbar, so they are not dragged directly.
                //
                if (tool != null && (!tool.OwnerIsToolbarInternal || !tool.OwningToolbarInternal.IsBumpedToolsToolbar))
                {
                    // If a drag is already pending for this tool, don't kill it.
                    //
                    if (this.toolDragIsPending && tool == this.toolBeingDragged)
                        return;

                    // Only one tool is dragged at a time. A drag of another tool is ended before
                    // the new one starts.
                    if (null != this.toolBeingDragged)
                        this.OnDragToolEnd();

                    this.toolBeingDragged = tool;
                    // The capture point is where the drag started; mouse moves are compared
                    // against it.
                    this.toolCapturePoint = Control.MousePosition;
                    this.toolDragIsPending = true;

                    this.UpdateToolDragPointInfo(Control.MousePosition);
                }
            }
            finally
            {
                this.inOnDragToolBegin = false;
            }
        }
        #endregion //OnDragToolBegin	
    }
    #endregion // UltraToolbarsManager Class
}
