namespace Infragistics.Win.UltraWinToolbars {
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Drawing.Drawing2D;
    using System.Runtime.Serialization;

    using Infragistics.Shared;
    using Infragistics.Shared.Serialization;
    using Infragistics.Win;
    using Infragistics.Win.AppStyling;
    using Infragistics.Win.AppStyling.Runtime;
    using Infragistics.Win.Layout;

    public partial class PopupGalleryTool : PopupMenuTool, ISerializable {
        #region Base Class Overrides

        #region Initialize

        /// <summary>
        /// Handles initialization of the tool after it has been added to the Tools collection.
        /// </summary>
        /// <remarks>
        /// <para class="body">The Initialize method is called when a tool is first added to a 
        /// ToolbarsManager. The SharedProps should be discarded and recreated when a tool is initialized.</para>
        /// <para class="note"><b>Important: </b>If you are overriding <b>ToolBase.Initialize</b> in your derived tool class, 
        /// you should always call the base class's method at the beginning of your's. This insures that important properties are initialized before the rest of your method executes.</para>
        /// </remarks>
        protected internal override void Initialize(ToolsCollectionBase parentCollection) {
            base.Initialize(parentCollection);

            // Do this after we've initialized things so we can use the
            // ToolbarsManager.
            //
            if (null != this.serializedProps) {
                // Deserialized values sit in serializedProps until the tool has a parent
                // collection and a ToolbarsManager, because the appearance holders need the
                // manager's Appearances collection and the collections need the owning tool; only
                // here are they moved into the live shared props.
                GalleryToolExtraSharedProps sharedProps = this.ExtraSharedProps;

                sharedProps.activationActionDelay = this.serializedProps.activationActionDelay;
                sharedProps.activationInitialActionDelay = this.serializedProps.activationInitialActionDelay;
                sharedProps.allowResizeDropDown = this.serializedProps.allowResizeDropDown;
                UltraToolbarsManager tbm = this.ToolbarsManager;

                // only take a non-null appearance holder - if its null we'll create it lazily as required.
                if (null != this.serializedProps.filterBarAppearanceHolder) {
                    // The old holder's change handler is unhooked before it is replaced, so the
                    // discarded holder stops raising property-change notifications into these
                    // shared props and is not kept reachable through the handler.
                    if (null != sharedProps.filterBarAppearanceHolder)
                        sharedProps.filterBarAppearanceHolder.SubObjectPropChanged -= sharedProps.GetSubObjectPropChangeHandler();

                    sharedProps.filterBarAppearanceHolder = this.serializedProps.filterBarAppearanceHolder;
                    // Hooking the new holder lets edits to its appearance reach the shared props
                    // as sub-object changes, which is how the tool learns it must repaint or
                    // remeasure.
                    sharedProps.filterBarAppearanceHolder.SubObjectPropChanged += sharedProps.GetSubObjectPropChangeHandler();

                    // since we may need to create an appearance object as a copy of the appearance
                    // in the holder and we have a manager, use the manager now.
                    // 
                    if (null != tbm)
                        sharedProps.filterBarAppearanceHolder.Collection = tbm.Appearances;
                }

                if (null != this.serializedProps.groupFilters) {
                    if (null != sharedProps.groupFilters)
                        sharedProps.groupFilters.SubObjectPropChanged -= sharedProps.GetSubObjectPropChangeHandler();

                    // Each collection is handed over as the same object taken from
                    // serializedProps, so anything else still holding the deserialized instance
                    // sees the live collection.
                    sharedProps.groupFilters = this.serializedProps.groupFilters;
                    // Initialize is called before the change handler is attached, so setting the
                    // owner does not raise a notification into the shared props mid-load.
                    sharedProps.groupFilters.Initialize(this);
                    sharedProps.groupFilters.SubObjectPropChanged += sharedProps.GetSubObjectPropChangeHandler();
                }

                if (null != this.serializedProps.groupItemAreaPadding) {
                    if (null != sharedProps.groupItemAreaPadding)
                        sharedProps.groupItemAreaPadding.SubObjectPropChanged -= sharedProps.GetSubObjectPropChangeHandler();

                    sharedProps.groupItemAreaPadding = this.serializedProps.groupItemAreaPadding;
                    sharedProps.groupItemAreaPadding.SubObjectPropChanged += sharedProps.GetSubObjectPropChangeHandler();
                }

                if (null != this.serializedProps.groups) {
                    if (null != sharedProps.groups)
                        this.ExtraSharedProps.groups.SubObjectPropChanged -= sharedProps.GetSubObjectPropChangeHandler();

                    sharedProps.groups = this.serializedProps.groups;
                    // Groups, group filters and items are the only sub-objects given
                    // Initialize(this); the paddings and settings objects are only rehooked.
                    sharedProps.groups.Initialize(this);
                    sharedProps.groups.SubObjectPropChanged += sharedProps.GetSubObjectPropChangeHandler();
                }

                // only take a non-null appearance holder - if its null we'll create it lazily as required.
                if (null != this.serializedProps.hotTrackFilterBarAppearanceHolder) {
                    if (null != sharedProps.hotTrackFilterBarAppearanceHolder)
                        sharedProps.hotTrackFilterBarAppearanceHolder.SubObjectPropChanged -= sharedProps.GetSubObjectPropChangeHandler();

                    sharedProps.hotTrackFilterBarAppearanceHolder = this.serializedProps.hotTrackFilterBarAppearanceHolder;
                    sharedProps.hotTrackFilterBarAppearanceHolder.SubObjectPropChanged += sharedProps.GetSubObjectPropChangeHandler();

                    // since we may need to create an appearance object as a copy of the appearance
                    // in the holder and we have a manager, use the manager now.
                    // 
                    if (null != tbm)
                        sharedProps.hotTrackFilterBarAppearanceHolder.Collection = tbm.Appearances;
                }

                // only take a non-null appearance holder - if its null we'll create it lazily as required.
                if (null != this.serializedProps.hotTrackPreviewItemAreaAppearanceHolder) {
                    if (null != sharedProps.hotTrackPreviewItemAreaAppearanceHolder)
                        sharedProps.hotTrackPreviewItemAreaAppearanceHolder.SubObjectPropChanged -= sharedProps.GetSubObjectPropChangeHandler();

                    sharedProps.hotTrackPreviewItemAreaAppearanceHolder = this.serializedProps.hotTrackPreviewItemAreaAppearanceHolder;
                    sharedProps.hotTrackPreviewItemAreaAppearanceHolder.SubObjectPropChanged += sharedProps.GetSubObjectPropChangeHandler();

                    // since we may need to create an appearance object as a copy of the appearance
                    // in the holder and we have a manager, use the manager now.
                    // 
                    if (null != tbm)
                        sharedProps.hotTrackPreviewItemAreaAppearanceHolder.Collection = tbm.Appearances;
                }

                if (null != this.serializedProps.itemPadding) {
                    if (null != sharedProps.itemPadding)
                        sharedProps.itemPadding.SubObjectPropChanged -= sharedProps.GetSubObjectPropChangeHandler();

                    sharedProps.itemPadding = this.serializedProps.itemPadding;
                    sharedProps.itemPadding.SubObjectPropChanged += sharedProps.GetSubObjectPropChangeHandler();
                }

                if (null != this.serializedProps.items) {
                    if (null != sharedProps.items)
                        sharedProps.items.SubObjectPropChanged -= sharedProps.GetSubObjectPropChangeHandler();

                    sharedProps.items = this.serializedProps.items;
                    sharedProps.items.Initialize(this);
                    sharedProps.items.SubObjectPropChanged += sharedProps.GetSubObjectPropChangeHandler();
                }

                if (null != this.serializedProps.itemSettings) {
                    if (null != sharedProps.itemSettings)
                        sharedProps.itemSettings.SubObjectPropChanged -= sharedProps.GetSubObjectPropChangeHandler();

                    sharedProps.itemSettings = this.serializedProps.itemSettings;
                    sharedProps.itemSettings.SubObjectPropChanged += sharedProps.GetSubObjectPropChangeHandler();
                }

                // The scalar settings are copied unconditionally, unlike the sub-objects, so a
                // serialized default value overwrites whatever the live shared props currently
                // hold.
                sharedProps.itemStyle = this.serializedProps.itemStyle;
                sharedProps.maxDropDownColumns = this.serializedProps.maxDropDownColumns;
                sharedProps.maxPreviewColumns = this.serializedProps.maxPreviewColumns;
                sharedProps.minDropDownColumns = this.serializedProps.minDropDownColumns;
                sharedProps.minPreviewColumns = this.serializedProps.minPreviewColumns;
                sharedProps.preferredDropDownColumns = this.serializedProps.preferredDropDownColumns;

                // only take a non-null appearance holder - if its null we'll create it lazily as required.
                if (null != this.serializedProps.previewItemAreaAppearanceHolder) {
                    if (null != sharedProps.previewItemAreaAppearanceHolder)
                        sharedProps.previewItemAreaAppearanceHolder.SubObjectPropChanged -= sharedProps.GetSubObjectPropChangeHandler();

                    sharedProps.previewItemAreaAppearanceHolder = this.serializedProps.previewItemAreaAppearanceHolder;
                    sharedProps.previewItemAreaAppearanceHolder.SubObjectPropChanged += sharedProps.GetSubObjectPropChangeHandler();

                    // since we may need to create an appearance object as a copy of the appearance
                    // in the holder and we have a manager, use the manager now.
                    // 
                    if (null != tbm)
                        sharedProps.previewItemAreaAppearanceHolder.Collection = tbm.Appearances;
                }

                // The selection is restored by key rather than by object, so it can be resolved
                // against the items and group filters that were just installed above.
                sharedProps.selectedGroupFilterKey = this.serializedProps.selectedGroupFilterKey;
                sharedProps.selectedItemKey = this.serializedProps.selectedItemKey;
                sharedProps.showFilterBar = this.serializedProps.showFilterBar;
                sharedProps.showItemText = this.serializedProps.showItemText;
                sharedProps.showPreviewInRibbon = this.serializedProps.showPreviewInRibbon;
                sharedProps.useLargeImagesInItems = this.serializedProps.useLargeImagesInItems;
                sharedProps.itemSizeInDropDown = this.serializedProps.itemSizeInDropDown;
                sharedProps.itemSizeInPreview = this.serializedProps.itemSizeInPreview;

                // Clearing the serialized copy makes this a one-time transfer: a later Initialize,
                // for example after the tool is re-added to a manager, leaves the live shared
                // props alone and does not reapply stale deserialized values over changes made
                // since loading.
                this.serializedProps = null;
            }
        }
        #endregion //Initialize

