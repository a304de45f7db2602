/*
 * Stores a popup gallery tool's gallery settings and live state, and keeps its sub-objects in step
 * with each other. The settings include activation delays, column limits, item sizes, filter-bar
 * options and appearances; the sub-objects are items, groups, group filters, settings and
 * paddings. Simple setters skip unchanged values, otherwise call the owning tool's
 * VerifyCanBeModified, store the value and pass a PropertyIds value to CallNotifyPropChange. Each
 * collection, padding and appearance holder is created on first read and hooked to one handler, so
 * its changes reach OnSubObjectPropChanged. That method clears cached item sizes, keeps the
 * default group and selected filter consistent, and forwards the change under the matching id.
 * SetActiveItem tracks the hot item and raises GalleryToolActiveItemChange either at once or after
 * a timer delay. InitializeFrom copies another instance, HookupAllSubObjects turns stored keys
 * back into objects, and OnDispose unhooks and releases everything.
 */
using System;
using System.ComponentModel.Design;
using System.Collections.Generic;
using System.Drawing;
using Infragistics.Win.Printing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinDock;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Security;
using System.Diagnostics.CodeAnalysis;
using Infragistics.Shared.Serialization;


namespace Infragistics.Win.UltraWinToolbars
{
    public partial class PopupGalleryTool : PopupMenuTool, ISerializable
    {
        #region Nested Types

        #region GalleryToolExtraSharedProps Class

        private partial class GalleryToolExtraSharedProps : SubObjectBase
        {
            #region Constructor

            /// <summary>
            /// Keeps the owning tool for all later work: setters, lazily created sub-objects and
            /// fired events all dereference it. A null owner would fail on the first such call, and
            /// OnDispose clears it.
            /// </summary>
            internal GalleryToolExtraSharedProps(PopupGalleryTool owningTool)
            {
                this.owningTool = owningTool;
            }
            #endregion Constructor

            #region Private/Internal members
            #region Private members
            /// <summary>
            /// -1 means "not set". ActivationInitialActionDelayResolved then falls back to
            /// ActivationActionDelay, and ShouldSerialize and Reset treat -1 as the default.
            /// </summary>
            internal int activationInitialActionDelay = -1;
            internal bool allowResizeDropDown = true;
            /// <summary>
            /// Both item sizes start from the owning class's default constants and are copied as
            /// plain values by InitializeFrom.
            /// </summary>
            internal Size itemSizeInDropDown = PopupGalleryTool.DEFAULT_ITEMSIZEINDROPDOWN;
            internal Size itemSizeInPreview = PopupGalleryTool.DEFAULT_ITEMSIZEINPREVIEW;
            /// <summary>
            /// The preview column limit starts at 255, and both minimum column counts start at 1.
            /// SetPreferredDropDownColumns checks requested values against minDropDownColumns.
            /// </summary>
            internal int maxPreviewColumns = 255;
            internal int minDropDownColumns = 1;
            internal int minPreviewColumns = 1;
            /// <summary>
            /// These flags start true; InitializeFrom copies them straight across without
            /// notification.
            /// </summary>
            internal bool showFilterBar = true;
            internal bool showPreviewInRibbon = true;
            internal bool useLargeImagesInItems = true;

            /// <summary>
            /// Holds the groups.Version that VerifyGroupsInSelectedFilter last applied filter flags
            /// for. Starting at -1 makes the first call normally see a mismatch and refresh the
            /// flags.
            /// </summary>
            private int groupsVersionForSelectedFilter = -1;
            #endregion Private members

            #region Internal members
            #region ActiveItem
            /// <summary>
            /// Read-only from here; SetActiveItem changes it, and OnDispose clears it.
            /// </summary>
            internal GalleryToolItem ActiveItem
            {
                get { return this.activeItem; }
            }
            #endregion ActiveItem

            #region ActivationActionDelay
            /// <summary>
            /// Delay used for every activation after the first one. Zero makes the change event
            /// fire synchronously instead of going through the activation timer.
            /// </summary>
            internal int ActivationActionDelay
            {
                get
                {
                    return this.activationActionDelay;
                }
                set
                {
                    // Negative values throw ArgumentOutOfRangeException. Assigning the current
                    // value does nothing: it neither checks that the tool can be modified nor
                    // raises a notification.
                    if (value < 0)
                        throw new ArgumentOutOfRangeException("value", value, SR.GetString("InvalidActivationActionDelay"));
                    else if (this.activationActionDelay != value)
                    {
                        // The modifiability check comes after the equality test, so a no-op
                        // assignment never reaches it.
                        this.owningTool.VerifyCanBeModified();
                        this.activationActionDelay = value;
                        this.owningTool.CallNotifyPropChange(PropertyIds.ActivationActionDelay);
                    }
                }
            }

            /// <summary>
            /// Only non-zero delays are serialized, which matches ResetActivationActionDelay
            /// writing 0.
            /// </summary>
            internal bool ShouldSerializeActivationActionDelay()
            {
                return this.ActivationActionDelay != 0;
            }

            internal void ResetActivationActionDelay()
            {
                this.ActivationActionDelay = 0;
            }
            #endregion ActivationActionDelay

            #region ActivationInitialActionDelay
            /// <summary>
            /// Delay for the first activation after entering the gallery. -1 is allowed and means
            /// "use ActivationActionDelay".
            /// </summary>
            internal int ActivationInitialActionDelay
            {
                get
                {
                    return this.activationInitialActionDelay;
                }
                set
                {
                    // The lower bound is -1, not 0, so the "not set" sentinel can be assigned. For
                    // example, -1 is accepted and -2 throws.
                    if (value < -1)
                        throw new ArgumentOutOfRangeException("value", value, SR.GetString("InvalidActivationInitialActionDelay"));
                    else if (this.activationInitialActionDelay != value)
                    {
                        this.owningTool.VerifyCanBeModified();
                        this.activationInitialActionDelay = value;
                        this.owningTool.CallNotifyPropChange(PropertyIds.ActivationInitialActionDelay);
                    }
                }
            }

