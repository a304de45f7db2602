/*
 * Partial-class members of the toolbars manager that find a tool's root toolbar, choose the first
 * tool to activate from the keyboard, report whether a focused accessible object exists, subscribe
 * to designer, form, MDI, editor and owned-form events, and install settings loaded by a streamer.
 * The Hook methods each clear the previous subscription through the matching Unhook call and then
 * record the newly hooked object in a field, so only one container, MDI child, MDI parent or
 * end-init form is tracked at a time. InitializeFrom swaps in a streamer's sub-objects.
 * HookupDeserializedObjects then points those objects back at the manager before toolbars return
 * to their dock areas.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Configuration;
using System.Drawing.Design;
using System.IO.Compression;
using System.Reflection;
using System.Security;
using System.Security.Cryptography;
using System.Security.Policy;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Linq;

using Infragistics.Win.AppStyling;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.CalcEngine;
using Infragistics.Win.AppStyling.Definitions;
using Infragistics.Win.AppStyling.Runtime;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinToolbars.Design;
using Infragistics.Shared.Serialization;
using Infragistics.Win.Notifications;
using System.Linq.Expressions;



namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// A non-visible component that can be embedded in an application. It manages toolbars, including structure and layout. 
    /// </summary>
    public partial class UltraToolbarsManager : UltraComponentControlManagerBase, IUltraLicensedComponent, ISupportInitialize, IToolsCollectionOwner, IExtenderProvider, IMessageFilter, IImageListProvider, IPopupItemProvider, IToolbarsManager, ICodeDomSerializableEX, ICodeDomSerializable, IValidatorClient, IPersistComponentSettings, IHandleUserPreferenceChanged, INotificationBadgeSettingsOwner
    {
        /// <summary>
        /// Finds the root toolbar for the specified tool.
        /// </summary>
        /// <param name="tool">Tool for which to retrieve a root toolbar.</param>
        /// <returns>A root toolbar of a tool.</returns>
        UltraToolbarBase GetRootToolbar(ToolBase tool)
        {
            // A null tool has no root, so recursion that reaches a missing owner ends here with
            // null.
            if (tool == null)
                return null;

            // A tool on a menu takes the root of the menu tool that owns it. For example, a button
            // inside a popup menu placed on a docked toolbar recurses once with the PopupMenuTool,
            // which is owned by that toolbar and so yields it.
            if (tool.OwnerIsMenu)
                return this.GetRootToolbar(tool.OwningMenu);

            // A torn-away popup toolbar still belongs to the menu tool it was torn from, so the
            // search continues from that tool's own placement.
            if (tool.OwnerIsToolbar &&
                tool.OwningToolbar.ToolbarType == ToolbarType.Popup &&
                tool.OwningToolbar.TearawayToolOwner != null)
                return this.GetRootToolbar(tool.OwningToolbar.TearawayToolOwner);

            // A toolbar that sits inside a task pane toolbar is reported as the task pane toolbar
            // itself, which is tested before the plain owning toolbar so the outer container wins.
            if (tool.OwnerIsToolbar &&
                tool.OwningToolbar.OwningTaskPaneToolbar != null)
                return tool.OwningToolbar.OwningTaskPaneToolbar;

            // Only the internal owner is consulted when none of the above matched; a tool with no
            // owning toolbar at all falls through to null.
            if (tool.OwnerIsToolbarInternal)
                return tool.OwningToolbarInternal;

            return null;
        }

        /// <summary>
        /// Populates the specified collection with all direct and child controls that are UltraToolbars.
        /// <see cref="Infragistics.Win.UltraWinToolbars.ToolbarsManagerUtilities.AccessibleControls"/>
        /// </summary>
        /// <param name="toolbars">The collection of toolbars to populate with toolbar controls.</param>
        /// <param name="controls">The collection of controls to enumerate.</param>
        /// <remarks>
        /// This method is similar to ToolbarsManagerUtilities.AccessibleControls except that it only retrieves toolbars.
        /// </remarks>
        private void GetToolbarControls(List<System.Windows.Forms.ToolBar> toolbars, Control.ControlCollection controls)
        {
            // Walks the tree depth first and appends to the caller's list without clearing it, so
            // repeated calls with the same list accumulate entries.
            foreach (Control control in controls)
            {
                System.Windows.Forms.ToolBar toolbar = control as System.Windows.Forms.ToolBar;

                if (toolbar != null)
                    toolbars.Add(toolbar);

                // Children are searched even when the control itself is a ToolBar, so nested
                // ToolBar controls at any depth are collected.
                if (control.Controls.Count > 0)
                    this.GetToolbarControls(toolbars, control.Controls);
            }
        }

        /// <summary>
        /// Returns the tool that we will attempt to activate when the first time the F10 is pressed.
        /// </summary>
        /// <param name="owningToolbar">An <see cref="UltraToolbar"/> that owns the returned tool.</param>
        /// <returns>The tool that we will attempt to activate when the first time the F10 is pressed.</returns>
        private ToolBase GetToolbarToolToActivate(out UltraToolbar owningToolbar)
        {
            // The search runs in a fixed order: the main menu bar, then the dock areas Top, Right,
            // Bottom and Left, then the floating windows. The first tool found wins, and the
            // owning toolbar is returned through the out parameter.
            owningToolbar = this.MainMenuBar;

            // First try the main menu bar.
            if (owningToolbar != null)
            {
                ToolBase tool = owningToolbar.Tools.GetNextTool(null, true, true, false, false);

                // A system menu tool at the start of the main menu bar is passed over in favour of
                // the tool after it. When nothing follows it, the system menu tool itself is still
                // returned by the check below.
                if (tool is SystemMenuTool)
                {
                    ToolBase subsequentTool = owningToolbar.Tools.GetNextTool(tool, true, true, false, false);

                    if (subsequentTool != null)
                        return subsequentTool;
                }

                if (tool != null)
                    return tool;
            }

            // Next, try the toolbars in the main dock areas.
            foreach (DockedPosition position in new DockedPosition[]{ DockedPosition.Top, DockedPosition.Right, DockedPosition.Bottom, DockedPosition.Left } )
            {
                // The overload resets owningToolbar to null before searching, so after an empty
                // dock area the out value no longer points at the main menu bar.
                ToolBase tool = GetToolbarToolToActivate(this.GetValidDockArea(position), out owningToolbar);

                if (tool != null)
                    return tool;
            }

            // Now the floating toolbars.
            if (this.floatingWindows == null)
                return null;

            // Floating toolbars are tried in the collection's enumeration order once no main menu
            // or docked toolbar produced a tool.
            foreach (FloatingToolbarWindowBase floatingWindow in this.floatingWindows)
            {
                owningToolbar = floatingWindow.Toolbar;
                ToolBase tool = owningToolbar.Tools.GetNextTool(null, true, true, false, false);

                if (!(tool is SystemMenuTool))
                    return tool;
            }

            return null;
        }

        /// <summary>
        /// Returns the tool in the dockArea that we will attempt to activate when the first time the F10 is pressed.
        /// </summary>
        /// <param name="dockArea">The <see cref="UltraToolbarsDockArea"/> to retrieve a tool from.</param>
        /// <param name="owningToolbar">An <see cref="UltraToolbar"/> that owns the returned tool.</param>
        /// <returns>The tool that we will attempt to activate when the first time the F10 is pressed.</returns>
        private ToolBase GetToolbarToolToActivate(UltraToolbarsDockArea dockArea, out UltraToolbar owningToolbar)
        {
            // Cleared first so that every early return leaves the out parameter null rather than
            // holding a stale toolbar.
            owningToolbar = null;

            if ( dockArea == null )
                return null;

            List<DockRow> dockRows = dockArea.DockRows;

            if (dockRows == null ||
                dockRows.Count == 0)
                return null;

            // Since the dock area is valid we should always have a row.
            //
            foreach (DockRow dockRow in dockRows)
            {
                // Only UltraToolbar instances are considered; other UltraToolbarBase kinds in a
                // row are skipped because the cast yields null.
                foreach (UltraToolbarBase toolbar in dockRow.Toolbars)
                {
                    owningToolbar = toolbar as UltraToolbar;

                    if (owningToolbar != null)
                    {
                        // A first tool that is a SystemMenuTool makes the search move on to the
                        // next toolbar in the row instead of returning it.
                        ToolBase tool = owningToolbar.Tools.GetNextTool(null, true, true, false, false);

                        if (!(tool is SystemMenuTool))
                            return tool;
                    }
                }

                return null;
            }

            return null;
        }

        internal bool HasFocusedAccessibleObject()
        {
            // Nothing can hold accessible focus while the manager's form is inactive, so every
            // later check is skipped.
            if (!this.IsFormActiveInternal)
                return false;

            ToolBase activeTool = this.ActiveTool;
            // An embedded editor in edit mode owns the keyboard focus, which counts as a focused
            // accessible object.
            if (activeTool != null && activeTool.Editor != null && activeTool.Editor.IsInEditMode)
                return true;

            // When the toolbar list menu is open, a highlighted item in it counts as focused. With
            // no highlighted item, the search continues to the popup checks.
            if (this.IsToolbarListMenuAgentOpen)
            {
                MenuItemBase activeItem = this.ToolbarListMenuAgent.ActiveMenuItem;
                if (null != activeItem)
                    return true;
            }

            PopupControlBase popupControl = this.CurrentPopupControl;
            if (popupControl != null)
            {
                MenuAgentBase popupMenuAgent = popupControl.MenuAgent;
                if (popupMenuAgent != null)
                {
                    MenuItemBase activeItem = popupMenuAgent.ActiveMenuItem;

                    if (activeItem != null)
                    {
                        // A gallery item counts as focused only when the gallery has an active
                        // item or its filter bar is active. Any other active menu item counts at
                        // once.
                        GalleryToolMenuItem galleryMenuItem = activeItem as GalleryToolMenuItem;
                        if (galleryMenuItem != null)
                            return galleryMenuItem.GalleryTool.ActiveItem != null || galleryMenuItem.GalleryTool.IsFilterBarActive;
                        
                        return true;
                    }

                    // With no active menu item in a ribbon popup, the answer is settled here by
                    // whether the ribbon's focused item exposes an accessible object. A false
                    // result therefore also skips the ribbon, capture and active-tool checks
                    // below.
                    RibbonMenuAgentBase ribbonMenuAgent = popupMenuAgent as RibbonMenuAgentBase;
                    if (ribbonMenuAgent != null)
                        return (ribbonMenuAgent.ItemWithFocus != null) ? (ribbonMenuAgent.ItemWithFocus.AccessibleObject != null) : false;
                }
            }

            // Keyboard navigation on the ribbon itself is judged the same way, by whether the
            // ribbon's focused item has an accessible object.
            if (this.ObjectWithFocus is Infragistics.Win.UltraWinToolbars.Ribbon)
                return (this.Ribbon.ItemWithFocus != null) ? (this.Ribbon.ItemWithFocus.AccessibleObject != null) : false;

            // Without a tool owner holding capture, no tool can have focus, so the active tool is
            // not consulted.
            if(null == this.ToolOwnerWithCapture)
                return false;

            // ActiveTool is read again because the earlier value was only used for the edit-mode
            // test.
            activeTool = this.ActiveTool;
            if (null != activeTool && activeTool.HasFocus)
                return true;

            return false;
        }

        void HookComponentChangeService()
        {
            // The flag keeps the five handlers from being added a second time on repeated calls.
            if (this.hookedIntoComponentChangeService)
                return;

            IComponentChangeService service = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
            if (service != null)
            {
                // The flag is set only when the designer service exists, so a call made before the
                // service is available is retried on the next call.
                this.hookedIntoComponentChangeService = true;

                // Register for the ComponentRemoving event.
                //
                service.ComponentRemoving += new System.ComponentModel.Design.ComponentEventHandler(OnComponentRemoving);
                service.ComponentRename += new System.ComponentModel.Design.ComponentRenameEventHandler(this.OnComponentRename);
                
                service.ComponentAdded += new System.ComponentModel.Design.ComponentEventHandler(OnComponentAdded);
                service.ComponentChanged += new System.ComponentModel.Design.ComponentChangedEventHandler(OnComponentChanged);
                service.ComponentChanging += new System.ComponentModel.Design.ComponentChangingEventHandler(OnComponentChanging);                
            }
        }

        internal void HookEditorEvents(EmbeddableEditorBase editor)
        {
            // Nothing here guards against a second call for the same editor; each call adds
            // another full set of handlers.
            editor.AfterEnterEditMode += this.OnEditor_AfterEnterEditMode;
            editor.AfterExitEditMode += this.OnEditor_AfterExitEditMode;
            editor.BeforeEnterEditMode += this.OnEditor_BeforeEnterEditMode;
            editor.KeyDown += this.OnEditor_KeyDown;
            editor.KeyPress += this.OnEditor_KeyPress;
            editor.KeyUp += this.OnEditor_KeyUp;
            editor.ValueChanged += this.OnEditor_ValueChanged;
            editor.BeforeExitEditMode += this.OnEditor_BeforeExitEditMode;

            // Drop-down and selection events are wired only for editors that report drop-down
            // support.
            if (editor.SupportsDropDown)
            {
                editor.BeforeDropDown += this.OnEditor_BeforeDropDown;
                editor.AfterDropDown += this.OnEditor_AfterDropdown;
                editor.AfterCloseUp += this.OnEditor_AfterCloseup;
                editor.SelectionChanged += this.OnEditor_SelectionChanged;
            }
        }

        void HookFormEvents()
        {
            // Nothing is hooked while the manager is initializing.
            if ( initializing )
                return;
            
            // The new container is found before the old subscriptions are removed, and the hooked
            // container field is then replaced with it.
            ContainerControl newContainerControl = FindContainer();

            // Removing the previous subscriptions first means that switching containers never
            // leaves handlers on the old one.
            this.UnhookFormEvents();
            
            hookedContainerControl = newContainerControl;

            // The dock-within container gets its own Resize handler, separate from the container
            // and form handlers below.
            if (dockWithinContainer != null)
                dockWithinContainer.Resize += new EventHandler(this.OnDockWithinContainerResized);

            if (newContainerControl != null)
            {
                newContainerControl.Layout += new LayoutEventHandler(OnFormLayout);
                newContainerControl.Move += new EventHandler(OnFormMove);
                newContainerControl.Resize += new EventHandler(OnFormResize);
                newContainerControl.Paint += new PaintEventHandler(OnFormPaint);
                newContainerControl.ParentChanged += new EventHandler(this.OnFormParentChanged);
                newContainerControl.PaddingChanged += new EventHandler(this.OnFormPaddingChanged);
                newContainerControl.SizeChanged += new EventHandler(OnContainerSizeChanged);
            }

			// Form-only events are added only when the container is a Windows Forms Form; other
			// containers take the WPF path below or get just the container events.
			Form newHostForm = newContainerControl as Form;
			if ( newHostForm != null )
			{
				newHostForm.Activated += new EventHandler(OnFormActivated);
                newHostForm.Closed += new EventHandler(OnFormClosed);
                newHostForm.Deactivate += new EventHandler(OnFormDeactivate);
                newHostForm.MdiChildActivate += new EventHandler(OnFormMdiChildActivated);
                newHostForm.MenuStart += new EventHandler(OnFormMenuStart);
                newHostForm.SizeChanged += new EventHandler(OnFormSizeChanged);
                newHostForm.LocationChanged += new EventHandler(OnFormLocationChanged);
                newHostForm.Disposed += new EventHandler(this.OnFormDisposed);
				newHostForm.Load += new EventHandler(this.OnModalFormLoad);
				newHostForm.TextChanged += new EventHandler(OnFormTextChanged);

				// The MDI parent is reached under an asserted UI permission when assertion is
				// allowed. If a SecurityException is thrown, the parent's events stay unhooked
				// while the form's handlers remain attached.
				try
				{
					UIPermission p = new UIPermission(UIPermissionWindow.AllWindows);
					if ( Utilities.CanAssert )
						p.Assert();
				
					if (newHostForm.MdiParent != null)
						this.HookMdiParentEvents(newHostForm.MdiParent);

					CodeAccessPermission.RevertAssert();
				}
				catch (System.Security.SecurityException) { }

				// The current window state is cached so later handlers have a previous value to
				// compare with.
				this.cachedFormWindowState = newHostForm.WindowState;

                // The text handler is called once directly so state that depends on the form's
                // caption is set up without waiting for a change.
                this.OnFormTextChanged(newHostForm, EventArgs.Empty);

                // Returning here keeps a Form from also going down the WPF path.
                return;
			}

            // A non-Form container may be hosted in a WPF window; when one is found, its events
            // are bound by reflection to the manager's handlers.
            object window = WPFInteropUtilities.GetWpfWindow(newContainerControl);

			if (window != null)
			{
                // Handlers are found by their method name strings with non-public instance binding
                // and an (object, EventArgs) signature, so renaming or re-signing these handler
                // methods breaks the binding silently.
                WPFInteropUtilities.AddEventHanderViaReflection(window, "Activated", this, "OnFormActivated", BindingFlags.Instance | BindingFlags.NonPublic, new Type[] { typeof(object), typeof(EventArgs) }, new System.Reflection.ParameterModifier[0]);
                WPFInteropUtilities.AddEventHanderViaReflection(window, "Closed", this, "OnFormClosed", BindingFlags.Instance | BindingFlags.NonPublic, new Type[] { typeof(object), typeof(EventArgs) }, new System.Reflection.ParameterModifier[0]);
                WPFInteropUtilities.AddEventHanderViaReflection(window, "Deactivated", this, "OnFormDeactivate", BindingFlags.Instance | BindingFlags.NonPublic, new Type[] { typeof(object), typeof(EventArgs) }, new System.Reflection.ParameterModifier[0]);
                // The WPF Loaded event goes to OnFormLoad, while a Windows Forms form's Load goes
                // to OnModalFormLoad in the branch above.
                WPFInteropUtilities.AddEventHanderViaReflection(window, "Loaded", this, "OnFormLoad", BindingFlags.Instance | BindingFlags.NonPublic, new Type[] { typeof(object), typeof(EventArgs) }, new System.Reflection.ParameterModifier[0]);
                WPFInteropUtilities.AddEventHanderViaReflection(window, "LocationChanged", this, "OnFormLocationChanged", BindingFlags.Instance | BindingFlags.NonPublic, new Type[] { typeof(object), typeof(EventArgs) }, new System.Reflection.ParameterModifier[0]);
                WPFInteropUtilities.AddEventHanderViaReflection(window, "SizeChanged", this, "OnFormSizeChanged", BindingFlags.Instance | BindingFlags.NonPublic, new Type[] { typeof(object), typeof(EventArgs) }, new System.Reflection.ParameterModifier[0]);
			}
        }

        void HookActiveMdiChildEvents(Form activeMdiChild)
        {
            // The previous child is released first, so only one active MDI child is hooked at a
            // time.
            this.UnhookActiveMdiChildEvents();

            if (activeMdiChild != null)
            {
                activeMdiChild.Resize += new EventHandler(this.OnActiveMdiChildResize);
                activeMdiChild.Disposed += new EventHandler(this.OnActiveMdiChildDisposed);
                activeMdiChild.Closed += new EventHandler(this.OnActiveMdiChildClosed);
                activeMdiChild.TextChanged += new EventHandler(this.OnActiveMdiChildTextChanged);

                // The field is set only for a non-null child; a null argument leaves just the
                // unhooking done above.
                this.hookedActiveMdiChild = activeMdiChild;
            }
        }

        void HookEndInitForm(Form form)
        {
            // Clearing the old form first keeps the Load, HandleCreated and MdiChildActivate
            // handlers attached to one form at most.
            this.UnhookEndInitForm();

            // The field is stored even when the form is null, which records that no end-init form
            // is currently tracked.
            this.hookedEndInitForm = form;

            if (form != null)
            {
                form.Load += new EventHandler(this.OnFormLoad);
                form.HandleCreated += new EventHandler(this.OnFormHandleCreated);
                form.MdiChildActivate += new EventHandler(this.OnFormMdiChildActivated);

                try
                {
                    UIPermission p = new UIPermission(UIPermissionWindow.AllWindows);
                    if (Utilities.CanAssert)
                        p.Assert();

                    // Passing a null MdiParent still unhooks any parent hooked earlier, because
                    // HookMdiParentEvents always begins by unhooking.
                    this.HookMdiParentEvents(form.MdiParent);
                }
                catch (System.Security.SecurityException) { }
            }
        }

        void HookEndInitUserControl(UserControl userControl)
        {
            // The user control is stored even when null and shares the form's Load and
            // HandleCreated handlers.
            this.UnhookEndInitUserControl();

            this.hookedUserControl = userControl;

            if (userControl != null)
            {
                userControl.Load += new EventHandler(this.OnFormLoad);
                userControl.HandleCreated += new EventHandler(this.OnFormHandleCreated);
            }
        }

        void HookMdiParentEvents(Form mdiParent)
        {
            // The old parent is released first; afterwards the field holds the new parent only
            // when it is non-null.
            this.UnhookMdiParentEvents();

            if (mdiParent != null)
            {
                this.hookedMdiParent = mdiParent;
                // One handler serves child activation, parent activation and parent deactivation,
                // so any change in the MDI parent's active state reaches the same code.
                this.hookedMdiParent.MdiChildActivate += OnMdiParentFormActivationChanged;
                this.hookedMdiParent.Activated += OnMdiParentFormActivationChanged;
                this.hookedMdiParent.Deactivate += OnMdiParentFormActivationChanged;
            }
        }

        private void HookOwnedFormDeactivateEvent()
        {
            // Owned-form tracking happens only while the manager's form is active.
            if (this.IsFormActiveInternal)
            {
                try
                {
                    Form activeForm = ToolbarsManagerUtilities.ActiveForm;

                    // The active form is tracked only when it differs from the manager's own form
                    // and from the one already tracked, which prevents a second Deactivate
                    // subscription on the same form.
                    if (activeForm != null &&
                        activeForm != this.activeOwnedForm &&
                        activeForm != this.FindForm())
                    {
                        // The Deactivate handler moves from the previously tracked owned form to
                        // the new one, so at most one owned form is subscribed.
                        if (this.activeOwnedForm != null)
                            this.activeOwnedForm.Deactivate -= new EventHandler(OnOwnedFormDeactivate);

                        this.activeOwnedForm = activeForm;
                        this.activeOwnedForm.Deactivate += new EventHandler(OnOwnedFormDeactivate);
                    }
                }
                catch (System.Security.SecurityException)
                {
                }
            }
        }

        /// <summary>
        /// Hooks up tools and toolbars to the toolbars manager after pretty much everything is deserialized. Wires up
        /// the tools and toolbars to deserialized objects (such as appearances, image lists, etc.), give them back the
        /// reference to the toolbars manager, etc... Up to this point, toolbars manager had a reference to a collection
        /// of tools, etc... and now we need to wire up the tools to the toolbars manager.
        /// </summary>
        void HookupAllSubObjects()
        {
            // Each top-level tool's shared properties are pointed back at the tool itself as the
            // root before the tool is told the manager is initialized.
            foreach (ToolBase tool in this.Tools)
            {
                tool.SharedProps.InternalSetRootTool(tool);
                tool.OnToolbarsManagerInitialized();
            }

            // Merged tools get only the initialization call; their root tool was already set in
            // HookupDeserializedObjects.
            foreach (ToolBase tool in this.MergedTools)
                tool.OnToolbarsManagerInitialized();

            // Toolbars, the mini toolbar, the ribbon and the navigation toolbar are hooked up
            // after every tool has initialized, so the tool instances they reference are already
            // wired.
            foreach (UltraToolbar toolbar in this.Toolbars)
                toolbar.HookupTools();

            if (this.HasMiniToolbar)
                this.MiniToolbar.HookupTools();

            if (this.HasRibbon)
                this.Ribbon.HookupAllSubObjects();

            if ( this.HasNavigationToolbar)
                this.NavigationToolbar.HookupTools();
        }
        
        void HookupDeserializedObjects()
        {
            // Each deserialized appearance holder is pointed at the manager's Appearances
            // collection so holders can resolve their entries, and its changes are routed to the
            // shared sub-object change handler.
            if ( this.appearanceHolder != null )
            {
                this.appearanceHolder.Collection = this.Appearances;
                this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
            }
            
            if (this.dockAreaAppearanceHolder != null)
            {
                this.dockAreaAppearanceHolder.Collection = this.Appearances;
                this.dockAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
            }

            if (this.dockAreaVerticalAppearanceHolder != null)
            {
                this.dockAreaVerticalAppearanceHolder.Collection = this.Appearances;
                this.dockAreaVerticalAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
            }

            if (this.horizontalToolbarGrabHandleAppearanceHolder != null)
            {
                this.horizontalToolbarGrabHandleAppearanceHolder.Collection = this.Appearances;
                this.horizontalToolbarGrabHandleAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
            }

            if (this.verticalToolbarGrabHandleAppearanceHolder != null)
            {
                this.verticalToolbarGrabHandleAppearanceHolder.Collection = this.Appearances;
                this.verticalToolbarGrabHandleAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
            }

            // It's important to hookup the menu and toolbar settings before we initialize tools and 
            // toolbars. This is because all the tools and toolbars are required to hook up their
            // MenuSettings and ToolbarSettings objects when the OnToolbarsManagerInitialized method is 
            // called. We can't wait for this and simply hook up code settings at bottom of this method 
            // because by that time all the code that uses settings will be executed and will use the 
            // defaults instead of the specified settings objects.
            // 
            if (this.menuSettings != null)
                this.menuSettings.Initialize(this);

            if (this.toolbarSettings != null)
                this.toolbarSettings.Initialize(this);


            // Merged popup menus rebuild their shared properties links, and each merged tool
            // becomes its own root before the collections below are initialized.
            if (this.mergedTools != null)
            {
                foreach (ToolBase tool in this.mergedTools)
                {
                    if (tool is PopupMenuTool)
                        ((PopupMenuTool)tool).HookupToolsSharedProps();
                    
                    tool.SharedProps.InternalSetRootTool(tool);
                }
            }
			
            // Collections are initialized in a fixed order: option sets, tools, merged tools,
            // toolbars, then ribbon, navigation toolbar and mini toolbar. HookupAllSubObjects runs
            // only after all of them.
            this.OptionSets.Initialize(this);
            this.Tools.Initialize(this);
            this.MergedTools.Initialize(this);
            this.Toolbars.Initialize(this);
            
			if ( this.ribbon != null)
			    this.ribbon.Initialize( this );

            if (null != this.navigationToolbar)
                this.navigationToolbar.Initialize(this);

			if ( this.miniToolbar != null )
			    this.miniToolbar.Initialize( this );

            // Sub-object hookup comes after every collection and container has its manager
            // reference.
            this.HookupAllSubObjects();

            // An already active MDI child is merged again only when the manager reports it is
            // MDI-merged, so the loaded tools reflect the merge.
            if (this.ActiveMdiChildManager != null &&
                this.IsMdiMerged)
                this.MergeMdiChild(this.ActiveMdiChildManager);

            if (null != this.notificationBadgeSettings)
                this.notificationBadgeSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;

            // Add the toolbars back to the dock areas.
            this.Toolbars.AddToolbarsToDockAreas();
        }

        void Initialize()
        {
            // Any exception from the user-preference hookup is discarded, so initialization
            // continues without it.
            try {
                InitUserPreferenceChanged();
            } catch {}
        }

        void InitializeDockWithinContainer(Control newDockWithinContainer)
        {
            // Reassigning the same container does nothing, which avoids re-registering and
            // rehooking events.
            if (this.dockWithinContainer == newDockWithinContainer)
                return;

            this.dockWithinContainer = newDockWithinContainer;

            // we need to get the type of the dockWithinContainer for when we 
            // go to letting users code against dock area collections for non-forms
            //
            if (this.IsDesignMode)
                this.dockWithinContainerBaseType = newDockWithinContainer != null ? newDockWithinContainer.GetType() : null;

            // The DockingAreaManager now tracks whether or not we need to hook into the mouse messages 
            // for the control - not all types will get collapsed flyouts updated automatically and 
            // it is not necessary in those instances - for example Forms, MdiParents
            //
            Infragistics.Win.UltraWinDock.DockingAreaManager.RegisterDockingAreaParent(this.dockWithinContainer);

            // Hook into the add/remove events of the component change service of the designer.
            //
            this.HookComponentChangeService();

            // Form events are hooked only after the new container is stored, because
            // HookFormEvents looks up the container from the manager's current state.
            this.HookFormEvents();

            // The designer's design-mode state is checked only at design time and only after all
            // hooking is done.
            if (this.IsDesignMode)
                this.VerifyDesignerDesignModeState();
        }

        /// <summary>
        /// Initializes toolbars outside of the visible dock areas (i.e. hidden dock areas and floating toolbars).
        /// </summary>
        void InitializeDockAreaToolbars()
        {
            // The Toolbar.SetFont sets Toolbar.Height based on the toolbar's font the first time we add
            // that toolbar to the hwnd. The reason we are doing this is to optimize sizing calcs for
            // the font used in the toolbar rather than recalculating each time we paint it. However
            // since this happens for the first toolbar painted by the tbar mgr, some of the calcs result
            // in the invalid handle exception when the tbar form is disposed. Using Begin and
            // EndGraphicsCache simiply initializes all the fonts.
            //
            try
            {
                // Graphics caching is begun before any toolbar is added and is always ended in the
                // finally block, even when adding throws.
                DrawUtility.BeginGraphicsCaching();

                // The flag is set before the loop, so it is already true while the toolbars are
                // being added.
                this.dockAreaToolbarsInitialized = true;

                // Toolbars are added for each DockedPosition whose underlying value is 0 through
                // 4.
                for (int i = 0; i < 5; i++)
                    this.AddToolbarsToDockArea((DockedPosition)i);

                foreach (FloatingToolbarWindowBase floatingWindow in this.FloatingWindows)
                {
                    // Only floating task pane toolbars reparent the controls contained in their
                    // dock area.
                    if (floatingWindow.Toolbar is UltraTaskPaneToolbar)
                        floatingWindow.DockArea.ReparentContainedControls(true);
                }
            }
            finally
            {
                // Pairs the BeginGraphicsCaching call above so the cache is released on every
                // path.
                DrawUtility.EndGraphicsCaching();
            }
        }

        void InitializeFrom(UltraToolbarsStreamer uts)
        {
            // Every replaced sub-object follows the same steps: detach the change handler from the
            // old instance, dispose or reset it, take the streamer's instance, and attach the
            // handler only when the new one is non-null.
            if (this.appearances != null)
            {
                this.appearances.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                this.appearances.Dispose();
            }

            // The streamer's value is taken even when it is null, so the manager's collection is
            // cleared rather than kept.
            this.appearances = uts.appearances;

            if (uts.appearances != null)
            {
                this.appearances.Initialize(this);
                this.appearances.SubObjectPropChanged += this.SubObjectPropChangeHandler;
            }

            // Appearance holders are reset rather than disposed before being replaced by the
            // streamer's holders.
            if (this.appearanceHolder != null)
            {
                this.appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                this.appearanceHolder.Reset();
            }


            this.appearanceHolder = uts.appearanceHolder;

            if (uts.appearanceHolder != null)
                this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;


            if (this.dockAreaAppearanceHolder != null)
            {
                this.dockAreaAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                this.dockAreaAppearanceHolder.Reset();
            }

            this.dockAreaAppearanceHolder = uts.dockAreaAppearanceHolder;

            if (uts.dockAreaAppearanceHolder != null)
                this.dockAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;


            // DockAreaVertical
            //
            if (this.dockAreaVerticalAppearanceHolder != null)
            {
                this.dockAreaVerticalAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                this.dockAreaVerticalAppearanceHolder.Reset();
            }

            this.dockAreaVerticalAppearanceHolder = uts.dockAreaVerticalAppearanceHolder;

            if (uts.dockAreaVerticalAppearanceHolder != null)
                this.dockAreaVerticalAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;


            if (this.horizontalToolbarGrabHandleAppearanceHolder != null)
            {
                this.horizontalToolbarGrabHandleAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                this.horizontalToolbarGrabHandleAppearanceHolder.Reset();
            }

            this.horizontalToolbarGrabHandleAppearanceHolder = uts.horizontalToolbarGrabHandleAppearanceHolder;

            if (uts.horizontalToolbarGrabHandleAppearanceHolder != null)
                this.horizontalToolbarGrabHandleAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

            // Plain values are copied straight across with no change notification.
            this.horizontalToolbarGrabHandleWidth = uts.horizontalToolbarGrabHandleWidth;
            this.verticalToolbarGrabHandleHeight = uts.verticalToolbarGrabHandleHeight;


            if (this.verticalToolbarGrabHandleAppearanceHolder != null)
            {
                this.verticalToolbarGrabHandleAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                this.verticalToolbarGrabHandleAppearanceHolder.Reset();
            }

            this.verticalToolbarGrabHandleAppearanceHolder = uts.verticalToolbarGrabHandleAppearanceHolder;

            if (uts.verticalToolbarGrabHandleAppearanceHolder != null)
                this.verticalToolbarGrabHandleAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
            

            // Scalar settings copied here raise no property-changed events; only the sub-objects
            // get change handlers.
            this.alwaysShowMenusExpanded = uts.alwaysShowMenusExpanded;
            this.floatingToolbarFadeDelay = uts.floatingToolbarFadeDelay;
            this.imageTransparentColor = uts.imageTransparentColor;
            this.lockToolbars = uts.lockToolbars;
            this.mdiMergeable = uts.mdiMergeable;
            this.menuAnimationStyle = uts.menuAnimationStyle;


            if (this.menuSettings != null)
            {
                this.menuSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                this.menuSettings.Dispose();
            }

            this.menuSettings = uts.menuSettings;

            if (uts.menuSettings != null)
                this.menuSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;


            if (this.mergedTools != null)
            {
                this.mergedTools.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                // Merged tools are cleared with the internal clear rather than disposed before the
                // streamer's collection replaces them.
                this.mergedTools.ClearInternal();
            }

            this.mergedTools = uts.mergedTools;

            if (uts.mergedTools != null)
                this.mergedTools.SubObjectPropChanged += this.SubObjectPropChangeHandler;


            if (this.optionSets != null)
            {
                this.optionSets.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                this.optionSets.Dispose();
            }

            this.optionSets = uts.optionSets;

            if (uts.optionSets != null)
                this.optionSets.SubObjectPropChanged += this.SubObjectPropChangeHandler;


            this.rightAlignedMenus = uts.rightAlignedMenus;
            this.showFontNamesInFont = uts.showFontNamesInFont;
            this.showFullMenusDelay = uts.showFullMenusDelay;
            this.showMenuShadows = uts.showMenuShadows;
            this.showQuickCustomizeButton = uts.showQuickCustomizeButton;
            this.showShortcutsInToolTips = uts.showShortcutsInToolTips;
            this.showToolTips = uts.showToolTips;
            this.style = uts.style;

            // Since the main_toolbars_area_painted_proc depends on the cachedResolvedStyle being in sync
            // with the style and resolveChainManager, we have to reset the cached resolved values whenever
            // the said values are serialized.
            // 
            this.ResetCachedResolvedStyle();

            // Style was assigned just above, and the cached resolved style has already been reset
            // so painting does not use the style cached before loading.
            if (this.toolbars != null)
            {
                this.toolbars.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                this.toolbars.Dispose();
            }

            this.toolbars = uts.toolbars;

            if (uts.toolbars != null)
                this.toolbars.SubObjectPropChanged += this.SubObjectPropChangeHandler;


            if (this.toolbarSettings != null)
            {
                this.toolbarSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                this.toolbarSettings.Dispose();
            }

            this.toolbarSettings = uts.toolbarSettings;

            if (uts.toolbarSettings != null)
                this.toolbarSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;


            this.toolSortingPrecedence = uts.toolSortingPrecedence;
            this.useLargeImagesOnMenu = uts.useLargeImagesOnMenu;
            this.useLargeImagesOnToolbar = uts.useLargeImagesOnToolbar;
            this.runtimeCustomizationOptions = uts.runtimeCustomizationOptions;
            this.toolTipDisplayStyle = uts.toolTipDisplayStyle;
            IRibbonCustomizationProvider customizationProvider = null;

            // The old ribbon's user-preference hook is removed before disposal, and its
            // customization provider is saved so it can be carried over.
            if (this.ribbon != null)
            {
                this.ribbon.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                this.ribbon.Metrics.UnhookUserPreferenceChanged();
                customizationProvider = this.ribbon.RibbonCustomizationProvider;
                this.ribbon.Dispose();
            }

            this.ribbon = uts.ribbon;

            if (uts.ribbon != null)
                this.ribbon.SubObjectPropChanged += this.SubObjectPropChangeHandler;

            // A customization provider saved from the old ribbon is reassigned so it survives
            // loading.
            if (customizationProvider != null)
                this.Ribbon.RibbonCustomizationProvider = customizationProvider;

            if (this.tools != null)
            {
                this.tools.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                this.tools.Dispose();
            }

            this.tools = uts.tools;

            if (uts.tools != null)
                this.tools.SubObjectPropChanged += this.SubObjectPropChangeHandler;


            // The form display style is copied without notification, like the other scalar
            // settings.
            this.formDisplayStyle = uts.formDisplayStyle;

            if (this.miniToolbar != null)
            {
                this.miniToolbar.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                this.miniToolbar.Dispose();
            }

            this.miniToolbar = uts.miniToolbar;

            if (uts.miniToolbar != null)
                this.miniToolbar.SubObjectPropChanged += this.SubObjectPropChangeHandler;

            if (this.navigationToolbar != null)
            {
                this.navigationToolbar.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                this.navigationToolbar.Dispose();
            }

            this.navigationToolbar = uts.navigationToolbar;

            if (this.navigationToolbar != null)
                this.navigationToolbar.SubObjectPropChanged += this.SubObjectPropChangeHandler;

            // Touch mode is copied before the badge settings, which are then swapped in like the
            // other sub-objects.
            this.touchEnabled = uts.touchEnabled;

            if (null != this.notificationBadgeSettings)
            {
                this.notificationBadgeSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                this.notificationBadgeSettings.Dispose();
            }
            this.notificationBadgeSettings = uts.notificationBadgeSettings;
            if (this.notificationBadgeSettings != null)
                this.notificationBadgeSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;

            // The multi-monitor drop-down behavior is the last setting copied from the streamer.
            this.multiMonitorDropDownBehavior = uts.multiMonitorDropDownBehavior;
        }

        internal void InitializeSystemMenu( IntPtr hMenu )
        {
            // Forwards to the general overload with the active MDI child form and the system menu
            // toolbar, passing the manager's cached system menu, image and image stream by
            // reference so that overload can replace them.
            this.InitializeSystemMenu( hMenu,
                this.ActiveMdiChildForm, 
                ref this.systemMenu, 
                ref this.systemMenuImage,
                ref this.systemMenuImageStream, 
                this.SystemMenuToolbar, 
                SystemMenuSource.ActiveMdiChild  );
        }
    }
}