        #region InitializeFrom

        /// <summary>
        /// Initializes the current tool from the settings of the specified tool.
        /// </summary>
        /// <param name="sourceTool">The source tool from which to copy the settings.</param>
        /// <param name="cloneNewInstance">True if the instance being initialized was newly cloned from the specified instance and copying appearances is not required.</param>
        protected internal override void InitializeFrom(ToolBase sourceTool, bool cloneNewInstance) {
            // The base copy runs first so the common tool settings are in place before the
            // gallery-specific ones.
            base.InitializeFrom(sourceTool, cloneNewInstance);

            PopupGalleryTool srcTool = sourceTool as PopupGalleryTool;

            // A source of another tool type has no gallery settings, so only the base settings are
            // copied.
            if (null == srcTool)
                return;

            // A fresh clone already shares the source's props, so the gallery settings are copied
            // only when initializing an existing instance from another tool.
            if (false == cloneNewInstance) {
                this.ExtraSharedProps.InitializeFrom(srcTool.ExtraSharedProps);
            }
        }
        #endregion //InitializeFrom			

        #region MenuUIRole

        /// <summary>
        /// Returns the <see cref="UIRole"/> from the <see cref="UltraToolbarsManager"/> that is used when displaying the gallery on non-ribbon menus.
        /// </summary>
        internal override Infragistics.Win.AppStyling.UIRole MenuUIRole
        {
            get
            {
                UltraToolbarsManager tbm = this.ToolbarsManagerInControl;

                // Without a manager in the control there is no style source, so no role is
                // returned.
                if (tbm == null)
                    return null;

                return StyleUtils.GetRole(tbm, StyleUtils.Role.PopupGallery);
            }
        }
        #endregion //MenuUIRole

