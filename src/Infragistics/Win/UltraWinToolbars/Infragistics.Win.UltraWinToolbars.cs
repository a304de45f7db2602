using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// The base class for all tools.
    /// </summary>
    /// <seealso cref="ButtonTool"/>
    /// <seealso cref="ComboBoxTool"/>
    /// <seealso cref="PopupMenuTool"/>
    public abstract partial class ToolBase : Infragistics.Shared.KeyedSubObjectBase, IComparable, IKeyTipProvider, IProcessMnemonic, Infragistics.Win.Notifications.INotificationBadgeProvider, Infragistics.Win.Notifications.INotificationBadgeSettingsOwner
    {
        #region Class AccessibleObject

        /// <summary>
        /// Provides information about a Tool that can be used by accessibility applications.
        /// </summary>
        public class ToolAccessibleObject : AccessibleObjectWrapper
        {
            private ToolBase tool;

            public ToolAccessibleObject(ToolBase tool)
            {
                this.tool = tool;
            }

            /// <summary>
            /// Gets The bounds of the Tool
            /// </summary>
            public override System.Drawing.Rectangle Bounds
            {
                get
                {
                    return this.tool.Bounds;
                }
            }

            /// <summary>
            /// Gets the default action of the Tool.
            /// </summary>
            public override string DefaultAction
            {
                get
                {
                    return this.tool.DefaultActionInternal;
                }
            }

            /// <summary>
            /// Gets the description of the Tool.
            /// </summary>
            public override string Description
            {
                // Falls back in order: the underlying tool's AccessibleDescription, then the
                // resolved tooltip text, then the caption formatted as a tooltip. Null and empty
                // strings are skipped the same way.
                get
                {
                    string description = null;

                    if (this.tool.UnderlyingTool != null)
                    {
                        description = this.tool.UnderlyingTool.SharedProps.AccessibleDescription;

                        if (description != null && description.Length > 0)
                            return description;
                    }

                    description = this.tool.ToolTipTextResolved;
                    if (description != null && description.Length > 0)
                        return description;

                    return this.tool.CaptionAsToolTip;
                }
            }

            /// <summary>
            /// Performs the default action associated of the Tool.
            /// </summary>
            public override void DoDefaultAction()
            {
                this.tool.DoDefaultActionInternal();
            }

            /// <summary>
            /// Returns the child AccessibleObject at the specified index.
            /// </summary>
            /// <param name="index">zero-based index</param>
            /// <returns>AccessibleObject</returns> 
            public override AccessibleObject GetChild(int index)
            {
                return this.tool.GetAccessibleChild(index);
            }

            /// <summary>
            /// Returns the number of children that belong to this object.
            /// </summary>
            /// <returns>integer representing the number of children belonging to an object. 
            /// If no children are present, GetChildCount returns 0.</returns>
            public override int GetChildCount()
            {
                return this.tool.AccessibleChildCount;
            }

            /// <summary>
            /// Retrieves the object that has the keyboard focus.
            /// </summary>
            /// <returns>AccessibleObject object</returns> 
            public override AccessibleObject GetFocused()
            {
                // ToolbarsManagerInControl is dereferenced with no null check here, unlike
                // GetMarshallingControl, which tolerates a null manager.
                AccessibleObject focused = tool.ToolbarsManagerInControl.GetFocusedAccessibleObject();

                AccessibleObject next = focused;

                while (next != null)
                {
                    // Walks up the parent chain from the manager's focused object. That object is
                    // reported only when this tool's accessible object is on the chain, meaning
                    // focus is on this tool or on one of its descendants. Otherwise the result is
                    // null, so focus held elsewhere in the manager is never reported as belonging
                    // to this tool.
                    if (next == AccessibleObject)
                        return focused;

                    next = next.Parent;
                }

                return null;
            }

            /// <summary>
            /// Returns the control that should be used for marshalling to the UI thread (e.g. InvokeRequired, Invoke, BeginInvoke, EndInvoke).
            /// </summary>
            /// <returns>Returns a control or null.</returns>
            protected override System.Windows.Forms.Control GetMarshallingControl()
            {
                UltraToolbarsManager manager = this.tool.ToolbarsManagerInControl;

                // Returns null when the tool is not in a manager, so the base class gets no
                // control to marshal through.
                return manager == null ? null : manager.DockWithinContainer;
            }

            /// <summary>
            /// Retrieves the currently selected child. 
            /// 
            /// Only simple elements return themselves as the currently selected child.
            /// </summary>
            /// <returns>AccessibleObject object</returns> 
            public override AccessibleObject GetSelected()
            {
                AccessibleObject selected = tool.ToolbarsManagerInControl.GetSelectedAccessibleObject();

                AccessibleObject next = selected;

                while (next != null)
                {
                    // Same ancestor walk as GetFocused: the manager-wide selection is returned
                    // only when it lies within this tool's subtree.
                    if (next == AccessibleObject)
                        return selected;

                    next = next.Parent;
                }

                return null;
            }

            /// <summary>
            /// Traverses the accessible object hierarchy by hit testing. 
            /// </summary>
            /// <param name="x">Hit test x-coordinate.</param>
            /// <param name="y">Hit test y-coordinate.</param>
            /// <returns></returns>
            public override AccessibleObject HitTest(int x, int y)
            {
                return base.HitTest(x, y);
            }

            /// <summary>
            /// Gets the shortcut key associated with this Tool. 
            /// </summary>
            public override string KeyboardShortcut
            {
                get
                {
                    return this.tool.KeyboardShortcut;
                }
            }

            /// <summary>
            /// Gets the name of the Tool.
            /// </summary>
            public override string Name
            {
                get
                {
                    // An explicitly set accessible name wins. After it come the shared
                    // AccessibleName, then tooltip text for a QuickCustomizeTool, and last the
                    // caption as a tooltip. A QuickCustomizeTool returns its tooltip text even if
                    // that text is empty.
                    string name = base.Name;
                    if (name != null && name.Length > 0)
                        return name;

                    if (this.tool.UnderlyingTool != null)
                    {
                        name = this.tool.UnderlyingTool.SharedProps.AccessibleName;
                        if (name != null && name.Length > 0)
                            return name;

                        if (this.tool.UnderlyingTool is QuickCustomizeTool)
                            return this.tool.ToolTipTextResolved;
                    }

                    return this.tool.CaptionAsToolTip;
                }
                set
                {
                    base.Name = value;
                }
            }

            /// <summary>
            /// Retrieves the specified AccessibleObject member that is located physically or spatially with respect to the current object.
            /// </summary>
            /// <param name="navdir">One of the AccessibleNavigation values.</param>
            /// <returns>Returns the specified AccessibleObject or null.</returns>
            public override AccessibleObject Navigate(AccessibleNavigation navdir)
            {
                return this.tool.Navigate(navdir);
            }

            /// <summary>
            /// Gets the parent container object.
            /// </summary>
            public override AccessibleObject Parent
            {
                // OwnerInternal is tested first, for a popup menu or a toolbar. Only after that is
                // the public Owner tested, for a ribbon group or an application menu area. This
                // order decides which accessible parent wins when both could apply. With no
                // recognised owner the parent is null.
                get
                {
                    object ownerInternal = this.tool.OwnerInternal;
                    PopupMenuTool poptool = ownerInternal as PopupMenuTool;
                    if (poptool != null)
                        return poptool.AccessibilityObject;

                    UltraToolbarBase tb = ownerInternal as UltraToolbarBase;
                    if (tb != null)
                        return tb.AccessibilityObject;

                    object owner = this.tool.Owner;
                    RibbonGroup ribbonGroup = owner as RibbonGroup;
                    if (ribbonGroup != null)
                        return ribbonGroup.RibbonGroupAccessiblilityObject;

                    ApplicationMenuAreaBase appArea = owner as ApplicationMenuAreaBase;
                    if (appArea != null)
                        return appArea.AccessibilityObject;

                    return null;
                }
            }

            /// <summary>
            /// Gets the role of this accessible object. 
            /// </summary>
            public override AccessibleRole Role
            {
                get
                {
                    return this.tool.AccessibleRoleResolved;
                }
            }

            /// <summary>
            /// Modifies the selection or moves the keyboard focus of the Tool.
            /// </summary>
            /// <param name="flags">bitwise combination of AccessibleSelection values</param>
            public override void Select(AccessibleSelection flags)
            {
                //if we're not enabled or not visible, do not allow focus or
                // selection of the tool - exit immediately
                if (!this.tool.EnabledResolved || !this.tool.VisibleResolved)
                    return;

                // Tools in a menu are selected through the menu's agent instead of the manager's
                // active tool. Nothing happens unless the menu agent exists and the menu is open,
                // because there are no menu items to activate before then.
                if (this.tool.OwnerIsMenuInternal)
                {
                    PopupMenuTool menu = this.tool.OwningMenuInternal;

                    if (!menu.IsMenuAgentCreated || !menu.IsOpen)
                        return;

                    ToolMenuItem activeItem = menu.MenuAgent.ActiveMenuItem as ToolMenuItem;

                    if ((flags & (AccessibleSelection.TakeFocus | AccessibleSelection.TakeSelection | AccessibleSelection.ExtendSelection | AccessibleSelection.AddSelection)) != 0)
                    {
                        // Already the active item, so there is nothing to do. Returning here keeps
                        // the open submenu from being closed and the item from being reactivated.
                        if (activeItem != null && activeItem.Tool == this.tool)
                            return;

                        // Open submenus are closed before another item is activated, so only one
                        // submenu chain stays open.
                        menu.MenuAgent.CloseOpenSubmenuTools(null, false);

                        // Only the first menu item that wraps this tool is activated. The loop
                        // stops there even if the tool shows up more than once.
                        foreach (ToolMenuItem item in menu.MenuAgent.GetMenuItems(Tool))
                        {
                            if (item.Tool == this.tool)
                            {
                                item.Activate();
                                break;
                            }
                        }
                    }
                    else if ((flags & AccessibleSelection.RemoveSelection) != 0)
                    {
                        // Removing the selection only affects this tool when it is the active
                        // item. Any other active item is left as it is.
                        if (activeItem != null && activeItem.Tool == this.tool)
                        {
                            menu.MenuAgent.CloseOpenSubmenuTools(null, false);

                            ToolMenuItem itemToRelease = activeItem;

                            itemToRelease.Deactivate();
                        }
                    }

                    return;
                }

                // Past this point the tool is on a toolbar or a ribbon group and must have a UI
                // element. A tool on a collapsed ribbon group has none, so the request is ignored.
                UIElement tUIElement = this.tool.UIElement;
                // we can have a null tUIElement if we're on a
                // collapsed RibbonGroup, exit immediately
                //
                if (tUIElement == null)
                    return;

                UltraToolbarBase toolbar = null;
                RibbonGroup ribbonGroup = null;
                // A tool that belongs to neither a menu nor a toolbar owner reaches no branch, so
                // Select has no effect on it.
                if (this.tool.OwnerIsToolbarInternal)
                {
                    toolbar = this.tool.OwningToolbarInternal;

                    if (toolbar != null && !toolbar.VisibleResolved)
                        return;

                    // A tool that has been bumped off the toolbar (for example into an overflow)
                    // cannot be focused in place, so the request is ignored.
                    if (this.tool.BumpedFromToolbar)
                        return;

                    UltraToolbarsManager manager = this.tool.ToolbarsManagerInControl;

                    ribbonGroup = this.tool.OwningRibbonGroup;

                    // Ribbon group tools can only be selected while the ribbon itself is visible.
                    if (ribbonGroup != null && !manager.Ribbon.VisibleResolved)
                        return;

                    if ((flags & (AccessibleSelection.TakeFocus | AccessibleSelection.TakeSelection | AccessibleSelection.ExtendSelection | AccessibleSelection.AddSelection)) != 0)
                    {
                        // Already the active tool. Returning early avoids closing popups and
                        // moving capture for no change.
                        if (this.tool.IsActiveTool)
                            return;

                        // Any open popups are closed before focus moves, so a popup does not stay
                        // open for a tool that is no longer active.
                        manager.PopupManager.CloseAllPopups();

                        if (toolbar != null)
                        {
                            // TakeFocus gives capture to the owning toolbar. A plain selection
                            // only drops capture that another owner holds. Capture already held by
                            // this toolbar, or by no one, is left alone.
                            if ((flags & AccessibleSelection.TakeFocus) != 0)
                            {
                                // AllowToolbarCaptureRelease is set before ToolOwnerWithCapture
                                // every time capture changes here. Keep that order when adding new
                                // capture changes.
                                manager.AllowToolbarCaptureRelease = true;
                                manager.ToolOwnerWithCapture = toolbar;
                            }
                            else
                            {
                                if (manager.ToolOwnerWithCapture != toolbar && manager.ToolOwnerWithCapture != null)
                                {
                                    manager.AllowToolbarCaptureRelease = true;
                                    manager.ToolOwnerWithCapture = null;
                                }
                            }
                        }
                        else if (ribbonGroup != null)
                        {
                            // Same capture rules as the toolbar branch, applied to the owning
                            // ribbon group.
                            if ((flags & AccessibleSelection.TakeFocus) != 0)
                            {
                                manager.AllowToolbarCaptureRelease = true;
                                manager.ToolOwnerWithCapture = ribbonGroup;
                            }
                            else
                            {
                                if (manager.ToolOwnerWithCapture != ribbonGroup && manager.ToolOwnerWithCapture != null)
                                {
                                    manager.AllowToolbarCaptureRelease = true;
                                    manager.ToolOwnerWithCapture = null;
                                }
                            }
                        }

                        manager.InternalSetActiveTool(this.tool, true, true);
                    }
                    else if ((flags & AccessibleSelection.RemoveSelection) != 0)
                    {
                        if (this.tool.IsActiveTool)
                            manager.InternalSetActiveTool(null, false, true);
                    }
                }
            }


            /// <summary>
            /// Gets the state of this accessible object. 
            /// </summary>
            /// <seealso cref="AccessibleState"/>
            public override AccessibleStates State
            {
                get
                {
                    return this.tool.AccessibleState;
                }
            }

            /// <summary>
            /// Gets or sets the value of an accessible object.
            /// </summary>
            public override string Value
            {
                get
                {
                    return this.tool.AccessibleValue;
                }

                set
                {
                    this.tool.AccessibleValue = value;
                }
            }

            /// <summary>
            /// Returns the tool associated with this accessible object.
            /// </summary>
            public ToolBase Tool
            {
                get
                {
                    return this.tool;
                }
            }
        }
        #endregion Class AccessibleObject

        #region Private Members

        #region Private Definitions

        internal static readonly Color OuterGlowColor = Color.Transparent;

        #endregion Private Definitions

        #endregion Private Members

        #region Internal Members

        #region Internal Properties

        internal bool IsOnMainMenuBar
        {
            get
            {
                // Only a tool whose Owner is an UltraToolbar can be on the main menu bar. Ribbon
                // and menu owners always give false.
                return (this.Owner is UltraToolbar) ? this.OwningToolbar.IsMainMenuBar : false;
            }
        }


        #endregion //Internal Properties

        #endregion Internal Members

        #region Events

        /// <summary>
        /// Occurs before the drop-down Infragistics.Win.UltraWinToolbars.UltraToolbarsManager is displayed.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// The <b>BeforeToolDropdown</b> event is fired when the user clicks on a PopupMenuTool or ComboBoxTool either by doing a right-click with the mouse or clicking on the
        /// drop-down button. This event will not be fired if the PopupMenuTool or ComboBoxTool is disabled.
        /// </para> 
        /// </remarks>  
        [Infragistics.Shared.LocalizedDescription("LD_UltraToolbarsManager_E_BeforeToolDropdown")]
        public event BeforeToolDropdownEventHandler BeforeToolDropdown
        {
            add
            {
                // Handlers are stored in the shared props' event list, so every instance that
                // shares these props sees the same handlers. When SharedProps is null, adding or
                // removing a handler silently does nothing.
                if (this.SharedProps != null)
                    this.SharedProps.Events.AddHandler(
                        TOOLEVENT_BEFORETOOLDROPDOWN, value);
            }

            remove
            {
                if (this.SharedProps != null)
                    this.SharedProps.Events.RemoveHandler(
                        TOOLEVENT_BEFORETOOLDROPDOWN, value);
            }
        }


        /// <summary>
        /// Occurs before a ComboBoxTool or EditorWithComboTool enters edit mode.
        /// </summary>
        /// <remarks>
        /// <p class="body">The EditorWithComboTool's <b>SelectedItemIndex</b> property cannot be set from within this event handler.</p>
        /// </remarks>  
        [Infragistics.Shared.LocalizedDescription("LD_UltraToolbarsManager_E_BeforeToolEnterEditMode")]
        public event BeforeToolEnterEditModeEventHandler BeforeToolEnterEditMode
        {
            add
            {
                if (this.SharedProps != null)
                    this.SharedProps.Events.AddHandler(
                        TOOLEVENT_BEFORETOOLENTEREDITMODE, value);
            }

            remove
            {
                if (this.SharedProps != null)
                    this.SharedProps.Events.RemoveHandler(
                        TOOLEVENT_BEFORETOOLENTEREDITMODE, value);
            }
        }


        /// <summary>
        /// Occurs before a ComboBoxTool or EditorWithComboTool exits edit mode.
        /// </summary>
        /// <remarks>
        /// <p class="body">Setting the CancelCloseup flag cancels the close on both ComboBoxTool and EditorWithComboTool drop-downs. Whereas,
        /// Cancel cancels the close of the EditorWithComboTool drop only. It has no affect when cancelling the close of a ComboBoxTool drop-down.</p>
        /// </remarks>  
        [Infragistics.Shared.LocalizedDescription("LD_UltraToolbarsManager_E_BeforeToolExitEditMode")]
        public event BeforeToolExitEditModeEventHandler BeforeToolExitEditMode
        {
            add
            {
                if (this.SharedProps != null)
                    this.SharedProps.Events.AddHandler(
                        TOOLEVENT_BEFORETOOLEXITEDITMODE, value);
            }

            remove
            {
                if (this.SharedProps != null)
                    this.SharedProps.Events.RemoveHandler(
                        TOOLEVENT_BEFORETOOLEXITEDITMODE, value);
            }
        }






	
        /// <summary>
        /// Occurs when the user clicks on a tool.
        /// </summary>
        /// <remarks>
        /// <p class="body">The <b>ToolClick</b> event is fired when the user clicks on tool of any type. 
        /// For example, the user clicks on a Button, ButtonTool or StandardButtonTool depending
        /// upon the style applied to a toolbar. Whereas, for a popup menu, this event occurs when the user selects a menu item.</p>
        /// </remarks>
        [Infragistics.Shared.LocalizedDescription("LD_UltraToolbarsManager_E_ToolClick")]
        public event ToolClickEventHandler ToolClick
        {
            add
            {
                if (this.SharedProps != null)
                    this.SharedProps.Events.AddHandler(
                        TOOLEVENT_TOOLCLICK, value);
            }

            remove
            {
                if (this.SharedProps != null)
                    this.SharedProps.Events.RemoveHandler(
                        TOOLEVENT_TOOLCLICK, value);
            }
        }


        /// <summary>
        /// Occurs when the user double-clicks on a tool.
        /// </summary>
        [Infragistics.Shared.LocalizedDescription("LD_UltraToolbarsManager_E_ToolDoubleClick")]
        public event ToolEventHandler ToolDoubleClick
        {
            add
            {
                if (this.SharedProps != null)
                    this.SharedProps.Events.AddHandler(
                        TOOLEVENT_TOOLDOUBLECLICK, value);
            }

            remove
            {
                if (this.SharedProps != null)
                    this.SharedProps.Events.RemoveHandler(
                        TOOLEVENT_TOOLDOUBLECLICK, value);
            }
        }


        /// <summary>
        /// Occurs when an entry to one of the editor tools fails.
        /// </summary>
        /// <remarks>
        /// <p class="body">The <b>ToolEditError</b> event is fired when an error occurs during the tool's validation process. See <see cref="EditorWithTextTool.Validate(string, bool, out string)"/> and
        /// <see cref="EditorWithMaskTool.Validate(string, bool, out string)"/> for more info.</p>
        /// </remarks>  
        [Infragistics.Shared.LocalizedDescription("LD_UltraToolbarsManager_E_ToolEditError")]
        public event ToolEditErrorEventHandler ToolEditError
        {
            add
            {
                if (this.SharedProps != null)
                    this.SharedProps.Events.AddHandler(
                        TOOLEVENT_TOOLEDITERROR, value);
            }

            remove
            {
                if (this.SharedProps != null)
                    this.SharedProps.Events.RemoveHandler(
                        TOOLEVENT_TOOLEDITERROR, value);
            }
        }


        /// <summary>
        /// Occurs whenever a key is pressed and ToolbarsManager.ShowEditorKeyboardEventsAlways is True or when the user presses
        /// a key in an editor with focus that allows typing, if ToolbarsManager.ShowEditorKeyboardEventsAlways is False.
        /// </summary>
        /// <remarks>
        /// <p class="body">This event is similar to the Control.KeyDown event.</p>
        /// </remarks>
        [Infragistics.Shared.LocalizedDescription("LD_UltraToolbarsManager_E_ToolKeyDown")]
        public event ToolKeyEventHandler ToolKeyDown
        {
            add
            {
                if (this.SharedProps != null)
                    this.SharedProps.Events.AddHandler(
                        TOOLEVENT_TOOLKEYDOWN, value);
            }

            remove
            {
                if (this.SharedProps != null)
                    this.SharedProps.Events.RemoveHandler(
                        TOOLEVENT_TOOLKEYDOWN, value);
            }
        }


        /// <summary>
        /// Occurs whenever a key is pressed and ToolbarsManager.ShowEditorKeyboardEventsAlways is True or when the user presses
        /// a key in an editor with focus that allows typing, if ToolbarsManager.ShowEditorKeyboardEventsAlways is False.
        /// </summary>
        /// <remarks>
        /// <p class="body">This event is similar to the Control.KeyPress event.</p>
        /// </remarks>  
        [Infragistics.Shared.LocalizedDescription("LD_UltraToolbarsManager_E_ToolKeyPress")]
        public event ToolKeyPressEventHandler ToolKeyPress
        {
            add
            {
                if (this.SharedProps != null)
                    this.SharedProps.Events.AddHandler(
                        TOOLEVENT_TOOLKEYPRESS, value);
            }

            remove
            {
                if (this.SharedProps != null)
                    this.SharedProps.Events.RemoveHandler(
                        TOOLEVENT_TOOLKEYPRESS, value);
            }
        }


        /// <summary>
        /// Occurs whenever a key is pressed and ToolbarsManager.ShowEditorKeyboardEventsAlways is True or when the user presses
        /// a key in an editor with focus that allows typing, if ToolbarsManager.ShowEditorKeyboardEventsAlways is False.
        /// </summary>
        /// <remarks>
        /// <p class="body">This event is similar to the Control.KeyUp event.</p>
        /// </remarks>
        [Infragistics.Shared.LocalizedDescription("LD_UltraToolbarsManager_E_ToolKeyUp")]
        public event ToolKeyEventHandler ToolKeyUp
        {
            add
            {
                if (this.SharedProps != null)
                    this.SharedProps.Events.AddHandler(
                        TOOLEVENT_TOOLKEYUP, value);
            }

            remove
            {
                if (this.SharedProps != null)
                    this.SharedProps.Events.RemoveHandler(
                        TOOLEVENT_TOOLKEYUP, value);
            }
        }


        /// <summary>
        /// Occurs when a state change causes the tool to change its value. 
        /// </summary>
        /// <remarks>
        /// <p class="body">This event occurs when the user checks or unchecks a check tool,
        /// or changes the value in one of the combo or editor tools.</p>
        /// </remarks>  
        [Infragistics.Shared.LocalizedDescription("LD_UltraToolbarsManager_E_ToolValueChanged")]
        public event ToolEventHandler ToolValueChanged
        {
            add
            {
                if (this.SharedProps != null)
                    this.SharedProps.Events.AddHandler(
                        TOOLEVENT_TOOLVALUECHANGED, value);
            }

            remove
            {
                if (this.SharedProps != null)
                    this.SharedProps.Events.RemoveHandler(
                        TOOLEVENT_TOOLVALUECHANGED, value);
            }
        }

        #endregion //Events

        #region Event Definitions

        /// <summary>
        /// Each key is a distinct object instance, so handler lists are told apart by reference and
        /// never by value.
        /// </summary>
        internal static readonly object TOOLEVENT_AFTERTOOLACTIVATE = new object();
        internal static readonly object TOOLEVENT_AFTERTOOLCLOSEUP = new object();
        internal static readonly object TOOLEVENT_AFTERTOOLDROPDOWN = new object();
        internal static readonly object TOOLEVENT_AFTERTOOLDEACTIVATE = new object();
        internal static readonly object TOOLEVENT_BEFORETOOLACTIVATE = new object();
        internal static readonly object TOOLEVENT_BEFORETOOLDROPDOWN = new object();
        internal static readonly object TOOLEVENT_TOOLCLICK = new object();
        internal static readonly object TOOLEVENT_TOOLDOUBLECLICK = new object();
        internal static readonly object TOOLEVENT_TOOLKEYDOWN = new object();
        internal static readonly object TOOLEVENT_TOOLKEYPRESS = new object();
        internal static readonly object TOOLEVENT_TOOLKEYUP = new object();
        internal static readonly object TOOLEVENT_TOOLVALUECHANGED = new object();
        internal static readonly object TOOLEVENT_TOOLEDITERROR = new object();

        internal static readonly object TOOLEVENT_BEFORETOOLENTEREDITMODE = new object();
        internal static readonly object TOOLEVENT_BEFORETOOLEXITEDITMODE = new object();
        internal static readonly object TOOLEVENT_AFTERTOOLENTEREDITMODE = new object();
        internal static readonly object TOOLEVENT_AFTERTOOLEXITEDITMODE = new object();

        #endregion Event Definitions

        internal ToolBaseUiaProviderStub AutomationProviderStub
        {
            get
            {
                // The stub is created lazily on first access and then reused. Subclasses supply
                // their own stub by overriding CreateUIAutomationStub.
                if (this.uiaProviderStub == null)
                    this.uiaProviderStub = this.CreateUIAutomationStub();

                return this.uiaProviderStub;
            }
        }

        /// <summary>
        /// Creates the UI automation provider stub for this tool.
        /// </summary>
        /// <returns>A new provider stub for this tool.</returns>
        protected virtual ToolBaseUiaProviderStub CreateUIAutomationStub()
        {
            return new ToolBaseUiaProviderStub(this);
        }

        bool IProcessMnemonic.IsActive
        {
            get
            {
                UltraToolbarsManager manager = this.ToolbarsManagerInControl;
                // A tool with no manager is never active.
                return manager == null ? false : this == manager.ActiveTool;
            }
        }

        /// <summary>
        /// Capture is given to whichever owner the tool sits in before it is made active, so
        /// keyboard navigation continues inside that owner. Success is reported by checking whether
        /// the manager actually accepted this tool as active.
        /// </summary>
        bool IProcessMnemonic.Activate()
        {
            UltraToolbarsManager manager = this.ToolbarsManagerInControl;
            if (manager == null)
                return false;

            if (this.OwnerIsRibbonGroup)
                manager.ToolOwnerWithCapture = this.OwningRibbonGroup;
            else if (this.OwnerIsApplicationMenuArea)
                manager.ToolOwnerWithCapture = this.OwningApplicationMenuArea;
            else
                manager.ToolOwnerWithCapture = this.OwningToolbarInternal;

            manager.InternalSetActiveTool(this, true, true);

            return this == manager.ActiveTool;
        }

        bool IProcessMnemonic.ProcessMnemonic()
        {
            return this.OnMnemonicPressed();
        }

        #region ResolveAppearancePhaseInfo struct

        /// <summary>
        /// Provides info appearance resolution infract <see cref="ToolBase.ResolveAppearance(ref Infragistics.Win.AppearanceData, ref Infragistics.Win.AppearancePropFlags, Infragistics.Win.UltraWinToolbars.ToolBase.ResolveAppearancePhaseInfo)"/>.
        /// </summary>
        protected internal struct ResolveAppearancePhaseInfo
        {
            private AppearanceResolutionPhase phase;
            private UltraToolbarsManager manager;
            private SettingsBase ownerSettings;
            private Infragistics.Win.AppStyling.ResolutionOrderInfo resolutionOrder;
            private Infragistics.Win.AppStyling.UIRole uiRole;
            private Infragistics.Win.AppStyling.UIRole ownerUIRole;

            private bool editArea;
            private bool drawAsActive;
            private bool drawAsPressed;
            private bool largeImages;
            private ToolBase tool;
            private object context;

            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="uiRole"></param>
            /// <param name="ownerUIRole"></param>
            /// <param name="manager"></param>
            /// <param name="ownerSettings"></param>
            /// <param name="resolutionOrder"></param>
            /// <param name="editArea"></param>
            /// <param name="drawAsActive"></param>
            /// <param name="drawAsPressed"></param>
            /// <param name="largeImages"></param>
            /// <param name="tool"></param>
            /// <param name="context"></param>
            internal ResolveAppearancePhaseInfo(
                Infragistics.Win.AppStyling.UIRole uiRole, Infragistics.Win.AppStyling.UIRole ownerUIRole, UltraToolbarsManager manager,
                SettingsBase ownerSettings, Infragistics.Win.AppStyling.ResolutionOrderInfo resolutionOrder,
                bool editArea, bool drawAsActive, bool drawAsPressed, bool largeImages,
                ToolBase tool, object context)
            {
                // Resolution always starts in the Initial phase. Later phases are set through
                // SetPhase by the caller.
                this.phase = AppearanceResolutionPhase.Initial;
                this.manager = manager;
                this.ownerSettings = ownerSettings;
                this.resolutionOrder = resolutionOrder;

                this.editArea = editArea;
                this.drawAsActive = drawAsActive;
                this.drawAsPressed = drawAsPressed;
                this.largeImages = largeImages;
                this.uiRole = uiRole;
                this.ownerUIRole = ownerUIRole;
                this.context = context;
                this.tool = tool;
            }

            /// <summary>
            /// Sets the current appearance resolution phase.
            /// </summary>
            /// <param name="phase"></param>
            internal void SetPhase(AppearanceResolutionPhase phase)
            {
                this.phase = phase;
            }

            /// <summary>
            /// Current phase of the appearance resolution while resolving the tool.
            /// </summary>
            public AppearanceResolutionPhase Phase
            {
                get { return this.phase; }
            }

            /// <summary>
            /// The ultra toolbars manager.
            /// </summary>
            public UltraToolbarsManager Manager
            {
                get { return this.manager; }
            }

            /// <summary>
            /// Returns the <see cref="MenuSettings"/> if the <see cref="OwnerSettings"/> is <see cref="MenuSettings"/>, otherwise null is returned.
            /// </summary>
            public MenuSettings MenuSettings
            {
                get { return this.ownerSettings as MenuSettings; }
            }

            /// <summary>
            /// Returns the <see cref="ToolbarSettings"/> if the <see cref="OwnerSettings"/> is <see cref="ToolbarSettings"/>, otherwise null is returned.
            /// </summary>
            public ToolbarSettings ToolbarSettings
            {
                get { return this.ownerSettings as ToolbarSettings; }
            }

            internal ToolbarSettingsBase ToolbarSettingsBase
            {
                get { return this.ownerSettings as ToolbarSettingsBase; }
            }

            ///<summary>
            ///Owner's settings object. The owner is the object that owns the popup menu tool if the appearance is being resolved for a popup menu tool. If the appearance is being resolved for a command tool, the the owner is the toolbar that the command tool is on.
            ///</summary>
            public SettingsBase OwnerSettings
            {
                get { return this.ownerSettings; }
            }

            /// <summary>
            /// The owner of the tool is a RibbonGroup.
            /// </summary>
            internal SettingsBase OwnerParentSettings
            {
                get
                {
                    SettingsBase parentSettings = null;

                    if (this.Manager != null)
                    {
                        // Parent settings exist only for a tool whose owner settings belong to a
                        // ribbon group. The result is the group settings of the tab that holds the
                        // group, or null when the tab has none. Any other owner gives null.
                        if (this.ownerSettings is RibbonGroupSettings &&
                            this.ownerSettings.Owner is RibbonGroup)
                        {
                            RibbonGroup ownerGroup = (RibbonGroup)this.ownerSettings.Owner;
                            RibbonTab groupTab = ownerGroup.Tab;

                            if (groupTab != null && groupTab.HasGroupSettings)
                            {
                                parentSettings = groupTab.GroupSettings;
                            }
                        }
                        else
                        {
                            parentSettings = null;
                        }
                    }
                    return parentSettings;
                }
            }

            /// <summary>
            /// The owner of the tool is a RibbonGroup.
            /// </summary>
            internal SettingsBase OwnerGrandparentSettings
            {
                get
                {
                    SettingsBase settings = null;

                    if (this.Manager != null)
                    {
                        // Grandparent settings are the contextual tab group's group settings when
                        // the ribbon group sits on a contextual tab. For a menu under a
                        // NavigationMenu they are the 2010 application menu content area settings.
                        // Otherwise they are null.
                        if (this.ownerSettings is RibbonGroupSettings &&
                            this.ownerSettings.Owner is RibbonGroup)
                        {
                            RibbonGroup ownerGroup = (RibbonGroup)this.ownerSettings.Owner;
                            RibbonTab groupTab = ownerGroup.Tab;

                            if (groupTab != null)
                            {
                                if (groupTab.ContextualTabGroup != null && groupTab.ContextualTabGroup.HasGroupSettings)
                                    settings = groupTab.ContextualTabGroup.GroupSettings;
                            }
                        }
                        else if (this.OwnerSettings is MenuSettings && this.tool.UltimateOwner is NavigationMenu)
                        {
                            settings = manager.Ribbon.ApplicationMenu2010.ContentArea.Settings;
                        }
                    }
                    return settings;
                }
            }

            ///<summary>
            ///The settings object in the <see cref="Infragistics.Win.UltraWinToolbars.ToolBase.Manager"/> that corresponds to the OwnerSettings. For example, if the <see cref="OwnerSettings"/> is a <see cref="MenuSettings"/> object, then this property will return the UltraToolbarsManager.MenuSettings object if the <see cref="Infragistics.Win.UltraWinToolbars.ToolBase.Manager"/> is non-null. <see cref="Infragistics.Win.UltraWinToolbars.ToolBase.Manager"/> could be null if the tool is in an owner-drawn popup menu. Check the 'UltraToolbarsManager' sample for the owner-drawn popup menus and how and where tools are resolved.
            ///</summary>
            public SettingsBase ManagerSettings
            {
                get
                {
                    SettingsBase ret = null;

                    if (this.Manager != null)
                    {
                        // Maps the owner's settings type to the manager-level default settings.
                        // Mini toolbars share the toolbar defaults and application menu areas
                        // share the menu defaults. Types with no manager-level default, a null
                        // owner and unlisted types all give null.
                        if (this.ownerSettings is MenuSettings)
                        {
                            ret = this.Manager.MenuSettings;
                        }
                        else if (this.ownerSettings is ToolbarSettings)
                        {
                            ret = this.Manager.ToolbarSettings;
                        }
                        else if (this.ownerSettings is MiniToolbarSettings)
                        {
                            ret = this.Manager.ToolbarSettings;
                        }
                        else if (this.ownerSettings is RibbonGroupSettings)
                        {
                            ret = this.manager.Ribbon.GroupSettings;
                        }
                        else if (this.ownerSettings is QuickAccessToolbarSettings)
                        {
                            ret = null;
                        }
                        else if (this.ownerSettings is RibbonTabItemToolbarSettings)
                        {
                            ret = null;
                        }
                        else if (this.ownerSettings is ApplicationMenuAreaSettings)
                        {
                            ret = this.Manager.MenuSettings;
                        }
                        else if (this.ownerSettings is ApplicationMenuFooterToolbarSettings)
                        {
                            ret = null;
                        }
                        else if (this.ownerSettings is MdiParentMainMenuBarSettings)
                        {
                            ret = null;
                        }
                        else if (this.ownerSettings == null)
                        {
                            // May not have listed all the known subclasses that may get added in the future.
                            // So return null just in case.
                            ret = null;
                        }
                        else if (this.ownerSettings is NavigationToolbarSettings)
                        {
                            ret = null;
                        }
                    }
                    return ret;
                }
            }

            /// <summary>
            /// Info about the context that the tool appearance is getting resolved for. For example, by default, tools in owner-drawn popup menus get a border. The user can then use the VisibleOnBorders property to hide the tool when it is displayed in owner-drawn popup menus. However in case where the tool is actually on a toolbar the tool might have the VisibleOnBorders hidden. The 'Context' property would indicate whether the tool is in an owner-drawn menu or actually on a toolbar. If the PopupMenuTool has the ShowInCustomizer flag is set, then the Context could be a ResolutionOrderInfo.Command indicating that the popup menu contents are being resolved for the ToolsCustomizerDialog.
            /// </summary>
            public Infragistics.Win.AppStyling.ResolutionOrderInfo ResolutionOrder
            {
                get { return this.resolutionOrder; }
            }

            /// <summary>
            /// Gets role for which appearance is being resolved.
            /// </summary>
            public Infragistics.Win.AppStyling.UIRole UIRole
            {
                get
                {
                    return this.uiRole;
                }
            }

            /// <summary>
            /// Gets role for the owner for which appearance is being resolved.
            /// </summary>
            public Infragistics.Win.AppStyling.UIRole OwnerUIRole
            {
                get
                {
                    return this.ownerUIRole;
                }
            }

            /// <summary>
            /// True if the tool is hosted in an edit area, false otherwise.
            /// </summary>
            public bool EditArea
            {
                get { return this.editArea; }
            }

            /// <summary>
            /// True if the owner of the tool is active.
            /// </summary>
            public bool DrawAsActive
            {
                get { return this.drawAsActive; }
            }

            /// <summary>
            /// True if the owner of the tool is pressed.
            /// </summary>
            public bool DrawAsPressed
            {
                get { return this.drawAsPressed; }
            }

            /// <summary>
            /// True if large images are being used.
            /// </summary>
            public bool UseLargeImages
            {
                get { return this.largeImages; }
            }

            internal object Context
            {
                get { return context; }
            }




        }

        #endregion //ResolveAppearancePhaseInfo struct

        #region RibbonToolSizeInfo

        /// <summary>
        /// A generic object defining the tool sizes. Tool sizes are used by the ribbon to determine the layout of tools.
        /// </summary>
        protected internal abstract class ToolSizeInfo
        {
            private const byte UseLargeImagesFlag = 1 << 0;
            private const byte DisplayImageFlag = 1 << 1;
            private const byte DisplayTextFlag = 1 << 2;

            private byte flags;
            private TextPlacement captionPlacement;

            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="useLargeImages"></param>
            /// <param name="displayImage"></param>
            /// <param name="displayText"></param>
            /// <param name="captionPlacement"></param>
            internal ToolSizeInfo(bool useLargeImages, bool displayImage, bool displayText, TextPlacement captionPlacement)
            {
                // The three booleans are packed into bits 0 to 2 of one byte. For example, large
                // images plus text gives 1 | 4 = 5.
                if (useLargeImages)
                    this.flags |= UseLargeImagesFlag;

                if (displayImage)
                    this.flags |= DisplayImageFlag;

                if (displayText)
                    this.flags |= DisplayTextFlag;

                this.captionPlacement = captionPlacement;
            }

            /// <summary>
            /// True to use the LargeImage, false to use the Image.
            /// </summary>
            public bool UseLargeImages { get { return (this.flags & UseLargeImagesFlag) != 0; } }

            /// <summary>
            /// True to display the image.
            /// </summary>
            public bool DisplayImage { get { return (this.flags & DisplayImageFlag) != 0; } }

            /// <summary>
            /// True to display the caption text.
            /// </summary>
            public bool DisplayText { get { return (this.flags & DisplayTextFlag) != 0; } }

            /// <summary>
            /// Position relative to the image at which the caption should be displayed, if displayed.
            /// </summary>
            public TextPlacement CaptionPlacement { get { return this.captionPlacement; } }

            /// <summary>
            /// Returns true if the specified object is equal to this object. For comparing ToolSizeInfos.
            /// </summary>
            /// <param name="obj">Object to check equality against.</param>
            /// <returns>True if the specified object is equal, false otherwise.</returns>
            public override bool Equals(object obj)
            {
                // If the specified object is the same object, return true.
                //
                if (obj == this)
                    return true;

                // Make sure specified object is non-null and is of the same type and has the same 
                // values as this object.
                //
                ToolSizeInfo other = obj as ToolSizeInfo;
                // Equal only when the flags and the caption placement both match. Subtype and any
                // extra fields, such as the ribbon tool size, are not compared.
                if (other != null)
                    return other.flags == this.flags && other.captionPlacement == this.captionPlacement;

                return false;
            }

            /// <summary>
            /// Function that calculates the hash code of an object.
            /// </summary>
            /// <returns>Has code for this toolbase</returns>
            public override int GetHashCode()
            {
                // Just return the flags bit.. it uniquely identifies the sizing in any case.
                // (UseLargeImages, DisplayImage and DisplayText)
                //
                return this.flags;
            }
        }

        /// <summary>
        /// Ribbon specific tool sizing information. Holds tool size that corresponds to ToolSize property.
        /// </summary>
        protected internal partial class RibbonToolSizeInfo : ToolSizeInfo
        {
            private Infragistics.Win.UltraWinToolbars.RibbonToolSize toolSize;

            /// <summary>
            /// Shared singletons, one per size. Callers that use these are handed the same instance
            /// every time.
            /// </summary>
            private static ToolBase.RibbonToolSizeInfo sizeImageOnly = new ToolBase.RibbonToolSizeInfo(RibbonToolSize.ImageOnly);

            private static ToolBase.RibbonToolSizeInfo sizeNormal = new ToolBase.RibbonToolSizeInfo(RibbonToolSize.Normal);

            private static ToolBase.RibbonToolSizeInfo sizeLarge = new ToolBase.RibbonToolSizeInfo(RibbonToolSize.Large);


            /// <summary>
            /// The RibbonToolSize that corresponds to this tool sizing object.
            /// </summary>
            public RibbonToolSize ToolSize { get { return this.toolSize; } }

            /// <summary>
            /// Cached version of RibbonToolSizeInfo whose ToolSize is set to RibbonButtonGroupSize.ImageOnly
            /// </summary>
            public static RibbonToolSizeInfo ImageOnly { get { return sizeImageOnly; } }

            /// <summary>
            /// Cached version of RibbonToolSizeInfo whose ToolSize is set to RibbonButtonGroupSize.Normal
            /// </summary>
            public static RibbonToolSizeInfo Normal { get { return sizeNormal; } }

            /// <summary>
            /// Cached version of RibbonToolSizeInfo whose ToolSize is set to RibbonButtonGroupSize.Large
            /// </summary>
            public static RibbonToolSizeInfo Large { get { return sizeLarge; } }
        }
        #endregion RibbonToolSizeInfo

        #region ResolveAppearanceRibbonButtonInfo

        /// <summary>
        /// Struct that contains ribbon button info for <see cref="ResolveAppearance(ref Infragistics.Win.AppearanceData, ref Infragistics.Win.AppearancePropFlags, ResolveAppearancePhaseInfo, ResolveAppearanceRibbonButtonInfo)"/>.
        /// </summary>
        internal struct ResolveAppearanceRibbonButtonInfo
        {
            private UIElementButtonType buttonType;
            private UIElementButtonState buttonState;

            internal ResolveAppearanceRibbonButtonInfo(UIElementButtonType buttonType, UIElementButtonState buttonState)
            {
                this.buttonType = buttonType;
                this.buttonState = buttonState;
            }

            /// <summary>
            /// Specifies the type of the button.
            /// </summary>
            public UIElementButtonType ButtonType
            {
                get { return this.buttonType; }
            }

            public bool IsMouseDown
            {
                // A flag is set when its bit is present in the button state. The state value can
                // hold several flags at once, such as mouse over and mouse down.
                get { return 0 != (this.buttonState & UIElementButtonState.MouseDown); }
            }

            public bool IsStateButton
            {
                // Any button type other than Normal counts as a state button.
                get { return UIElementButtonType.Normal != this.ButtonType; }
            }

            public bool IsStateButtonDown
            {
                get { return 0 != (this.buttonState & UIElementButtonState.StateButtonDown); }
            }

            public bool IsMouseOver
            {
                get { return 0 != ( this.buttonState & UIElementButtonState.MouseOver ); }
            }
        }

        #endregion // ResolveAppearanceRibbonButtonInfo

        #region ToolIndexComparer

        /// <summary>
        /// Compares <see cref="ToolBase"/> based on their <see cref="ToolBase.Index"/> in their toolbar.
        /// </summary>
        internal class ToolIndexComparer : System.Collections.Generic.IComparer<ToolBase>
        {
            private static System.Collections.Generic.IComparer<ToolBase> instance;
            /// <summary>
            /// The single comparer instance is built in the static constructor. The private
            /// constructor stops any other instance from being created.
            /// </summary>
            static ToolIndexComparer()
            {
                instance = new ToolIndexComparer();
            }

            private ToolIndexComparer()
            {
            }

            internal static System.Collections.Generic.IComparer<ToolBase> Instance
            {
                get { return ToolIndexComparer.instance; }
            }

            #region IComparer<ToolBase> Members

            int System.Collections.Generic.IComparer<ToolBase>.Compare(ToolBase toolx, ToolBase tooly)
            {
                // The same reference, or two nulls, compare equal before either Index is read, so
                // Index is never read from a null tool.
                if (toolx == tooly)
                    return 0;

                // A null tool sorts before any non-null tool. Two nulls are caught by the
                // reference check above and compare as equal.
                if (toolx == null)
                    return -1;

                if (tooly == null)
                    return 1;

                // Sorts by Index in descending order: a higher Index comes first. Equal indexes of
                // two different tools return -1 and never 0, so the ordering is not symmetric for
                // ties and an unstable sort may place tied tools in either order.
                return tooly.Index <= toolx.Index ? -1 : 1;
            }

            #endregion
        }
        #endregion // ToolIndexComparer

        #region LargeRibbonButtonTextInfoCache

        internal partial class LargeRibbonButtonTextInfoCache
        {
            /// <summary>
            /// The caption, image size and hotkey prefix come from the tool's resolved values.
            /// </summary>
            internal LargeRibbonButtonTextInfoCache(ToolBase tool, System.Drawing.Graphics g, System.Drawing.Font font, System.Drawing.Size dropDownArrowSize, GdiDrawStringFlags drawStringFlags)
                : this(tool.CaptionResolved, tool.ImageSizeResolved, g, font, dropDownArrowSize, tool.HotkeyPrefix, drawStringFlags)
            {
            }

            /// <summary>
            /// This overload hides hotkey prefixes and uses no special GDI draw flags.
            /// </summary>
            internal LargeRibbonButtonTextInfoCache(string caption, System.Drawing.Size imageSize, System.Drawing.Graphics g, System.Drawing.Font font, System.Drawing.Size dropDownArrowSize)
                : this(caption, imageSize, g, font, dropDownArrowSize, System.Drawing.Text.HotkeyPrefix.Hide, GdiDrawStringFlags.None)
            {
            }

            internal LargeRibbonButtonTextInfoCache(string caption, System.Drawing.Size imageSize, System.Drawing.Graphics g, System.Drawing.Font font, System.Drawing.Size dropDownArrowSize, System.Drawing.Text.HotkeyPrefix hotkeyPrefix, GdiDrawStringFlags drawStringFlags)
            {
                this.hotkeyPrefix = hotkeyPrefix;
                this.drawStringFlags = drawStringFlags;

                // Caption wrapping is limited to the image width. For example, a 32x32 large image
                // wraps the caption at 32 pixels.
                int wrapWidth = imageSize.Width;

                this.CalculateTextInfo(caption, g, font, wrapWidth, dropDownArrowSize);
            }

            private System.Drawing.Text.HotkeyPrefix hotkeyPrefix;
            private GdiDrawStringFlags drawStringFlags;
            private int lineCount;
            private string line1, line2;

            /// <summary>
            /// The line sizes start out empty until CalculateTextInfo fills them in.
            /// </summary>
            private System.Drawing.Size line1Size = System.Drawing.Size.Empty;
            private System.Drawing.Size line2Size = System.Drawing.Size.Empty;
            private System.Drawing.Size totalTextSize = System.Drawing.Size.Empty;
        }


        #endregion //LargeRibbonButtonTextInfoCache
    }
}