            internal bool ShouldSerializeActivationInitialActionDelay()
            {
                return this.ActivationInitialActionDelay != -1;
            }

            internal void ResetActivationInitialActionDelay()
            {
                this.ActivationInitialActionDelay = -1;
            }

            /// <summary>
            /// Example: initial -1 with action delay 300 resolves to 300. Initial 0 resolves to 0,
            /// so the first event fires at once even when later events wait 300.
            /// </summary>
            internal int ActivationInitialActionDelayResolved
            {
                get { return this.ActivationInitialActionDelay < 0 ? this.ActivationActionDelay : this.ActivationInitialActionDelay; }
            }
            #endregion ActivationInitialActionDelay

            #region AllowResizeDropDown

            /// <summary>
            /// Defaults to true; only false is serialized, and Reset restores true through the
            /// setter, so the reset also notifies.
            /// </summary>
            internal bool AllowResizeDropDown
            {
                get { return this.allowResizeDropDown; }
                set
                {
                    if (this.allowResizeDropDown != value)
                    {
                        this.owningTool.VerifyCanBeModified();
                        this.allowResizeDropDown = value;
                        this.owningTool.CallNotifyPropChange(PropertyIds.AllowResizeDropDown);
                    }
                }
            }

            internal bool ShouldSerializeAllowResizeDropDown()
            {
                return this.AllowResizeDropDown == false;
            }

            internal void ResetAllowResizeDropDown()
            {
                this.AllowResizeDropDown = true;
            }
            #endregion AllowResizeDropDown

            #region DefaultGroup
            /// <summary>
            /// Synthesized only when no explicit groups exist, so that items still have a group to
            /// appear in. When groups exist and no default group was built, this returns null. An
            /// already built default group is returned until a Groups change makes
            /// OnSubObjectPropChanged dispose it. Reading Groups and Items here creates those
            /// collections if needed.
            /// </summary>
            internal GalleryToolItemGroup DefaultGroup
            {
                get
                {
                    if ( defaultGroup == null && this.Groups.Count == 0 )
                    {
                        this.defaultGroup = new GalleryToolItemGroup( this.owningTool );

                        // Takes a snapshot of the item keys at creation. OnSubObjectPropChanged
                        // rebuilds this list when Items reports a PropertyIds.Items change.
                        foreach ( GalleryToolItem item in this.Items )
                            this.defaultGroup.Items.Add( item.Key );
                    }

                    return this.defaultGroup;
                }
            }
            #endregion DefaultGroup