        #region OnAddedToCollection

        /// <summary>
        /// Invoked when the tool is added to a collection. (protected override)
        /// </summary>		
        /// <param name="collection">The collection to which the tool was added.</param>
        protected override void OnAddedToCollection(KeyedSubObjectsCollectionBase collection) {
            base.OnAddedToCollection(collection);

            // Sub-objects are hooked up here only when the manager has already finished
            // initializing; during manager initialization OnToolbarsManagerInitialized does the
            // hookup instead, so each path covers the case the other does not.
            if (this.IsRootTool &&
                this.PrimaryCollection == collection &&
                this.ToolbarsManager.Initialized) {
                this.HookupAllSubObjects();
            }
        }
        #endregion //OnAddedToCollection			

        #region OnDispose

        /// <summary>
        /// Called when the object is being disposed.
        /// </summary>
        protected override void OnDispose() {
            // The preview info and filter list menu agent own resources and are disposed; the UI
            // elements and menu item are only dropped as references.
            if (null != this.previewInfo) {
                this.previewInfo.Dispose();
                this.previewInfo = null;
            }

            if (null != this.filterListMenuAgent) {
                this.filterListMenuAgent.Dispose();
                this.filterListMenuAgent = null;
            }

            this.filterBarUIElement = null;
            this.dropDownItemAreaUIElement = null;
            this.previewUIElement = null;
            this.itemAreaMenuItem = null;

            // The base dispose runs last so this tool's own parts are released while the base
            // state they may refer to still exists.
            base.OnDispose();
        }
        #endregion //OnDispose

        #region OnObjectPropChanged

        /// <summary>
        /// Invoked when a sub-object of the popup gallery has been modified.
        /// </summary>
        /// <param name="propChange">Information about change in the sub-object</param>
        protected override void OnObjectPropChanged(PropChangeInfo propChange) {
            // A change to the selected item alone does not alter layout, so metrics are kept;
            // every other change, including a group filter change, marks them dirty.
            if (propChange.PropId.Equals(PropertyIds.SelectedItem) == false)
                this.DirtyMetrics();

            // A group filter change is pushed to every instance sharing these props, not just this
            // one, since all of them show the same filtered items.
            if (propChange.PropId.Equals(PropertyIds.SelectedGroupFilter)) {
                // The SetSizeInternal clears the size and does not update the GalleryToolMenuItem.
                // That allows the size to remain constant when the filter changes so that it updates
                // correctly in the Popups, Menus and in Ribbons. This is done regardless of the display
                // location so that the location does not need to be iterated over here.
                ToolEnumerator en = this.SharedProps.ToolInstances.GetEnumerator();
                try {
                    while (en.MoveNext()) {
                        // Every instance in the shared ToolInstances is cast directly, which
                        // relies on all instances sharing these props being PopupGalleryTool
                        // objects.
                        PopupGalleryTool tool = (PopupGalleryTool)en.Current;
                        if (tool.itemAreaMenuItem != null)
                            tool.itemAreaMenuItem.SetSizeInternal(Size.Empty);
                    }
                }
                finally {
                    // The enumerator is disposed only if it implements IDisposable; the finally
                    // block runs this even if a cast inside the loop throws.
                    IDisposable disposable = en;

                    if (disposable != null)
                        disposable.Dispose();
                }            
            }

            // Call the base after we've reacted to the items changes above.
            // 
            base.OnObjectPropChanged( propChange );
        }

        #endregion //OnObjectPropChanged

        #region OnRemovedFromCollection

        /// <summary>
        /// Invoked when the tool is removed from a collection. (protected override)		
        /// </summary>
        protected override void OnRemovedFromCollection(KeyedSubObjectsCollectionBase collection) {
            // In our ExtraSharedProps we keep the items/groups/group filters separately.
            // Now that the tool is not on the manager, let's clear out our collections
            // so we don't hold onto them in memory.
            //
            if (this.IsRootTool && this.PrimaryCollection == collection) {
                // Only the root tool that is leaving its primary collection clears the shared
                // collections; removing a non-root instance, or removing from a secondary
                // collection, leaves the items, groups and filters in place for the other
                // instances.
                if (this.ShouldSerializeItems())
                    this.Items.InternalClear(true);

                if (this.ShouldSerializeGroups())
                    this.Groups.InternalClear(true);

                if (this.ShouldSerializeGroupFilters())
                    this.GroupFilters.InternalClear(true);
            }

            // The base removal runs after the collections are cleared, while IsRootTool and
            // PrimaryCollection still describe this tool's place.
            base.OnRemovedFromCollection(collection);
        }
        #endregion //OnRemovedFromCollection			

        #region OnToolbarsManagerInitialized

        internal override void OnToolbarsManagerInitialized() {
            // Sub-objects are hooked before the base handler runs, so anything the base triggers
            // already finds them connected.
            this.HookupAllSubObjects();
            base.OnToolbarsManagerInitialized();
        }
        #endregion //OnToolbarsManagerInitialized			

        #region PopulateMenuItems

