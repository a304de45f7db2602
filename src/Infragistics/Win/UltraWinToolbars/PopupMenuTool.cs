/*
 * Represents a drop-down menu tool that owns a child tools collection and a set of menu settings.
 * The settings and their resolved view live in an extra shared-props slot appended after the base
 * class's slots. All instances that share the same shared props therefore see one settings object,
 * owned by the root tool. Instances that host or are replaced by an MDI child menu forward
 * settings lookups to their underlying tool. Binary serialization writes Settings, Tools and the
 * MDI flag only when needed. Deserialized settings are parked until Initialize installs them. The
 * drop-down is rebuilt through the menu agent, and a stored tools version decides when a rebuild
 * is due.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// The type converter lets designer code generation recreate an instance from its key alone,
    /// through the nested PopupMenuToolConverter.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(PopupMenuTool.PopupMenuToolConverter))]
    public class PopupMenuTool : TearawayToolBase, ISerializable, IToolsCollectionOwner
    {
        /// <summary>
        /// Created lazily by the Tools getter, or assigned by deserialization or InternalSetTools.
        /// HasToolsCollectionBeenCreated reports whether it is still null, so callers can avoid
        /// creating it.
        /// </summary>
        private ToolsCollection tools;
        /// <summary>
        /// Holds settings read by the deserialization constructor until Initialize moves them into
        /// the shared props. Initialize then sets it back to null, so they are installed only once.
        /// </summary>
        private MenuSettings serializedSettings;
        /// <summary>
        /// Guards InitializeTools so the collection is initialized, and its change handler
        /// attached, at most once per instance.
        /// </summary>
        private bool initialized;
        /// <summary>
        /// Value of Tools.Version when the menu items were last populated. ResetDropDownVersion
        /// sets it to -1, so the next comparison reports a change unless the version itself is -1.
        /// </summary>
        private int dropDownToolsVersion;
        /// <summary>
        /// Instance props saved by OnBeforeSetUnderlyingTool when an underlying tool is assigned.
        /// They are restored, and this field cleared, when the underlying tool is set back to null.
        /// </summary>
        private InstanceProps originalInstanceProps;
        /// <summary>
        /// Dock area exposed through ControlContainerHost. It is only stored here and is dropped on
        /// dispose.
        /// </summary>
        private UltraToolbarsDockArea controlContainerHost;

        internal const int DEFAULT_SIDESTRIP_WIDTH = 24;
        internal const int DEFAULT_SIDESTRIP_IMAGE_PADDING = 2;

        public PopupMenuTool(string key) : base(key)
        {
        }

        /// <summary>
        /// Walks every serialized entry and ignores names it does not know, so entries written by
        /// the base class or absent entries do no harm.
        /// </summary>
        protected PopupMenuTool(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            foreach (SerializationEntry entry in info)
            {
                switch (entry.Name)
                {
                    case "IsMdiChildMenu":
                        // The flag's current state, as left by the base constructor, is passed as
                        // the fallback value for the entry.
                        bool isMdiChildMenu = (MdiMergeState & MdiMergeState.CreatedInstanceAndRootToHostChildMenu) == MdiMergeState.CreatedInstanceAndRootToHostChildMenu;
                        IsMdiChildMenu = (bool)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(bool), isMdiChildMenu);
                        break;
                    case "Settings":
                        // The settings are not applied here. They wait in serializedSettings until
                        // Initialize hooks them into the shared props with this tool as owner.
                        serializedSettings = (MenuSettings)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(MenuSettings), null);
                        break;
                    case "Tools":
                        tools = (ToolsCollection)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(ToolsCollection), null);
                        // Gives nested, non-root menu instances in the restored collection their
                        // owners. The call does nothing for a root tool.
                        HookupDeserializedToolsInstance();
                        break;
                }
            }
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Forwards to the protected virtual GetObjectData, so overrides in derived menus take
            // part in serialization.
            GetObjectData(info, context);
        }

        [Infragistics.Shared.LocalizedDescription("LD_PopupMenuTool_P_Settings")]
        [Infragistics.Shared.LocalizedCategory("LC_Data")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public MenuSettings Settings
        {
            // While serializing, returns null when ShouldSerializeSettings is false so nothing is
            // written. An instance with a different underlying tool, such as a menu replaced by an
            // MDI child menu, returns that tool's settings. Otherwise it returns the shared
            // settings, creating them on first access.
            get
            {
                if (IsSerializing && !ShouldSerializeSettings())
                {
                    return null;
                }
                ToolBase underlyingTool = UnderlyingTool;
                if (underlyingTool != null && underlyingTool != this)
                {
                    // The cast relies on the underlying tool of a popup menu being a PopupMenuTool
                    // itself.
                    return ((PopupMenuTool)underlyingTool).Settings;
                }
                return ExtraSharedProps.Settings;
            }
        }

        /// <summary>
        /// TaskPaneToolbarMenuTool instances judge their own shared settings even when they are not
        /// the root tool. All other menus serialize settings only from the root tool. The
        /// HasSettings checks avoid creating a settings object just to ask whether it holds
        /// anything.
        /// </summary>
        protected internal bool ShouldSerializeSettings()
        {
            if (this is TaskPaneToolbarMenuTool)
            {
                if (ExtraSharedProps.HasSettings)
                {
                    return ExtraSharedProps.Settings.ShouldSerialize();
                }
                return false;
            }
            if (IsRootTool && ExtraSharedProps.HasSettings)
            {
                return ExtraSharedProps.Settings.ShouldSerialize();
            }
            return false;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetSettings()
        {
            if (ExtraSharedProps.HasSettings)
            {
                ExtraSharedProps.Settings.Reset();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MenuSettingsResolved SettingsResolved
        {
            // Unlike Settings, this forwards to the underlying tool only for MDI child menus.
            // Every other instance uses the resolved settings kept in the shared props, which are
            // created on demand.
            get
            {
                if (IsMdiChildMenu)
                {
                    ToolBase underlyingTool = UnderlyingTool;
                    if (underlyingTool != this && underlyingTool != null)
                    {
                        return ((PopupMenuTool)underlyingTool).SettingsResolved;
                    }
                }
                return ExtraSharedProps.SettingsResolved;
            }
        }

        [Infragistics.Shared.LocalizedDescription("LD_PopupMenuTool_P_Tools")]
        [Infragistics.Shared.LocalizedCategory("LC_Data")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ToolsCollection Tools
        {
            get
            {
                // During serialization, returns null when ShouldSerializeTools is false. Otherwise
                // the collection is created on first access and wired to this tool's sub-object
                // change handler, so edits reach OnSubObjectPropChanged.
                if (IsSerializing && !ShouldSerializeTools())
                {
                    return null;
                }
                if (tools == null)
                {
                    tools = new ToolsCollection(this);
                    tools.SubObjectPropChanged += GetSubObjectPropChangeHandler();
                }
                return tools;
            }
        }

        // Whether the instance stands, directly or through the menus that hold it, on a toolbar torn away from a tool.
        private bool IsTearawayToolbarAncestor()
        {
            // Climbs through owning menus. The first toolbar found along the chain decides the
            // result, and a chain with no toolbar yields false.
            for (ToolBase tool = this; tool != null; tool = tool.OwningMenuInternal)
            {
                UltraToolbarBase toolbar = tool.OwningToolbarInternal;
                if (toolbar != null)
                    return toolbar.TearawayToolOwnerInternal != null;
            }
            return false;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeTools()
        {
            bool isRootTool = IsRootTool;
            if (isRootTool && tools != null)
            {
                if (tools.Count > 0 || tools.HasUncustomizedTools)
                {
                    if (!IsMdiChildMenu || tools.HasCustomizations)
                    {
                        return true;
                    }
                }
            }
            if (!isRootTool && tools != null && tools.Count > 0 && !IsMdiChildMenu)
            {
                return IsTearawayToolbarAncestor();
            }
            return false;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetTools()
        {
            Tools.Clear();
        }

        /// <summary>
        /// Consulted by IsPressed. When a derived menu returns true, the menu also draws pressed
        /// while any of its open menu items draws pressed.
        /// </summary>
        protected internal virtual bool DisplayAsPressedWhenAnyChildMenuItemIsPressed
        {
            get { return false; }
        }

        internal UltraToolbarsDockArea ControlContainerHost
        {
            get { return controlContainerHost; }
            set { controlContainerHost = value; }
        }

        /// <summary>
        /// Chooses the manager's large or small image list from the resolved settings' large-image
        /// flag.
        /// </summary>
        internal virtual System.Windows.Forms.ImageList ImageListResolved
        {
            get { return ToolbarsManager.GetImageList(SettingsResolved.UseLargeImagesResolved); }
        }

        /// <summary>
        /// True when this instance's own CreatedInstanceAndRootToHostChildMenu flag is set, or when
        /// IsReplacedByMdiChildMenu holds. The setter only adds or removes that own flag.
        /// </summary>
        internal bool IsMdiChildMenu
        {
            get
            {
                if ((MdiMergeState & MdiMergeState.CreatedInstanceAndRootToHostChildMenu) == MdiMergeState.CreatedInstanceAndRootToHostChildMenu)
                {
                    return true;
                }
                return IsReplacedByMdiChildMenu;
            }
            set
            {
                if (value)
                {
                    MdiMergeState = MdiMergeState | MdiMergeState.CreatedInstanceAndRootToHostChildMenu;
                    return;
                }
                MdiMergeState = MdiMergeState & ~MdiMergeState.CreatedInstanceAndRootToHostChildMenu;
            }
        }

        /// <summary>
        /// A non-root instance reads the flag from its root tool's merge state, so marking the root
        /// as replaced affects every instance. The setter writes only this tool's own state, so it
        /// should be called on the root tool.
        /// </summary>
        internal bool IsReplacedByMdiChildMenu
        {
            get
            {
                MdiMergeState state = MdiMergeState;
                if (!IsRootTool)
                {
                    ToolBase rootTool = SharedProps.RootTool;
                    if (rootTool != null)
                    {
                        state = rootTool.MdiMergeState;
                    }
                }
                return (state & MdiMergeState.ExistingParentReplacedByMdiChildMenu) == MdiMergeState.ExistingParentReplacedByMdiChildMenu;
            }
            set
            {
                if (value)
                {
                    MdiMergeState = MdiMergeState | MdiMergeState.ExistingParentReplacedByMdiChildMenu;
                    return;
                }
                MdiMergeState = MdiMergeState & ~MdiMergeState.ExistingParentReplacedByMdiChildMenu;
            }
        }

        /// <summary>
        /// Returns null when the tool is not in a control with a toolbars manager, so callers must
        /// handle a missing role.
        /// </summary>
        internal virtual Infragistics.Win.AppStyling.UIRole MenuUIRole
        {
            get
            {
                UltraToolbarsManager manager = ToolbarsManagerInControl;
                if (manager == null)
                {
                    return null;
                }
                return StyleUtils.GetRole(manager, StyleUtils.Role.PopupMenu);
            }
        }

        /// <summary>
        /// On the backstage the style is always Menu, whatever the settings say. Elsewhere it comes
        /// from the resolved settings.
        /// </summary>
        internal PopupStyle PopupStyleResolved
        {
            get
            {
                if (IsOnBackStage)
                {
                    return PopupStyle.Menu;
                }
                return SettingsResolved.PopupStyleResolved;
            }
        }

        internal bool HasToolsCollectionBeenCreated
        {
            get { return tools != null; }
        }

        /// <summary>
        /// Resets the base state first, then the settings, then the tools collection.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            ResetSettings();
            ResetTools();
        }

        /// <summary>
        /// Opens the drop-down if needed and stops when it still is not open afterwards. It then
        /// activates the menu item built for the given tool, unless no item exists for it or that
        /// item is already active.
        /// </summary>
        internal void BringIntoView(ToolBase tool)
        {
            if (!IsOpen)
            {
                DropDown();
                if (!IsOpen)
                {
                    return;
                }
            }
            MenuItemBase menuItem = MenuAgent.GetMenuItemFromTool(tool);
            if (menuItem == null || menuItem == MenuAgent.ActiveMenuItem)
            {
                return;
            }
            MenuAgent.ActivateMenuItem(menuItem);
        }

        internal void ResetDropDownVersion()
        {
            dropDownToolsVersion = -1;
        }

        /// <summary>
        /// On the first call with an existing collection, sets this menu as its owner, subscribes
        /// to its changes and bumps its version. An MDI child menu bumps the version on every call,
        /// so its drop-down is repopulated the next time it is checked.
        /// </summary>
        internal void InitializeTools(ToolsCollectionBase parentCollection)
        {
            if (tools != null && !initialized)
            {
                initialized = true;
                tools.Initialize(this);
                tools.SubObjectPropChanged += SubObjectPropChangeHandler;
                tools.BumpVersion();
            }
            if (tools != null && (MdiMergeState & MdiMergeState.CreatedInstanceAndRootToHostChildMenu) == MdiMergeState.CreatedInstanceAndRootToHostChildMenu)
            {
                Tools.BumpVersion();
            }
        }

        /// <summary>
        /// Moves the change subscription from the old collection to the new one. The new collection
        /// must not be null, because it is subscribed without a check.
        /// </summary>
        internal void InternalSetTools(ToolsCollection tools)
        {
            if (this.tools != null)
            {
                this.tools.SubObjectPropChanged -= GetSubObjectPropChangeHandler();
            }
            this.tools = tools;
            this.tools.SubObjectPropChanged += GetSubObjectPropChangeHandler();
        }

        /// <summary>
        /// Replaces the shared settings object directly. When initializeOwner is false, the new
        /// settings are neither initialized with this owner nor subscribed for change
        /// notifications.
        /// </summary>
        internal void InternalSetMenuSettings(MenuSettings settings, bool initializeOwner)
        {
            if (ExtraSharedProps.settings != null)
            {
                ExtraSharedProps.settings.SubObjectPropChanged -= SubObjectPropChangeHandler;
            }
            ExtraSharedProps.settings = settings;
            if (initializeOwner)
            {
                ExtraSharedProps.settings.Initialize(this);
                ExtraSharedProps.settings.SubObjectPropChanged += SubObjectPropChangeHandler;
            }
        }

        /// <summary>
        /// Each tool except the excluded one is checked. A nested popup menu uses
        /// GetDrawAsActiveHelper(false), so the check does not recurse back into sibling tests. Any
        /// other tool counts as active when it draws active and either no menu item exists for it
        /// or its menu item is active.
        /// </summary>
        internal bool IsAnyOtherToolOnMenuActive(ToolBase excludeTool)
        {
            foreach (ToolBase tool in Tools)
            {
                if (tool.Equals(excludeTool))
                {
                    continue;
                }
                PopupMenuTool popupMenuTool = tool as PopupMenuTool;
                if (popupMenuTool != null)
                {
                    if (popupMenuTool.GetDrawAsActiveHelper(false))
                    {
                        return true;
                    }
                    continue;
                }
                if (tool.DrawAsActive)
                {
                    MenuItemBase menuItem = MenuAgent.GetMenuItemFromTool(tool);
                    if (menuItem == null || menuItem.IsActive)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Run once the manager is initialized. Every tool in the collection is linked to the
        /// shared props of its root tool in the manager, and tools with no root tool are removed.
        /// In a non-root menu, the tool at index i is paired with the root menu's tool at the same
        /// index, so both collections must line up. When they share props but hold different
        /// instance props, the side with props worth serializing wins.
        /// </summary>
        internal void HookupToolsSharedProps()
        {
            Tools.CacheUnCustomizedToolInfoOnTools();
            UltraToolbarsManager manager = ToolbarsManager;
            if (manager == null)
            {
                return;
            }
            for (int i = 0; i < Tools.Count; i++)
            {
                ToolBase tool = Tools[i];
                ToolBase rootTool = manager.GetRootTool(tool);
                if (rootTool != null)
                {
                    tool.InternalSetSharedProps(rootTool.SharedProps);
                    if (!IsRootTool)
                    {
                        PopupMenuTool rootMenu = SharedProps.RootTool as PopupMenuTool;
                        if (rootMenu != null)
                        {
                            ToolBase rootMenuTool = rootMenu.Tools[i];
                            if (rootMenuTool.SharedProps == tool.SharedProps && rootMenuTool.InstanceProps != tool.InstanceProps)
                            {
                                // If only this instance's tool has instance props worth
                                // serializing, the root menu's tool adopts them. Otherwise this
                                // instance's tool takes the root's, so both end up sharing one
                                // object.
                                if (tool.InstanceProps != null && tool.InstanceProps.ShouldSerialize() && !rootMenuTool.InstanceProps.ShouldSerialize())
                                {
                                    rootMenuTool.InternalSetInstanceProps(tool.InstanceProps);
                                }
                                else
                                {
                                    tool.InternalSetInstanceProps(rootMenuTool.InstanceProps);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Decrementing after the removal makes the loop revisit the same index, which
                    // now holds the next tool. For example, removing at index 2 sets i to 1, and
                    // the increment brings it back to 2.
                    Tools.RemoveAt(i);
                    i--;
                }
            }
            // Bumps the version after the tools were relinked, so drop-downs compare unequal and
            // rebuild.
            Tools.BumpVersion();
        }

        /// <summary>
        /// Root tools are skipped. A non-root instance whose restored collection has no owner yet
        /// takes ownership, then recurses into nested popup menus so the whole restored tree is
        /// owned.
        /// </summary>
        internal void HookupDeserializedToolsInstance()
        {
            if (IsRootTool)
            {
                return;
            }
            if (tools != null && tools.Owner == null)
            {
                tools.Initialize(this);
                foreach (ToolBase tool in tools)
                {
                    PopupMenuTool popupMenuTool = tool as PopupMenuTool;
                    if (popupMenuTool != null)
                    {
                        popupMenuTool.HookupDeserializedToolsInstance();
                    }
                }
            }
        }

        /// <summary>
        /// The first time an underlying tool is assigned, this tool's own instance props are saved,
        /// and later assignments keep that first copy. Clearing the underlying tool restores the
        /// saved props, which may be null if none were saved, and forgets them.
        /// </summary>
        internal override void OnBeforeSetUnderlyingTool(ToolBase underlyingTool)
        {
            base.OnBeforeSetUnderlyingTool(underlyingTool);
            if (underlyingTool != null)
            {
                if (originalInstanceProps == null && HasInstanceProps)
                {
                    originalInstanceProps = InstanceProps;
                }
                return;
            }
            InternalSetInstanceProps(originalInstanceProps);
            originalInstanceProps = null;
        }

        /// <summary>
        /// Rebuilds only when the collection's version has moved since the last population or since
        /// ResetDropDownVersion.
        /// </summary>
        internal void RefreshDropDownIfToolsWereChanged()
        {
            if (dropDownToolsVersion != Tools.Version)
            {
                RefreshDropDownContents();
            }
        }

        /// <summary>
        /// Reads the slot directly instead of through ExtraSharedProps, so the check never creates
        /// a holder that does not exist yet.
        /// </summary>
        internal void VerifySettingsToolOwner()
        {
            if (GetExtraSharedProps(base.ExtraSharedPropsCount) != null)
            {
                ExtraSharedProps.VerifyOwnerIsRootTool();
            }
        }

        protected internal virtual bool AllowPopupStyle(PopupStyle popupStyle)
        {
            return true;
        }

        /// <summary>
        /// Called by CreateMergeToolHelper. Derived menus override it to return their own type for
        /// MDI merging.
        /// </summary>
        protected internal virtual PopupMenuTool CreateMenuForMdiMerge()
        {
            return new PopupMenuTool(Key);
        }

        /// <summary>
        /// Ignores agents that are not PopupMenuAgent. Menu items are added only when the resolved
        /// style is not Toolbar, and AddMenuItemsToAgent narrows this further to Menu.
        /// </summary>
        internal virtual void InitializeMenuAgent(MenuAgentBase menuAgent)
        {
            PopupMenuAgent popupMenuAgent = menuAgent as PopupMenuAgent;
            if (popupMenuAgent == null)
            {
                return;
            }
            if (PopupStyleResolved != PopupStyle.Toolbar)
            {
                AddMenuItemsToAgent(popupMenuAgent);
            }
        }

        /// <summary>
        /// Called just before the agent's items are cleared and rebuilt, so an override can still
        /// change Tools in time for the rebuild.
        /// </summary>
        protected virtual void OnPopulate()
        {
        }

        internal virtual void PopulateMenuItems(MenuAgentBase menuAgent, MenuItemBase[] oldMenuItems)
        {
            ToolbarsManagerUtilities.PopulateMenuItemsCollection(menuAgent.MenuItems, Tools, oldMenuItems);
        }

        protected internal virtual PopupStyle ResolvePopupStyle(PopupStyle popupStyle)
        {
            return popupStyle;
        }

        private void AddMenuItemsToAgent(MenuAgentBase menuAgent)
        {
            AddMenuItemsToAgent(menuAgent, null);
        }

        /// <summary>
        /// Does nothing without an agent or unless the resolved style is Menu. Old items are passed
        /// on so population can reuse them. The version is recorded after populating, so the next
        /// RefreshDropDownIfToolsWereChanged only rebuilds after a further change.
        /// </summary>
        private void AddMenuItemsToAgent(MenuAgentBase menuAgent, MenuItemBase[] oldMenuItems)
        {
            if (menuAgent == null || PopupStyleResolved != PopupStyle.Menu)
            {
                return;
            }
            OnPopulate();
            menuAgent.MenuItems.Clear();
            PopulateMenuItems(menuAgent, oldMenuItems);
            dropDownToolsVersion = Tools.Version;
        }

        /// <summary>
        /// Tests run in order. A disabled tool never draws active, nor does an open tool on a
        /// toolbar unless its button style is WindowsVistaToolbarButton. An auto drop-down toolbar
        /// whose manager disallows capture release also blocks it. Forced or active tools draw
        /// active. An open menu inside another menu or the application menu area draws active,
        /// unless checkOtherTools is set and another tool there is active.
        /// </summary>
        internal bool GetDrawAsActiveHelper(bool checkOtherTools)
        {
            if (!EnabledResolved)
            {
                return false;
            }
            object owner = OwnerInternal;
            UltraToolbarBase ownerToolbar = owner as UltraToolbarBase;
            if (IsOpen && ownerToolbar != null && ButtonStyle != UIElementButtonStyle.WindowsVistaToolbarButton)
            {
                return false;
            }
            UltraToolbarsManager manager = ToolbarsManager;
            if (ownerToolbar != null && manager != null && ownerToolbar.AutoDropDownMode && !manager.AllowToolbarCaptureRelease)
            {
                return false;
            }
            if (ForceDrawAsActive)
            {
                return true;
            }
            if (IsActiveTool)
            {
                return true;
            }
            PopupMenuTool ownerMenu = owner as PopupMenuTool;
            if (ownerMenu != null && IsOpen)
            {
                if (checkOtherTools && ownerMenu.IsAnyOtherToolOnMenuActive(this))
                {
                    return false;
                }
                return true;
            }
            ApplicationMenuArea applicationMenuArea = OwningApplicationMenuArea;
            if (applicationMenuArea != null && IsOpen)
            {
                if (checkOtherTools && applicationMenuArea.ApplicationMenu.IsAnyOtherToolOnMenuActive(this))
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Applies only when the manager has a ribbon whose 2010 application menu is open. Each
        /// backstage menu info then has its preferred size marked dirty, so sizes are measured
        /// again after a change.
        /// </summary>
        private void DirtyMenuInfoListPreferredSize()
        {
            UltraToolbarsManager manager = ToolbarsManager;
            if (manager != null && manager.HasRibbon)
            {
                Ribbon ribbon = manager.Ribbon;
                ApplicationMenu2010 applicationMenu = ribbon.HasApplicationMenu2010 ? ribbon.ApplicationMenu2010 : null;
                if (applicationMenu != null && applicationMenu.IsOpen)
                {
                    BackStageManager backStageManager = applicationMenu.BackStageManager;
                    List<BackStageManager.MenuInfo> menuInfoList = backStageManager.MenuInfoList;
                    if (menuInfoList != null)
                    {
                        foreach (BackStageManager.MenuInfo menuInfo in backStageManager.MenuInfoList)
                        {
                            menuInfo.DirtyPreferredSize();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Matches GetAccessibleChild, which indexes the same Tools collection.
        /// </summary>
        protected internal override int AccessibleChildCount
        {
            get { return Tools.Count; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected internal override bool CanSetDisplayStyle
        {
            // At design time the base rule applies. At run time the display style can be set only
            // when the drop-down arrow style is segmented.
            get
            {
                UltraToolbarsManager manager = ToolbarsManagerInControl;
                if (manager != null && manager.IsDesignMode)
                {
                    return base.CanSetDisplayStyle;
                }
                return IsSegmentedDropDownArrowStyle;
            }
        }

        /// <summary>
        /// Builds a new menu with the same key, then copies state through InitializeFrom with the
        /// same cloneNewInstance flag.
        /// </summary>
        protected internal override ToolBase Clone(bool cloneNewInstance)
        {
            PopupMenuTool clone = new PopupMenuTool(Key);
            clone.InitializeFrom(this, cloneNewInstance);
            return clone;
        }

        /// <summary>
        /// An empty menu returns false. Tools whose root tool is this menu's root tool are skipped,
        /// and any other enabled tool gives false. For example, a menu holding two disabled tools
        /// returns true, while one enabled tool among them returns false.
        /// </summary>
        internal override bool ContainsAllDisabledItems
        {
            get
            {
                if (Tools.Count == 0)
                {
                    return false;
                }
                int count = Tools.Count;
                for (int i = 0; i < count; i++)
                {
                    ToolBase tool = Tools[i];
                    if (tool.SharedProps.RootTool != SharedProps.RootTool && tool.EnabledResolved)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Creates an agent bound to this menu and fills it through the virtual InitializeMenuAgent
        /// before handing it back.
        /// </summary>
        [StrongNameIdentityPermission(SecurityAction.InheritanceDemand, PublicKey = "002400000480000094000000060200000024000052534131000400000100010001AFA6285B0AF5CDD03AA2B6FDAF33FC4759CF9CD9BCF8B778AE60B9FCF71FC8126B78DBF930519614013B7999297907DD9C00BCC487A14F4C6733FE9ADB96C053F005D7148F1666FCB882A0F9BA4307C85694B3322889DAB357AD5CEFD72CCC45E1B6973BDD2F15B2A300077B8D9DE30739200887C5407C8A68C90345CBC4F1")]
        internal override MenuAgentBase CreateMenuAgent()
        {
            PopupMenuAgent menuAgent = new PopupMenuAgent(this);
            InitializeMenuAgent(menuAgent);
            return menuAgent;
        }

        /// <summary>
        /// For a root tool, the new menu is simply flagged as an MDI child menu. Otherwise it
        /// copies this tool's instance props and looks for a matching root tool in the parent
        /// manager. An Add merge sets the MDI flag before that lookup. Other types look up first
        /// and retry with the flag only on failure. A found root supplies the shared props and its
        /// MDI flag, and with no root the menu stays an MDI child menu.
        /// </summary>
        internal override ToolBase CreateMergeToolHelper(UltraToolbarsManager parentManager, bool createRootTool)
        {
            PopupMenuTool mergeTool = CreateMenuForMdiMerge();
            if (createRootTool)
            {
                mergeTool.IsMdiChildMenu = true;
            }
            else
            {
                if (HasInstanceProps)
                {
                    mergeTool.InstanceProps.InitializeFrom(InstanceProps);
                }
                PopupMenuTool parentRootTool;
                if (SharedProps.MergeType == MenuMergeType.Add)
                {
                    mergeTool.IsMdiChildMenu = true;
                    parentRootTool = parentManager.GetRootTool(mergeTool) as PopupMenuTool;
                }
                else
                {
                    parentRootTool = parentManager.GetRootTool(mergeTool) as PopupMenuTool;
                    if (parentRootTool == null)
                    {
                        mergeTool.IsMdiChildMenu = true;
                        parentRootTool = parentManager.GetRootTool(mergeTool) as PopupMenuTool;
                    }
                }
                if (parentRootTool != null)
                {
                    mergeTool.InternalSetSharedProps(parentRootTool.SharedProps);
                    mergeTool.IsMdiChildMenu = parentRootTool.IsMdiChildMenu;
                }
                else
                {
                    mergeTool.IsMdiChildMenu = true;
                }
            }
            return mergeTool;
        }

        protected override System.Windows.Forms.AccessibleRole DefaultAccessibleRole
        {
            get { return System.Windows.Forms.AccessibleRole.MenuItem; }
        }

        protected override DropDownArrowStyle DefaultDropDownArrowStyle
        {
            get { return DropDownArrowStyle.Standard; }
        }

        /// <summary>
        /// A segmented drop-down shows no text by default on toolbars.
        /// </summary>
        protected internal override bool DefaultInstanceDisplaysTextOnToolbars
        {
            get { return !IsSegmentedDropDownArrowStyle; }
        }

        /// <summary>
        /// A segmented drop-down shows its image. Otherwise the image shows only when text is not
        /// displayed.
        /// </summary>
        protected internal override bool DefaultInstanceDisplaysImageOnToolbars
        {
            get
            {
                if (!IsSegmentedDropDownArrowStyle)
                {
                    return !InstanceDisplaysText;
                }
                return true;
            }
        }

        protected internal override MenuMergeType DefaultMergeType
        {
            get { return MenuMergeType.MergeItems; }
        }

        /// <summary>
        /// Passes true so an open submenu stops drawing active while a sibling on the same menu is
        /// active.
        /// </summary>
        protected internal override bool DrawAsActive
        {
            get { return GetDrawAsActiveHelper(true); }
        }

        /// <summary>
        /// Returns null for any index outside the Tools collection.
        /// </summary>
        protected internal override System.Windows.Forms.AccessibleObject GetAccessibleChild(int index)
        {
            if (index >= 0 && index < Tools.Count)
            {
                return Tools[index].AccessibilityObject;
            }
            return null;
        }

        /// <summary>
        /// A closed menu collects key tips from the tools collection. An open one collects them
        /// from the live menu items in its agent.
        /// </summary>
        internal override IKeyTipProvider[] GetKeyTipsInDropDown()
        {
            if (!IsOpen)
            {
                return Tools.GetKeyTipProviders();
            }
            List<IKeyTipProvider> keyTipProviders = new List<IKeyTipProvider>();
            foreach (MenuItemBase menuItem in MenuAgent.MenuItems)
            {
                keyTipProviders.AddRange(menuItem.GetKeyTipProviders());
            }
            return keyTipProviders.ToArray();
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            if (ShouldSerializeSettings())
            {
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "Settings", Settings);
            }
            if (ShouldSerializeTools())
            {
                // Uses the field rather than the property, so writing never creates a collection.
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "Tools", tools);
            }
            bool isMdiChildMenu = (MdiMergeState & MdiMergeState.CreatedInstanceAndRootToHostChildMenu) == MdiMergeState.CreatedInstanceAndRootToHostChildMenu;
            if (isMdiChildMenu)
            {
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "IsMdiChildMenu", isMdiChildMenu);
            }
        }

        internal override ToolsCollectionBase GetTools()
        {
            return Tools;
        }

        /// <summary>
        /// Moves settings parked by deserialization into the shared props once the base
        /// initialization is done. It initializes them with this tool as owner, subscribes to their
        /// changes and clears the parked reference.
        /// </summary>
        protected internal override void Initialize(ToolsCollectionBase parentCollection)
        {
            base.Initialize(parentCollection);
            if (serializedSettings != null)
            {
                ExtraSharedProps.settings = serializedSettings;
                ExtraSharedProps.settings.Initialize(this);
                ExtraSharedProps.settings.SubObjectPropChanged += SubObjectPropChangeHandler;
                serializedSettings = null;
            }
        }

        /// <summary>
        /// The MDI flag is copied before the base copy runs. A full clone, where cloneNewInstance
        /// is false, also clones the source's settings and adds a Clone(true) copy of each of the
        /// source's child tools.
        /// </summary>
        protected internal override void InitializeFrom(ToolBase sourceTool, bool cloneNewInstance)
        {
            PopupMenuTool sourceMenu = sourceTool as PopupMenuTool;
            if (sourceMenu != null)
            {
                IsMdiChildMenu = (sourceMenu.MdiMergeState & MdiMergeState.CreatedInstanceAndRootToHostChildMenu) == MdiMergeState.CreatedInstanceAndRootToHostChildMenu;
            }
            base.InitializeFrom(sourceTool, cloneNewInstance);
            if (!cloneNewInstance && sourceMenu != null)
            {
                ExtraSharedProps.settings = (MenuSettings)sourceMenu.ExtraSharedProps.Settings.Clone(this);
                for (int i = 0; i < sourceMenu.Tools.Count; i++)
                {
                    Tools.Add(sourceMenu.Tools[i].Clone(true));
                }
            }
        }

        internal override bool IsMdiMergeTool
        {
            get { return IsMdiChildMenu; }
        }

        /// <summary>
        /// Pressed when the base says so, or, for menus that opt in, while any item in the agent
        /// draws pressed.
        /// </summary>
        protected internal override bool IsPressed
        {
            get
            {
                if (base.IsPressed)
                {
                    return true;
                }
                if (DisplayAsPressedWhenAnyChildMenuItemIsPressed)
                {
                    foreach (MenuItemBase menuItem in MenuAgent.MenuItems)
                    {
                        if (menuItem.DrawAsPressed)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool IsStockItem
        {
            get { return base.IsStockItem; }
            // The new value also reaches every child tool, but only when the collection already
            // exists, so setting it never creates one.
            set
            {
                base.IsStockItem = value;
                if (HasToolsCollectionBeenCreated)
                {
                    foreach (ToolBase tool in Tools)
                    {
                        tool.IsStockItem = value;
                    }
                }
            }
        }

        internal override bool IsToolsContainer
        {
            get { return true; }
        }

        /// <summary>
        /// A Replace merge unhides this menu, marks it replaced and routes it to the child's root
        /// tool as its underlying tool, so no separate merge tool is needed. ResetParentMergeState
        /// undoes these steps. Other merge types use the base behavior.
        /// </summary>
        internal override void MergeWithChildRootTool(MenuMergeType mergeType, ToolBase childRootTool, out bool isMergeToolRequired)
        {
            if (mergeType == MenuMergeType.Replace)
            {
                IsHiddenByMdiMerge = false;
                IsReplacedByMdiChildMenu = true;
                InternalSetUnderlyingTool(childRootTool);
                isMergeToolRequired = false;
                return;
            }
            base.MergeWithChildRootTool(mergeType, childRootTool, out isMergeToolRequired);
        }

        /// <summary>
        /// Unsubscribes from and disposes the tools collection before the base disposal runs.
        /// </summary>
        protected override void OnDispose()
        {
            if (tools != null)
            {
                tools.SubObjectPropChanged -= GetSubObjectPropChangeHandler();
                tools.Dispose();
                tools = null;
            }
            originalInstanceProps = null;
            controlContainerHost = null;
            base.OnDispose();
        }

        /// <summary>
        /// Backstage sizes are dirtied for every change first. A change from the shared settings
        /// closes every instance's drop-down when PopupStyle changed, then is forwarded as a
        /// MenuSettings change. A change from the tools collection bumps its version on the root
        /// tool, then is forwarded as a Tools change. Anything else goes to the base.
        /// </summary>
        protected override void OnSubObjectPropChanged(Infragistics.Shared.PropChangeInfo propChange)
        {
            DirtyMenuInfoListPreferredSize();
            if (propChange.Source is MenuSettings && propChange.Source == ExtraSharedProps.Settings)
            {
                Infragistics.Shared.PropChangeInfo popupStyleChange = propChange.FindPropId(PropertyIds.PopupStyle);
                if (popupStyleChange != null)
                {
                    foreach (ToolBase toolInstance in SharedProps.ToolInstances)
                    {
                        PopupMenuTool popupMenuTool = toolInstance as PopupMenuTool;
                        if (popupMenuTool != null)
                        {
                            popupMenuTool.CloseDropDown();
                        }
                    }
                }
                NotifyPropChange(PropertyIds.MenuSettings, propChange);
                return;
            }
            if (propChange.Source == tools)
            {
                if (IsRootTool)
                {
                    tools.BumpVersion();
                }
                NotifyPropChange(PropertyIds.Tools, propChange);
                return;
            }
            base.OnSubObjectPropChanged(propChange);
        }

        /// <summary>
        /// The child tools are linked to their shared props before the base reacts to the
        /// initialized manager.
        /// </summary>
        internal override void OnToolbarsManagerInitialized()
        {
            HookupToolsSharedProps();
            base.OnToolbarsManagerInitialized();
        }

        /// <summary>
        /// In Menu style, the active item and the old items are captured, then the agent is
        /// reinitialized and repopulated. If open, the matching item is reactivated and the host
        /// synced. The drop-down is resized and repainted through the backstage application menu or
        /// the popup control. In other styles only an open drop-down is refreshed, as a toolbar.
        /// Any exception thrown during the refresh is caught and ignored.
        /// </summary>
        protected internal override void RefreshDropDownContents()
        {
            try
            {
                if (PopupStyleResolved == PopupStyle.Menu)
                {
                    MenuItemBase activeMenuItem = MenuAgent.ActiveMenuItem;
                    object context = activeMenuItem == null ? MenuAgent.DefaultContext : activeMenuItem;
                    // Old items are passed on only when the agent has items in the current
                    // context, so population can reuse them.
                    MenuItemBase[] oldMenuItems = MenuAgent.HasMenuItems(context) ? MenuAgent.MenuItems.All : null;
                    MenuAgent.ReInitialize();
                    AddMenuItemsToAgent(MenuAgent, oldMenuItems);
                    if (IsOpen)
                    {
                        // Reactivation happens only when an item was active before and none is
                        // active after repopulation. The first new item that IsSameMenuItem
                        // matches is activated.
                        if (activeMenuItem != null && MenuAgent.ActiveMenuItem == null)
                        {
                            foreach (MenuItemBase menuItem in MenuAgent.MenuItems)
                            {
                                if (menuItem.IsSameMenuItem(activeMenuItem))
                                {
                                    menuItem.Activate();
                                    break;
                                }
                            }
                        }
                        PopupMenuAgent popupMenuAgent = MenuAgent as PopupMenuAgent;
                        if (popupMenuAgent != null)
                        {
                            popupMenuAgent.SyncControlContainerHost(MenuAgent.PopupControl);
                        }
                        MenuAgent.RecalculateDropdownSize();
                        if (IsOnBackStage)
                        {
                            MenuAgent.ToolbarsManager.Ribbon.ApplicationMenu2010.DirtyUIElement();
                        }
                        else
                        {
                            MenuAgent.PopupControl.ControlElement.DirtyChildElements(true);
                            MenuAgent.PopupControl.Update();
                        }
                    }
                }
                else if (IsOpen)
                {
                    PopupMenuAgent popupMenuAgent = MenuAgent as PopupMenuAgent;
                    if (popupMenuAgent != null)
                    {
                        MenuAgent.ReInitialize();
                        popupMenuAgent.RefreshContentsForPopupStyleToolbar();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Undoes a Replace merge by clearing the replaced flag and the underlying tool, which
        /// restores the saved instance props, before the base resets the rest.
        /// </summary>
        internal override void ResetParentMergeState()
        {
            IsReplacedByMdiChildMenu = false;
            InternalSetUnderlyingTool(null);
            base.ResetParentMergeState();
        }

        public override Infragistics.Win.AppStyling.UIRole UIRoleOnMenus
        {
            get
            {
                UltraToolbarsManager manager = ToolbarsManagerInControl;
                if (manager == null)
                {
                    return null;
                }
                return StyleUtils.GetRole(manager, StyleUtils.Role.MenuItemPopupMenu);
            }
        }

        public override Infragistics.Win.AppStyling.UIRole UIRoleOnRibbonGroups
        {
            get
            {
                UltraToolbarsManager manager = ToolbarsManagerInControl;
                if (manager == null)
                {
                    return null;
                }
                return StyleUtils.GetRole(manager, StyleUtils.Role.RibbonGroupItemPopupMenu);
            }
        }

        public override Infragistics.Win.AppStyling.UIRole UIRoleOnToolbars
        {
            get
            {
                UltraToolbarsManager manager = ToolbarsManagerInControl;
                if (manager == null)
                {
                    return null;
                }
                // A vertical instance uses the vertical toolbar role.
                return StyleUtils.GetRole(manager, IsVertical ? StyleUtils.Role.ToolbarItemPopupMenuVertical : StyleUtils.Role.ToolbarItemPopupMenu);
            }
        }

        AllowDuplicates IToolsCollectionOwner.AllowDuplicateKeysInCollection(ToolsCollectionBase toolsCollection)
        {
            // The same tool can appear more than once in a menu's collection.
            return AllowDuplicates.Always;
        }

        bool IToolsCollectionOwner.AllowEmptyKeysInCollection(ToolsCollectionBase toolsCollection)
        {
            return false;
        }

        bool IToolsCollectionOwner.CloneToolsWhenAddedToCollection(ToolsCollectionBase toolsCollection)
        {
            // Tools added to a menu's collection are cloned rather than shared as the same
            // instance.
            return true;
        }

        bool IToolsCollectionOwner.CollectionIsReadOnly(ToolsCollectionBase toolsCollection)
        {
            return false;
        }

        UltraToolbarsManager IToolsCollectionOwner.ToolbarsManager
        {
            get { return ToolbarsManager; }
        }

        object IToolsCollectionOwner.Object
        {
            get { return this; }
        }

        void IToolsCollectionOwner.OnToolAddedToCollection(ToolBase tool, ToolsCollectionBase toolsCollection)
        {
        }

        void IToolsCollectionOwner.OnBeforeToolRemovedFromCollection(ToolBase tool, ToolsCollectionBase toolsCollection)
        {
        }

        void IToolsCollectionOwner.OnToolRemovedFromCollection(ToolBase tool, ToolsCollectionBase toolsCollection)
        {
        }

        /// <summary>
        /// Any non-null tool may be added, subject to the other owner rules.
        /// </summary>
        bool IToolsCollectionOwner.CanAddTool(ToolBase tool, ToolsCollectionBase toolsCollection)
        {
            return tool != null;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected override int ExtraSharedPropsCount
        {
            // Reserves one slot after the base class's slots. ExtraSharedProps and
            // VerifySettingsToolOwner use index base.ExtraSharedPropsCount for it.
            get { return base.ExtraSharedPropsCount + 1; }
        }

        /// <summary>
        /// Creates the holder on first use and stores it in the shared slot, so every instance
        /// sharing these shared props sees one holder. The holder is owned by the root tool when
        /// there is one, otherwise by this tool.
        /// </summary>
        private PopupMenuToolExtraSharedProps ExtraSharedProps
        {
            get
            {
                PopupMenuToolExtraSharedProps extraSharedProps = GetExtraSharedProps(base.ExtraSharedPropsCount) as PopupMenuToolExtraSharedProps;
                if (extraSharedProps == null)
                {
                    if (SharedProps.RootTool != null)
                    {
                        extraSharedProps = new PopupMenuToolExtraSharedProps(SharedProps.RootTool as PopupMenuTool);
                    }
                    else
                    {
                        extraSharedProps = new PopupMenuToolExtraSharedProps(this);
                    }
                    SetExtraSharedProps(extraSharedProps, base.ExtraSharedPropsCount);
                }
                return extraSharedProps;
            }
        }

        /// <summary>
        /// Produces an InstanceDescriptor that calls the public string constructor with the tool's
        /// key. The false argument marks the descriptor as incomplete, so the designer still
        /// serializes the remaining properties separately.
        /// </summary>
        public class PopupMenuToolConverter : ExpandableObjectConverter
        {
            public PopupMenuToolConverter()
            {
            }

            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                if (destinationType == typeof(InstanceDescriptor))
                {
                    return true;
                }
                return base.CanConvertTo(context, destinationType);
            }

            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
            {
                if (destinationType == typeof(InstanceDescriptor))
                {
                    ConstructorInfo constructor = typeof(PopupMenuTool).GetConstructor(new Type[] { typeof(string) });
                    PopupMenuTool tool = (PopupMenuTool)value;
                    return new InstanceDescriptor(constructor, new object[] { tool.Key }, false);
                }
                return base.ConvertTo(context, culture, value, destinationType);
            }
        }

        /// <summary>
        /// Holds the menu settings and their resolved view in the shared-props slot, under one
        /// owning tool, normally the root.
        /// </summary>
        private class PopupMenuToolExtraSharedProps : Infragistics.Shared.SubObjectBase
        {
            private PopupMenuTool owningTool;
            internal MenuSettings settings;
            private MenuSettingsResolved settingsResolved;

            internal PopupMenuToolExtraSharedProps(PopupMenuTool owningTool)
            {
                this.owningTool = owningTool;
            }

            internal MenuSettings Settings
            {
                get
                {
                    if (settings == null)
                    {
                        // Created on first access with the owning tool as owner and subscribed to
                        // its handler, so changes reach the owner's OnSubObjectPropChanged.
                        settings = new MenuSettings(owningTool);
                        settings.SubObjectPropChanged += owningTool.GetSubObjectPropChangeHandler();
                    }
                    return settings;
                }
            }

            internal bool HasSettings
            {
                get { return settings != null; }
            }

            internal MenuSettingsResolved SettingsResolved
            {
                get
                {
                    if (settingsResolved == null)
                    {
                        settingsResolved = new MenuSettingsResolved(owningTool);
                    }
                    return settingsResolved;
                }
            }

            internal void VerifyOwnerIsRootTool()
            {
                // After a root tool changes, a non-root instance that still owns the shared
                // objects hands them to the current root tool.
                if (owningTool != null && !owningTool.IsRootTool)
                {
                    // When no root tool is found, the current owner stays, but the settings
                    // objects are still rechecked against it.
                    PopupMenuTool rootTool = owningTool.SharedProps.RootTool as PopupMenuTool;
                    if (rootTool != null)
                    {
                        owningTool = rootTool;
                    }
                    if (settingsResolved != null && settingsResolved.OwningTool != owningTool)
                    {
                        // Re-points the resolved settings at the new owner only when they were
                        // created for a different tool.
                        settingsResolved.InitializeOwningTool(owningTool);
                    }
                    if (settings != null && settings.Owner != owningTool)
                    {
                        settings.Initialize(owningTool);
                    }
                }
            }
        }
    }
}