            #region FilterBarAppearance
            /// <summary>
            /// The holder is created on the first read. It is bound to the owning tool's current
            /// ToolbarsManager on every read, not only on creation. Reading therefore always yields
            /// an appearance object, even when none was assigned; use HasFilterBarAppearance to
            /// test without allocating.
            /// </summary>
            internal AppearanceBase FilterBarAppearance
            {
                get
                {
                    if (this.filterBarAppearanceHolder == null)
                    {
                        this.filterBarAppearanceHolder = new AppearanceHolder();
                        this.filterBarAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    ToolbarsManagerUtilities.SetAppearanceHolderCollection(this.filterBarAppearanceHolder, owningTool.ToolbarsManager);

                    return this.filterBarAppearanceHolder.Appearance;
                }
                set
                {
                    // Proceeds when there is no holder yet, when the holder has no appearance, or
                    // when the value is a different object. Assigning the same object that is
                    // already set is ignored.
                    if (this.filterBarAppearanceHolder == null || !this.filterBarAppearanceHolder.HasAppearance || value != this.filterBarAppearanceHolder.Appearance)
                    {
                        if (this.filterBarAppearanceHolder == null)
                        {
                            this.filterBarAppearanceHolder = new AppearanceHolder();
                            this.filterBarAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                        }

                        ToolbarsManagerUtilities.SetAppearanceHolderCollection(this.filterBarAppearanceHolder, owningTool.ToolbarsManager);

                        this.filterBarAppearanceHolder.Appearance = value;
                        // isInitializing is true only inside InitializeFrom, so appearances copied
                        // from a source raise no FilterBarAppearance notification.
                        if (!this.isInitializing)
                            this.NotifyPropChange(PropertyIds.FilterBarAppearance);
                    }
                }
            }

            /// <summary>
            /// Tests for an assigned appearance without creating the holder. InitializeFrom, the
            /// serialization check, Reset and OnSubObjectPropChanged all rely on this so they don't
            /// allocate.
            /// </summary>
            internal bool HasFilterBarAppearance
            {
                get { return this.filterBarAppearanceHolder != null && this.filterBarAppearanceHolder.HasAppearance; }
            }

            internal bool ShouldSerializeFilterBarAppearance()
            {
                return this.HasFilterBarAppearance && this.filterBarAppearanceHolder.ShouldSerialize();
            }

            /// <summary>
            /// With no assigned appearance this does nothing and raises no notification.
            /// </summary>
            internal void ResetFilterBarAppearance()
            {
                if ( this.HasFilterBarAppearance)
                {
                    this.filterBarAppearanceHolder.Reset();
                    this.NotifyPropChange( PropertyIds.FilterBarAppearance );
                }
            }
            #endregion FilterBarAppearance

            #region GroupFilters
            /// <summary>
            /// Created on first read. The hooked handler routes filter changes to
            /// OnSubObjectPropChanged, which keeps SelectedGroupFilter pointing at a filter in this
            /// collection.
            /// </summary>
            internal GalleryToolItemGroupFilterCollection GroupFilters
            {
                get
                {
                    if ( this.groupFilters == null )
                    {
                        this.groupFilters = new GalleryToolItemGroupFilterCollection(this.owningTool);
                        this.groupFilters.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    return this.groupFilters;
                }
            }

            internal bool ShouldSerializeGroupFilters()
            {
                // Checks the field before the property so that asking whether to serialize never
                // creates an empty collection.
                return groupFilters != null && this.GroupFilters.ShouldSerialize();
            }

            internal void ResetGroupFilters()
            {
                // Goes through the property, so resetting creates the collection if it did not
                // exist yet.
                this.GroupFilters.Reset();
            }
            #endregion GroupFilters

            #region GroupItemAreaPadding
            /// <summary>
            /// Starts as all-zero margins and is hooked so that padding edits are forwarded under
            /// PropertyIds.GroupItemAreaPadding.
            /// </summary>
            internal Margins GroupItemAreaPadding
            {
                get
                {
                    if ( null == this.groupItemAreaPadding )
                    {
                        this.groupItemAreaPadding = new Margins( 0, 0, 0, 0, false );
                        this.groupItemAreaPadding.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    return this.groupItemAreaPadding;
                }
            }

            internal bool ShouldSerializeGroupItemAreaPadding()
            {
                return this.groupItemAreaPadding != null && this.groupItemAreaPadding.ShouldSerialize();
            }

            internal void ResetGroupItemAreaPadding()
            {
                // Unlike the collections, the padding is not created just to be reset.
                if (this.groupItemAreaPadding != null)
                    this.groupItemAreaPadding.Reset();
            }
            #endregion GroupItemAreaPadding

            #region Groups
            /// <summary>
            /// Created on first read. A PropertyIds.Groups change from this collection disposes the
            /// synthesized default group.
            /// </summary>
            internal GalleryToolItemGroupCollection Groups
            {
                get
                {
                    if ( null == this.groups )
                    {
                        this.groups = new GalleryToolItemGroupCollection(this.owningTool);
                        this.groups.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }
                    return this.groups;
                }
            }

            internal bool ShouldSerializeGroups()
            {
                // The field check keeps the serialization test from creating the collection.
                return this.groups != null && this.Groups.ShouldSerialize();
            }

            internal void ResetGroups()
            {
                this.Groups.Reset();
            }
            #endregion Groups

            #region GroupSettings
            /// <summary>
            /// Lazily created and hooked the same way as the collections; its changes are forwarded
            /// under PropertyIds.GroupSettings.
            /// </summary>
            internal GalleryToolItemGroupSettings GroupSettings
            {
                get
                {
                    if ( null == this.groupSettings )
                    {
                        this.groupSettings = new GalleryToolItemGroupSettings(this.owningTool);
                        this.groupSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    return this.groupSettings;
                }
            }

            internal bool ShouldSerializeGroupSettings()
            {
                return this.groupSettings != null && this.GroupSettings.ShouldSerialize();
            }

            internal void ResetGroupSettings()
            {
                this.GroupSettings.Reset();
            }
            #endregion GroupSettings

            #region GroupWithActiveItem
            /// <summary>
            /// The group that currently holds the active item; only SetGroupWithActiveItem changes
            /// it, and OnDispose clears it.
            /// </summary>
            internal GalleryToolItemGroup GroupWithActiveItem
            {
                get { return this.groupWithActiveItem; }
            }
            #endregion GroupWithActiveItem

            #region HotTrackFilterBarAppearance
            /// <summary>
            /// Follows the same lazy holder pattern as FilterBarAppearance and is forwarded under
            /// PropertyIds.HotTrackFilterBarAppearance.
            /// </summary>
            internal AppearanceBase HotTrackFilterBarAppearance
            {
                get
                {
                    if (this.hotTrackFilterBarAppearanceHolder == null)
                    {
                        this.hotTrackFilterBarAppearanceHolder = new AppearanceHolder();
                        this.hotTrackFilterBarAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    ToolbarsManagerUtilities.SetAppearanceHolderCollection(this.hotTrackFilterBarAppearanceHolder, owningTool.ToolbarsManager);

                    return this.hotTrackFilterBarAppearanceHolder.Appearance;
                }
                set
                {
                    // Same rule as the filter bar setter: only a missing holder, an empty holder
                    // or a different object leads to an assignment.
                    if (this.hotTrackFilterBarAppearanceHolder == null || !this.hotTrackFilterBarAppearanceHolder.HasAppearance || value != this.hotTrackFilterBarAppearanceHolder.Appearance)
                    {
                        if (this.hotTrackFilterBarAppearanceHolder == null)
                        {
                            this.hotTrackFilterBarAppearanceHolder = new AppearanceHolder();
                            this.hotTrackFilterBarAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                        }

                        ToolbarsManagerUtilities.SetAppearanceHolderCollection(this.hotTrackFilterBarAppearanceHolder, owningTool.ToolbarsManager);

                        this.hotTrackFilterBarAppearanceHolder.Appearance = value;
                        if (!this.isInitializing)
                            this.NotifyPropChange(PropertyIds.HotTrackFilterBarAppearance);
                    }
                }
            }

            internal bool HasHotTrackFilterBarAppearance
            {
                get { return this.hotTrackFilterBarAppearanceHolder != null && this.hotTrackFilterBarAppearanceHolder.HasAppearance; }
            }

            /// <summary>
            /// Serialized only when an appearance is assigned and the holder itself reports
            /// something to serialize.
            /// </summary>
            internal bool ShouldSerializeHotTrackFilterBarAppearance()
            {
                return this.HasHotTrackFilterBarAppearance && this.hotTrackFilterBarAppearanceHolder.ShouldSerialize();
            }

            internal void ResetHotTrackFilterBarAppearance()
            {
                if ( this.HasHotTrackFilterBarAppearance)
                {
                    this.hotTrackFilterBarAppearanceHolder.Reset();
                    this.NotifyPropChange( PropertyIds.HotTrackFilterBarAppearance );
                }
            }
            #endregion HotTrackFilterBarAppearance

            #region HotTrackPreviewItemAreaAppearance
            /// <summary>
            /// Same lazy holder pattern, used for the hot-tracked preview item area.
            /// </summary>
            internal AppearanceBase HotTrackPreviewItemAreaAppearance
            {
                get
                {
                    if (this.hotTrackPreviewItemAreaAppearanceHolder == null)
                    {
                        this.hotTrackPreviewItemAreaAppearanceHolder = new AppearanceHolder();
                        this.hotTrackPreviewItemAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    ToolbarsManagerUtilities.SetAppearanceHolderCollection(this.hotTrackPreviewItemAreaAppearanceHolder, owningTool.ToolbarsManager);

                    return this.hotTrackPreviewItemAreaAppearanceHolder.Appearance;
                }
                set
                {
                    if (this.hotTrackPreviewItemAreaAppearanceHolder == null || !this.hotTrackPreviewItemAreaAppearanceHolder.HasAppearance || value != this.hotTrackPreviewItemAreaAppearanceHolder.Appearance)
                    {
                        if (this.hotTrackPreviewItemAreaAppearanceHolder == null)
                        {
                            this.hotTrackPreviewItemAreaAppearanceHolder = new AppearanceHolder();
                            this.hotTrackPreviewItemAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                        }

                        ToolbarsManagerUtilities.SetAppearanceHolderCollection(this.hotTrackPreviewItemAreaAppearanceHolder, owningTool.ToolbarsManager);

                        this.hotTrackPreviewItemAreaAppearanceHolder.Appearance = value;
                        if (!this.isInitializing)
                            this.NotifyPropChange(PropertyIds.HotTrackPreviewItemAreaAppearance);
                    }
                }
            }

            internal bool HasHotTrackPreviewItemAreaAppearance
            {
                get { return this.hotTrackPreviewItemAreaAppearanceHolder != null && this.hotTrackPreviewItemAreaAppearanceHolder.HasAppearance; }
            }

            /// <summary>
            /// Both conditions must hold; an empty holder is never serialized.
            /// </summary>
            internal bool ShouldSerializeHotTrackPreviewItemAreaAppearance()
            {
                return this.HasHotTrackPreviewItemAreaAppearance && this.hotTrackPreviewItemAreaAppearanceHolder.ShouldSerialize();
            }

            internal void ResetHotTrackPreviewItemAreaAppearance()
            {
                if ( this.HasHotTrackPreviewItemAreaAppearance)
                {
                    this.hotTrackPreviewItemAreaAppearanceHolder.Reset();
                    this.NotifyPropChange( PropertyIds.HotTrackPreviewItemAreaAppearance );
                }
            }
            #endregion HotTrackPreviewItemAreaAppearance

            #region IsFilterBarActive
            /// <summary>
            /// A plain flag with no modifiability check and no notification. SetGroupWithActiveItem
            /// clears it whenever a group receives the active item.
            /// </summary>
            internal bool IsFilterBarActive
            {
                get { return this.isFilterBarActive; }
                set { this.isFilterBarActive = value; }
            }
            #endregion IsFilterBarActive

            #region ItemPadding
            /// <summary>
            /// All-zero margins created on first read; its changes are forwarded under
            /// PropertyIds.ItemPadding.
            /// </summary>
            internal Margins ItemPadding
            {
                get
                {
                    if ( null == this.itemPadding )
                    {
                        this.itemPadding = new Margins( 0, 0, 0, 0, false );
                        this.itemPadding.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    return this.itemPadding;
                }
            }

            internal bool ShouldSerializeItemPadding()
            {
                return this.itemPadding != null && this.itemPadding.ShouldSerialize();
            }

            internal void ResetItemPadding()
            {
                if (this.itemPadding != null)
                    this.itemPadding.Reset();
            }
            #endregion ItemPadding

            #region Items
            /// <summary>
            /// Created on first read. Its changes bump the owning tool's Tools version, and
            /// PropertyIds.Items changes also rebuild the default group's key list.
            /// </summary>
            internal GalleryToolItemCollection Items
            {
                get
                {
                    if ( null == this.items )
                    {
                        this.items = new GalleryToolItemCollection(this.owningTool);
                        this.items.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    return this.items;
                }
            }

            internal bool ShouldSerializeItems()
            {
                // The field check avoids creating the collection during the serialization test.
                return this.items != null && this.Items.ShouldSerialize();
            }

            internal void ResetItems()
            {
                this.Items.Reset();
            }
            #endregion Items
            #endregion Internal members
            #endregion Private/Internal members

            #region Methods

            #region Internal Methods

            #region DeactivateItemOnLeave
            /// <summary>
            /// Raises the active-item change with a null group and a null item, but only if an
            /// activation event has fired since the last leave. Clearing initialItemActivationFired
            /// makes the next activation use the initial delay again. Example: entering waits the
            /// initial delay, moving between items waits ActivationActionDelay, leaving fires this
            /// null event, and re-entering waits the initial delay again.
            /// </summary>
            internal void DeactivateItemOnLeave(PopupGalleryTool galleryInstance, GalleryArea itemLocation)
            {
                if (this.initialItemActivationFired)
                {
                    this.initialItemActivationFired = false;
                    this.owningTool.ToolbarsManager.FireEvent(ToolbarEventIds.GalleryToolActiveItemChange,
                        new GalleryToolItemEventArgs(galleryInstance, null, null, itemLocation));
                }
            }
            #endregion DeactivateItemOnLeave

            #region GetAllGroups
            /// <summary>
            /// Returns a new list, so callers can change it without touching Groups. With no
            /// explicit groups the list holds only the default group. The default group is built in
            /// that case, so the result is never empty.
            /// </summary>
            internal List<GalleryToolItemGroup> GetAllGroups()
            {
                List<GalleryToolItemGroup> allGroups = new List<GalleryToolItemGroup>(this.Groups);
                if (allGroups.Count == 0)
                    allGroups.Add(this.DefaultGroup);
                return allGroups;
            }
            #endregion GetAllGroups

            #region GetAllVisibleGroups
            /// <summary>
            /// A selected filter limits the result to that filter's groups, which may be an empty
            /// list. Otherwise every group is returned, or the single default group.
            /// </summary>
            internal List<GalleryToolItemGroup> GetAllVisibleGroups()
            {
                if (this.SelectedGroupFilter != null)
                    return new List<GalleryToolItemGroup>(this.SelectedGroupFilter.Groups);

                return this.GetAllGroups();
            }

            #endregion GetAllVisibleGroups

            #region GetSubObjectPropChangeHandler
            /// <summary>
            /// Hands out the same delegate that this class hooks, so other code can subscribe and
            /// unsubscribe the identical handler.
            /// </summary>
            internal SubObjectPropChangeEventHandler GetSubObjectPropChangeHandler()
            {
                return this.SubObjectPropChangeHandler;
            }
            #endregion GetSubObjectPropChangeHandler

            #region HookupAllSubObjects
            /// <summary>
            /// Turns stored keys back into objects once the sub-objects exist. Items are resolved
            /// with throwError false, so an unknown item key is silently ignored.
            /// </summary>
            internal void HookupAllSubObjects()
            {
                if ( this.items != null && items.Count > 0 )
                    this.SetSelectedItemByKey( this.selectedItemKey, false );

                if (this.groupFilters != null)
                {
                    // Filters are hooked before the selection is resolved, so the selected filter
                    // is looked up in a fully prepared collection.
                    this.groupFilters.HookupAllSubObjects();

                    if (groupFilters.Count > 0)
                    {
                        // With no stored key the first filter is selected; for example, three
                        // filters and a null key select the first. A stored key that matches no
                        // filter leaves the selection unchanged.
                        if (this.selectedGroupFilterKey == null)
                            this.SelectedGroupFilter = groupFilters[0];
                        else
                            this.SetSelectedFilterByKey(this.selectedGroupFilterKey, false);
                    }
                }

                if (this.groups != null)
                    this.groups.HookupAllSubObjects();
            }
            #endregion HookupAllSubObjects

            #region InitializeFrom
            /// <summary>
            /// Copies value fields directly and clones every sub-object, rebinding the clones to
            /// this object's owning tool. Selected filter and selected item are copied only as
            /// keys. The finally block clears isInitializing even if a clone throws, so later
            /// appearance changes notify again.
            /// </summary>
            internal void InitializeFrom(GalleryToolExtraSharedProps source)
            {
                this.isInitializing = true;
                try
                {
                    this.activationActionDelay = source.activationActionDelay;
                    this.activationInitialActionDelay = source.activationInitialActionDelay;
                    this.allowResizeDropDown = source.allowResizeDropDown;
                    // A null field in the source stays null here, so the lazy getter builds a
                    // fresh empty object on first read.
                    this.groupFilters = source.groupFilters != null ? source.groupFilters.Clone(this.owningTool) : null;
                    this.groupItemAreaPadding = source.groupItemAreaPadding != null ? (Margins)source.groupItemAreaPadding.Clone() : null;
                    this.groups = source.groups != null ? source.groups.Clone(this.owningTool) : null;
                    this.groupSettings = source.groupSettings != null ? source.groupSettings.Clone(this.owningTool) : null;
                    this.itemPadding = source.itemPadding != null ? (Margins)source.itemPadding.Clone() : null;
                    this.items = source.items != null ? source.items.Clone(this.owningTool) : null;
                    this.itemSettings = source.itemSettings != null ? source.itemSettings.Clone(this.owningTool) : null;
                    this.itemSizeInDropDown = source.itemSizeInDropDown;
                    this.itemSizeInPreview = source.itemSizeInPreview;
                    this.itemStyle = source.itemStyle;
                    this.maxDropDownColumns = source.maxDropDownColumns;
                    this.maxPreviewColumns = source.maxPreviewColumns;
                    this.minDropDownColumns = source.minDropDownColumns;
                    this.minPreviewColumns = source.minPreviewColumns;
                    this.preferredDropDownColumns = source.preferredDropDownColumns;
                    this.selectedGroupFilterKey = source.selectedGroupFilterKey;
                    this.selectedItemKey = source.selectedItemKey;
                    this.showFilterBar = source.showFilterBar;
                    this.showItemText = source.showItemText;
                    this.showPreviewInRibbon = source.showPreviewInRibbon;
                    this.useLargeImagesInItems = source.useLargeImagesInItems;

                    // Appearances are copied through their setters, which create and bind the
                    // holders. isInitializing keeps those setters from raising notifications.
                    if (source.HasFilterBarAppearance)
                        this.FilterBarAppearance = (AppearanceBase)source.FilterBarAppearance.Clone();

                    if (source.HasHotTrackFilterBarAppearance)
                        this.HotTrackFilterBarAppearance = (AppearanceBase)source.HotTrackFilterBarAppearance.Clone();

                    if (source.HasHotTrackPreviewItemAreaAppearance)
                        this.HotTrackPreviewItemAreaAppearance = (AppearanceBase)source.HotTrackPreviewItemAreaAppearance.Clone();

                    if (source.HasPreviewItemAreaAppearance)
                        this.PreviewItemAreaAppearance = (AppearanceBase)source.PreviewItemAreaAppearance.Clone();
                }
                finally
                {
                    this.isInitializing = false;
                }
            }
            #endregion InitializeFrom

            #region OnDispose
            /// <summary>
            /// Releases in a set pattern: unhook the shared handler from each sub-object, dispose
            /// it and null the field. The timer goes first, so a pending delayed activation cannot
            /// fire afterwards; base.OnDispose runs last.
            /// </summary>
            protected override void OnDispose()
            {
                if (this.activationTimer != null)
                {
                    // The Tick handler is removed before the timer is disposed, so no tick can
                    // reach this object once it is torn down.
                    this.activationTimer.Tick -= new EventHandler(this.activationTimer_Tick);
                    this.activationTimer.Dispose();
                    this.activationTimer = null;
                }

                if ( this.defaultGroup != null )
                {
                    this.defaultGroup.Dispose();
                    this.defaultGroup = null;
                }

                if ( this.filterBarAppearanceHolder != null )
                {
                    // Appearance holders are only unhooked and dropped here; they are not
                    // disposed.
                    this.filterBarAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                    this.filterBarAppearanceHolder = null;
                }

                if ( this.groupFilters != null )
                {
                    this.groupFilters.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                    this.groupFilters.Dispose();
                    this.groupFilters = null;
                }

                if ( this.groupItemAreaPadding != null )
                {
                    this.groupItemAreaPadding.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                    this.groupItemAreaPadding.Dispose();
                    this.groupItemAreaPadding = null;
                }

                if ( this.groups != null )
                {
                    this.groups.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                    this.groups.Dispose();
                    this.groups = null;
                }

                if ( this.groupSettings != null )
                {
                    this.groupSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                    this.groupSettings.Dispose();
                    this.groupSettings = null;
                }

                if ( this.hotTrackFilterBarAppearanceHolder != null )
                {
                    this.hotTrackFilterBarAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                    this.hotTrackFilterBarAppearanceHolder = null;
                }

                if ( this.hotTrackPreviewItemAreaAppearanceHolder != null )
                {
                    this.hotTrackPreviewItemAreaAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                    this.hotTrackPreviewItemAreaAppearanceHolder = null;
                }

                if ( this.previewItemAreaAppearanceHolder != null )
                {
                    this.previewItemAreaAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                    this.previewItemAreaAppearanceHolder = null;
                }

                if ( this.defaultGroup != null )
                {
                    this.defaultGroup.Dispose();
                    this.defaultGroup = null;
                }

                if ( this.itemPadding != null )
                {
                    this.itemPadding.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                    this.itemPadding.Dispose();
                    this.itemPadding = null;
                }

                if ( this.items != null )
                {
                    this.items.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                    this.items.Dispose();
                    this.items = null;
                }

                if ( this.itemSettings != null )
                {
                    this.itemSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                    this.itemSettings.Dispose();
                    this.itemSettings = null;
                }

                // These are plain references into the collections disposed above. They are cleared
                // so that nothing still points at disposed items or groups.
                this.activeItem = null;
                this.groupWithActiveItem = null;
                this.lastActivatedItem = null;
                this.selectedGroupFilter = null;
                this.selectedItem = null;

                // The owner is cleared last among the fields, because the code above no longer
                // needs it.
                this.owningTool = null;
                this.galleryInstanceWithActiveItem = null;

                base.OnDispose();
            }
            #endregion OnDispose

            #region OnSubObjectPropChanged
            protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
            {
                // We need to clear the cached item sizes
                // after any changes to the subproperties regardless
                // of whether the item sizes actually changed because
                // this event could have been fired by other subobjects
                // that affect the item size
                this.ResetCache();

                // Dispatches on reference equality with propChange.Source, and the first match
                // wins. A source that matches nothing still clears the cache above but forwards
                // nothing.
                if ( this.items == propChange.Source )
                {
                    // Only a PropertyIds.Items change rebuilds the default group's keys; other
                    // item edits skip the rebuild. Example: if the default group holds "A" and
                    // item "B" is added, the list is cleared and refilled as "A", "B".
                    if ( propChange.PropId.Equals( PropertyIds.Items ) && this.defaultGroup != null )
                    {
                        this.defaultGroup.Items.Clear();

                        foreach ( GalleryToolItem item in this.Items )
                            this.defaultGroup.Items.Add( item.Key );
                    }

                    // Every change from the items collection bumps the owning tool's Tools
                    // version, not only membership changes.
                    this.owningTool.Tools.BumpVersion();

                    this.owningTool.CallNotifyPropChange( PropertyIds.Items, propChange );
                }
                else if ( this.groups == propChange.Source )
                {
                    // The default group is disposed after a groups change; the next DefaultGroup
                    // read rebuilds it only if Groups is still empty.
                    if ( propChange.PropId.Equals( PropertyIds.Groups ) && this.defaultGroup != null )
                    {
                        this.defaultGroup.Dispose();
                        this.defaultGroup = null;
                    }

                    this.owningTool.CallNotifyPropChange( PropertyIds.Groups, propChange );
                }
                else if ( this.groupFilters == propChange.Source )
                {
                    // Keeps a filter selected whenever any exist. Example: with filters F1, F2 and
                    // F3 and F2 selected, removing F2 selects F1. Removing every filter sets the
                    // selection to null.
                    if (this.SelectedGroupFilter == null && this.GroupFilters.Count > 0)
                        this.SelectedGroupFilter = this.GroupFilters[0];

                    if (!this.GroupFilters.Contains(this.SelectedGroupFilter))
                    {
                        if (this.GroupFilters.Count > 0)
                            this.SelectedGroupFilter = this.GroupFilters[0];
                        else
                            this.SelectedGroupFilter = null;
                    }

                    this.owningTool.CallNotifyPropChange(PropertyIds.GroupFilters, propChange);
                }
                else if (this.itemSettings == propChange.Source)
                {
                    this.owningTool.CallNotifyPropChange(PropertyIds.ItemSettings, propChange);
                }
                else if (this.groupSettings == propChange.Source)
                {
                    this.owningTool.CallNotifyPropChange(PropertyIds.GroupSettings, propChange);
                }
                else if (this.itemPadding == propChange.Source)
                {
                    this.owningTool.CallNotifyPropChange(PropertyIds.ItemPadding, propChange);
                }
                else if (this.groupItemAreaPadding == propChange.Source)
                {
                    this.owningTool.CallNotifyPropChange(PropertyIds.GroupItemAreaPadding, propChange);
                }
                else if (this.HasFilterBarAppearance && this.filterBarAppearanceHolder.RootAppearance == propChange.Source)
                {
                    this.owningTool.CallNotifyPropChange(PropertyIds.FilterBarAppearance, propChange);
                }
                else if (this.HasHotTrackFilterBarAppearance && this.hotTrackFilterBarAppearanceHolder.RootAppearance == propChange.Source)
                {
                    this.owningTool.CallNotifyPropChange(PropertyIds.HotTrackFilterBarAppearance, propChange);
                }
                else if (this.HasPreviewItemAreaAppearance && this.previewItemAreaAppearanceHolder.RootAppearance == propChange.Source)
                {
                    this.owningTool.CallNotifyPropChange(PropertyIds.PreviewItemAreaAppearance, propChange);
                }
                else if (this.HasHotTrackPreviewItemAreaAppearance && this.hotTrackPreviewItemAreaAppearanceHolder.RootAppearance == propChange.Source)
                {
                    this.owningTool.CallNotifyPropChange(PropertyIds.HotTrackPreviewItemAreaAppearance, propChange);
                }
            }
            #endregion OnSubObjectPropChanged

            #region SetActiveItem
            /// <summary>
            /// Nothing happens when both the item and the location are unchanged. A null item
            /// clears the active state without firing an event. An item that is not in Items throws
            /// before any state changes.
            /// </summary>
            internal void SetActiveItem( PopupGalleryTool galleryInstance, GalleryToolItem item, GalleryArea itemLocation )
            {
                if ( this.activeItem != item || this.activeItemLocation != itemLocation )
                {
                    if ( item != null && !this.Items.Contains( item ) )
                        throw new ArgumentException( "The new item is not in the Items collection.", "value" );

                    this.owningTool.VerifyCanBeModified();

                    if ( this.activeItem != null )
                    {
                        // The old element is looked up with the previous gallery instance, group
                        // and location before those fields are overwritten; the fade runs only
                        // when the element exists and item transitions are enabled.
                        UIElement itemUIElem = this.activeItem.GetUIElement( this.galleryInstanceWithActiveItem, this.groupWithActiveItem, activeItemLocation );
                        if ( itemUIElem != null && false != this.owningTool.AreItemTransitionsEnabled )
                        {
                            itemUIElem.InitiateTransition( UltraToolbarsManager.DefaultTransitionSettings, UIElementTransitionType.Fade );
                        }

                        this.activeItem.SetIsActiveInternal( false );
                    }

                    this.activeItem = item;
                    this.activeItemLocation = itemLocation;
                    this.galleryInstanceWithActiveItem = galleryInstance;

                    if ( this.activeItem != null )
                    {
                        this.activeItem.SetIsActiveInternal( true );

                        int actionDelay;

						// Preview-area activation under EnforceOffice2007Resolution uses 250 for
						// the first activation and 0 afterwards. Otherwise the first activation
						// uses the resolved initial delay and later ones use
						// ActivationActionDelay. Example: initial -1, action 200 and the drop-down
						// area give 200 both times.
						if ( itemLocation == GalleryArea.Preview 
							&& owningTool.ToolbarsManager != null && owningTool.ToolbarsManager.EnforceOffice2007Resolution == true )
						{
							if ( this.initialItemActivationFired == false )
							{
								actionDelay = 250;
							}
							else
								actionDelay = 0;
						}
						else
						{
							if ( this.initialItemActivationFired == false )
								actionDelay = this.ActivationInitialActionDelayResolved;
							else
								actionDelay = this.ActivationActionDelay;
						}


                        // The event is fired or scheduled before the accessibility focus
                        // notification, and only for a non-null item.
                        this.FireActiveItemChangeEvent( galleryInstance, actionDelay, itemLocation );

                        owningTool.ToolbarsManagerInControl.NotifyAccessibilityFocusChange();
                    }
                }
            }
            #endregion SetActiveItem

            #region SetGroupWithActiveItem
            /// <summary>
            /// When the group changes, the old group's active item is cleared. Its SetActiveItem
            /// receives this call's gallery instance and location. Assigning a non-null group marks
            /// the filter bar inactive; a null group leaves that flag alone.
            /// </summary>
            internal void SetGroupWithActiveItem( PopupGalleryTool galleryInstance, GalleryToolItemGroup group, GalleryArea itemLocation )
            {
                if ( this.groupWithActiveItem != group )
                {
                    if ( this.groupWithActiveItem != null )
                        this.groupWithActiveItem.SetActiveItem( null, galleryInstance, itemLocation );

                    this.groupWithActiveItem = group;

                    if ( this.groupWithActiveItem != null )
                        this.IsFilterBarActive = false;
                }
            }
            #endregion SetGroupWithActiveItem

            #region VerifyGroupsInSelectedFilter
            /// <summary>
            /// Work is gated on groups.Version, so repeated calls with no change to the groups do
            /// nothing. This holds even if the selected filter changed in the meantime. With a
            /// filter selected, every group is first marked filtered out and the filter is then
            /// re-applied through SetIsSelectedInternal(true). With no filter, every group is
            /// marked filtered in.
            /// </summary>
            internal void VerifyGroupsInSelectedFilter()
            {
                if ( this.groups != null && this.groupsVersionForSelectedFilter != this.groups.Version )
                {
                    this.groupsVersionForSelectedFilter = this.groups.Version;

                    if ( this.selectedGroupFilter != null )
                    {
                        foreach ( GalleryToolItemGroup group in this.groups )
                            group.SetIsFilteredInInternal( false );

                        this.SelectedGroupFilter.SetIsSelectedInternal( true );
                    }
                    else
                    {
                        foreach ( GalleryToolItemGroup group in this.groups )
                            group.SetIsFilteredInInternal( true );
                    }
                }
            }
            #endregion VerifyGroupsInSelectedFilter

            #endregion Internal Methods

            #region Private Methods

            #region FireActiveItemChangeEvent
            /// <summary>
            /// Records which item this activation is for, so the parameterless overload can drop
            /// stale activations. Zero fires at once. Any other delay stops a running timer before
            /// setting the interval and starting it, so a move between items restarts the full
            /// delay rather than inheriting the old countdown.
            /// </summary>
            private void FireActiveItemChangeEvent( PopupGalleryTool galleryInstance, int activationDelay, GalleryArea itemLocation )
            {
                this.lastActivatedItem = this.activeItem;

                if ( 0 == activationDelay )
                {
                    this.FireActiveItemChangeEvent();
                }
                else
                {
                    if ( this.activationTimer != null )
                        this.activationTimer.Stop();

                    this.ActivationTimer.Interval = activationDelay;
                    this.ActivationTimer.Start();
                }
            }

            /// <summary>
            /// Fires only if the active item is still the one recorded when the event was
            /// scheduled. Example: B is scheduled with a 300 delay, then the active item is set to
            /// null before the delay ends; lastActivatedItem is still B, so nothing fires. Firing
            /// sets initialItemActivationFired, so later activations use ActivationActionDelay.
            /// </summary>
            private void FireActiveItemChangeEvent()
            {
                if ( this.lastActivatedItem != this.activeItem )
                    return;

                this.initialItemActivationFired = true;

                GalleryToolItemGroup group = this.groupWithActiveItem;
                // The synthesized default group is reported as null, so handlers see no group when
                // no explicit groups exist.
                if ( group == this.defaultGroup )
                    group = null;

                this.owningTool.ToolbarsManager.FireEvent( ToolbarEventIds.GalleryToolActiveItemChange, 
                    new GalleryToolItemEventArgs( this.galleryInstanceWithActiveItem, group, this.activeItem, this.activeItemLocation ) );
            }
            #endregion FireActiveItemChangeEvent

            #region GetMaxCellSize
            /// <summary>
            /// Grows maxSize to the larger of each dimension. Example: a maximum of 40 by 30 and an
            /// item needing 50 by 20 give 50 by 30. Starting from Size.Empty, repeated calls yield
            /// the largest cell any item needs.
            /// </summary>
            private static void GetMaxCellSize( GalleryToolItem item, GalleryToolItemGroup group, bool showText, ref Size maxSize )
            {
                Size s = item.CalculateCellSizeRequired( group, showText );

                maxSize.Height = Math.Max( maxSize.Height, s.Height );
                maxSize.Width = Math.Max( maxSize.Width, s.Width );
            }
            #endregion GetMaxCellSize

            #region ResetCache
            /// <summary>
            /// OnSubObjectPropChanged calls this for every sub-object change, whether or not sizes
            /// were affected. Afterwards both cached sizes hold Size.Empty, 0 by 0.
            /// </summary>
            internal void ResetCache()
            {
                this.cachedItemSizeInDropDown = Size.Empty;
                this.cachedItemSizeInPreview = Size.Empty;
            }
            #endregion ResetCache

            #region SetPreferredDropDownColumns
            /// <summary>
            /// Nothing happens when the value is unchanged. The modifiability check runs before the
            /// range test. With enforcement on, values below minDropDownColumns, or above
            /// maxDropDownColumns when that is non-zero, are rejected. A zero maximum means no
            /// upper limit.
            /// </summary>
            private void SetPreferredDropDownColumns( int value, bool enforceMaxMin )
            {
                if ( this.preferredDropDownColumns != value )
                {
                    this.owningTool.VerifyCanBeModified();

                    if ( enforceMaxMin == true &&
                        ( value < this.minDropDownColumns || 
                        ((this.maxDropDownColumns != 0) && (value > this.maxDropDownColumns))))
                    {
                        UltraToolbarsManager mgr = this.owningTool.ToolbarsManager;

						// A rejected value throws only when a manager exists and has Initialized
						// set; otherwise it is dropped silently and the old value stays. Example:
						// min 1, max 4 and value 6 throw after initialization and are ignored
						// before it.
						if ( mgr != null && mgr.Initialized )
							throw new ArgumentOutOfRangeException("value", value, SR.GetString("InvalidPreferredDropDownColumns"));

						return;
                    }

                    this.preferredDropDownColumns = value;
                    this.owningTool.CallNotifyPropChange(PropertyIds.PreferredDropDownColumns);
                }
            }
            #endregion SetPreferredDropDownColumns

            #region SetSelectedFilterByKey
            /// <summary>
            /// A null key clears the selection. Otherwise the first filter whose key is equal under
            /// C#'s ordinal, case-sensitive string comparison is selected. A key with no match
            /// throws only when throwError is true; otherwise the current selection is left as it
            /// is.
            /// </summary>
            private void SetSelectedFilterByKey( string key, bool throwError )
            {
                if ( key == null )
                {
                    this.SelectedGroupFilter = null;
                }
                else
                {
                    foreach ( GalleryToolItemGroupFilter filter in this.GroupFilters )
                    {
                        if ( filter.Key == key )
                        {
                            this.SelectedGroupFilter = filter;
                            return;
                        }
                    }
                    if ( throwError )
                        throw new ArgumentException( string.Format( SR.GetString("PopupGalleryTool_FilterKeyNotFound"), key), "value" );
                }
            }
            #endregion SetSelectedFilterByKey

            #region SetSelectedItemByKey
            /// <summary>
            /// Works like SetSelectedFilterByKey but over Items. HookupAllSubObjects passes
            /// throwError false, so a stale stored key leaves SelectedItem unchanged instead of
            /// throwing.
            /// </summary>
            private void SetSelectedItemByKey( string key, bool throwError )
            {
                if ( key == null )
                {
                    this.SelectedItem = null;
                }
                else
                {
                    foreach ( GalleryToolItem item in this.Items )
                    {
                        if ( item.Key == key )
                        {
                            this.SelectedItem = item;
                            return;
                        }
                    }
                    if (throwError)
                        throw new ArgumentException( string.Format( SR.GetString("PopupGalleryTool_ItemKeyNotFound"), key), "value" );
                }
            }
            #endregion SetSelectedItemByKey
            #endregion Private Methods

            #endregion Methods
        }
        #endregion GalleryToolExtraSharedProps Class
        #endregion Nested Types
    }
}