        /// <summary>
        /// Called when the menu items of the tool need to be populated.
        /// </summary>
        /// <param name="menuAgent">The menu agent that contains the menu items.</param>
        /// <param name="oldMenuItems">An unordered group of old menu items which were originally in the menu agent.  This can be used to salvage portions of old items while creating the new items.</param>
        internal override void PopulateMenuItems(MenuAgentBase menuAgent, MenuItemBase[] oldMenuItems)
        {
            // The item area is added only when there is something to show in it, either a filter
            // bar or at least one visible item, so an empty gallery with the filter bar off gets
            // no blank area.
            if (this.ShowFilterBarResolved || this.HasVisibleItems())
            {
                menuAgent.MenuItems.Add(this.ItemAreaMenuItem);
            }

            // The item area is added before the base items, so it appears ahead of them in the
            // menu.
            base.PopulateMenuItems(menuAgent, oldMenuItems);
        }
        #endregion //PopulateMenuItems

        #region PreferredRibbonToolSizeInfo

        /// <summary>
        /// Returns the preferred placement on a ribbon group. (protected internal override)		
        /// </summary>
        /// <remarks>
        /// <para class="body"><b>Large</b> tools are placed on their own line.</para>
        /// </remarks>
        protected internal override ToolBase.ToolSizeInfo PreferredRibbonToolSizeInfo {
            get {
                // Only the Large size is replaced; when the preview is shown in the ribbon it
                // becomes a preview size sized by MinPreviewColumns, and every other size is
                // returned unchanged.
                ToolBase.ToolSizeInfo retValue = base.PreferredRibbonToolSizeInfo;

                // For example, with ShowPreviewInRibbon on and MinPreviewColumns of 3, a Large
                // preference becomes a preview size built from 3 columns.
                if (RibbonToolSizeInfo.Large.Equals(retValue) && this.ShowPreviewInRibbon)
                    retValue = new GalleryPreviewToolSizeInfo(this.MinPreviewColumns);

                return retValue;
            }
        }
        #endregion //PreferredRibbonToolSizeInfo

		#region RequiresOffice2007Support

		internal override bool RequiresOffice2007Support
		{
			get { return true; }
		}

		#endregion RequiresOffice2007Support

        #region Reset

        /// <summary>
        /// Resets all appearance-related properties in this object to their default values. (public override)
        /// </summary>
        /// <remarks>
        /// <para class="body">For a complete list of the appearance-related properties that are reset when this method is invoked, see Remarks.</para>
        /// <para class="body">The Reset() method performs the same operation for a ToolBase-derived instance as the ResetAppearance() method performs for an AppearanceBase derived instance. The Reset() method was introduced in order to prevent confusion between the AppearancesSmall and AppearancesLarge properties which exist on the PopupGalleryTool class and the GetAppearance() method of the ToolBase class, which returns a UltraToolbarAppearance object that is used to resolve the AppearancesSmall and AppearancesLarge properties.</para>
        /// <p class="body">The appearance-related properties that are reset when this method is invoked are shown in the table that follows. Refer to the documentation for each appearance-related property for information about the default values. All of the properties are greyed out in the Visual Studio Properties window when they are at their default values.</p>
        /// <table xmlns="http://www.w3.org/1999/xhtml">
        /// <tr><th><b>Appearance-Related Properties</b></th></tr>
        /// <tr><td>AllowResizeDropDown</td></tr>
        /// <tr><td>DropDownColumns</td></tr>
        /// <tr><td>FilterBarAppearance</td></tr>
        /// <tr><td>Groups</td></tr>
        /// <tr><td>GroupFilters</td></tr>
        /// <tr><td>GroupItemAreaPadding</td></tr>
        /// <tr><td>GroupSettings</td></tr>
        /// <tr><td>HotTrackFilterBarAppearance</td></tr>
        /// <tr><td>HotTrackPreviewItemAreaAppearance</td></tr>
        /// <tr><td>ItemPadding</td></tr>
        /// <tr><td>ItemSettings</td></tr>
        /// <tr><td>ItemSizeInDropDown</td></tr>
        /// <tr><td>ItemSizeInPreview</td></tr>
        /// <tr><td>ItemStyle</td></tr>
        /// <tr><td>MaxDropDownColumns</td></tr>
        /// <tr><td>MaxPreviewColumns</td></tr>
        /// <tr><td>MinDropDownColumns</td></tr>
        /// <tr><td>MinPreviewColumns</td></tr>
        /// <tr><td>PreferredDropDownColumns</td></tr>
        /// <tr><td>PreviewItemAreaAppearance</td></tr>
        /// <tr><td>SelectedGroupFilter</td></tr>
        /// <tr><td>SelectedGroupFilterKey</td></tr>
        /// <tr><td>SelectedItem</td></tr>
        /// <tr><td>SelectedItemKey</td></tr>
        /// <tr><td>ShowFilterBar</td></tr>
        /// <tr><td>ShowItemText</td></tr>
        /// <tr><td>ShowPreviewInRibbon</td></tr>
        /// <tr><td>UseLargeImagesInItems</td></tr>
        /// </table>
        /// </remarks>
        public override void Reset() {
            // The base reset runs first, then each gallery setting is reset in turn on the shared
            // props, which affects every instance of the tool.
            base.Reset();

            this.ResetActivationActionDelay();
            this.ResetActivationInitialActionDelay();
            this.ResetAllowResizeDropDown();
            // The cached extra shared props are reset along with the settings, in the same pass as
            // the properties below.
            this.ResetExtraSharedPropsCache();
            this.ResetFilterBarAppearance();
            this.ResetGroupFilters();
            this.ResetGroupItemAreaPadding();
            this.ResetGroups();
            this.ResetGroupSettings();
            this.ResetHotTrackFilterBarAppearance();
            this.ResetHotTrackPreviewItemAreaAppearance();
            this.ResetItemPadding();
            this.ResetItems();
            this.ResetItemSettings();
            this.ResetItemSizeInDropDown();
            this.ResetItemSizeInPreview();
            this.ResetItemStyle();
            this.ResetMaxDropDownColumns();
            this.ResetMaxPreviewColumns();
            this.ResetMinDropDownColumns();
            this.ResetMinPreviewColumns();
            this.ResetPreferredDropDownColumns();
            this.ResetPreviewItemAreaAppearance();
            this.ResetSelectedGroupFilter();
            this.ResetSelectedGroupFilterKey();
            this.ResetSelectedItem();
            this.ResetSelectedItemKey();
            this.ResetShowFilterBar();
            this.ResetShowItemText();
            this.ResetShowPreviewInRibbon();
            this.ResetUseLargeImagesInItems();
        }
        #endregion //Reset			

        #region ResolvePopupStyle

        /// <summary>
        /// Resolves the popup style based on where the tool is hosted.
        /// </summary>
        /// <param name="popupStyle">The popup style to use if the tool's popup style is default.</param>
        /// <returns>The popup style to use on the menu.</returns>
        protected internal override PopupStyle ResolvePopupStyle(PopupStyle popupStyle)
        {
            // Toolbar popup styles do not apply to menus.
            //
            if (popupStyle == PopupStyle.Toolbar)
                return PopupStyle.Menu;

            return popupStyle;
        }

        #endregion //ResolvePopupStyle

        #region ShouldDisplayToolTip

        /// <summary>
        /// Indicates if a tooltip should be displayed when the mouse is over the tool. (public override)
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool ShouldDisplayToolTip
        {
            get {
                // No tooltip is shown while the drop down is open or the preview is visible,
                // because it would cover the gallery the user is working in.
                if (this.IsOpen ||
                    this.IsPreviewVisible)
                {
                    return false;
                }

                return base.ShouldDisplayToolTip;
            }
        }

        #endregion ShouldDisplayToolTip

        #region UIRoleOnMenus

        /// <summary>
        /// Gets the <see cref="UIRole"/> that will be used to style this element as a menu.
        /// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRoleOnMenus
        {
            get
            {
                return StyleUtils.GetRole(this.ToolbarsManagerInControl, StyleUtils.Role.MenuItemPopupGallery);
            }
        }

        #endregion UIRoleOnMenus

        #region UIRoleOnRibbonGroups

        /// <summary>
        /// Gets the <see cref="UIRole"/> that will be used to style this element as a ribbon group.
        /// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRoleOnRibbonGroups
        {
            get
            {
                UltraToolbarsManager tbm = this.ToolbarsManagerInControl;

                if (tbm == null)
                    return null;

                // The preview role applies only when the preview is enabled and the tool is
                // currently sized with a preview size; a ribbon gallery in any other size uses the
                // popup gallery role.
                if (this.ShowPreviewInRibbon)
                {
                    GalleryPreviewToolSizeInfo previewInfo = this.CurrentToolSizeInfo as GalleryPreviewToolSizeInfo;
                    if (previewInfo != null)
                        return StyleUtils.GetRole(tbm, StyleUtils.Role.RibbonGroupItemGalleryPreview);
                }

                return StyleUtils.GetRole(tbm, StyleUtils.Role.RibbonGroupItemPopupGallery);
            }
        }

        #endregion UIRoleOnRibbonGroups

        #region UIRoleOnToolbars

        /// <summary>
        /// Gets the <see cref="UIRole"/> that will be used to style this element as a toolbar.
        /// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRoleOnToolbars
        {
            get
            {
                // Unlike the other role getters, this one passes the manager on even when it is
                // null.
                UltraToolbarsManager tbm = this.ToolbarsManagerInControl;

                // The role follows the toolbar's orientation so vertical toolbars get their own
                // styling.
                StyleUtils.Role role = !this.IsVertical ? StyleUtils.Role.ToolbarItemPopupGallery : StyleUtils.Role.ToolbarItemPopupGalleryVertical;

                return StyleUtils.GetRole(tbm, role);
            }
        }

        #endregion UIRoleOnToolbars

        #endregion //Base Class Overrides	
        
        #region Properties

        #region Public Properties

        #region ActivationActionDelay

        /// <summary>
        /// Gets or sets the activation action delay of the gallery.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_PopupGalleryTool_P_ActivationActionDelay")]
        public int ActivationActionDelay
        {
            // All gallery settings are read from the SettingsOwner's shared props, so every
            // instance of the tool reports and changes the same values.
            get { return this.SettingsOwner.ExtraSharedProps.ActivationActionDelay; }
            set { this.SettingsOwner.ExtraSharedProps.ActivationActionDelay = value; }
        }

        /// <summary>
        /// Returns true if the <see cref="ActivationActionDelay"/> property needs to be serialized.
        /// </summary>
        protected bool ShouldSerializeActivationActionDelay()
        {
            // Only the root tool serializes shared settings; other instances share the same props,
            // and serializing them would write the same values once per instance.
            if (this.IsRootTool)
                return this.SettingsOwner.ExtraSharedProps.ShouldSerializeActivationActionDelay();

            return false;
        }

        /// <summary>
        /// Resets the <see cref="ActivationActionDelay"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetActivationActionDelay()
        {
            // VerifyCanBeModified runs before the reset so a tool that may not be changed is
            // checked before any shared value is touched.
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetActivationActionDelay();
        }
        #endregion //ActivationActionDelay

        #region ActivationInitialActionDelay

        /// <summary>
        /// Gets or sets the initial activation action delay of the gallery.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_PopupGalleryTool_P_ActivationInitialActionDelay")]
        public int ActivationInitialActionDelay
        {
            get { return this.SettingsOwner.ExtraSharedProps.ActivationInitialActionDelay; }
            set { this.SettingsOwner.ExtraSharedProps.ActivationInitialActionDelay = value; }
        }

        /// <summary>
        /// Returns true if the <see cref="ActivationInitialActionDelay"/> property needs to be serialized.
        /// </summary>
        protected bool ShouldSerializeActivationInitialActionDelay()
        {
            if (this.IsRootTool)
                return this.SettingsOwner.ExtraSharedProps.ShouldSerializeActivationInitialActionDelay();

            return false;
        }

        /// <summary>
        /// Resets the <see cref="ActivationInitialActionDelay"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetActivationInitialActionDelay()
        {
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetActivationInitialActionDelay();
        }
        #endregion //ActivationInitialActionDelay

        #region ActivationInitialActionDelayResolved

        /// <summary>
        /// Returns the resolved initial activation action delay of the gallery.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ActivationInitialActionDelayResolved
        {
            get { return this.SettingsOwner.ExtraSharedProps.ActivationInitialActionDelayResolved; }
        }
        #endregion //ActivationInitialActionDelayResolved

        #region AllowResizeDropDown

        /// <summary>
        /// Gets or sets whether the drop down of the gallery can be resized.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_PopupGalleryTool_P_AllowResizeDropDown")]
        public bool AllowResizeDropDown
        {
            get { return this.SettingsOwner.ExtraSharedProps.AllowResizeDropDown; }
            set { this.SettingsOwner.ExtraSharedProps.AllowResizeDropDown = value; }
        }

        /// <summary>
        /// Returns true if the <see cref="AllowResizeDropDown"/> property needs to be serialized.
        /// </summary>
        protected bool ShouldSerializeAllowResizeDropDown()
        {
            if (this.IsRootTool)
                return this.SettingsOwner.ExtraSharedProps.ShouldSerializeAllowResizeDropDown();

            return false;
        }

        /// <summary>
        /// Resets the <see cref="AllowResizeDropDown"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAllowResizeDropDown()
        {
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetAllowResizeDropDown();
        }
        #endregion //AllowResizeDropDown

        #region FilterBarAppearance

        /// <summary>
        /// Gets or sets the appearance of the filter bar.
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_PopupGalleryTool_P_FilterBarAppearance")]
        public AppearanceBase FilterBarAppearance
        {
            get { return this.SettingsOwner.ExtraSharedProps.FilterBarAppearance; }
            set { this.SettingsOwner.ExtraSharedProps.FilterBarAppearance = value; }
        }

        /// <summary>
        /// Indicates whether an appearance has been created for the <see cref="FilterBarAppearance"/> property.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasFilterBarAppearance
        {
            get { return this.SettingsOwner.ExtraSharedProps.HasFilterBarAppearance; }
        }

        /// <summary>
        /// Returns true if the <see cref="FilterBarAppearance"/> property needs to be serialized.
        /// </summary>
        protected bool ShouldSerializeFilterBarAppearance()
        {
            if (this.IsRootTool)
                return this.SettingsOwner.ExtraSharedProps.ShouldSerializeFilterBarAppearance();

            return false;
        }

        /// <summary>
        /// Resets the <see cref="FilterBarAppearance"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetFilterBarAppearance()
        {
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetFilterBarAppearance();
        }
        #endregion //FilterBarAppearance

        #region FilterBarUIElement

        /// <summary>
        /// Returns the UIElement of the filter bar.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UIElement FilterBarUIElement
        {
            // The public property exposes the internal element, which is null after the tool is
            // disposed.
            get { return this.FilterBarUIElementInternal; }
        }
        #endregion //FilterBarUIElement

        #region GroupFilters

        /// <summary>
        /// Returns the collection of group filters of the gallery.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_PopupGalleryTool_P_GroupFilters")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GalleryToolItemGroupFilterCollection GroupFilters
        {
            get { return this.SettingsOwner.ExtraSharedProps.GroupFilters; }
        }

        /// <summary>
        /// Returns true if the <see cref="GroupFilters"/> property needs to be serialized.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeGroupFilters()
        {
            // This check is not limited to the root tool, because OnRemovedFromCollection uses it
            // to decide whether there is content to clear; the root-only rule is applied in
            // ShouldSerializeGroupFiltersInternal.
            return this.SettingsOwner.ExtraSharedProps.ShouldSerializeGroupFilters();
        }

        /// <summary>
        /// Resets the <see cref="GroupFilters"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetGroupFilters()
        {
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetGroupFilters();
        }
        #endregion //GroupFilters

        #region GroupFiltersInternal

        /// <summary>
        /// Used for serializing the <see cref="GroupFilters"/> collection.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GalleryToolItemGroupFilterCollection GroupFiltersInternal
        {
            get
            {
                // While serializing, a non-root instance or an unchanged collection yields null,
                // so the designer writes nothing for it; outside serialization the live collection
                // is always returned.
                if (this.IsSerializing && !this.ShouldSerializeGroupFiltersInternal())
                    return null;

                return this.GroupFilters;
            }
        }

        /// <summary>
        /// Returns true if the <see cref="GroupFiltersInternal"/> property needs to be serialized.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeGroupFiltersInternal()
        {
            // Only the root tool writes the shared group filters, so they appear once in the
            // serialized output.
            if (this.IsRootTool)
                return this.ShouldSerializeGroupFilters();

            return false;
        }
        #endregion //GroupFiltersInternal

        #region GroupItemAreaPadding

        /// <summary>
        /// Returns the padding around the item area of the groups.
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_PopupGalleryTool_P_GroupItemAreaPadding")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Margins GroupItemAreaPadding
        {
            get
            {
                // While serializing, null is returned when there is nothing to write, so non-root
                // instances never emit the shared padding.
                if (this.IsSerializing && !this.ShouldSerializeGroupItemAreaPadding())
                    return null;

                return this.SettingsOwner.ExtraSharedProps.GroupItemAreaPadding;
            }
        }

        /// <summary>
        /// Returns true if the <see cref="GroupItemAreaPadding"/> property needs to be serialized.
        /// </summary>
        protected bool ShouldSerializeGroupItemAreaPadding()
        {
            if (this.IsRootTool)
                return this.SettingsOwner.ExtraSharedProps.ShouldSerializeGroupItemAreaPadding();

            return false;
        }

        /// <summary>
        /// Resets the <see cref="GroupItemAreaPadding"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetGroupItemAreaPadding()
        {
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetGroupItemAreaPadding();
        }
        #endregion //GroupItemAreaPadding

        #region Groups

        /// <summary>
        /// Returns the collection of groups of the gallery.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_PopupGalleryTool_P_Groups")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GalleryToolItemGroupCollection Groups
        {
            get { return this.SettingsOwner.ExtraSharedProps.Groups; }
        }

        /// <summary>
        /// Returns true if the <see cref="Groups"/> property needs to be serialized.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeGroups()
        {
            // Not restricted to the root tool for the same reason as GroupFilters; GroupsInternal
            // applies the root-only rule.
            return this.SettingsOwner.ExtraSharedProps.ShouldSerializeGroups();
        }

        /// <summary>
        /// Resets the <see cref="Groups"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetGroups()
        {
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetGroups();
        }
        #endregion //Groups

        #region GroupsInternal

        /// <summary>
        /// Used for serializing the <see cref="Groups"/> collection.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GalleryToolItemGroupCollection GroupsInternal
        {
            get
            {
                // Groups are written through this property only, since Groups itself is hidden
                // from the designer serializer.
                if (this.IsSerializing && !this.ShouldSerializeGroupsInternal())
                    return null;

                return this.Groups;
            }
        }

        /// <summary>
        /// Returns true if the <see cref="GroupsInternal"/> property needs to be serialized.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeGroupsInternal()
        {
            if (this.IsRootTool)
                return this.ShouldSerializeGroups();

            return false;
        }
        #endregion //GroupsInternal

        #region GroupSettings

        /// <summary>
        /// Returns the settings of the groups of the gallery.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_PopupGalleryTool_P_GroupSettings")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GalleryToolItemGroupSettings GroupSettings
        {
            get
            {
                if (this.IsSerializing && !this.ShouldSerializeGroupSettings())
                    return null;

                return this.SettingsOwner.ExtraSharedProps.GroupSettings;
            }
        }

        /// <summary>
        /// Returns true if the <see cref="GroupSettings"/> property needs to be serialized.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeGroupSettings()
        {
            if (this.IsRootTool)
                return this.SettingsOwner.ExtraSharedProps.ShouldSerializeGroupSettings();

            return false;
        }

        /// <summary>
        /// Resets the <see cref="GroupSettings"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetGroupSettings()
        {
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetGroupSettings();
        }
        #endregion //GroupSettings

        #region HotTrackFilterBarAppearance

        /// <summary>
        /// Gets or sets the appearance of the filter bar while it is hot tracked.
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_PopupGalleryTool_P_HotTrackFilterBarAppearance")]
        public AppearanceBase HotTrackFilterBarAppearance
        {
            get { return this.SettingsOwner.ExtraSharedProps.HotTrackFilterBarAppearance; }
            set { this.SettingsOwner.ExtraSharedProps.HotTrackFilterBarAppearance = value; }
        }

        /// <summary>
        /// Indicates whether an appearance has been created for the <see cref="HotTrackFilterBarAppearance"/> property.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasHotTrackFilterBarAppearance
        {
            get { return this.SettingsOwner.ExtraSharedProps.HasHotTrackFilterBarAppearance; }
        }

        /// <summary>
        /// Returns true if the <see cref="HotTrackFilterBarAppearance"/> property needs to be serialized.
        /// </summary>
        protected bool ShouldSerializeHotTrackFilterBarAppearance()
        {
            if (this.IsRootTool)
                return this.SettingsOwner.ExtraSharedProps.ShouldSerializeHotTrackFilterBarAppearance();

            return false;
        }

        /// <summary>
        /// Resets the <see cref="HotTrackFilterBarAppearance"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetHotTrackFilterBarAppearance()
        {
            this.SettingsOwner.ExtraSharedProps.ResetHotTrackFilterBarAppearance();
        }
        #endregion //HotTrackFilterBarAppearance

        #region HotTrackPreviewItemAreaAppearance

        /// <summary>
        /// Gets or sets the appearance of the preview item area while it is hot tracked.
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_PopupGalleryTool_P_HotTrackPreviewItemAreaAppearance")]
        public AppearanceBase HotTrackPreviewItemAreaAppearance
        {
            get { return this.SettingsOwner.ExtraSharedProps.HotTrackPreviewItemAreaAppearance; }
            set { this.SettingsOwner.ExtraSharedProps.HotTrackPreviewItemAreaAppearance = value; }
        }

        /// <summary>
        /// Indicates whether an appearance has been created for the <see cref="HotTrackPreviewItemAreaAppearance"/> property.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasHotTrackPreviewItemAreaAppearance
        {
            get { return this.SettingsOwner.ExtraSharedProps.HasHotTrackPreviewItemAreaAppearance; }
        }

        /// <summary>
        /// Returns true if the <see cref="HotTrackPreviewItemAreaAppearance"/> property needs to be serialized.
        /// </summary>
        protected bool ShouldSerializeHotTrackPreviewItemAreaAppearance()
        {
            if (this.IsRootTool)
                return this.SettingsOwner.ExtraSharedProps.ShouldSerializeHotTrackPreviewItemAreaAppearance();

            return false;
        }

        /// <summary>
        /// Resets the <see cref="HotTrackPreviewItemAreaAppearance"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetHotTrackPreviewItemAreaAppearance()
        {
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetHotTrackPreviewItemAreaAppearance();
        }
        #endregion //HotTrackPreviewItemAreaAppearance

        #region ItemPadding

        /// <summary>
        /// Returns the padding around the items.
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_PopupGalleryTool_P_ItemPadding")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Margins ItemPadding
        {
            get
            {
                if (this.IsSerializing && !this.ShouldSerializeItemPadding())
                    return null;

                return this.SettingsOwner.ExtraSharedProps.ItemPadding;
            }
        }

        /// <summary>
        /// Returns true if the <see cref="ItemPadding"/> property needs to be serialized.
        /// </summary>
        protected bool ShouldSerializeItemPadding()
        {
            if (this.IsRootTool)
                return this.SettingsOwner.ExtraSharedProps.ShouldSerializeItemPadding();

            return false;
        }

        /// <summary>
        /// Resets the <see cref="ItemPadding"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetItemPadding()
        {
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetItemPadding();
        }
        #endregion //ItemPadding

        #region Items

        /// <summary>
        /// Returns the collection of items of the gallery.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_PopupGalleryTool_P_Items")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GalleryToolItemCollection Items
        {
            get { return this.SettingsOwner.ExtraSharedProps.Items; }
        }

        /// <summary>
        /// Returns true if the <see cref="Items"/> property needs to be serialized.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeItems()
        {
            PopupGalleryTool owner = this.SettingsOwner;

            // Without shared props there can be no items to write, and checking first avoids
            // creating shared props just to ask.
            if (!owner.HasSharedProps)
                return false;

            return owner.ExtraSharedProps.ShouldSerializeItems();
        }

        /// <summary>
        /// Resets the <see cref="Items"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetItems()
        {
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetItems();
        }
        #endregion //Items

        #region ItemsInternal

        /// <summary>
        /// Used for serializing the <see cref="Items"/> collection.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GalleryToolItemCollection ItemsInternal
        {
            get
            {
                // Items are written only through this property; it returns null while serializing
                // when this tool is not the root or the items need no serialization.
                if (this.IsSerializing && !this.ShouldSerializeItemsInternal())
                    return null;

                return this.Items;
            }
        }

        /// <summary>
        /// Returns true if the <see cref="ItemsInternal"/> property needs to be serialized.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeItemsInternal()
        {
            // Only the root tool serializes the shared items, so they appear once in the output.
            if (this.IsRootTool)
                return this.ShouldSerializeItems();

            return false;
        }
        #endregion //ItemsInternal

        #region ItemSettings

        /// <summary>
        /// Returns the settings of the items of the gallery.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_PopupGalleryTool_P_ItemSettings")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GalleryToolItemSettings ItemSettings
        {
            get
            {
                // Returning null while serializing keeps a non-root or unchanged settings object
                // out of the designer output.
                if (this.IsSerializing && !this.ShouldSerializeItemSettings())
                    return null;

                return this.SettingsOwner.ExtraSharedProps.ItemSettings;
            }
        }

        /// <summary>
        /// Returns true if the <see cref="ItemSettings"/> property needs to be serialized.
        /// </summary>
        protected bool ShouldSerializeItemSettings()
        {
            if (this.IsRootTool)
                return this.SettingsOwner.ExtraSharedProps.ShouldSerializeItemSettings();

            return false;
        }

        /// <summary>
        /// Resets the <see cref="ItemSettings"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetItemSettings()
        {
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetItemSettings();
        }
        #endregion //ItemSettings

        #region ItemSizeInDropDown

        /// <summary>
        /// Gets or sets the size of the items in the drop down.
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_PopupGalleryTool_P_ItemSizeInDropDown")]
        public Size ItemSizeInDropDown
        {
            get { return this.SettingsOwner.ExtraSharedProps.ItemSizeInDropDown; }
            set { this.SettingsOwner.ExtraSharedProps.ItemSizeInDropDown = value; }
        }

        /// <summary>
        /// Returns true if the <see cref="ItemSizeInDropDown"/> property needs to be serialized.
        /// </summary>
        protected bool ShouldSerializeItemSizeInDropDown()
        {
            if (this.IsRootTool)
                return this.SettingsOwner.ExtraSharedProps.ShouldSerializeItemSizeInDropDown();

            return false;
        }

        /// <summary>
        /// Resets the <see cref="ItemSizeInDropDown"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetItemSizeInDropDown()
        {
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetItemSizeInDropDown();
        }
        #endregion //ItemSizeInDropDown

        #region ItemSizeInDropDownResolved

        /// <summary>
        /// Returns the resolved size of the items in the drop down.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Size ItemSizeInDropDownResolved
        {
            get { return this.SettingsOwner.ExtraSharedProps.ItemSizeInDropDownResolved; }
        }
        #endregion //ItemSizeInDropDownResolved

        #region ItemSizeInPreview

        /// <summary>
        /// Gets or sets the size of the items in the preview.
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_PopupGalleryTool_P_ItemSizeInPreview")]
        public Size ItemSizeInPreview
        {
            get { return this.SettingsOwner.ExtraSharedProps.ItemSizeInPreview; }
            set { this.SettingsOwner.ExtraSharedProps.ItemSizeInPreview = value; }
        }

        /// <summary>
        /// Returns true if the <see cref="ItemSizeInPreview"/> property needs to be serialized.
        /// </summary>
        protected bool ShouldSerializeItemSizeInPreview()
        {
            if (this.IsRootTool)
                return this.SettingsOwner.ExtraSharedProps.ShouldSerializeItemSizeInPreview();

            return false;
        }

        /// <summary>
        /// Resets the <see cref="ItemSizeInPreview"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetItemSizeInPreview()
        {
            this.VerifyCanBeModified();
            this.SettingsOwner.ExtraSharedProps.ResetItemSizeInPreview();
        }
        #endregion //ItemSizeInPreview

        #endregion //Public Properties

        #endregion //Properties			
    }
}
